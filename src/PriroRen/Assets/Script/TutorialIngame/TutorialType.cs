/// <summary>
/// Integer and string constants for the tutorial: step status codes, in-game input states, data and
/// action types, and highlight paths for lobby, shop, party, upgrade, popup and in-game targets.
/// The path strings use the '+'-separated form that TutorialView's FindHighLightObject walks, where
/// '^n' picks child n.
/// </summary>
public class TutorialType
{
    public const int STATUS_READY             = 0;        // 준비
    public const int STATUS_PLAY              = 1;        // 시작
    public const int STATUS_WAIT              = 2;        // 특수 스텝 진행하기 위한 동작 유지 정지 대기
    public const int STATUS_FINISH            = 3;        // 종료

    /// <summary>
    /// Several groups use 0 for their empty value, so a bare int does not show which group it
    /// belongs to.
    /// </summary>
    public const int NONE                     = 0;

    /// <summary>
    /// The tens digit picks the object, 1 for flipper and 2 for ball, and the units digit picks the
    /// gesture, 1 for touch and 2 for drag; 22, for example, is a ball drag.
    /// </summary>
    public const int INGAME_STATUS_FLIPPER_TOUCH    = 11;
    public const int INGAME_STATUS_FLIPPER_DRAG     = 12;
    public const int INGAME_STATUS_BALL_TOUCH       = 21;
    public const int INGAME_STATUS_BALL_DRAG        = 22;    

    public const int DATA_TYPE_NONE           = 0;        // 없음
    public const int DATA_TYPE_MESSAGE        = 1;        // 메시지
    public const int DATA_TYPE_TOUCH          = 2;        // 터치 포인트
    public const int DATA_TYPE_CUTIMAGE       = 3;        // 컷씬      
    public const int DATA_TYPE_STEP_FINISH    = 4;        // 스텝 완료
    public const int DATA_TYPE_INGAME_PAUSE   = 5;        // 인게임 일시정지

    public const int ACTION_TYPE_NONE         = 0;        // 없음
    public const int ACTION_TYPE_TOUCH        = 1;        // 터치
    public const int ACTION_TYPE_DRAG         = 2;        // 드래그
    public const int ACTION_TYPE_HOLD         = 3;        // 유지

    //from static_tutorial_master_data
    public const string UI_BTN_QUEST          = "UI Layer+prefab_ui_lobby_middle(Clone)+Grp_Quest";  
    public const string UI_BTN_SINGLE         = "UI Layer+prefab_ui_quest(Clone)+Grp_middle+Grid_4x4+Btn_Single";  
    /// <summary>
    /// Ends with '^0', so the walk takes the first child of Content whatever its name; Content must
    /// have a child, or the walk ends with null.
    /// </summary>
    public const string UI_BTN_ZONELIST       = "UI Layer+prefab_ui_singlequest(Clone)+Grp_middle+Scroll View+Viewport+Content+^0";
    /// <summary>
    /// Takes two index steps: Content's child 0, then Grp_Stage_Level_1 under it, then that group's
    /// child 0.
    /// </summary>
    public const string UI_BTN_STAGELIST      = "UI Layer+prefab_ui_singlequest(Clone)+Grp_middle+Scroll View+Viewport+Content+^0+Grp_Stage_Level_1+^0";
    public const string UI_BTN_HELPER         = "UI Layer+prefab_ui_quest_helper(Clone)+Grp_middle+Scroll View+Viewport+Content+^0";
    public const string UI_BTN_START          = "UI Layer+prefab_ui_quest_select_party(Clone)+Grp_bottom+StartButton";

    /// <summary>
    /// Names are matched exactly, including '(Clone)' on instantiated prefabs; the lobby_main_btn
    /// paths carry no such suffix.
    /// </summary>
    public const string UI_BTN_SHOP           = "UI Layer+prefab_ui_lobby_main_btn+Btn_Shop";
    public const string UI_BTN_GACHA          = "UI Layer+prefab_ui_shop(Clone)+Grp_middle+Grid_4x4+Btn_Gacha";
    public const string UI_BTN_GACHA_LIST     = "UI Layer+prefab_ui_shop_Gacha_list(Clone)+Grp_middle+Grp_Goldenball+Viewport+Content+^0+Grp_GachaBtn+Btn_Gacha_1";

    public const string UI_BTN_HOME           = "UI Layer+prefab_ui_lobby_main_btn+Btn_Home";
    public const string UI_BTN_PARTY          = "UI Layer+prefab_ui_lobby_main_btn+Btn_Party";
    public const string UI_BTN_FORMATION      = "UI Layer+prefab_ui_partymenu(Clone)+Grp_Middle+Grid_4x4+Btn_Formation";
    public const string UI_BTN_BALL_THUMB     = "UI Layer+prefab_ui_partymain(Clone)+Grp_middle+Grp_NonParty+Party_List+Content+^0+Grp_SingleParty_1";

    public const string UI_BTN_UPGRADE        = "UI Layer+prefab_ui_lobby_main_btn+Btn_Upgrade";
    public const string UI_BTN_EQUIPMENT      = "UI Layer+prefab_ui_upgrade(Clone)+Grp_middle+Grid_4x4+Btn_Equipment"; 
    public const string UI_BTN_SKILL          = "UI Layer+prefab_ui_upgrade(Clone)+Grp_middle+Grid_4x4+Btn_Skill";
    public const string UI_BTN_AWAKENING      = "UI Layer+prefab_ui_upgrade(Clone)+Grp_middle+Grid_4x4+Btn_Awakening";
    public const string UI_BTN_LIMITLESS      = "UI Layer+prefab_ui_upgrade(Clone)+Grp_middle+Grid_4x4+Btn_Limitless";  
    
    public const string UI_BTN_EXPLORE        = "UI Layer+prefab_ui_quest(Clone)+Grp_middle+Grid_4x4+Btn_Explore";  

    /// <summary>
    /// Starts at PopUp Layer rather than UI Layer, so the first GameObject.Find looks for that
    /// object instead.
    /// </summary>
    public const string POPUP_BTN_CONFIRM     = "PopUp Layer+prefab_ui_dlg_ballstatus(Clone)+Grp_TypenSkill+Btn_confirm";

    /// <summary>
    /// Starts at InGameLayer, the only segment found scene-wide; each later name is searched only
    /// under the previous object.
    /// </summary>
    public const string INGAME_FLIPPER        = "InGameLayer+Objects+FlipperController+Flipper_Base+mesh_flipper_base_2";
    /// <summary>
    /// Reaches the in-game ball slot through the UI layer rather than through the game scene
    /// objects.
    /// </summary>
    public const string INGAME_BALL           = "UI Layer+prefab_ui_ingame(Clone)+InGameStage_Bottom+PartyMembers+Ball_Ui_01";
}
