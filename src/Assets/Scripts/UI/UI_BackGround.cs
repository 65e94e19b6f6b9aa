/*
 * Background frame that toggles the lobby background for a UI state. OnOff_BG hides the background
 * for the helper, party-select and single-quest states. It shows the background for every other
 * state, including states not listed.
 */
using UnityEngine;

public class UI_BackGround : BaseUIFrame {
    // 우선 로비에다가 추가
    [SerializeField]
    private GameObject Lobby_BG;

    public override void Open(object param)
    {
        base.Open(param);
    }

     public void OnOff_BG(GAME_UI_STATE state)
    {
        // Shown by default; only the three cases below turn it off.
        bool onoff = true;
        switch (state)
        {
            case GAME_UI_STATE.prefab_ui_quest_helper:
                onoff = false;
                break;
            case GAME_UI_STATE.prefab_ui_quest_select_party:
                onoff = false;
                break;
            case GAME_UI_STATE.prefab_ui_singlequest:
                onoff = false;
                break;
            case GAME_UI_STATE.prefab_ui_multiplayQuest:
                onoff = true;
                break;
            case GAME_UI_STATE.prefab_ui_story_quest:
                onoff = true;
                break;
            case GAME_UI_STATE.prefab_ui_zone:
                onoff = true;
                break;
            case GAME_UI_STATE.prefab_ui_lobby_profile:
                onoff = true;
                break;
        }

        Lobby_BG.SetActive(onoff);
    }
}
