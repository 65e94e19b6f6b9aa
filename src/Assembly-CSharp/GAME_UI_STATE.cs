// The lobby screens; each name is the screen's prefab name (Txt/Prefab_List).
// Menus add a button index to a value, so these runs keep their order:
// Quest_Menu 2 + index, Party_Menu prefab_ui_partybase + index,
// Upgrade_Menu prefab_ui_upgrade_material + index, Friend_Menu 20 + index.
public enum GAME_UI_STATE
{
    prefab_ui_lobby_middle = 0,
    prefab_ui_quest = 1,
    prefab_ui_singlequest = 2,          // Quest_Menu 0
    prefab_ui_multiquest = 3,           // Quest_Menu 1
    prefab_ui_exploreList = 4,          // Quest_Menu 2
    prefab_ui_eventquest = 5,           // Quest_Menu 3
    prefab_ui_explore = 6,

    prefab_ui_item_partyequip = 7,
    prefab_ui_partymenu = 8,
    prefab_ui_partymain = 9,            // Party_Menu 0
    prefab_ui_sell_equip = 10,          // Party_Menu 1
    prefab_ui_materialList = 11,        // Party_Menu 2
    prefab_ui_Itemlist = 12,            // Party_Menu 3

    prefab_ui_upgrade = 13,
    prefab_ui_upgrade_material = 14,    // V-Booster, opened with a ball uid (Upgrade_Select_Material)
    prefab_ui_equip_upgrade = 15,       // Upgrade_Menu 1
    prefab_ui_skillupgrade = 16,        // Upgrade_Menu 2
    prefab_ui_awake_upgrade = 17,       // Upgrade_Menu 3
    prefab_ui_limitless_upgrade = 18,   // Upgrade_Menu 4

    prefab_ui_friendmenu = 19,
    prefab_ui_myprofile = 20,           // Friend_Menu 0
    prefab_ui_friendlist = 21,          // Friend_Menu 1
    prefab_ui_searchfriend = 22,        // Friend_Menu 2
    prefab_ui_friend_request = 23,      // Friend_Menu 3

    prefab_ui_shop,
    prefab_ui_quest_helper,
    prefab_ui_quest_select_party,
    prefab_ui_multi_selecthost,
    prefab_ui_multi_selectboss,
    prefab_ui_multi_selectstage,
    prefab_ui_lobby_mailbox,
    prefab_ui_achievement_list,
    prefab_ui_serialcode,
    prefab_ui_BallList,
    prefab_ui_lobby_profile,
    prefab_ui_story_quest,
    prefab_ui_zone,
    prefab_ui_multiplayQuest,
    prefab_ui_ingame,
    prefab_ui_select_material,          // Upgrade_Select_Material: picks the ball for the V-Booster (Upgrade_Menu 0)
    prefab_ui_ball_upgrade,             // Upgrade_Ball

    // not a screen: the first of the Party_Menu run (same value as prefab_ui_partymain)
    prefab_ui_partybase = prefab_ui_partymain,
}
