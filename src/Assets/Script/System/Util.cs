/*
 * Static helpers shared across screens. Localized text comes from the LocaleDataManager singleton,
 * and resource paths are built from the _imgPaths format templates and then loaded or parented
 * under a Transform. The user-data checks compare UserDataManager values with costs or limits;
 * when a value falls short they open a UIManager popup and return false. Delegates are called
 * through the null-safe Invoke overloads. Apart from static readonly tables it keeps no state, but
 * Set_UUID and Get_UUID write UserDataManager.UUID, and Set_UUID also writes PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Util
{
    /// <summary>
    /// Raw cost-type numbers that TypeIdCountToLocale and TypeIdCountToThumbnail test before any
    /// COST_TYPE cast; each one selects its own locale sheet or image lookup.
    /// </summary>
    const int COST_BALL = 8;
    const int COST_EQUIP = 9;
    const int COST_USEITEM = 10;
    /// <summary>
    /// Compared with a use item's status_type to recognize stamina items in IsStockSteminaItem.
    /// </summary>
    const int STATUS_STAMINA = 6;
    /// <summary>
    /// PlayerPrefs key under which Set_UUID stores the UUID and Get_UUID reads it.
    /// </summary>
    const string KEY_UUID = "UUID";
    const string WEBVIEW_POPUP = "prefab_ui_dlg_webview";
    const string MAXEQUIP_POPUP = "prefab_ui_dlg_maxequip";

    /// <summary>
    /// Format templates keyed by path type, where {0} takes the resource name: MONSTER with m01
    /// gives Image/Monster/Monster/m01.png. BALL_CONTROLLER has no placeholder, so any name passed
    /// with it is ignored.
    /// </summary>
    static readonly Dictionary<IMG_PATH_TYPE, string> _imgPaths = new Dictionary<IMG_PATH_TYPE, string>
    {
        { IMG_PATH_TYPE.MONSTER, "Image/Monster/Monster/{0}.png" },
        { IMG_PATH_TYPE.BALL, "Image/Monster/Ball/{0}.png" },
        { IMG_PATH_TYPE.BALL_THUMBNAIL, "Image/Monster/Thumbnail/{0}.png" },
        { IMG_PATH_TYPE.BALL_TYPE, "Image/Ui/BallType/{0}.png" },
        { IMG_PATH_TYPE.ELEMENTAL, "Image/Ui/Elemental/ui_attribute_{0}.png" },
        { IMG_PATH_TYPE.IMG_FONT, "Image/Ui/ImageFont/{0}.png" },
        { IMG_PATH_TYPE.BOX_IMAGE, "Image/Ui/Box/{0}.png" },
        { IMG_PATH_TYPE.WELLET, "Image/Ui/Wallet/{0}.png" },
        { IMG_PATH_TYPE.ADVENTURE, "Image/Ui/Adventure/{0}.png" },
        { IMG_PATH_TYPE.MATERIAL, "Image/Ui/Material/{0}.png" },
        { IMG_PATH_TYPE.ZONE, "Image/Ui/Zone/{0}.png" },
        { IMG_PATH_TYPE.EQUIP, "Image/Ui/Equip/{0}.png" },
        { IMG_PATH_TYPE.BANNER, "Image/Ui/Banner/{0}.png" },
        { IMG_PATH_TYPE.RARITY, "Image/Ui/Rarity/{0}.png" },
        { IMG_PATH_TYPE.GACHA, "Image/Ui/Gacha/{0}.png" },
        { IMG_PATH_TYPE.STATUS_ICON, "Image/Ui/Status/{0}.png" },
        { IMG_PATH_TYPE.WEAK_ICON, "Image/Ui/ETC/{0}.png" },
        { IMG_PATH_TYPE.GIMMIK, "Prefab/Gimmick/{0}.prefab" },
        { IMG_PATH_TYPE.STAGE_BG, "Prefab/InGame/{0}.prefab" },
        { IMG_PATH_TYPE.BALL_CONTROLLER, "Prefab/InGame/BallController.prefab" },
    };

    /// <summary>
    /// Indexed by elemental id, with NONE at index 0.
    /// </summary>
    static readonly string[] _elementals = { "NONE", "FIRE", "WATER", "EARTH", "WIND", "LIGHT", "DARK" };

    #region locale
    public static string Dial_Locale(LOCALE_INDEX index)
    {
        return Dial_Locale((int)index);
    }

    public static string Dial_Locale(int id)
    {
        // The id is the row in the dial_locale sheet; the LOCALE_INDEX overload passes its enum
        // value as that id.
        return Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, id);
    }

    public static string TypeIdCountToLocale(TypeIdCount info)
    {
        LocaleDataManager locale = Singletone<LocaleDataManager>.Instance;

        // The three raw constants are matched first, and each names the item by its Id in the
        // matching sheet. MATERIAL also names by Id. Every other type is named by its Type number
        // in cost_type_locale, so the Id is ignored there.
        switch (info.Type)
        {
            case COST_BALL: return locale.GetFirstString(LOCALE_DATA.ball_name_locale, info.Id);
            case COST_EQUIP: return locale.GetFirstString(LOCALE_DATA.equip_name_locale, info.Id);
            case COST_USEITEM: return locale.GetFirstString(LOCALE_DATA.useitem_name_locale, info.Id);
        }

        if ((COST_TYPE)info.Type == COST_TYPE.MATERIAL)
            return locale.GetFirstString(LOCALE_DATA.materials_name_locale, info.Id);

        return locale.GetFirstString(LOCALE_DATA.cost_type_locale, info.Type);
    }

    public static string[] UseItem_Desc_Locale(static_item_item item)
    {
        LocaleDataManager locale = Singletone<LocaleDataManager>.Instance;

        // Returns the name, description and message in that order; in the description, {0} takes
        // item.value and {1} takes continue_time.
        return new string[]
        {
            locale.GetFirstString(LOCALE_DATA.useitem_name_locale, item.useitem_id),
            string.Format(locale.GetFirstString(LOCALE_DATA.useitem_desc_locale, item.useitem_id), item.value, item.continue_time),
            locale.GetFirstString(LOCALE_DATA.useitem_msg_locale, item.useitem_id),
        };
    }

    public static void SplitStageName(int stageId, ref string header, ref string description)
    {
        SplitName(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.stage_name_locale, stageId), ref header, ref description);
    }

    public static void SplitZoneName(int zoneId, ref string header, ref string description)
    {
        SplitName(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.zone_master_locale, zoneId), ref header, ref description);
    }

    static void SplitName(string name, ref string header, ref string description)
    {
        // Splits only at the first '^' or newline because the count is 2: "Forest^Deep woods"
        // gives the header Forest and the description "Deep woods". With no separator the
        // description is empty, and a null name gives two empty strings.
        string[] parts = (name ?? string.Empty).Split(new char[] { '^', '\n' }, 2);
        header = parts[0].Trim();
        description = parts.Length > 1 ? parts[1].Trim() : string.Empty;
    }

    public static Skill_Info Get_Skill_Info(int skillId, int skillLevel)
    {
        static_skill_element_item data = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(skillId);
        // Unknown skill ids return null, so callers must check the result before using it.
        if (data == null)
            return null;

        // The passive sheets are the default; ACTIVE switches to the active sheets and FIELD to
        // the leader skill sheets.
        LOCALE_DATA nameSheet = LOCALE_DATA.passive_skill_name_locale;
        LOCALE_DATA descSheet = LOCALE_DATA.passive_skill_desc_locale;

        if (data.type == TypeSkill.ACTIVE)
        {
            nameSheet = LOCALE_DATA.active_skill_name_locale;
            descSheet = LOCALE_DATA.active_skill_desc_locale;
        }
        else if (data.type == TypeSkill.FIELD)
        {
            nameSheet = LOCALE_DATA.leader_skill_name_locale;
            descSheet = LOCALE_DATA.leader_skill_desc_locale;
        }

        Skill_Info info = new Skill_Info();
        info.Skill_Id = skillId;
        info.Skill_Level = skillLevel;
        info.Skill_Name = Singletone<LocaleDataManager>.Instance.GetFirstString(nameSheet, skillId);
        info.Skill_Infomation = Singletone<LocaleDataManager>.Instance.GetFirstString(descSheet, skillId);
        // The STATUS_ICON template takes skill_ plus the thumbnail index: index 3 gives
        // Image/Ui/Status/skill_3.png.
        info.Skill_Thumbnail = string.Format(Get_ImgPath(IMG_PATH_TYPE.STATUS_ICON), "skill_" + data.thumbnail_Index);
        return info;
    }

    public static string GetElemental(int elementalId)
    {
        // Ids outside the table, negative ones included, read as NONE: 1 gives FIRE and 9 gives
        // NONE.
        return elementalId >= 0 && elementalId < _elementals.Length ? _elementals[elementalId] : _elementals[0];
    }
    #endregion

    #region resource
    public static string Get_ImgPath(IMG_PATH_TYPE type)
    {
        // Throws KeyNotFoundException for a type missing from _imgPaths; this overload returns the
        // template with {0} still in it, for the caller to format.
        return _imgPaths[type];
    }

    public static string Get_ImgPath(IMG_PATH_TYPE type, string name)
    {
        return string.Format(_imgPaths[type], name);
    }

    public static string GetRarityImg_Path(int rarity, int type = 1)
    {
        // The type comes first in the file name: rarity 5 with the default type 1 gives
        // Image/Ui/Rarity/rarity_1_5.png.
        return Get_ImgPath(IMG_PATH_TYPE.RARITY, string.Format("rarity_{0}_{1}", type, rarity));
    }

    public static string TypeIdCountToThumbnail(TypeIdCount info)
    {
        // Balls use their resource_name and use items their thumbnail_name, each falling back to
        // the Id text when the table has no row. Equipment images are named directly by Id.
        switch (info.Type)
        {
            case COST_BALL:
                static_ball_item ball = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(info.Id);
                return Get_ImgPath(IMG_PATH_TYPE.BALL_THUMBNAIL, ball == null ? info.Id.ToString() : ball.resource_name);
            case COST_EQUIP:
                return Get_ImgPath(IMG_PATH_TYPE.EQUIP, info.Id.ToString());
            case COST_USEITEM:
                static_item_item item = Singletone<DataTableManager>.Instance.useitem_table_DataTable.GetData(info.Id);
                return Get_ImgPath(IMG_PATH_TYPE.WELLET, item == null ? info.Id.ToString() : item.thumbnail_name);
        }

        if ((COST_TYPE)info.Type == COST_TYPE.MATERIAL)
        {
            // Scans the material table in order for the first row whose materials_id matches; with
            // no match, control falls through to the wallet image below.
            foreach (static_materials_item material in Singletone<DataTableManager>.Instance.material_table_DataTable.List)
            {
                if (material.materials_id == info.Id)
                    return Get_ImgPath(IMG_PATH_TYPE.MATERIAL, material.thumbnail_name);
            }
        }

        // Every other type uses its COST_TYPE name as the wallet image name; a Type number with no
        // enum member formats as the number itself.
        return Get_ImgPath(IMG_PATH_TYPE.WELLET, ((COST_TYPE)info.Type).ToString());
    }

    public static string RewardToThumbnail(RReward reward)
    {
        return TypeIdCountToThumbnail(new TypeIdCount(reward.type, reward.id, reward.amount));
    }

    public static string BaseRewardToThumbnail(RReward reward)
    {
        // Thumbnails depend only on type and id, so the count passed is just carried along. This
        // variant shows the reward's base_type and base_id instead of its own.
        return TypeIdCountToThumbnail(new TypeIdCount(reward.base_type, reward.base_id, 1));
    }

    public static string Get_Prefab_Path(string name)
    {
        return string.Format("Prefab/Ui/PopUp/{0}.prefab", name);
    }

    public static string MakeUiTagName(string path)
    {
        // Prefab/Ui/PopUp/prefab_ui_dlg_webview.prefab gives prefab_ui_dlg_webview.
        return Path.GetFileNameWithoutExtension(path);
    }

    public static Sprite LoadTextureToSprite(string path)
    {
        // Resources.Load takes paths relative to a Resources folder with no extension, so
        // Image/Monster/Ball/b1.png loads as Image/Monster/Ball/b1. A missing asset or one that is
        // not a sprite gives null.
        string resourcePath = Path.ChangeExtension(path, null);
        return Resources.Load<Sprite>(resourcePath);
    }

    public static GameObject SettingGameObject(Transform parent, string path)
    {
        // The as cast gives null when Create returns nothing or something other than a GameObject;
        // the caller then gets null and nothing is parented.
        GameObject obj = ResourceManager.Instance.Create(path, false) as GameObject;
        if (obj == null)
            return null;

        LinkTransform(parent, obj.transform);
        return obj;
    }

    public static void CreateBG(Transform parent, int backgroundId)
    {
        // The created object is not returned; backgroundId 3 loads Prefab/InGame/BG/bg_3.prefab.
        SettingGameObject(parent, string.Format("Prefab/InGame/BG/bg_{0}.prefab", backgroundId));
    }

    public static GameObject CreateWaveObject(Transform parent, int waveId)
    {
        GameObject wave = SettingGameObject(parent, "Prefab/InGame/Wave.prefab");
        if (wave != null)
            wave.name = string.Format("Wave_{0}", waveId);
        return wave;
    }

    public static string GetWaveEffectName(int waveIndex)
    {
        // Wave indexes start at 0 while effect names start at 1: index 0 gives prefab_eff_wave_1.
        return string.Format("prefab_eff_wave_{0}", waveIndex + 1);
    }

    public static void ShowInstantItem(string effectName, Vector3 worldPos, float showTime, Action onFinish)
    {
        EffectManager effectManager = SingletoneMonobehaviour<EffectManager>.Instance;
        effectManager.ActiveEffectByWorldPosition(effectName, 0, worldPos, Quaternion.identity);
        // The timer coroutine runs on the EffectManager object, so it stops if that object is
        // disabled or destroyed, and onFinish then never runs. The effect itself is not hidden
        // here.
        effectManager.StartCoroutine(InvokeAfter(showTime, onFinish));
    }

    static IEnumerator InvokeAfter(float seconds, Action action)
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 holds back the callback.
        yield return new WaitForSeconds(seconds);
        Invoke(action);
    }
    #endregion

    #region transform
    public static void LinkTransform(Transform parent, Transform child)
    {
        // With worldPositionStays false the child keeps its local values, and the lines below
        // reset them so it sits at the parent's origin with unit scale. A null parent moves the
        // child to the scene root and leaves its layer unchanged.
        child.SetParent(parent, false);
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;

        if (parent != null)
            child.gameObject.layer = parent.gameObject.layer;
    }

    public static void RemoveChildren(Transform parent)
    {
        // Walks backward and detaches each child before Destroy, because Destroy only takes effect
        // at the end of the frame. Detaching drops childCount at once, so new children added in
        // the same frame are not counted with the old ones.
        for (int i = parent.childCount - 1; i >= 0; --i)
        {
            GameObject child = parent.GetChild(i).gameObject;
            child.transform.SetParent(null);
            UnityEngine.Object.Destroy(child);
        }
    }

    public static void SwapSiblingIndex(Transform a, Transform b)
    {
        // Both indexes are read before either move because each move shifts the siblings in
        // between: [a, x, b] becomes [x, b, a] and then [b, x, a], a true swap. Both transforms
        // must share a parent.
        int indexA = a.GetSiblingIndex();
        int indexB = b.GetSiblingIndex();
        a.SetSiblingIndex(indexB);
        b.SetSiblingIndex(indexA);
    }

    public static void NullCheckSetActive(GameObject obj, bool active)
    {
        if (obj != null)
            obj.SetActive(active);
    }

    public static float GetAnimationLength(Animator animator, string clipName)
    {
        if (animator == null || animator.runtimeAnimatorController == null)
            return 0f;

        // Returns the length of the first clip with exactly that name, or 0 when there is no
        // controller or no match.
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
        {
            if (clip.name == clipName)
                return clip.length;
        }
        return 0f;
    }
    #endregion

    #region invoke
    /// <summary>
    /// Null-safe delegate calls, so events with no subscribers, such as
    /// ObservableValue.OnChangeEvent, can be raised without a check.
    /// </summary>
    public static void Invoke(Action action)
    {
        if (action != null)
            action();
    }

    public static void Invoke<T>(Action<T> action, T value)
    {
        if (action != null)
            action(value);
    }

    /// <summary>
    /// When value2 is omitted it defaults to default(T2).
    /// </summary>
    public static void Invoke<T1, T2>(Action<T1, T2> action, T1 value1, T2 value2 = default(T2))
    {
        if (action != null)
            action(value1, value2);
    }
    #endregion

    #region user data
    public static bool Cost_Check(COST_TYPE type)
    {
        // Shows the lick_msg dialog filled with the localized cost-type name and always returns
        // false. An expression of the form "enough || Cost_Check(type)" therefore shows the dialog
        // and yields false only when the amount is short.
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty,
            string.Format(Dial_Locale(LOCALE_INDEX.lick_msg), Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.cost_type_locale, (int)type)));
        return false;
    }

    public static bool Cost_Check(COST_TYPE type, int amount)
    {
        int have = 0;

        switch (type)
        {
            case COST_TYPE.COIN: have = UserDataManager.Coin.Value; break;
            // Bought and gift golden balls count together: 10 plus 5 gift covers a cost of 15.
            case COST_TYPE.GOLDEN_BALL: have = UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value; break;
            case COST_TYPE.MONPIN_POINT: have = UserDataManager.MonpinPoint.Value; break;
            case COST_TYPE.STAMINA: have = UserDataManager.Stemina.Value; break;
            // Types without a balance here, MATERIAL among them, pass with no check; materials are
            // checked through the TypeIdCount overload.
            default: return true;
        }

        // With 100 coins, a cost of 150 shows the dialog and returns false; a cost of 100 passes.
        return have >= amount || Cost_Check(type);
    }

    public static bool Cost_Check(COST_TYPE type, TypeIdCount cost)
    {
        if (type != COST_TYPE.MATERIAL)
            return Cost_Check(type, cost.Count);

        // Materials are checked per id against Victim_Count; a material the user does not own
        // shows the dialog.
        MyMaterial material = UserDataManager.MaterialInfos.GetData(cost.Id);
        return (material != null && material.Victim_Count.Value >= cost.Count) || Cost_Check(type);
    }

    public static bool Check_Inven(int addCount)
    {
        // With 95 items, adding 6 against a limit of 100 gives 101, which opens the max-equip
        // popup and returns false; a total of exactly 100 passes.
        if (UserDataManager.ItemInfos.List.Count + addCount <= UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP])
            return true;

        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp(MAXEQUIP_POPUP, (Action<int, object>)null);
        return false;
    }

    public static bool Check_Max_Extend_Inven()
    {
        int maxEquip;
        SimpleJSON.JSONNode config = Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP);
        // True when the current equipment limit has reached the configured max_equip; a missing or
        // non-numeric value gives false.
        return int.TryParse(config["max_equip"].Value, out maxEquip) && UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP] >= maxEquip;
    }

    public static void Extend_Inven(Action<object[]> callBack)
    {
        // int.Parse throws if expand_golden_ball is missing or not a number. When golden balls are
        // short, nothing is sent and callBack never runs.
        int cost = int.Parse(Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_golden_ball"].Value);
        if (!Cost_Check(COST_TYPE.GOLDEN_BALL, cost))
            return;

        // callBack receives what TestServer returns for this request; this method changes no local
        // balance or limit itself.
        QPacket packet = new QPacket("expandEquipInventoryPage", PACKET_TYPE.POST);
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, callBack);
    }

    public static bool IsStockSteminaItem()
    {
        foreach (TypeIdCount item in UserDataManager.UseItemInfos.GetItemList())
        {
            static_item_item data = Singletone<DataTableManager>.Instance.useitem_table_DataTable.GetData(item.Id);
            // Returns true as soon as one owned stack of a stamina-type item has a count above 0.
            if (data != null && data.status_type == STATUS_STAMINA && item.Count > 0)
                return true;
        }
        return false;
    }

    public static int GetClearMissionCount(int stageId)
    {
        RStage_Result_Info info;
        if (!UserDataManager.stage_clearinfo.TryGetValue(stageId, out info))
            return 0;

        int count = 0;
        // A star flag counts only when it is exactly "y": y, n, y gives 2. A stage with no clear
        // record gives 0.
        foreach (string star in new string[] { info.star1, info.star2, info.star3 })
        {
            if (star == "y")
                ++count;
        }
        return count;
    }

    public static ulong GetStageHighScore(int stageId)
    {
        RStage_Result_Info info;
        // A stage that has never been cleared reports 0.
        return UserDataManager.stage_clearinfo.TryGetValue(stageId, out info) ? info.high_score : 0;
    }

    public static void Set_NewCount(Text label, int count)
    {
        // The label's parent is the badge, shown only for positive counts; 150 reads 99+ and 7
        // reads 7.
        label.transform.parent.gameObject.SetActive(count > 0);
        label.text = count > 99 ? "99+" : count.ToString();
    }

    // joined: the device keeps the native session it joined in as its UUID, the one id the server and the device share then
    public static void Set_UUID()
    {
        UserDataManager.UUID = UserDataManager.nativeSessionId;
        // Save writes PlayerPrefs to disk at once instead of waiting for the application to quit.
        PlayerPrefs.SetString(KEY_UUID, UserDataManager.UUID);
        PlayerPrefs.Save();
    }

    public static string Get_UUID()
    {
        // Also overwrites UserDataManager.UUID, and returns an empty string when Set_UUID has
        // never stored a value.
        UserDataManager.UUID = PlayerPrefs.GetString(KEY_UUID, string.Empty);
        return UserDataManager.UUID;
    }

    public static string Convert_UserID(string userId)
    {
        if (string.IsNullOrEmpty(userId))
            return string.Empty;

        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < userId.Length; ++i)
        {
            // Inserts a hyphen before every third character after the first: 123456789 becomes
            // 123-456-789 and 1234 becomes 123-4.
            if (i > 0 && i % 3 == 0)
                builder.Append('-');
            builder.Append(userId[i]);
        }
        return builder.ToString();
    }
    #endregion

    #region sound
    public static void PlayBgm(GAME_UI_STATE state)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM();
    }

    public static void PlayStageBgm(int stageId, int waveIndex)
    {
        static_stage_item stage = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(stageId);
        if (stage == null || stage.sound_prefab == null || stage.sound_prefab.Count == 0)
            return;

        // Clamps the wave index into the track list so later waves reuse the last track: wave 5
        // with 3 tracks plays index 2, and -1 plays index 0. A stage with no tracks starts no new
        // music.
        int index = Mathf.Clamp(waveIndex, 0, stage.sound_prefab.Count - 1);
        SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM((SOUND_INDEX)stage.sound_prefab[index]);
    }
    #endregion

    #region string
    public static int StringToint(string value)
    {
        int result;
        // Whole numbers parse directly. Decimals parse with the invariant culture and truncate
        // toward zero, so "3.7" gives 3 and "-2.9" gives -2. Anything else gives 0.
        if (int.TryParse(value, out result))
            return result;

        float fResult;
        return float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fResult) ? (int)fResult : 0;
    }

    public static List<int> Convet_To_Int_List(string value)
    {
        List<int> list = new List<int>();
        foreach (string item in Split_List(value))
            list.Add(int.Parse(item));
        return list;
    }

    public static List<ulong> Convet_To_Ulong_List(string value)
    {
        List<ulong> list = new List<ulong>();
        foreach (string item in Split_List(value))
            list.Add(ulong.Parse(item));
        return list;
    }

    static string[] Split_List(string value)
    {
        // Both ',' and '^' separate entries and empty entries are dropped: "1,2^3,," gives 1, 2
        // and 3.
        return (value ?? string.Empty).Split(new char[] { ',', '^' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public static bool IsInvalidString(string value, bool allowEmpty = false)
    {
        // A null or empty value counts as invalid unless allowEmpty is set.
        if (string.IsNullOrEmpty(value))
            return !allowEmpty;

        foreach (char c in value)
        {
            // Rejects control and surrogate characters, so characters outside the basic plane such
            // as many emoji fail, along with angle brackets, both quote marks and backslash.
            if (char.IsControl(c) || char.IsSurrogate(c) || c == '<' || c == '>' || c == '\'' || c == '"' || c == '\\')
                return true;
        }
        return false;
    }

    // a nickname longer than this is refused as too long (the callers then check its characters with IsInvalidString)
    const int MAX_NICKNAME_LENGTH = 12;

    public static bool IsInvalidNickName(string value)
    {
        // Only the length is checked: 13 characters fail, 12 pass, and null is not refused here.
        return value != null && value.Length > MAX_NICKNAME_LENGTH;
    }

    public static string GetMd5Hash(string value)
    {
        using (MD5 md5 = MD5.Create())
        {
            // The result is the MD5 of the UTF-8 bytes as 32 lowercase hex characters.
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
            StringBuilder builder = new StringBuilder();
            foreach (byte b in hash)
                builder.Append(b.ToString("x2"));
            return builder.ToString();
        }
    }

    public static bool FileWrite(string path, string text, bool append, Encoding encoding)
    {
        try
        {
            // When append is false the file is overwritten. The writer is closed even if Write
            // throws, and any error is logged and returned as false.
            using (StreamWriter writer = new StreamWriter(path, append, encoding))
                writer.Write(text);
            return true;
        }
        catch (Exception e)
        {
            JJDebug.LogError(e.Message);
            return false;
        }
    }
    #endregion

    #region popup
    public static void Open_NoticePopup(string url, Action<int, object> callBack)
    {
        // The web view popup takes [url, postData, title]; the plain overloads leave the post data
        // and title null.
        Open_NoticePopup(new object[] { url, null, null }, callBack);
    }

    public static void Open_NoticePopup(object[] param, Action<int, object> callBack)
    {
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp(WEBVIEW_POPUP, param, callBack);
    }

    public static void Open_WebView(string url, Action<int, object> callBack)
    {
        Open_NoticePopup(new object[] { url, null, null }, callBack);
    }

    public static void Open_WebView(string url, string postData, LOCALE_INDEX title, Action<int, object> callBack)
    {
        // The title is resolved from a dial_locale entry before the popup opens.
        Open_NoticePopup(new object[] { url, postData, Dial_Locale(title) }, callBack);
    }

    public static void QuitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    #endregion
}
