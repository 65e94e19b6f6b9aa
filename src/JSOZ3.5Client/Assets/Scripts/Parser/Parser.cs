/*
 * Builds typed objects from SimpleJSON nodes by reflection, and declares the plain row classes for
 * static game tables that it fills. JsonParser creates an instance of the requested type and walks
 * its public fields. For each field it reads the JSON key with the same name, so a row class's
 * field names must match the keys exactly, including case. Scalar fields are parsed from the
 * node's text, and list fields are dispatched on their element type's name. Nested record types
 * are built by calling JsonParser again, on either a child node or the same node. A field whose
 * text is empty or unparsable, or whose type matches no case, keeps its default value, but string
 * fields always receive the text.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Row filled by JsonParser: each int field takes the JSON key spelled exactly like it, and a key
/// that is absent or holds non-integer text leaves the field at 0.
/// </summary>
[Serializable] public class static_critical_avoid_factor_item           {    public int id;   public int ball_critical_point ;   public int ball_critical_chance ;   public int ball_dodge_point ;   public int ball_dodge_chance ;}  

/// <summary>
/// label is stored as the raw text, while both float values are parsed with the invariant culture,
/// so "1.5" works on any device locale.
/// </summary>
[Serializable] public class static_damage_factor_item                  {    public string label;   public float ball_value ;   public float monster_value ;}  

/// <summary>
/// Unlike the other rows, this one uses capitalised field names such as ID and Value, so its JSON
/// keys must use that same capitalisation.
/// </summary>
[Serializable] public class static_achievements_item                   {
    public int ID;
    public string AchievementID_Android;
    public string AchievementID_iOS;
    public string AchievementID_Windows;
    /// <summary>
    /// Filled through the enum fallback in JsonParser: text equal to a member name such as
    /// USER_LEVEL is parsed by name, and any other text goes through the integer conversion path
    /// instead.
    /// </summary>
    public ConditionType Condition;
    public int Value;
    /// <summary>
    /// 조건 타입
    /// </summary>
    public enum ConditionType
    {
        TUTORIAL_STEP,			// 튜토리얼 스탭
        USER_LEVEL,				// 유저 레벨
    }
}  

/// <summary>
/// pre_clear and the three cost_*_list fields take the Int32 list case in JsonParser, and nothing
/// there checks that the cost lists have equal lengths.
/// </summary>
[Serializable] public class static_achievement_master_item              {    public int achievement_id;   public int play_type ;   public int page_type ;   public int achievement_type ;   public int cost_type ;   public List<int> pre_clear;   public int achievement_list_id ;   public int achievement_value ;   public List<int> cost_type_list;   public List<int> cost_id_list;   public List<int> cost_amount_list;}  

/// <summary>
/// All five list fields are parsed independently by the Int32 list case, so a mismatch in their
/// lengths is not detected here.
/// </summary>
[Serializable] public class static_achive_item                          {    public int stage_id ;   public List<int> cost_type_list;   public List<int> cost_id_list;   public List<int> cost_amount_list;   public List<int> achieve_type_id_list;   public List<int> achieve_type_value_list;}  

/// <summary>
/// Every stat and id here is a plain int and goes through int.TryParse with the current culture;
/// resource_name is kept as the raw string.
/// </summary>
[Serializable] public class static_ball_item                            {
    public int ball_id;
    public int prev_ball_id;
    public int rarity_id;
    public int elemental_id;
    public int develop_type;
    public int tribe_type;
    public int spin_type;
    public int atk;
    public int hp;
    public int luck;
    public int speed;
    public int sp;
    public int def;
    public int max_level;
    public int max_limit;
    public int upgrade_id;
    public int leader_pass_skill_id;
    public int active_skill_id;
    public int active_skill_upgrade_id;
    public int passive_skill_id;
    public int passive_skill_id_second;
    public int active_skill_gauge;
    public int equip_count;
    public int sell_base_price;
    public string resource_name;
    public int boost_max_hp;
    public int boost_max_attack;
    public int boost_max_defence;
    public int boost_max_tech;
    public int boost_max_luck;
} 

/// <summary>
/// The add and ratio fields are floats, so JsonParser parses them with the invariant culture, while
/// develop_type and rarity_id are ints.
/// </summary>
[Serializable] public class static_ball_develop_type_item               {
	public int develop_type;
    public int rarity_id;
    public float level_up_add_atk;
    public float level_up_add_hp;
    public float level_up_add_luck;
    public float level_up_add_speed;
    public float level_up_add_sp;
    public float level_up_add_def;
    public float level_up_ratio_atk;
    public float level_up_ratio_hp;
    public float level_up_ratio_luck;
    public float level_up_ratio_speed;
    public float level_up_ratio_sp;
    public float level_up_ratio_def;
} 

/// <summary>
/// Each Boost_ value is a float paired with an int SynthesisID_ field of the same suffix;
/// JsonParser fills every one by exact key name, with no link between the pairs.
/// </summary>
[Serializable] public class static_ball_boost_item                      {
	public int Level;
    public float Boost_HP;
    public int SynthesisID_HP;
    public float Boost_Attack;
    public int SynthesisID_Attack;   
    public float Boost_Defence;
    public int SynthesisID_Defence;
    public float Boost_Tech;
    public int SynthesisID_Tech;
    public float Boost_Luck;
    public int SynthesisID_Luck;
} 

[Serializable] public class static_ball_exp_item                        {    public int rarity ;   public int level ;   public int ball_exp ;}  

/// <summary>
/// The product id strings are stored exactly as received, and the two quantities are parsed as
/// ints.
/// </summary>
[Serializable] public class static_cash_item                            {
	public int cash_id;
    public string pid_aos;
    public string pid_ios;
    public int cash_quantity;
    public int bonus_quantity;
} 

/// <summary>
/// Has no fields, so JsonParser returns a bare instance from it; the explicit parameterless
/// constructor is what Activator.CreateInstance needs.
/// </summary>
[Serializable] public class static_cost_type_item                       {  public static_cost_type_item()  { } }  

/// <summary>
/// Each min/max stat pair is two independent int keys, and JsonParser does not check that min is
/// not greater than max.
/// </summary>
[Serializable] public class static_equip_item {
    public int equip_id;
    public int rarity_id;
    public int max_level;
    public int equip_type;
    public int min_atk;
    public int max_atk;
    public int min_hp;
    public int max_hp;
    public int min_luck;
    public int max_luck;
    public int min_speed;
    public int max_speed;
    public int min_def;
    public int max_def;
    public int skill_id;
    public int sell_base_price;
}

/// <summary>
/// Same shape as static_ball_exp_item, with separate keys for rarity, level and ball_exp.
/// </summary>
[Serializable] public class static_equip_exp_item                       {
	public int rarity;
    public int level;
    public int ball_exp;
} 

[Serializable] public class static_monster_item                         {
    public int monster_id;
    public int rarity_id;
    public int monster_level;
    public int boss_type;
    public int elemental_id;
    public int tribe_type;
    public int develop_type;    
    /// <summary>
    /// Takes the SkillCondition list case, which hands the node to JsonUtil.ListParse rather than
    /// parsing each element recursively.
    /// </summary>
    public List<SkillCondition> skill_condition;
    public int atk;
    public int hp;
    public int def;
    public int speed;
    public int luck;
    public int sp;
    /// <summary>
    /// A List&lt;int&gt; field, so its element name reduces to "Int32" and it goes through
    /// JsonUtil.ListParse.
    /// </summary>
    public List<int> monster_id_list;
    public string resource_name;
    public int monster_size;
    /// <summary>
    /// Parsed with the invariant culture, so a value such as "0.8" reads as 0.8 regardless of
    /// locale.
    /// </summary>
    public float bounce;
}  

/// <summary>
/// Holds no per-call state: every result is built fresh inside JsonParser from the node passed in.
/// </summary>
public class Parser : Singletone<Parser>
{
    public Parser() { }

    static Dictionary<string, int> sizeDirectory;
    static Dictionary<string, int> alignDirectory;

    /// <summary>
    /// Returns a new object of the given type, built from the JSON object's keys, with each public
    /// field set by name and nested types handled by recursion. It also rewrites fields whose value
    /// is "empty" in the caller's node.
    /// </summary>
    public object JsonParser(System.Type type, JSONNode jsondata)
    {
        // The type needs a public parameterless constructor, or CreateInstance throws before any
        // field is read.
        var instance = System.Activator.CreateInstance(type);
        // GetFields() returns public fields only, so private fields and properties are never
        // filled from JSON.
        var fieldInfos = instance.GetType().GetFields();
        for (int i = 0; i < fieldInfos.Length; i++)
        {
            var fieldName = fieldInfos[i].Name;

            var fieldType = fieldInfos[i].FieldType;

            // The text "empty" is treated as no value: it is overwritten in the caller's node, so
            // later reads of that node also see an empty string. Numeric fields then stay at their
            // defaults without a warning.
            if (jsondata[fieldName].Value == "empty")
            {
                jsondata[fieldName].Value = string.Empty;
            }


            // Takes this branch for any field whose type name contains "List", which for List<T>
            // is "List`1".
            if (fieldType.Name.Contains("List"))
            {
                // Turns the full generic name into a short element name. For List<int>,
                // "System.Collections.Generic.List`1[System.Int32]" loses its namespace prefixes
                // and "`1" to become "List[Int32]".
                string listType = fieldType.ToString();
                listType = listType.Replace("System.", string.Empty);
                listType = listType.Replace("SimpleJSON.", string.Empty);
				listType = listType.Replace("UnityEngine.", string.Empty);
				listType = listType.Replace ("Collections.", string.Empty);
				listType = listType.Replace ("Generic.", string.Empty);
                listType = listType.Replace("`1", string.Empty);

                // Splitting on '[' gives the outer name first, so index 1 holds the element part;
                // "List[Int32]" splits into "List" and "Int32]".
                string[] newtype = listType.Split(new char[] { '[' });
                listType = newtype[1];

                // A nested list yields more than two pieces. For List<List<int>>,
                // "List[List[Int32]]" splits into "List", "List" and "Int32]]". The last piece
                // loses its brackets to give "Int32", and the loop rebuilds index 1 as
                // "List[Int32]".
                if (newtype.Length > 2)
                {
                    newtype[newtype.Length - 1] = newtype[newtype.Length - 1].Replace("]", string.Empty);
                    for (int ii = newtype.Length - 1; ii > 1; --ii)
                    {
                        newtype[ii - 1] = string.Format("{0}[{1}]", newtype[ii - 1], newtype[ii]);
                    }
                    listType = newtype[1];
                }
                else
                {
                    // A single-level list only needs its trailing bracket removed, so "Int32]"
                    // becomes "Int32".
                    listType = listType.Replace("]", string.Empty);
                }

                // A list whose element name matches no case, for example one whose element type
                // sits in an unlisted namespace and keeps its prefix, leaves the field null.
                switch (listType)
                {
                    // Handles List<List<int>>. The list is built here but replaced by whatever
                    // JsonUtil.ListParse assigns to its out parameter.
                    case "List[Int32]":
                        var intlist = new List<List<int>>();
                        JsonUtil.ListParse(jsondata, fieldName, out intlist);
                        fieldInfos[i].SetValue(instance, intlist);
                        break;
					case "String":
						var strlist = new List<string>();
						JsonUtil.ListParse(jsondata, fieldName, out strlist);
						fieldInfos[i].SetValue(instance, strlist);
						break;
					case "Single":
						var floatlist = new List<float>();
						JsonUtil.ListParse(jsondata, fieldName, out floatlist);
						fieldInfos[i].SetValue(instance, floatlist);
						break;
					case "Vector3":
						var Vec3list = new List<Vector3>();
						JsonUtil.ListParse(jsondata, fieldName, out Vec3list);
						fieldInfos[i].SetValue(instance, Vec3list);
						break;
					case "Vector2":
						var Vec2list = new List<Vector2>();
						JsonUtil.ListParse(jsondata, fieldName, out Vec2list);
						fieldInfos[i].SetValue(instance, Vec2list);
						break;
					case "Int32":
						var intList = new List<int>();
						JsonUtil.ListParse(jsondata, fieldName, out intList);
						fieldInfos[i].SetValue(instance, intList);
						break;
                    case "UInt64":
                        var u64list = new List<ulong>();
                        JsonUtil.ListParse(jsondata, fieldName, out u64list);
                        fieldInfos[i].SetValue(instance, u64list);
                        break;
                    // SkillCondition lists are delegated to JsonUtil.ListParse like the primitive
                    // lists, not parsed element by element here.
                    case "SkillCondition":
                        var skllList = new List<SkillCondition>();
                        JsonUtil.ListParse(jsondata, fieldName, out skllList);
                        fieldInfos[i].SetValue(instance, skllList);
                        break;
                    // Record lists from here on share one pattern. Each array element is parsed by
                    // a recursive JsonParser call, with the type looked up from the short name. A
                    // null from the as-cast is still added, so the list length always equals the
                    // array's Count.
                    case "RBallInfo":
                        List<RBallInfo> ballInfoList = new List<RBallInfo>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            // Type.GetType with a bare name only searches the calling assembly and
                            // the core library, so these element types must live there without a
                            // namespace.
                            RBallInfo ball = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RBallInfo;
                            ballInfoList.Add(ball);
                        }
                        fieldInfos[i].SetValue(instance, ballInfoList);
                        break;
                    case "RBallDeck":
                        List<RBallDeck> ballDeckList = new List<RBallDeck>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RBallDeck deck = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RBallDeck;
                            ballDeckList.Add(deck);
                        }
                        fieldInfos[i].SetValue(instance, ballDeckList);
                        break;
                    case "RMaterial":
                        List<RMaterial> tempList = new List<RMaterial>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RMaterial rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RMaterial;
                            tempList.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, tempList);
                        break;
                    case "RUseItem":
                        List<RUseItem> useItemList = new List<RUseItem>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RUseItem rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RUseItem;
                            useItemList.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, useItemList);
                        break;
                    case "REquipInfo":
                        List<REquipInfo> equipInfoList = new List<REquipInfo>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            REquipInfo equip = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as REquipInfo;
                            equipInfoList.Add(equip);
                        }
                        fieldInfos[i].SetValue(instance, equipInfoList);
                        break;
                    case "RPostBox":
                        List<RPostBox> postboxInfoList = new List<RPostBox>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RPostBox post = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RPostBox;
                            postboxInfoList.Add(post);
                        }
                        fieldInfos[i].SetValue(instance, postboxInfoList);
                        break;
                    case "RFriendInfo":
                        List<RFriendInfo> friendInfoList = new List<RFriendInfo>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RFriendInfo friendInfo = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RFriendInfo;
                            friendInfoList.Add(friendInfo);
                        }
                        fieldInfos[i].SetValue(instance, friendInfoList);
                        break;
                    case "RFriendInfo2":
                        List<RFriendInfo2> friendInfoList2 = new List<RFriendInfo2>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RFriendInfo2 friendInfo2 = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RFriendInfo2;
                            friendInfoList2.Add(friendInfo2);
                        }
                        fieldInfos[i].SetValue(instance, friendInfoList2);
                        break;
                    case "RAdventure":
                        List<RAdventure> adventureList = new List<RAdventure>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RAdventure adv = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RAdventure;
                            adventureList.Add(adv);
                        }
                        fieldInfos[i].SetValue(instance, adventureList);
                        break;
                        
                    case "RReward":
                        List<RReward> rewardList = new List<RReward>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {							
                            RReward rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RReward;
                            rewardList.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, rewardList);
                        break;
                    case "RBallExp":
                        List<RBallExp> ballExpList = new List<RBallExp>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {							
                            RBallExp rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RBallExp;
                            ballExpList.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, ballExpList);
                        break;
                    case "RUserBuff":
                        List<RUserBuff> userBuffList = new List<RUserBuff>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RUserBuff rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RUserBuff;
                            userBuffList.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, userBuffList);
                        break;
                    case "RAchievement":
                        List<RAchievement> listRAchievement = new List<RAchievement>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RAchievement rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RAchievement;
                            listRAchievement.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, listRAchievement);
                        break;

                    case "AssetBundleVersionDTO":
                        List<AssetBundleVersionDTO> assetBundleList = new List<AssetBundleVersionDTO>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            AssetBundleVersionDTO rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as AssetBundleVersionDTO;
                            assetBundleList.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, assetBundleList);
                        break;
                    // Raw nodes are stored as they are, without conversion, leaving the
                    // interpretation to the code that reads the field.
                    case "JSONNode":
                        List<JSONNode> jsonNodeList = new List<JSONNode>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            jsonNodeList.Add(jsondata[fieldName][j]);
                        }
                        fieldInfos[i].SetValue(instance, jsonNodeList);
                        break;
                    // entry, notice and banner use lowercase type names, and the case labels must
                    // match them exactly, since the comparison is ordinal.
                    case "entry":
                        List<entry> entryList = new List<entry>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            entry rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as entry;
                            entryList.Add(rdata);
                        }
                        fieldInfos[i].SetValue(instance, entryList);
                        break;
                    case "RStage_Result_Info":
                        List<RStage_Result_Info> Stage_ResultList = new List<RStage_Result_Info>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RStage_Result_Info reqRstage_Result_Info = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RStage_Result_Info;
                            Stage_ResultList.Add(reqRstage_Result_Info);
                        }
                        fieldInfos[i].SetValue(instance, Stage_ResultList);
                        break;

                    case "UserTutorialProgress":
                        List<UserTutorialProgress> listRUserTutorialProgress = new List<UserTutorialProgress>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            UserTutorialProgress tutorial = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as UserTutorialProgress;
                            listRUserTutorialProgress.Add(tutorial);
                        }
                        fieldInfos[i].SetValue(instance, listRUserTutorialProgress);
                        break;

					case "notice":
						List<notice> tempNoticeList= new List<notice>();
			            for (int j = 0; j < jsondata[fieldName].Count; j++)
			            {
									var rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as notice;
									tempNoticeList.Add(rdata);
			            }
			            fieldInfos[i].SetValue(instance, tempNoticeList);
						break;
					case "banner":
						List<banner> tempBannerList= new List<banner>();
						for (int j = 0; j < jsondata[fieldName].Count; j++)
						{
							var rdata = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as banner;
							tempBannerList.Add(rdata);
						}
						fieldInfos[i].SetValue(instance, tempBannerList);
						break;
                    case "RBallBook":
                        List<RBallBook> bookList = new List<RBallBook>();
                        for (int j = 0; j < jsondata[fieldName].Count; j++)
                        {
                            RBallBook book = JsonParser(System.Type.GetType(listType), jsondata[fieldName][j]) as RBallBook;
                            bookList.Add(book);
                        }
                        fieldInfos[i].SetValue(instance, bookList);
                        break;
                }
            }
            else
            {
                // Reads the node as text through SimpleJSON's implicit string conversion. When
                // that gives null or an empty string, the node's Value is used instead, so data is
                // a string in every later case.
                string data = jsondata[fieldName];
                if(string.IsNullOrEmpty(data))
                	data = jsondata[fieldName].Value.ToString();
                switch (fieldType.Name)
                {
	                // Parses Value with bool.TryParse, which accepts only "true" or "false" in any
	                // letter case, so "1" or "0" silently leave the field false.
	                case "Boolean":
						bool boolTemp;
						if (bool.TryParse(jsondata [fieldName].Value, out boolTemp)) {
							fieldInfos [i].SetValue (instance, boolTemp);
						}
						break;
                    // Uses the current culture. Text such as "12.5" fails to parse, logs a warning
                    // and leaves the field 0, while empty text leaves it 0 with no log.
                    case "Int32":
                        int intTemp;
                        if (int.TryParse(data, out intTemp))
                        {
                            fieldInfos[i].SetValue(instance, intTemp);
                        }
                        else if (!string.IsNullOrEmpty(data))
						{
							JJDebug.LogWarning("Can't parse data to Int32 : " + data);
						}
                        break;
					// Same rule as Int32 but for long fields: a warning is logged only when the
					// text is non-empty and unparsable.
					case "Int64":
						long longTemp;
						if (long.TryParse(data, out longTemp))
						{
							fieldInfos[i].SetValue(instance, longTemp);
						}
						else if (!string.IsNullOrEmpty(data))
						{
							JJDebug.LogWarning("Can't parse data to Int64 : " + data);
						}
						break;
					// Negative text such as "-1" does not parse as ulong, so the field stays 0 and
					// a warning is logged.
					case "UInt64":
						ulong ulongTemp;
						if (ulong.TryParse(data, out ulongTemp))
						{
							fieldInfos[i].SetValue(instance, ulongTemp);
						}
						else if (!string.IsNullOrEmpty(data))
						{
							JJDebug.LogWarning("Can't parse data to Int32 : " + data);
						}
						break;
                    // Always assigns, so a missing key yields an empty string rather than null.
                    case "String":
                        fieldInfos[i].SetValue(instance, data);
                        break;
                    // Parsed with the invariant culture, so "1.5" reads as 1.5 even where the
                    // device locale uses a decimal comma; empty text leaves 0 with no log.
                    case "Single":
                        float floatTemp;
                        if (float.TryParse(jsondata[fieldName].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatTemp))
                        {
                            fieldInfos[i].SetValue(instance, floatTemp);
                        }
                        else if(!string.IsNullOrEmpty(jsondata[fieldName].Value))
                        {
							JJDebug.LogWarning("Can't parse data to Single : " + jsondata[fieldName].Value);
						}
                        break;
                    // The conversion itself, and what an absent key yields, are left entirely to
                    // JsonUtil.Parse.
                    case "DateTime":
						var time = new DateTime ();
						JsonUtil.Parse (jsondata, fieldName, out time);
						fieldInfos [i].SetValue (instance, time);
						break;
					// Reads UserBase fields from the same JSON object as the parent rather than
					// from a child key, so the user's keys sit beside the parent's own keys.
					case "UserBase":
						var user = JsonParser(typeof(UserBase), jsondata);
						fieldInfos[i].SetValue (instance, user);
						break;
					// This and the UserTutorialProgress case below parse the child object stored
					// under the field's key, unlike the UserBase case above.
					case "RStage_Result_Info":
						var Reward = JsonParser(typeof(RStage_Result_Info), jsondata[fieldName]);
						fieldInfos[i].SetValue (instance, Reward);
						break;
					case "UserTutorialProgress":
						var reqRUserTutorialProgress = JsonParser(typeof(UserTutorialProgress), jsondata[fieldName]);
						fieldInfos[i].SetValue (instance, reqRUserTutorialProgress);
						break;

                    // Re-parses the field's text as JSON, so the key's value is expected to be a
                    // JSON document written as a string.
                    case "JSONNode":
                        var node = JSONNode.Parse(data);
                        fieldInfos[i].SetValue(instance, node);
                        break;

                    // Wraps the child node itself, without converting it to text first.
                    case "JSONNodeValue":
                        var nodevalue = new JSONNodeValue(jsondata[fieldName]);
                        fieldInfos[i].SetValue(instance, nodevalue);
                        break;

                    // RBallDeck, notice, banner and RBallBook fields are all built from the parent
                    // JSON object, like UserBase, not from a child key.
                    case "RBallDeck":
                        var deck = JsonParser(typeof(RBallDeck), jsondata) as RBallDeck;
                        fieldInfos[i].SetValue(instance, deck);
                        break;
					case "notice":
						var noticeData = JsonParser(typeof(notice), jsondata) as notice;
						fieldInfos[i].SetValue(instance, noticeData);
						break;
					case "banner":
						var bannerData = JsonParser(typeof(banner), jsondata) as banner;
						fieldInfos[i].SetValue(instance, bannerData);
						break;
					// A node whose Value is the text "null" leaves the field unset; anything else
					// is parsed recursively from the child node.
					case "informationData":
						if(jsondata [fieldName].Value == "null")
							break;
						
						var informationData = JsonParser(typeof(informationData), jsondata [fieldName]) as informationData;
						fieldInfos[i].SetValue(instance, informationData);
						break;
                    case "RBallBook":
                        var book = JsonParser(typeof(RBallBook), jsondata) as RBallBook;
                        fieldInfos[i].SetValue(instance, book);
                        break;
					// Accepts "x:y" or "x^y" with invariant-culture floats. "1.5:2" gives (1.5, 2)
					// and "3^4" gives (3, 4). "1:2:3" gives three pieces on ':' and one on '^', so
					// the field is left at its default.
					case "Vector2":
						string[] temp = data.Split(new char[] { ':' } );
						
						if(temp == null || temp.Length != 2)
							temp = data.Split(new char[] { '^' } );

						if(temp == null || temp.Length != 2)
							break;

						float vecX, vecY;
						if(!float.TryParse(temp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out vecX) || !float.TryParse(temp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out vecY))
							break;

						Vector2 vec2 = new Vector2(vecX, vecY);
						fieldInfos[i].SetValue(instance, vec2);
						break;
                    // Any type not named above falls through here, and only enums are handled.
                    // Other class or struct fields keep their defaults.
                    default:
                        if (fieldType.IsEnum)
                        {
                            try
                            {
                                // Enum.IsDefined with a string checks member names only.
                                // "USER_LEVEL" is parsed by name, while "1" is not a name and goes
                                // to the integer conversion.
                                if (Enum.IsDefined(fieldType, data))
                                {
                                    fieldInfos[i].SetValue(instance, Enum.Parse(fieldType, data));
                                }
                                else
                                {
                                    fieldInfos[i].SetValue(instance, Util.StringToint(data));
                                }
                            }
                            catch
                            {
                                // Any failure while parsing or assigning the enum is logged with
                                // the type and the text, and the field keeps its previous value.
                                JJDebug.LogError("[Error] Enum Parse Type : " + fieldType + " Value : " + data);
                            }
                        }
                        break;
                }

            }
        }

        // Returned as object, so callers cast it back to the type they passed in.
        return instance;
    }
}
