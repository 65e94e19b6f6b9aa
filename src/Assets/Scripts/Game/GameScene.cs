/*
 * Runs the startup of the main game scene and the chain of popups after login. Start initialises
 * the UI, input, stamina and effect singletons. Arriving from the title state, it shows the terms
 * agreement on first run (tracked by a PlayerPrefs flag) or logs in directly, and a successful
 * login opens the title popup. Tapping the title leads either to the newest queued invite
 * notification, or to the notice list, the login bonus popups and a point confirmation. In that
 * chain each callback closes its popup and calls the next step. A static Instance exposes the live
 * scene object between Awake and OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameScene : MonoBehaviour {
    
    /// <summary>
    /// Invite built in OnClickTitle and kept until the player answers; it is cleared when the
    /// invite is declined.
    /// </summary>
    private UiQuestInfo _questInfo = null;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null outside the scene object's lifetime; a
    /// second GameScene would overwrite it.
    /// </summary>
    private static GameScene _instance = null;
    public static GameScene Instance {
        get { return _instance; }
    }

	// Use this for initialization
	void Start () {
        // Unlike the startup scene, this lets the app pause while unfocused.
        Application.runInBackground = false;

		// UIManager is initialised before input and before its refresh, and the effect layers are
		// refreshed after the UI is ready.
		SingletoneMonobehaviour<UIManager>.Instance.Init();

        SingletoneMonobehaviour<InputManager>.Instance.Init();

        SingletoneMonobehaviour<UIManager>.Instance.refresh();

        SingletoneMonobehaviour<StaminaTimer>.Instance.Init();

        SingletoneMonobehaviour<EffectManager>.Instance.refreshLayer();

        // Once the tutorial is done, its monsters are removed from the scene.
        if(Singletone<UserDataManager>.Instance.IsTutorialDone()) {
            SingletoneMonobehaviour<TutorialManager>.Instance.RemoveTutorialMonsters();
        }

        // The login and agreement flow runs only when arriving from the title state; any other
        // entry just closes the loading indicator.
        if (SingletoneMonobehaviour<SceneControl>.Instance.sceneState == (int)SceneState.Title) {
            // GetInt returns 0 for a missing key, so a first launch shows the agreement;
            // Agree_PopupCallBack writes the 1 that skips it afterwards.
            int app_opens = PlayerPrefs.GetInt("provision_check");

            string url = string.Empty;
            url = "http://asset.example/team_of_service/jp.txt";

			if(app_opens != 1)
	        {
                // Passes the location of the terms text to the agreement popup, along with two
                // other parameters.
                SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_Agree", new object[]{true, url, null}, Agree_PopupCallBack);
            }
            else
            {
                SingletoneMonobehaviour<TestServer>.Instance.Account(OnFinishWebLogIn);
            }
        } else {
            IndicatorManager.Instance.CloseLoadingPopUp();
        }
	}

    private void Agree_PopupCallBack(int popupid, object obj)
    {
        // obj must be a boxed bool; true means the player agreed.
        bool result = (bool)obj;
        if (result)
        {
            // 동의 버튼
            SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
			PlayerPrefs.SetInt("provision_check", 1);
			// Save writes the flag to disk at once, so the agreement is remembered even if the app
			// stops before a normal exit.
			PlayerPrefs.Save();
            
            SingletoneMonobehaviour<TestServer>.Instance.Account(OnFinishWebLogIn); 
        }
        else
        {
            // 닫기 버튼 
            SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.provision_agree_msg), Quit_Game_CallBack);

        }
    }

    private void Quit_Game_CallBack(int popupid, object obj)
    {
        // Answering "no" closes only this question, and the agreement popup stays open for another
        // answer.
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        if ((bool)obj)
        {
            Util.QuitGame();
        }
    }

    #region callback test
    private void OnFinishWebLogIn()
    {
        // Marks the title as open, switches to the title BGM and opens the title popup, whose tap
        // is handled by OnClickTitle.
        GameSceneController.Instance.IsOpenTitle = true;
        SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM(SOUND_INDEX.bgm_title);
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_title", OnClickTitle);
    }

    /// <summary>
    /// 노티피케이션으로 게임 실행 여부를 OnFinishWebLogin에서 호출함.
    /// </summary>
    public void FinishWebLogin()
    {
        // Public entry point for other objects to run the same step as a finished web login.
        this.OnFinishWebLogIn();
    }

    private void CheckNotificationAndJoinRoom()
    {
        // Does nothing until an invite has been stored in _questInfo.
        if (_questInfo != null)
        {
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_helper, _questInfo);
        }
    }

    private void OnClickTitle(int popupId, object value)
    {
        GameSceneController.Instance.IsOpenTitle = false;
        SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM(SOUND_INDEX.bgm_home);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);

        // With no queued notifications, the normal path asks the server for the information page;
        // otherwise the lobby opens and an invite is offered.
        if (NotificationManager.ReceiveDatas.Count == 0) {
            QPacket packet = new QPacket("requestInformationPage", PACKET_TYPE.POST);
            packet.InsertParam("country_code", BumperSettings.GetInstance().CountryCode);
            SingletoneMonobehaviour<TestServer>.Instance.Send(packet, RequestInfomation_CallBack);
        } else {
            GameSceneController.Instance.ActiveLobby();

            // Only the newest notification is used, and Clear drops all of them. For example, with
            // 3 queued, entry 2 is read and all 3 are removed.
            Dictionary<string, object> dic = NotificationManager.ReceiveDatas[NotificationManager.ReceiveDatas.Count - 1];
            NotificationManager.ReceiveDatas.Clear();

            // The dictionary indexer throws if a key is missing, and "as string" gives null for a
            // value that is not a string.
            string ip = dic["server_ip"] as string;
            string portStr = dic["server_port"] as string;
            string roomUid = dic["room_key"] as string;
            string stageId = dic["stage_id"] as string;
            string message = dic["message"] as string;

            int port;
            // A bad port or stage id logs an error and stops; the lobby is already active, but no
            // invite is offered. For example, "7000" parses to 7000, while "abc" fails.
            if (!int.TryParse(portStr, out port)) {
                port = 0;
                JJDebug.LogError("Invalid Port : " + portStr);
                return;
            }
            
            int questId;
            if (!int.TryParse(stageId, out questId)) {
                questId = 0;
                JJDebug.LogError("Invalid Stage Id : " + stageId);
                return;
            }

            // Builds a guest entry (IsHost false) for a friend multiplayer room from the
            // notification fields.
            _questInfo = new UiQuestInfo(QuestType.Multi_Friend);
            _questInfo.IsHost = false;
            _questInfo.RoomUid = roomUid;
            _questInfo.StageId = questId;
            _questInfo.Ip = ip;
            _questInfo.Port = port;

            SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp("Invite", string.Format("Invite {0}", message), OnChoiceInvite);
        }
    }

    private void OnChoiceInvite(int id, object param)
    {
        bool ok = (bool)param;

        // "Yes" with a stored invite opens the quest helper; any other answer discards it. The
        // popup closes either way.
        if (ok && _questInfo != null)
        {
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_helper, _questInfo);
        }
        else
        {
            _questInfo = null;
        }

        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(id);
    }

    private void RequestInfomation_CallBack(object[] obj)
    {
        // The lobby is activated before the tutorial check, so it is shown even when the rest of
        // the chain is skipped.
        GameSceneController.Instance.ActiveLobby();

        if(SingletoneMonobehaviour<TutorialManager>.Instance != null) {
            if(!SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot()) {
                SingletoneMonobehaviour<TutorialManager>.Instance.SetEnabled(true);
                SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
            }
        }

        // While a tutorial is booted, the notice, bonus and point popups are all skipped.
        if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            return;
        }

        // obj[0] is expected to be informationData. A null value or an empty entry list skips
        // straight to the next step with popupId -1.
        informationData information_data = obj[0] as informationData;
        if(information_data != null && information_data.entry.Count != 0) {
            SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_notice_list", new object[] { information_data }, OnClick_Webview);
        } else {
            OnClick_Webview(-1, null);
        }
    }

    private void OnClick_Webview(int popupId, object value)
    {
        // A popupId of -1 means the step was called directly, with no popup to close; the next two
        // handlers use the same rule.
        if (popupId != -1) {
            SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
        }

        if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            return;
        }

        if (UserDataManager.login_Attend.Count > 0)
        {
            foreach (SimpleJSON.JSONNode node in UserDataManager.login_Attend)
            {
                // Looks up each attendance node's LoginBonusID and skips it when the table has no
                // row for that id.
                List<LoginBonuses_item> _info_item = Singletone<DataTableManager>.Instance.LoginBonuses_DataTable.GetData(node["LoginBonusID"].AsInt);

                if (_info_item.Count == 0) {
                    continue;
                }

                LoginBonuses_item item = _info_item[0];

                // The layout type is padded to three digits, so a LayoutType of 7 selects
                // "prefab_ui_popup_LoginBonus_007".
                string popup_type = string.Format("prefab_ui_popup_LoginBonus_{0:000}", item.LayoutType);

                // Every bonus popup opens in this loop and shares OnClick_DailyReward, so the
                // point step can run once per bonus popup.
                SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp(popup_type, new object[] { node }, OnClick_DailyReward);
            }
        }
        else
        {
            OnClick_DailyReward(-1, null);
        }        
    }

    private void OnClick_DailyReward(int popupId, object value)
    {
        if (popupId != -1) {
            SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
        }

        // A non-zero count of new MONPINPOINT items is formatted into the confirmation text; a
        // count of zero ends the chain directly.
        int monpin_count = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.MONPINPOINT);
        if (monpin_count != 0)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty,  
                                                                        string.Format(Util.Dial_Locale(LOCALE_INDEX.get_monpin_msg), monpin_count),
                                                                        OnClick_Monpin);
        }
        else
        {
            OnClick_Monpin(-1, null);
        }
    }

    private void OnClick_Monpin(int popupId, object value)
    {
        // Last step of the chain: it only closes its popup, if there is one.
        if (popupId != -1) {
            SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
        }
    }
    #endregion

    void OnEnable()
    {
        // The back button event is static, so it is removed in OnDisable to stop it from reaching
        // a disabled scene.
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }

    // Back Button Event =================================================
    private void OnClickBackButton()
    {
        // Asks for confirmation; only a "yes" in onSelectQuitGame quits.
        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 11),
                                                                 Util.Dial_Locale(LOCALE_INDEX.quit_game),
                                                                 onSelectQuitGame);
    }

    void onSelectQuitGame(int id, object yesNo)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(id);
        if ((bool)yesNo)
        {
            Util.QuitGame();
        }
    }

    void Awake()
    {
        // Awake runs before Start, so Instance is already set while Start runs.
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }
}
