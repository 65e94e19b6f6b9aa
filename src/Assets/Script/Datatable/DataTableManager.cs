/*
 * Owns one instance of every static data table and routes incoming JSON rows to them by sheet
 * name. Init, run from the constructor, creates each table and registers it in DataTable_Dic under
 * the key its rows arrive with. Load_DataTable asks the server for one page of static data and
 * hands the data and locale tables to the caller's callback. Load_Txt_DataTable reads back the
 * file written by Save_Txt_DataTable: data rows go through Set_DataTable, which builds the
 * matching "_item" object and passes it to that table's SaveData, while locale sheets go to
 * LocaleDataManager. Load_DataTable and Save_Txt_DataTable both report through one stored
 * callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SimpleJSON;


public class DataTableManager : Singletone<DataTableManager>
{
    public achivement_master_DataTable achivement_master_DataTable { get; private set; }
	public achivement_DataTable achivement_DataTable { get; private set; }
	public achieve_master_DataTable achieve_master_DataTable { get; private set; }
	public ball_master_DataTable ball_master_DataTable { get; private set; }
	public ball_boost_DataTable ball_boost_DataTable { get; private set; }

    public ball_exp_table_DataTable ball_exp_table_DataTable { get; private set; }
    public cash_table_DataTable cash_table_DataTable { get; private set; }
	public equip_master_DataTable equip_master_DataTable { get; private set; }
	public equip_exp_DataTable equip_exp_DataTable { get; private set; }
	public fieldlevel_table_DataTable fieldlevel_table_DataTable { get; private set; }
	public gimmick_table_DataTable gimmick_table_DataTable { get; private set; }
    public material_table_DataTable material_table_DataTable { get; private set; }
	public monster_master_DataTable monster_master_DataTable { get; private set; }
	public skill_element_DataTable skill_element_DataTable { get; private set; }
	public stage_master_DataTable stage_master_DataTable { get; private set; }
    /// <summary>
    /// The property's type is static_stage_reward itself, with no _DataTable suffix, and it is
    /// registered under the key "static_stage_reward".
    /// </summary>
    public static_stage_reward stage_reward_table_DataTable { get; private set; }
    public game_config_DataTable game_config_DataTable { get; private set; }
    public user_exp_table_DataTable user_exp_table_DataTable { get; private set; }
    public stage_structure_table_DataTable stage_structure_table_DataTable { get; private set; }
    public synthesis_table_DataTable synthesis_table_DataTable { get; private set; }
    public daily_reward_DataTable daily_reward_DataTable { get; private set; }
	public LoginBonuses_DataTable LoginBonuses_DataTable { get; private set; }
	public LoginBonusRewards_DataTable LoginBonusRewards_DataTable { get; private set; }
	public stage_event_DataTable stage_event_DataTable { get; private set; }
	public useitem_table_DataTable useitem_table_DataTable { get; private set; }
	public shop_item_DataTable shop_item_DataTable { get; private set; }
	public sound_table_DataTable sound_table_DataTable { get; private set; }
	public adventure_table_DataTable adventure_table_DataTable { get; private set; }
	public adventure_master_DataTable adventure_master_DataTable { get; private set; }
	public limit_table_DataTable limit_table_DataTable { get; private set; }
	public wave_structure_table_DataTable wave_structure_table_DataTable { get; private set; }
	public get_gacha_DataTable get_gacha_DataTable { get; private set; }
	public get_gacha_group_DataTable get_gacha_group_DataTable { get; private set; }
    public instant_item_table_DataTable instant_item_table_DataTable { get; private set; }
    public Material_Up_DataTable Material_Up_DataTable { get; private set; }
    public tutorial_master_DataTable tutorial_master_DataTable { get; private set; }
    
    public zone_table_DataTable zone_table_DataTable { get; private set; }
    public damage_critical_avoid_DataTable damage_critical_avoid_DataTable { get; private set; }
    /// <summary>
    /// The property name ends in "Datatable", lower-case t, unlike its type
    /// damage_factor_DataTable; code reaching it must use the property's spelling.
    /// </summary>
    public damage_factor_DataTable damage_factor_Datatable { get; private set; }
    
    public wave_monster_table_DataTable wave_monster_table_DataTable { get; private set; }
    public wave_gimmick_table_DataTable wave_gimmick_table_DataTable{get;private set;}
    public ball_develop_type_master_DataTable ball_develop_type_master_DataTable { get; private set; }

    public bool Load_Check;

    /// <summary>
    /// There is a single callback slot. Each call to Load_DataTable overwrites it, so a reply to an
    /// earlier request is delivered to the newest caller's callback.
    /// </summary>
    Action<object[]> LoadDatatable_CallBack;
    /// <summary>
    /// Maps a sheet key to its table. Set_DataTable silently drops rows whose key is missing here,
    /// while Clear_Datatable throws KeyNotFoundException for such a key.
    /// </summary>
    Dictionary<string,BaseDataTable> DataTable_Dic = new Dictionary<string, BaseDataTable>();


    public DataTableManager() 
	{
		// All tables exist and are registered once construction finishes, before any load can
		// route rows to them.
		Init();
	}

    public void Load_DataTable(Action<object[]> recivecallback,int type)
    {
        QPacket param = new QPacket("getStaticGameDataPage", PACKET_TYPE.POST);
        // The page number travels as a string parameter named "type".
        param.Params.Add("type", type.ToString());
        // The callback is stored before Send so that Load_DataTable_CallBack can find it when the
        // reply arrives.
        LoadDatatable_CallBack = recivecallback;
        param.open_popup = false;
        SingletoneMonobehaviour<TestServer>.Instance.Send(param, Load_DataTable_CallBack, false);
    }

    void Load_DataTable_CallBack(object[] obj)
    {        
        // The first element of the reply is taken as the page object; if it is another type, item
        // is null and the calls below throw.
        getStaticGameDataPage item = obj[0] as getStaticGameDataPage;

        if (LoadDatatable_CallBack != null)
            LoadDatatable_CallBack(new object[] { item.DataTable() , item.LocaleTable() });
    }

    void Save_Txt_DataTable(int type,Dictionary<string, List<JSONNode>> datatable , Dictionary<string, List<JSONNode>> localetable)
    {
        // Only type 0 writes the file. Any other type skips writing but still hands both tables to
        // the callback below.
        if(type == 0)
        {
            StreamWriter writer = null;
            // FileMode.Create replaces any earlier file, and FileShare.None blocks other opens
            // while it is being written.
            FileStream fo = File.Open(string.Format("{0}{1}", Application.persistentDataPath, "/data_file.txt"), FileMode.Create,
                FileAccess.Write, FileShare.None);
            writer = new StreamWriter(fo);
            // File layout: the sheet count, then for each sheet its key, its row count and one
            // JSON row per line. The locale section follows with the same layout. Example: two
            // sheets with 3 and 1 rows start as 2, keyA, 3, row, row, row, keyB, 1, row.
            writer.WriteLine(datatable.Count);

            foreach (var item in datatable)
            {
                writer.WriteLine(item.Key);
                writer.WriteLine(item.Value.Count);
                for (int i = 0; i < item.Value.Count; ++i)
                {                    
                    // The reader takes exactly one line per row, so each row's text must fit on a
                    // single line.
                    writer.WriteLine(item.Value[i].ToString());
                }
            }

            writer.WriteLine(localetable.Count);

            foreach (var item in localetable)
            {
                writer.WriteLine(item.Key);
                writer.WriteLine(item.Value.Count);
                for (int i = 0; i < item.Value.Count; ++i)
                {
                    writer.WriteLine(item.Value[i].ToString());
                }
            }

            // Closing the StreamWriter flushes the buffered text and closes the FileStream under
            // it.
            writer.Close();
        }
        if (LoadDatatable_CallBack != null)
            LoadDatatable_CallBack(new object[] { datatable, localetable });
    }

    /// <summary>
    /// Reads the file in exactly the order Save_Txt_DataTable wrote it. FileMode.Open throws
    /// FileNotFoundException if the file does not exist.
    /// </summary>
    void Load_Txt_DataTable()
    {
        StreamReader reader = null;
        FileStream fo = File.Open(string.Format("{0}{1}", Application.persistentDataPath, "/data_file.txt"), FileMode.Open,
            FileAccess.Read, FileShare.None);
        reader = new StreamReader(fo);

        // If the file ends early, ReadLine returns null and Convert.ToInt32 turns that into 0, so
        // the loop simply does not run.
        int count = Convert.ToInt32(reader.ReadLine());

        for(int i = 0; i < count; ++i)
        {
            string key = reader.ReadLine();
            int listcount = Convert.ToInt32(reader.ReadLine());
            for(int j = 0; j < listcount; ++j)
            {
                string stringjson = reader.ReadLine();
                JSONNode json = JSONNode.Parse(stringjson);
                // A row that cannot be parsed logs its sheet key, quits the game and stops
                // loading. Rows already passed on stay in their tables.
                if(json == null)
                {
                    JJDebug.LogError("Json Data is NULL : " + key);
                    Util.QuitGame();
                    return;
                }
                // Rows for keys that are not registered are still parsed, and are then dropped
                // inside Set_DataTable.
                Set_DataTable(key, json);
            }
        }

        // The second section holds the locale sheets, in the same layout as the first.
        count = Convert.ToInt32(reader.ReadLine());

        for (int i = 0; i < count; ++i)
        {
            string key = reader.ReadLine();
            int listcount = Convert.ToInt32(reader.ReadLine());
            locale_data_sheet data_sheet = new locale_data_sheet();
            // The key must name a LOCALE_DATA member; any other text makes Enum.Parse throw
            // ArgumentException.
            data_sheet.Type = (LOCALE_DATA)Enum.Parse(typeof(LOCALE_DATA), key);
            // ui_locale rows are looked up by string id, and every other locale sheet by integer
            // id. Each row is built with that flag.
            if (data_sheet.Type == LOCALE_DATA.ui_locale)
            {
                data_sheet.IsIntId = false;
            }else
            {
                data_sheet.IsIntId = true;
            }
            for (int j = 0; j < listcount; ++j)
            {
                string stringjson = reader.ReadLine();
                JSONNode json = JSONNode.Parse(stringjson);
                if (json == null)
                {
                    JJDebug.LogError("Json Data is NULL : " + key);
                    Util.QuitGame();
                    return;
                }

                locale_data_Item item = new locale_data_Item(data_sheet.IsIntId,json);
                data_sheet.List.Add(item);
            }

            // Each finished sheet goes to LocaleDataManager, which creates its own table when the
            // first sheet arrives.
            Singletone<LocaleDataManager>.Instance.Set_LocaleTable(data_sheet);
        }

        reader.Close();
    }

    public void Set_DataTable(string key,JSONNode jsondata)
    {
        // The row type is found by name: key "static_zone" becomes type "static_zone_item".
        // Type.GetType returns null when no type has that name. The row is parsed before the key
        // is checked.
        var item = Singletone<Parser>.Instance.JsonParser(System.Type.GetType(string.Format("{0}_item", key)), jsondata);

        // SaveData appends the row to the registered table. An unregistered key drops the row
        // without any message.
        if (DataTable_Dic.ContainsKey(key) == true)
            DataTable_Dic[key].SaveData(item);
    }

    public void Clear_Datatable(string key)
    {
        // Throws KeyNotFoundException when the key is not registered.
        DataTable_Dic[key].Clear_Data();
    }

    void Init()
    {
        

        // CreateInstance works only for ScriptableObject types, so every table created here
        // derives from ScriptableObject.
        achivement_master_DataTable = ScriptableObject.CreateInstance<achivement_master_DataTable>();
        achivement_DataTable = ScriptableObject.CreateInstance<achivement_DataTable>();
        achieve_master_DataTable = ScriptableObject.CreateInstance<achieve_master_DataTable>();

        ball_master_DataTable = ScriptableObject.CreateInstance<ball_master_DataTable>();
		ball_boost_DataTable = ScriptableObject.CreateInstance<ball_boost_DataTable>();
		ball_exp_table_DataTable = ScriptableObject.CreateInstance<ball_exp_table_DataTable>();
		cash_table_DataTable = ScriptableObject.CreateInstance<cash_table_DataTable>();
		equip_master_DataTable = ScriptableObject.CreateInstance<equip_master_DataTable>();
		equip_exp_DataTable = ScriptableObject.CreateInstance<equip_exp_DataTable>();
		fieldlevel_table_DataTable = ScriptableObject.CreateInstance<fieldlevel_table_DataTable>();
		monster_master_DataTable = ScriptableObject.CreateInstance<monster_master_DataTable>();
		skill_element_DataTable = ScriptableObject.CreateInstance<skill_element_DataTable>();
		stage_master_DataTable = ScriptableObject.CreateInstance<stage_master_DataTable>();
        stage_reward_table_DataTable = ScriptableObject.CreateInstance<static_stage_reward>();
        game_config_DataTable = ScriptableObject.CreateInstance<game_config_DataTable>();
        user_exp_table_DataTable = ScriptableObject.CreateInstance<user_exp_table_DataTable>();
		material_table_DataTable = ScriptableObject.CreateInstance<material_table_DataTable>();
		synthesis_table_DataTable = ScriptableObject.CreateInstance<synthesis_table_DataTable>();
		shop_item_DataTable = ScriptableObject.CreateInstance<shop_item_DataTable>();
		sound_table_DataTable = ScriptableObject.CreateInstance<sound_table_DataTable>();
		useitem_table_DataTable = ScriptableObject.CreateInstance<useitem_table_DataTable>();
		adventure_master_DataTable = ScriptableObject.CreateInstance<adventure_master_DataTable>();
		adventure_table_DataTable = ScriptableObject.CreateInstance<adventure_table_DataTable>();
		wave_structure_table_DataTable = ScriptableObject.CreateInstance<wave_structure_table_DataTable>();
		stage_structure_table_DataTable = ScriptableObject.CreateInstance<stage_structure_table_DataTable>();
		gimmick_table_DataTable = ScriptableObject.CreateInstance<gimmick_table_DataTable>();
		limit_table_DataTable = ScriptableObject.CreateInstance<limit_table_DataTable>();
		get_gacha_DataTable = ScriptableObject.CreateInstance<get_gacha_DataTable>();
		get_gacha_group_DataTable = ScriptableObject.CreateInstance<get_gacha_group_DataTable>();
        instant_item_table_DataTable = ScriptableObject.CreateInstance<instant_item_table_DataTable>();
        Material_Up_DataTable = ScriptableObject.CreateInstance<Material_Up_DataTable>();
        tutorial_master_DataTable = ScriptableObject.CreateInstance<tutorial_master_DataTable>();
        daily_reward_DataTable = ScriptableObject.CreateInstance<daily_reward_DataTable>();
		LoginBonuses_DataTable = ScriptableObject.CreateInstance<LoginBonuses_DataTable>();
		LoginBonusRewards_DataTable = ScriptableObject.CreateInstance<LoginBonusRewards_DataTable>();
        zone_table_DataTable = ScriptableObject.CreateInstance<zone_table_DataTable>();
        stage_event_DataTable = ScriptableObject.CreateInstance<stage_event_DataTable>();
        damage_factor_Datatable = ScriptableObject.CreateInstance<damage_factor_DataTable>();
        damage_critical_avoid_DataTable = ScriptableObject.CreateInstance<damage_critical_avoid_DataTable>();
        wave_monster_table_DataTable = ScriptableObject.CreateInstance<wave_monster_table_DataTable>();
        wave_gimmick_table_DataTable = ScriptableObject.CreateInstance<wave_gimmick_table_DataTable>();
        ball_develop_type_master_DataTable = ScriptableObject.CreateInstance<ball_develop_type_master_DataTable>();

        // Dictionary.Add throws on a repeated key, so each sheet key may be registered only once.
        // These keys must match the keys in the server data and the save file exactly.
        DataTable_Dic.Add("static_damage_factor", damage_factor_Datatable);
        DataTable_Dic.Add("static_critical_avoid_factor", damage_critical_avoid_DataTable);
        
        DataTable_Dic.Add("static_wave_monster_datas", wave_monster_table_DataTable);
        DataTable_Dic.Add("static_wave_gimmick_datas", wave_gimmick_table_DataTable);
        
        DataTable_Dic.Add("static_achievement_master", achivement_master_DataTable);
        DataTable_Dic.Add("static_achievements", achivement_DataTable);
        DataTable_Dic.Add("static_achive", achieve_master_DataTable);
        
        DataTable_Dic.Add("static_ball", ball_master_DataTable);
        DataTable_Dic.Add("static_ball_boost", ball_boost_DataTable);
        DataTable_Dic.Add("static_ball_exp", ball_exp_table_DataTable);

        DataTable_Dic.Add("static_cash", cash_table_DataTable);

        DataTable_Dic.Add("static_equip", equip_master_DataTable);
        DataTable_Dic.Add("static_equip_exp", equip_exp_DataTable);

        DataTable_Dic.Add("static_fieldlevel", fieldlevel_table_DataTable);

        DataTable_Dic.Add("static_monster", monster_master_DataTable);

        DataTable_Dic.Add("static_skill_element", skill_element_DataTable);

        DataTable_Dic.Add("static_stage", stage_master_DataTable);
        // The row type for this key resolves to static_stage_reward_item, even though the table
        // class itself is named static_stage_reward.
        DataTable_Dic.Add("static_stage_reward", stage_reward_table_DataTable);

        DataTable_Dic.Add("static_tbl_game_config", game_config_DataTable);

        DataTable_Dic.Add("static_user_exp", user_exp_table_DataTable);

        DataTable_Dic.Add("static_materials", material_table_DataTable);

        DataTable_Dic.Add("static_synthesis", synthesis_table_DataTable);

        DataTable_Dic.Add("static_shop_item", shop_item_DataTable);
        DataTable_Dic.Add("static_sound", sound_table_DataTable);

        // The useitem table is registered under "static_item", so its rows are parsed as
        // static_item_item, the type that useitem_table_DataTable stores.
        DataTable_Dic.Add("static_item", useitem_table_DataTable);

        DataTable_Dic.Add("static_adventure", adventure_master_DataTable);
        DataTable_Dic.Add("static_adventure_info", adventure_table_DataTable);

        DataTable_Dic.Add("static_wave_structure_datas", wave_structure_table_DataTable);
        DataTable_Dic.Add("static_stage_structure_datas", stage_structure_table_DataTable);

        DataTable_Dic.Add("static_gimmick", gimmick_table_DataTable);

        DataTable_Dic.Add("static_limit", limit_table_DataTable);

        DataTable_Dic.Add("static_gacha", get_gacha_DataTable);
        DataTable_Dic.Add("static_gacha_group", get_gacha_group_DataTable);
        DataTable_Dic.Add("static_instant_item", instant_item_table_DataTable);
        DataTable_Dic.Add("static_materials_up", Material_Up_DataTable);

        DataTable_Dic.Add("static_tutorial_master", tutorial_master_DataTable);
        DataTable_Dic.Add("static_daily_reward", daily_reward_DataTable);
        // These two keys have no "static_" prefix, so their rows resolve to LoginBonuses_item and
        // LoginBonusRewards_item.
        DataTable_Dic.Add("LoginBonuses", LoginBonuses_DataTable);
        DataTable_Dic.Add("LoginBonusRewards", LoginBonusRewards_DataTable);

        DataTable_Dic.Add("static_zone", zone_table_DataTable);
        DataTable_Dic.Add("static_stage_event", stage_event_DataTable);

        DataTable_Dic.Add("static_ball_develop_type", ball_develop_type_master_DataTable);
    }
}
