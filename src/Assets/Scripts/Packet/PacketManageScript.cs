/*
 * Declares the plain data records the client's packet layer works with. UserBase is a user
 * snapshot holding its owned collections, and nested records such as RFriendInfo, RPostBox,
 * RAdventure and RStage_Result_Info are reused inside many per-request "Page" classes. Most of
 * those Page classes pair an int retcode with their payload. Loosely typed parts stay as
 * SimpleJSON JSONNode values for later reading. getStaticGameDataPage holds dozens of JSONNode
 * lists, and its DataTable and LocaleTable methods lazily build string-keyed dictionaries over
 * them, so those lists must be assigned before either method is first called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Scalar fields default to 0, null or DateTime.MinValue until filled. In this class user_idx is a
/// ulong, while records below use int for similarly named ids (RFriendInfo.user_idx,
/// UserTutorialProgress.user_id), so values need conversion when moved between them.
/// </summary>
[System.Serializable]
public class UserBase
{
    public ulong    user_idx;
    public string   user_id;
    public string   nick_name;
    public int      level;
    public int      exp;
    public int      golden_ball;
    public int      bonus_golden_ball;
    public int      action_force;
    public int      max_action_force;
    /// <summary>
    /// An unassigned DateTime is a struct and cannot be null; it reads as DateTime.MinValue, which
    /// is how an unfilled last_charge_time, nick_name_date or server_time shows up.
    /// </summary>
    public DateTime last_charge_time;
    public int      monpin_point;
    public int      coin;
    public int      ingame_ball_slot;
    public int      max_equip;
    public int      max_friend;
    public string   nativeUserId;
    public string   room_key;
    public string   server_ip;
    public string   server_port;
    public int      multi_ticket;
    public int      isBirthDayRegister;
    public string   comment;
    public DateTime nick_name_date;
    public string   lastLoginUDID;
    public DateTime server_time;
    public int tutorialStep;
    /// <summary>
    /// Every list from here down starts as an empty List rather than null, so a fresh UserBase can
    /// be iterated without null checks. That holds only until something assigns null over a field.
    /// login_Attend keeps raw JSONNode entries, unlike the typed lists after it.
    /// </summary>
    public List<JSONNode> login_Attend = new List<JSONNode> ();
    public List<RBallInfo>       tbl_user_ball = new List<RBallInfo> ();
    public List<RBallDeck>       tbl_user_ball_deck = new List<RBallDeck> ();
    public List<RBallBook>       tbl_user_ball_book = new List<RBallBook> ();
    public List<RMaterial>       tbl_user_victim = new List<RMaterial> ();
    public List<RUseItem>        tbl_user_item = new List<RUseItem> ();
    public List<REquipInfo>      tbl_equip = new List<REquipInfo> ();
    public List<RUserBuff>       tbl_user_use_item = new List<RUserBuff> ();
    public List<RStage_Result_Info> tbl_user_stage = new List<RStage_Result_Info>();
    public List<UserTutorialProgress> user_tutorial = new List<UserTutorialProgress>();
}
/// <summary>
/// Unlike UserBase, this class has no Serializable attribute. It keeps created_at and updated_at as
/// raw strings, so any conversion to DateTime is left to the code that reads them.
/// </summary>
public class UserTutorialProgress
{
    public int id;
    public int user_id;
    public int tutorial_id;
    public int tutorial_step;
    public string created_at;
    public string updated_at;
}
[System.Serializable]
public class RFriendInfo
{
    /// <summary>
    /// None of the List fields in this class has an initializer, so upgrade_slot_list,
    /// before_upgrade_slot_list and equip_info stay null until assigned, and readers have to check
    /// for null. Note the mixed id types: friend_idx and ball_key are ulong but user_idx is int.
    /// </summary>
    public ulong          friend_idx;
    public DateTime    next_gift_time;
    public int         user_level;
    public string      nick_name;
    public ulong       ball_key;
    public int         user_idx;
    public int         ball_id;
    public int         level;
    public int         exp;
    public int         att;
    public int         hp;
    public int         luck;
    public int         speed;
    public int         def;
    public int         limit_breakthrough;
    public int         skill_id;
    public int         select_skill_id;
    public int         skill_level;
    public string      equip_slot;
    public List<List<int>> upgrade_slot_list;
    public List<List<int>> before_upgrade_slot_list;
    public List<REquipInfo> equip_info;
    public bool        is_friend;
    public DateTime    helper_time;
}
/// <summary>
/// cost_type_list, cost_id_list and cost_amount are parallel lists. Entry i of each together makes
/// up one attached item, and Get_Post reads that item back.
/// </summary>
[System.Serializable]
public class RPostBox
{
    public ulong        idx;	                //postbox idx
    public string       title;	            //postbox제목
    public string       message;	            //postbox메시지
    public List<int>    cost_type_list;		//postbox당 타입
    public List<int>    cost_id_list;		//postbox에 담은 아이템 아이디
    public List<int>    cost_amount;		//postbox에 담은 갯수
    public DateTime     start_date;
    public DateTime     end_date;

    /// <summary>
    /// Builds a TypeIdCount from the same index in all three lists. Example: types [1,2], ids
    /// [10,20], amounts [5,7] gives (2,20,7) for Get_Post(1), and (1,10,5) for Get_Post() since the
    /// index defaults to 0. An index past the end of any of the lists throws
    /// ArgumentOutOfRangeException, so the shortest list sets the valid range. A null list throws
    /// NullReferenceException.
    /// </summary>
    public TypeIdCount Get_Post(int index = 0)
    {
        return new TypeIdCount(cost_type_list[index], cost_id_list[index], cost_amount[index]);
    }
}
/// <summary>
/// ball_list holds ulong keys and has no initializer, so it is null until assigned. is_reward is a
/// string, not a bool, so it has to be compared as text, unlike success.
/// </summary>
[System.Serializable]
public class RAdventure
{
    public int adventure_id;
    public List<ulong> ball_list;
    public int play_id;
    public System.DateTime end_time;
    public string is_reward;
    public bool success;
}
#region ### new buntle server
/// <summary>
/// Shares type, country_code and name with AssetBundleVersionDTO, but here version is an int, and
/// only this class adds is_reward and success. getVersionPage carries the DTO form, not this one.
/// </summary>
[System.Serializable]
public class RBunder_Version
{
    public int          type;                   // 구분(InitType : 1, StageType : 2, MovieType : 3, SoundType : 4)
    public string       country_code;	        // 국가코드
    public string       name;	                // 번들 이름
    public int          version;	            // 번들버젼
    public string       is_reward;
    public bool         success;
}
[System.Serializable]
public class AssetBundleVersionDTO
{
    public int          type;	                // 구분(InitType : 1, StageType : 2, MovieType : 3, SoundType : 4)
    public string       country_code;	        // 국가코드
    public string       name;	                // 번들 이름
    /// <summary>
    /// Because version is text, comparing two versions as strings is not numeric: "10" orders
    /// before "9". Parse to a number before any ordering.
    /// </summary>
    public string       version;	            // 번들버젼
}
#endregion

#region ### Locale 
/// <summary>
/// Holds one id and ui_labels_name pair with a separate string column per locale. A column that was
/// never filled stays null, so a lookup for that language yields null rather than falling back to
/// another.
/// </summary>
[System.Serializable]
public class RLocaleData
{
    public int id;
    public string ui_labels_name;
    public string kor_locale;
    public string eng_locale;
    public string jpn_locale;
    public string chn1_locale;
    public string chn2_locale;
    public string fra_locale;
    public string deu_locale;
    public string ita_locale;
    public string prt_locale;
    public string nld_locale;
    public string sample1_locale;
    public string sample2_locale;
}
#endregion
#region ### adventure_packet
/// <summary>
/// 현재 등록된 모험 리스트 및 서버시간
/// </summary>
public class requestAdventureList
{
    /// <summary>
    /// now_time arrives in the same reply as the list, so each RAdventure.end_time can be measured
    /// against it instead of against the device clock.
    /// </summary>
    public List<RAdventure>            adventure_list;
    public DateTime                 now_time;
}
/// <summary>
/// 등록된 모험 종료시 결과
/// </summary>
public class endAdventure
{
    /// <summary>
    /// reward_list has no initializer and stays null if the reply carries no rewards, so callers
    /// must null-check before iterating.
    /// </summary>
    public List<RReward>            reward_list;
    public int                      retcode;
}
/// <summary>
/// 등록된 모험 시작시 결과
/// </summary>
public class startAdventure
{
    /// <summary>
    /// Apart from retcode, the only payload is the end_time of the adventure just started; there is
    /// no reward or ball list here.
    /// </summary>
    public DateTime                 end_time;
    public int                      retcode;
}
/// <summary>
/// 등록된 모험 철회시 결과
/// </summary>
public class revokeAdventure
{
    /// <summary>
    /// Carries only the result code, with no payload.
    /// </summary>
    public int                      retcode;
}
#endregion

#region ### game_start_end_packet
/// <summary>
/// 인게임 시작시 결과
/// </summary>
public class gameStartPage
{
    /// <summary>
    /// retAction_force and retLast_charge_time mirror the action_force and last_charge_time pair in
    /// UserBase. gamekey and fieldlevel_id are strings, while drop_item_list holds int ids and is
    /// null until assigned.
    /// </summary>
    public int                      retAction_force;
    public DateTime                 retLast_charge_time;
    public List<int>                drop_item_list;
	public string                   gamekey;
	public int                      retcode;
    public string                   fieldlevel_id;
}


public class RBallExp
{
    /// <summary>
    /// key is a ulong, the same type this file uses for ball keys elsewhere (RFriendInfo.ball_key,
    /// getFriendInfoPage.leader_ball_key, RAdventure.ball_list).
    /// </summary>
    public ulong key;
    public int      level;
    public int      exp;
}
public class RStage_Result_Info
{
    public ulong user_idx;
    public int stage_id;
    public int stage_type;
    /// <summary>
    /// The three star fields and the three new_star fields are strings, not bools or ints, so any
    /// check on them is a string comparison.
    /// </summary>
    public string star1;
    public string star2;
    public string star3;
    public string new_star1;
    public string new_star2;
    public string new_star3;
    public DateTime create_date;
    /// <summary>
    /// high_score is a ulong, the same type as gameEndPage.stage_score, so the two compare without
    /// a cast.
    /// </summary>
    public ulong high_score;
}

/// <summary>
/// 인게임 결과에 대한 정보
/// </summary>
public class gameEndPage
{
    /// <summary>
    /// All five RReward lists and ball_info have no initializer and stay null until assigned.
    /// stage_info is a single RStage_Result_Info, whereas UserBase keeps a list of them in
    /// tbl_user_stage.
    /// </summary>
    public int                      user_level;
    public int                      user_exp;
    public int                      stage_id;
    public int                      user_monpin_point;
    public int                      ball_exp;
    public int                      max_stamina;
    public int                      max_friend;
    public int                      stamina;
    public ulong                    stage_score;
    public DateTime                 last_charge_time;
    public List<RBallExp>           ball_info;
    public List<RReward>            bonus_reward;
    public List<RReward>            drop_reward;
    public List<RReward>            result_reward;
    public List<RReward>            slot_reward;
    public List<RReward>            achieve_reward;
    public RStage_Result_Info       stage_info;
    public ulong                    friend_idx;
    public int                      retcode;
}
/// <summary>
/// 계속하기시 결과
/// </summary>
public class continuePage
{
    /// <summary>
    /// Returns two separate balances, bonusGoldenBall and goldenBall, matching the
    /// bonus_golden_ball and golden_ball pair in UserBase.
    /// </summary>
    public int                      bonusGoldenBall;
    public int                      goldenBall;
	public int                      retcode;
}
#endregion

/// <summary>
/// 마지막 유저 선택
/// </summary>
public class setLastUserPage
{
    /// <summary>
    /// setLastUser is kept as a raw JSONNode, so its fields are read by key at use time rather than
    /// bound to a typed class.
    /// </summary>
    public JSONNode setLastUser;
    public int                      retcode;
}

/// <summary>
/// 네이티브 토큰 생성;
/// </summary>
[System.Serializable]
public class createNativeToken : RPacket
{
    /// <summary>
    /// One of the classes here that derive from RPacket; it adds only the token string and retcode.
    /// </summary>
    public string                   nativeToken;
    public int                      retcode;
}
/// <summary>
/// 초기정보
/// </summary>
[System.Serializable]
public class getAppStartInfo : RPacket
{
    /// <summary>
    /// CurrentVer and MinVer are ints, so comparing them is numeric, unlike the string version in
    /// AssetBundleVersionDTO. The bool feature flags default to false when not filled.
    /// </summary>
    public string                   GameServerURL;
    public string                   BundleURL;
    public int                      CurrentVer;
    public int                      MinVer;
    public string                   GameClientURL;
    public bool                     Present;
    public bool                     GameEvent;
    public bool                     Friend;
    public bool                     BundleON;
    public bool                     Equipment;
    public int                      retcode;
    public string                   Continue_url;
    public string                   Regist_url;
}

/// <summary>
/// 네이티브 브릿지
/// </summary>
[System.Serializable]
public class Bridge_Native : RPacket
{
    /// <summary>
    /// Unlike the other RPacket-derived classes in this file, this one has no retcode field, only
    /// the two strings.
    /// </summary>
    public string                   nativeSessionId;
    public string                   sharedSecurityKey;
}
/// <summary>
/// 로그인 정보
/// </summary>
[System.Serializable]
public class getLoginPage : RPacket
{
    /// <summary>
    /// Has exactly the same fields as joinUserPage, so code that consumes userbase can handle
    /// either reply the same way.
    /// </summary>
    public UserBase                 userbase;
    public int                      retcode;
}
/// <summary>
/// 유저생성시 
/// </summary>
[System.Serializable]
public class joinUserPage : RPacket
{
    public UserBase                 userbase;
    public int                      retcode;
}
/// <summary>
/// 동료 데이터 요청
/// </summary>
[System.Serializable]
public class getPeoplePage : RPacket
{
    /// <summary>
    /// Besides retcode, carries a single string, nativeTagName.
    /// </summary>
    public string                   nativeTagName;
    public int                      retcode;
}
/// <summary>
/// 동료 장착
/// </summary>
[System.Serializable]
public class ballDeckConfigurePage
{
    /// <summary>
    /// The three lists are carried as single strings, not List fields, so their contents have to be
    /// split or parsed by whoever reads them.
    /// </summary>
    public string                   ball_idx1_list;
    public string                   ball_idx2_list;
    public string                   ball_idx3_list;
    public int                      retcode;
}
/// <summary>
/// 조각 사용
/// </summary>
[System.Serializable]
public class useItemPage
{
    /// <summary>
    /// materials_list is a string, not a list, so it is parsed by the reader. time is a DateTime
    /// that reads as DateTime.MinValue when unset.
    /// </summary>
    public int                      retcode;
    public int                      status_type;
    public DateTime                 time;
    public int                      value;
    public int                      item_amount;
    public string                    materials_list;
}
/// <summary>
/// 버전체크
/// </summary>
[System.Serializable]
public class getVersionPage
{
    /// <summary>
    /// tbl_bundle_version has no initializer and is null until assigned.
    /// </summary>
    public List<AssetBundleVersionDTO>          tbl_bundle_version;
    public int                                  retcode;
}

[System.Serializable]
public class getStaticGameDataPage : RPacket
{
    /// <summary>
    /// type is the only scalar field. Everything else in this class is a JSONNode list or one of
    /// the two lazily built lookup dictionaries.
    /// </summary>
    public int type;

    #region ### datatable
    /// <summary>
    /// Each list starts empty rather than null. DataTable registers each one under a key equal to
    /// its own field name.
    /// </summary>
    public List<JSONNode> static_achievement_master = new List<JSONNode>();
    public List<JSONNode> static_achievements = new List<JSONNode>();
    public List<JSONNode> static_achive = new List<JSONNode>();
    public List<JSONNode> static_ball = new List<JSONNode>();
    public List<JSONNode> static_ball_boost = new List<JSONNode>();
    public List<JSONNode> static_ball_exp = new List<JSONNode>();
    public List<JSONNode> static_cash = new List<JSONNode>();
    public List<JSONNode> static_equip = new List<JSONNode>();
    public List<JSONNode> static_equip_exp = new List<JSONNode>();
    public List<JSONNode> static_monster = new List<JSONNode>();
    public List<JSONNode> static_skill_element = new List<JSONNode>();
    public List<JSONNode> static_stage = new List<JSONNode>();
    public List<JSONNode> static_stage_reward = new List<JSONNode>();
    public List<JSONNode> static_tbl_game_config = new List<JSONNode>();
    public List<JSONNode> static_user_exp = new List<JSONNode>();
    public List<JSONNode> static_materials = new List<JSONNode>();
    public List<JSONNode> static_synthesis = new List<JSONNode>();
    public List<JSONNode> static_shop_item = new List<JSONNode>();
    public List<JSONNode> static_sound = new List<JSONNode>();
    public List<JSONNode> static_item = new List<JSONNode>();
    public List<JSONNode> static_adventure = new List<JSONNode>();
    public List<JSONNode> static_adventure_info = new List<JSONNode>();
    public List<JSONNode> static_wave_structure_datas = new List<JSONNode>();
    public List<JSONNode> static_stage_structure_datas = new List<JSONNode>();
    public List<JSONNode> static_gimmick = new List<JSONNode>();
    public List<JSONNode> static_limit = new List<JSONNode>();
    public List<JSONNode> static_fieldlevel = new List<JSONNode>();
    public List<JSONNode> static_gacha = new List<JSONNode>();
    public List<JSONNode> static_gacha_group = new List<JSONNode>();
    public List<JSONNode> static_instant_item = new List<JSONNode>();
    public List<JSONNode> static_materials_up = new List<JSONNode>();
    public List<JSONNode> static_tutorial_master = new List<JSONNode>();
    public List<JSONNode> static_daily_reward = new List<JSONNode>();
    public List<JSONNode> static_zone = new List<JSONNode>();
    public List<JSONNode> static_stage_event = new List<JSONNode>();
    public List<JSONNode> static_damage_factor = new List<JSONNode>();
    public List<JSONNode> static_critical_avoid_factor = new List<JSONNode>();
    public List<JSONNode> static_wave_monster_datas = new List<JSONNode>();
    public List<JSONNode> static_wave_gimmick_datas = new List<JSONNode>();
    public List<JSONNode> static_ball_develop_type = new List<JSONNode>();
    public List<JSONNode> LoginBonuses = new List<JSONNode>();
    public List<JSONNode> LoginBonusRewards = new List<JSONNode>();


    /// <summary>
    /// Private and filled only by DataTable, so it is empty exactly until DataTable's first call.
    /// </summary>
    private Dictionary<string, List<JSONNode>> datatable = new Dictionary<string, List<JSONNode>>();
    /// <summary>
    /// Returns a dictionary whose values are the same List objects as the fields, not copies. For
    /// example, DataTable()["static_ball"] is the static_ball list itself, so nodes added through
    /// either one are seen through both. An unknown key such as "static_balls" throws
    /// KeyNotFoundException on the indexer, so TryGetValue is the way to probe.
    /// </summary>
    public Dictionary<string, List<JSONNode>> DataTable()
    {
        // The build runs only while the dictionary is empty, and one pass adds every key, so later
        // calls return the cached dictionary. If a field is reassigned to a new List after the
        // first call, the dictionary keeps pointing at the old list. That is why the lists must be
        // assigned before DataTable is first used.
        if (datatable.Count == 0)
        {
            datatable.Add("static_achievement_master", static_achievement_master);
            datatable.Add("static_achievements", static_achievements);
            datatable.Add("static_achive", static_achive);
            datatable.Add("static_ball", static_ball);
            datatable.Add("static_ball_boost", static_ball_boost);
            datatable.Add("static_ball_exp", static_ball_exp);
            datatable.Add("static_cash", static_cash);
            datatable.Add("static_equip", static_equip);
            datatable.Add("static_equip_exp", static_equip_exp);
            datatable.Add("static_monster", static_monster);
            datatable.Add("static_skill_element", static_skill_element);
            datatable.Add("static_stage", static_stage);
            datatable.Add("static_stage_reward", this.static_stage_reward);
            datatable.Add("static_tbl_game_config", static_tbl_game_config);
            datatable.Add("static_user_exp", static_user_exp);
            datatable.Add("static_materials", static_materials);
            datatable.Add("static_synthesis", static_synthesis);
            datatable.Add("static_shop_item", static_shop_item);
            datatable.Add("static_sound", static_sound);
            datatable.Add("static_item", static_item);
            datatable.Add("static_adventure", static_adventure);
            datatable.Add("static_adventure_info", static_adventure_info);
            datatable.Add("static_wave_structure_datas", static_wave_structure_datas);
            datatable.Add("static_stage_structure_datas", static_stage_structure_datas);
            datatable.Add("static_gimmick", static_gimmick);
            datatable.Add("static_limit", static_limit);
            datatable.Add("static_fieldlevel", static_fieldlevel);
            datatable.Add("static_gacha", static_gacha);
            datatable.Add("static_gacha_group", static_gacha_group);
            datatable.Add("static_instant_item", static_instant_item);
            datatable.Add("static_materials_up", static_materials_up);
            datatable.Add("static_tutorial_master", static_tutorial_master);
            datatable.Add("static_daily_reward", static_daily_reward);
            // These two keys have no static_ prefix, matching their field names exactly, so
            // lookups must use "LoginBonuses" and "LoginBonusRewards" as written. Their insertion
            // point in the middle does not affect lookup.
            datatable.Add("LoginBonuses", LoginBonuses);
            datatable.Add("LoginBonusRewards", LoginBonusRewards);
            datatable.Add("static_zone", static_zone);
            datatable.Add("static_stage_event", static_stage_event);
            datatable.Add("static_damage_factor", static_damage_factor);
            datatable.Add("static_critical_avoid_factor", static_critical_avoid_factor);
            datatable.Add("static_wave_monster_datas", static_wave_monster_datas);
            datatable.Add("static_wave_gimmick_datas", static_wave_gimmick_datas);
            datatable.Add("static_ball_develop_type", static_ball_develop_type);
        }
        return datatable;
    }
    #endregion
    #region ### localetable
    /// <summary>
    /// Each locale list starts empty, and LocaleTable registers it under a key equal to its field
    /// name, following the same pattern as the data tables above.
    /// </summary>
    public List<JSONNode> achivement_locale = new List<JSONNode>();
    public List<JSONNode> active_skill_desc_locale = new List<JSONNode>();
    public List<JSONNode> active_skill_name_locale= new List<JSONNode>();
    public List<JSONNode> adventure_locale= new List<JSONNode>();
    public List<JSONNode> ball_elemental_locale= new List<JSONNode>();
    public List<JSONNode> ball_name_locale= new List<JSONNode>();
    public List<JSONNode> ball_tribe_locale= new List<JSONNode>();  
    public List<JSONNode> ball_type_locale= new List<JSONNode>();    
    public List<JSONNode> box_locale= new List<JSONNode>();          
    public List<JSONNode> cash_locale= new List<JSONNode>();         
    public List<JSONNode> cost_type_locale= new List<JSONNode>();    
    public List<JSONNode> dial_locale= new List<JSONNode>();         
    public List<JSONNode> dial_title_locale= new List<JSONNode>();   
    public List<JSONNode> equip_name_locale= new List<JSONNode>();   
    public List<JSONNode> equip_type_name_locale= new List<JSONNode>();     
    public List<JSONNode> error_locale= new List<JSONNode>();       
    public List<JSONNode> gacha_desc_locale= new List<JSONNode>();   
    public List<JSONNode> gacha_name_locale= new List<JSONNode>();   
    public List<JSONNode> leader_skill_desc_locale= new List<JSONNode>();   
    public List<JSONNode> leader_skill_name_locale= new List<JSONNode>();   
    public List<JSONNode> materials_name_locale= new List<JSONNode>();      
    public List<JSONNode> materials_up_name_locale= new List<JSONNode>();   
    public List<JSONNode> ordinance_desc_locale= new List<JSONNode>();      
    public List<JSONNode> ordinance_name_locale= new List<JSONNode>();      
    public List<JSONNode> skill_upgrade_desc_locale= new List<JSONNode>();  
    public List<JSONNode> passive_skill_desc_locale= new List<JSONNode>();  
    public List<JSONNode> passive_skill_name_locale= new List<JSONNode>();  
    public List<JSONNode> stage_name_locale= new List<JSONNode>();   
    public List<JSONNode> zone_master_locale= new List<JSONNode>();   
    public List<JSONNode> useitem_name_locale= new List<JSONNode>();  
    public List<JSONNode> useitem_msg_locale = new List<JSONNode>();
    public List<JSONNode> useitem_desc_locale= new List<JSONNode>();      
    public List<JSONNode> ui_locale= new List<JSONNode>();           
    public List<JSONNode> tutorial_dial_locale= new List<JSONNode>();
    public List<JSONNode> ball_spin_locale = new List<JSONNode>();
    /// <summary>
    /// Private and filled only by LocaleTable. It stays empty until that method is first called.
    /// </summary>
    private Dictionary<string, List<JSONNode>> localetable = new Dictionary<string, List<JSONNode>>();
    /// <summary>
    /// Works like DataTable: the first call fills the dictionary with references to the locale
    /// lists, and later calls return the same instance. A locale field reassigned after that first
    /// call is not seen through the dictionary, which still holds the earlier list.
    /// </summary>
    public Dictionary<string, List<JSONNode>> LocaleTable()
    {
        if (localetable.Count == 0)
        {
            localetable.Add("achivement_locale", achivement_locale);
            localetable.Add("active_skill_desc_locale", active_skill_desc_locale);
            localetable.Add("active_skill_name_locale", active_skill_name_locale);
            localetable.Add("adventure_locale", adventure_locale);
            localetable.Add("ball_elemental_locale", ball_elemental_locale);
            localetable.Add("ball_name_locale", ball_name_locale);
            localetable.Add("ball_tribe_locale", ball_tribe_locale);
            localetable.Add("ball_type_locale", ball_type_locale);
            localetable.Add("box_locale", box_locale);
            localetable.Add("cash_locale", cash_locale);
            localetable.Add("cost_type_locale", cost_type_locale);
            localetable.Add("dial_locale", dial_locale);
            localetable.Add("dial_title_locale", dial_title_locale);
            localetable.Add("equip_name_locale", equip_name_locale);
            localetable.Add("equip_type_name_locale", equip_type_name_locale);
            localetable.Add("error_locale", error_locale);
            localetable.Add("gacha_desc_locale", gacha_desc_locale);
            localetable.Add("gacha_name_locale", gacha_name_locale);
            localetable.Add("leader_skill_desc_locale", leader_skill_desc_locale);
            localetable.Add("leader_skill_name_locale", leader_skill_name_locale);
            localetable.Add("materials_name_locale", materials_name_locale);
            localetable.Add("materials_up_name_locale", materials_up_name_locale);
            localetable.Add("ordinance_desc_locale", ordinance_desc_locale);
            localetable.Add("ordinance_name_locale", ordinance_name_locale);
            localetable.Add("skill_upgrade_desc_locale", skill_upgrade_desc_locale);
            localetable.Add("passive_skill_desc_locale", passive_skill_desc_locale);
            localetable.Add("passive_skill_name_locale", passive_skill_name_locale);
            localetable.Add("stage_name_locale", stage_name_locale);
            localetable.Add("zone_master_locale", zone_master_locale);
            localetable.Add("useitem_name_locale", useitem_name_locale);
            localetable.Add("useitem_msg_locale", useitem_msg_locale);
            localetable.Add("useitem_desc_locale", useitem_desc_locale);
            localetable.Add("ui_locale", ui_locale);
            localetable.Add("tutorial_dial_locale", tutorial_dial_locale);
            localetable.Add("ball_spin_locale", ball_spin_locale);
        }
        return localetable;
    }
    #endregion
}


/// <summary>
/// 스킬 강화 정보;
/// </summary>
[System.Serializable]
public class strengtheningSkillsPage
{
    public int                      retSkill_level;
    public int                      retCoin;
    public int                      retMonpinPoint;
    public int                      retcode;
}
/// <summary>
/// 흡수시 정보
/// </summary>
[System.Serializable]
public class JSONNodeValue
{
    /// <summary>
    /// Holds one JSONNode, set only through the constructor. The field is private, so the node is
    /// reachable only through Get.
    /// </summary>
    private JSONNode mValue;
    public JSONNodeValue(JSONNode iValue)
    {
        mValue = iValue;
    }

    /// <summary>
    /// Returns the stored node reference itself, so changes made to the returned node are changes
    /// to the wrapped one.
    /// </summary>
    public JSONNode Get()
    {
        return mValue;
    }
}
[System.Serializable]
public class getVBoostPage
{
    /// <summary>
    /// boost_ball_info is a JSONNodeValue wrapper rather than a bare JSONNode, so readers reach the
    /// node through its Get method. victim_list is null until assigned.
    /// </summary>
    public int retcode;
    public int boost_level;
    public List<JSONNode>       victim_list;
    public JSONNodeValue        boost_ball_info;
    public int                  coin;
}
/// <summary>
/// 합성시 정보
/// </summary>
[System.Serializable]
public class ballSynthesisPage
{
    /// <summary>
    /// remove_equp_list and new_equip_list are strings, not lists, and the misspelled field name is
    /// the one to use when reading. victim_list holds raw JSONNode entries.
    /// </summary>
    public List<JSONNode>       victim_list;
    public int                  retCoin;
    public int                  retBall_id;
    public int                  retBall_bCount;
    public string               remove_equp_list;
    public string               new_equip_list;
    public int                  retcode;
}
/// <summary>
/// 구울림 강화시 결과
/// </summary>
[System.Serializable]
public class upgradeEquipmentPage
{
    /// <summary>
    /// Returns the new exp, coin and level together with retcode.
    /// </summary>
    public int                  retExp;
    public int                  retCoin;
    public int                  level;
    public int                  retcode;
}
[System.Serializable]
public class buyStorePage
{
    /// <summary>
    /// buyResult is null until assigned. goldenBall and bonusGoldenBall come back as two separate
    /// balances, alongside buy_type, buy_id and buy_amount.
    /// </summary>
    public List<RReward>        buyResult;
    public int                  retcode;
    public int                  buy_type;
    public int                  goldenBall;
    public int                  bonusGoldenBall;
    public int                  buy_id;
    public int                  buy_amount;
}
/// <summary>
/// Not marked Serializable, unlike many of the Page classes above. reward_list has no initializer
/// and stays null until assigned.
/// </summary>
public class gachaPage
{
    public int                  retcode;
    public int                  price_type;
    public List<RReward>        reward_list;
    public int                  free_golden_ball;
    public int                  paid_golden_ball;
    public int                  coin;
    /// <summary>
    /// Sets the three currency fields to -1 instead of leaving them at the int default of 0. A
    /// field that is never overwritten afterwards therefore reads as -1, which keeps it
    /// distinguishable from a real zero balance.
    /// </summary>
    public gachaPage()
    {
        this.free_golden_ball = -1;
        this.paid_golden_ball = -1;
        this.coin = -1;
    }
}
public class sellEquipPage
{
    /// <summary>
    /// Returns the coin value plus a bool isPost; there is no list of sold items.
    /// </summary>
    public int                  coin;
    public bool                 isPost;
    public int                  retcode;
}

#region ### 결제 리턴
public class requestBillingPage
{
    /// <summary>
    /// bridgeTransId is an int while pid is a string.
    /// </summary>
    public int                  bridgeTransId;
    public string               pid;
    public int                  retcode;
}
public class checkBillingPage
{
    /// <summary>
    /// error_code is a string carried beside the int retcode, so a reply has two separate places
    /// for its outcome. golden_ball and bonus_golden_ball mirror the UserBase pair.
    /// </summary>
    public int                  retcode;
    public string               error_code;
    public string               pid;
    public int golden_ball;
    public int bonus_golden_ball;
}
#endregion
#region ### 생일 리턴
public class getBirthDayPage
{
    /// <summary>
    /// birthYearMonth is a single string, not a DateTime, so any date handling parses it first. The
    /// other three values are ints.
    /// </summary>
    public int                  retcode;
    public int                  cesaLimitAge;
    public string               birthYearMonth;
    public int                  limit;
    public int                  chargeMoneyThisMonth;
}
/// <summary>
/// 생일 등록시 리턴
/// </summary>
public class setBirthDayPage
{
    /// <summary>
    /// Carries only the result code, with no payload.
    /// </summary>
    public int                  retcode;
}
#endregion
/// <summary>
/// 문파 장착시 리턴
/// </summary>
[System.Serializable]
public class settingEquipmentPage
{
    /// <summary>
    /// equip_slot is a string, the same type as RFriendInfo.equip_slot and
    /// unlockEquipPage.equip_slot.
    /// </summary>
    public string               equip_slot;
    public int                  retcode;
}
/// <summary>
/// 문파 확장시 응답
/// </summary>
[System.Serializable]
public class unlockEquipPage
{
    /// <summary>
    /// Returns both golden-ball balances together with the equip_slot string.
    /// </summary>
    public int                  golden_ball;
    public int                  bonus_golden_ball;
    public string               equip_slot;
    public int                  retcode;
}
[System.Serializable]
public class equipLockOnOffPage
{
    /// <summary>
    /// is_lock is an int, not a bool, and this class has no retcode.
    /// </summary>
    public int                  is_lock;
}
#region ### 친구 목록
[System.Serializable]
public class getFriendListPage
{
    /// <summary>
    /// friendList is null until assigned.
    /// </summary>
    public List<RFriendInfo>    friendList;                 // 친구 리스트
    public int                  retcode;                    // api리턴코드
}
[System.Serializable]
public class inviteFriendPage
{
    /// <summary>
    /// Carries only the result code, with no payload.
    /// </summary>
    public int                  retcode;
}
[System.Serializable]
public class acceptFriendPage
{
    /// <summary>
    /// Accepting returns a single ulong friendIdx, while rejectFriendPage returns a list of them.
    /// </summary>
    public ulong                friendIdx;
    public int                  retcode;
}
[System.Serializable]
public class rejectFriendPage
{
    /// <summary>
    /// friend_idx_list uses ulong, the same type as acceptFriendPage.friendIdx.
    /// </summary>
    public List<ulong>          friend_idx_list;
    public int                  retcode;
}
[System.Serializable]
public class sendGiftPage
{
    /// <summary>
    /// sendFriendList holds ulong ids, and nextSendTime is a DateTime that reads as
    /// DateTime.MinValue when unset.
    /// </summary>
    public List<ulong>          sendFriendList;
    public DateTime             nextSendTime;
    public int                  retcode;
}
public class getFriendInfoPage
{
    /// <summary>
    /// user_idx and leader_ball_key are ulong, user_id is a string, and ball_list has no
    /// initializer.
    /// </summary>
    public string               nick_name;
    public int                  user_level;
    public string               user_id;
    public string               comment;
    public int                  state;
    public int                  retcode;
    public ulong                user_idx;
    public ulong                leader_ball_key;
    public List<RBallInfo>      ball_list;
}
#endregion
#region ### user info packet
public class changeNickNamePage
{
    /// <summary>
    /// Returns only nick_name_date and retcode; the nickname itself is not echoed back.
    /// </summary>
    public DateTime             nick_name_date;
    public int                  retcode;
}
#endregion
#region ### 친구 서버 목록 
public class RFriendInfo2
{
    /// <summary>
    /// Keeps server_ip and server_port as strings, the same representation UserBase uses.
    /// </summary>
    public ulong                  friend_idx;
    public string               nick_name;
    public int                  user_level;
    public int                  ball_id;
    public string               server_ip;
    public string               server_port;
    public int                  state;
}
public class getFriendListPage2
{
    /// <summary>
    /// friendList is null until assigned.
    /// </summary>
    public List<RFriendInfo2>   friendList;
    public int                  retcode;
}
#endregion
#region ### 인벤토리 확장
[System.Serializable]
public class expandEquipInventoryPage
{
    /// <summary>
    /// Returns both golden-ball balances plus the new equip_count.
    /// </summary>
    public int                  retcode;
    public int                  goldenBall;
    public int                  bonusGoldenBall;
    public int                  equip_count;
}
#endregion
#region ### 스테미너 구입
public class addStaminaPage
{
    /// <summary>
    /// serverTime arrives beside retLastChargeTime, so the charge time can be compared against it
    /// rather than the local clock.
    /// </summary>
    public int                  retcode;
    public int                  retStamina;
    public DateTime retLastChargeTime;
    public DateTime serverTime;
}
#endregion
#region ### 공지시스템
[System.Serializable]
public class entry
{
    /// <summary>
    /// createAt, startAt and endAt are DateTime fields; infoCategoryId, gameId and infoId are ints.
    /// </summary>
    public DateTime             createAt;
    public int                  infoCategoryId;
    public int                  gameId;
    public string               infoCategoryName;
    public string               gameSmallIconUrl;
    public string               gameName;
    public string               infoTitle;
    public DateTime             endAt;
    public DateTime             startAt;
    public int                  infoId;
    public string               gameShortName;
}
[System.Serializable]
public class informationData
{
    /// <summary>
    /// The list field is named entry, the same as its element type; C# allows this. startIndex,
    /// itemsPerPage and totalResults are ints that describe paging.
    /// </summary>
    public List<entry>          entry;
    public int                  startIndex;
    public int                  itemsPerPage;
    public int                  totalResults;
}
#endregion
