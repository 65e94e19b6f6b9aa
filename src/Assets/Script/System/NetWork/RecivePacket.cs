/*
 * Routes each server response to a per-packet handler after optional decryption, result-code
 * screening and conversion into a typed object. Server_CallBack is the entry point: it decrypts
 * when encryption is on, parses the JSON and checks the return code through Check_Packet. It then
 * stores the sender's callback in recivecallback and invokes the handler registered under the
 * packet name. Handlers copy values into UserDataManager and pass a payload to Send_CallBack,
 * which fires the stored callback once and clears it. Rejected result codes open popups instead.
 * The server-update path chains an information request, a notice page and a quit prompt.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Text;
using System.Linq;


using SimpleJSON;

/// <summary>
/// Singleton component: Awake fills the handler table, and the single pending callback in
/// recivecallback is shared by every dispatch.
/// </summary>
public class RecivePacket : SingletoneMonobehaviour<RecivePacket>
{
    /// <summary>
    /// Handler signature: receives the object built by Parser from the response JSON, typed after
    /// the packet name.
    /// </summary>
    delegate void RCallBack(object Data);

    /// <summary>
    /// Keys must equal packet_name exactly, because the default comparer is case-sensitive. Each
    /// key must also name a class that System.Type.GetType can resolve in Server_CallBack.
    /// </summary>
    private Dictionary<string,RCallBack> Dic_RecivePacket = new Dictionary<string, RCallBack>();
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each packet name may appear only once in this
    /// list. A response whose name is missing here throws at the dictionary indexer in
    /// Server_CallBack.
    /// </summary>
    void Awake()
    {
        Dic_RecivePacket.Add("createNativeToken", RcreateNativeToken);
        Dic_RecivePacket.Add("getAppStartInfo", RgetAppStartInfo);
        Dic_RecivePacket.Add("Bridge_Native", RBridgePacket);
        Dic_RecivePacket.Add("getLoginPage", RgetLoginPage);
        Dic_RecivePacket.Add("getStaticGameDataPage", RgetStaticGameDataPage);
        Dic_RecivePacket.Add("joinUserPage", RjoinUserPage);
        Dic_RecivePacket.Add("sellBallPage", RsellBallPage);
        Dic_RecivePacket.Add("sellEquipPage", RsellEquipPage);
        Dic_RecivePacket.Add("strengtheningSkillsPage", RstrengtheningSkillsPage);
        Dic_RecivePacket.Add("ballSynthesisPage", RballSynthesisPage);
        Dic_RecivePacket.Add("buyStorePage", RbuyStorePage);
        Dic_RecivePacket.Add("setCommentPage", RsetCommentPage);
        Dic_RecivePacket.Add("getPostBoxListPage", RgetPostBoxListPage);
        Dic_RecivePacket.Add("openPostBoxPage", RopenPostBoxPage);
        Dic_RecivePacket.Add("ballDeckConfigurePage", RballDeckConfigurePage);
        Dic_RecivePacket.Add("upgradeEquipmentPage", RupgradeEquipmentPage);
        Dic_RecivePacket.Add("getFriendListPage", RgetFriendListPage);
        Dic_RecivePacket.Add("acceptFriendPage", RacceptFriendPage);
        Dic_RecivePacket.Add("rejectFriendPage", RrejectFriendPage);
        Dic_RecivePacket.Add("settingEquipmentPage", RsettingEquipmentPage);
        Dic_RecivePacket.Add("unlockEquipPage", RunlockEquipPage);
        Dic_RecivePacket.Add("getFriendInfoPage", RgetFriendInfoPage);
        Dic_RecivePacket.Add("inviteFriendPage", RinviteFriendPage);
        Dic_RecivePacket.Add("requestAdventureList", RrequestAdventureList);
        Dic_RecivePacket.Add("startAdventure",RstartAdventure);
        Dic_RecivePacket.Add("endAdventure", RendAdventure);
        Dic_RecivePacket.Add("revokeAdventure", RrevokeAdventure);
        Dic_RecivePacket.Add("gameStartPage", RgameStartPage);
        Dic_RecivePacket.Add("gameEndPage", RgameEndPage);
        Dic_RecivePacket.Add("continuePage", RcontinuePage);
        Dic_RecivePacket.Add("setLastUserPage", RsetLastUserPage);
        Dic_RecivePacket.Add("requestBillingPage", RrequestBillingPage);
        Dic_RecivePacket.Add("checkBillingPage", RcheckBillingPage);
        Dic_RecivePacket.Add("getBirthDayPage", RgetBirthDayPage);
        Dic_RecivePacket.Add("setBirthDayPage", RsetBirthDayPage);
        Dic_RecivePacket.Add("gachaPage", RgachaPage);
        Dic_RecivePacket.Add("changeNickNamePage", RchangeNickNamePage);
        Dic_RecivePacket.Add("getFriendListPage2", RgetFriendListPage2);
        Dic_RecivePacket.Add("sendGiftPage", RsendGiftPage);
		Dic_RecivePacket.Add("requestInformationPage", RrequestInformationPage);
		Dic_RecivePacket.Add("useItemPage", RuseItemPage);
		Dic_RecivePacket.Add("requestInformationDetailPage", RrequestInformationDetailPage);
		Dic_RecivePacket.Add("getUserBallBookPage", RgetUserBallBookPage);
		Dic_RecivePacket.Add("changeOptionPage", RchangeOptionPage);
		Dic_RecivePacket.Add("getVersionPage", RgetVersionPage);
		Dic_RecivePacket.Add("gameCheckPage", RgameCheckPage);
		Dic_RecivePacket.Add("getDataAchievementPage", RgetDataAchievementPage);
		Dic_RecivePacket.Add("getRewardAchievementPage", RgetRewardAchievementPage);
        Dic_RecivePacket.Add("sendPushPage", RsendPushPage);
        Dic_RecivePacket.Add("requestSerialCode", RrequestSerialCode);
        Dic_RecivePacket.Add("getNewCountPage", RgetNewCountPage);
        Dic_RecivePacket.Add("getPeoplePage", RgetPeoplePage);
        Dic_RecivePacket.Add("getEndAchievementPage", RgetEndAchievementPage);
        Dic_RecivePacket.Add("expandEquipInventoryPage", RexpandEquipInventoryPage);
        Dic_RecivePacket.Add("addStaminaPage", RaddStaminaPage);
		Dic_RecivePacket.Add("equipLockOnOffPage", RequipLockOnOffPage);
		Dic_RecivePacket.Add("checkProviderPage", RcheckProviderPage);
		Dic_RecivePacket.Add("getTotalLobbyCallPage", RgetTotalLobbyCallPage);
		Dic_RecivePacket.Add("updateTutorialStep", RupdateTutorialStep);
        Dic_RecivePacket.Add("getVBoostPage", RgetVBoostPage);
    }

    /// <summary>
    /// Returns the decrypted JSON text of a response, or string.Empty after logging when the
    /// envelope is unusable. It returns the raw text unchanged when the envelope carries no
    /// retcodec key.
    /// </summary>
    string GetDecryptedData(packet_info iPacket)
    {
        int retcodec = 0;
        string data = string.Empty;

        // Responses over 1 MB skip the JSON parser and are sliced by quote characters instead.
        if (iPacket.recive_data.Length > 1024 * 1024) // 1mb
        {
            // Splitting {"retcodec":"101","data":"abc"} on quotes with empty entries removed gives
            // {, retcodec, :, 101, ",", data, :, abc, }, so index 3 is 101 and index 7 is abc.
            // This depends on retcodec coming before data and both values being quoted.
            string[] retcodec_data = iPacket.recive_data.Split(new string[] { "\""}, System.StringSplitOptions.RemoveEmptyEntries);
            retcodec = Int32.Parse(retcodec_data[3]);
            // Undoes the JSON-escaped slashes that a real parser would have unescaped.
            data = retcodec_data[7].Replace("\\/", "/");

        }
        else
        {
            // Smaller responses are parsed as a JSON envelope holding retcodec and data.
            JSONNode JiJiObj = JSON.Parse(iPacket.recive_data);
            if (JiJiObj == null)
            {
                JJDebug.LogError(string.Format("{0} : null", iPacket.packetinfo.packet_name));
                return string.Empty;
            }

            string RetcodeKEY = "retcodec";
            // An envelope without retcodec turns encryption off on TestServer, so later responses
            // take the plain path in Server_CallBack. This response is returned as it arrived.
            if (JiJiObj.Keys.Contains(RetcodeKEY) == false)
            {
                SingletoneMonobehaviour<TestServer>.Instance.SetUseEncrypt(false);
                return iPacket.recive_data;
            }

            // A retcodec value that is not an integer aborts with an empty result.
            foreach (var item in JiJiObj.Keys)
            {
                if (String.Compare(RetcodeKEY, item, true) == 0)
                {
                    if (false == Int32.TryParse(JiJiObj[RetcodeKEY].Value, out retcodec))
                    {
                        JJDebug.LogError("Invalid retCodec(encryption) Packet : " + JiJiObj);
                        return string.Empty;
                    }
                    break;
                }
            }

            string DataKEY = "data";

            // An empty data value aborts. If no data key is found, data stays empty and is passed
            // on to Decrypt.
            foreach (var item in JiJiObj.Keys)
            {
                if (String.Compare(DataKEY, item, true) == 0)
                {
                    data = JiJiObj[DataKEY].Value;
                    if (data == string.Empty)
                    {
                        JJDebug.LogError("Invalid  encryption data Packet : " + JiJiObj);
                        return string.Empty;
                    }
                    break;
                }
            }
        }
        

        // The receive AES is rebuilt for every response. Code 100 keys it with TestServer's send
        // key, while 101 keys it with the shared key held in UserDataManager. Both use the same
        // IV.
        if (retcodec == 100)
        {
            //초기키
            SingletoneMonobehaviour<TestServer>.Instance.InitReceivePacketAES();
            //100 일땐 복호화 키를 넘겨 받지 않는다.
            SingletoneMonobehaviour<TestServer>.Instance.RecivePacketAES.Setting(SingletoneMonobehaviour<TestServer>.Instance.snedPublicSecrity_Key,
                                                                                 SingletoneMonobehaviour<TestServer>.Instance.IV32key);

        }
        else if (retcodec == 101)
        {
            //그다음 부터는 리시브 복호화 키를 넘겨 받는다.
            if (string.IsNullOrEmpty(UserDataManager.sharedSecurityKey))
            {
                JJDebug.LogError("sharedSecurityKey is null");
                return string.Empty;
            }

            SingletoneMonobehaviour<TestServer>.Instance.InitReceivePacketAES();
            SingletoneMonobehaviour<TestServer>.Instance.RecivePacketAES.Setting(UserDataManager.sharedSecurityKey,
                                                                                 SingletoneMonobehaviour<TestServer>.Instance.IV32key);
        }
        else
        {
            // Any retcodec other than 100 or 101 is rejected with an empty result.
            JJDebug.LogError("encryption error: Invalid packet retcodec!");
            return string.Empty;
        }


        // Decrypts with whichever key the branch above installed on RecivePacketAES.
        return SingletoneMonobehaviour<TestServer>.Instance.RecivePacketAES.Decrypt(data);
    }
    /// <summary>
    /// Entry point for every server response. The order is decrypt, parse, screen the result code,
    /// store the callback, convert, then dispatch. Returning early at any step leaves the handler
    /// and the sender's callback uncalled.
    /// </summary>
    public void Server_CallBack(packet_info recive_packet)
    {
        string dataString = string.Empty;
        // Bridge_Native responses are never decrypted, even while encryption is on.
        if (SingletoneMonobehaviour<TestServer>.Instance.IsUseEncrypt()
            && recive_packet.packetinfo.packet_name != "Bridge_Native")
        {
            dataString = GetDecryptedData(recive_packet);

        }
        else
        {
            dataString = recive_packet.recive_data;
        }
        // An empty string from GetDecryptedData reaches this parse as well.
        JSONNode result_data = JSON.Parse(dataString);
        recive_packet.packetinfo.Debug_Log();

        if (result_data == null)
        {
            JJDebug.LogError(string.Format("{0} : null", recive_packet.packetinfo.packet_name));


            return;
        }
        // Finds the return-code key whatever its case, so "retCode" or "RETCODE" both match.
        // retCODE is rewritten to the exact spelling so the indexer below finds it.
        string retCODE = "retcode";
        foreach (var item in result_data.Keys)
        {
            if (String.Compare(retCODE, item, true) == 0)
            {
                retCODE = item;
                break;
            }
        }

        //대소문자 구분 없게
        if (!string.IsNullOrEmpty(result_data[retCODE].Value))
        {
            // Only a non-empty code is screened. When no key matched, the lookup comes back empty
            // and the response goes straight to dispatch.
            int retCode = 0;
            if (false == int.TryParse(result_data[retCODE].Value , out retCode))
            {
                JJDebug.LogError("Invalid retCode Packet : " + result_data);

                return;
            }
            // checkBillingPage is never screened, so its handler sees every result code, including
            // error codes.
            if (recive_packet.packetinfo.packet_name != "checkBillingPage")
            {
                if (false == Check_Packet(retCode))
                {
                    return;
                }
            }
        }

		// Stored only after screening passes. A rejected response therefore never invokes the
		// sender's callback.
		recivecallback = recive_packet.recive;
		// The packet name doubles as the type name for conversion. For example, "gachaPage"
		// becomes a gachaPage object for RgachaPage.
		var JsonToObj = Singletone<Parser>.Instance.JsonParser(System.Type.GetType(recive_packet.packetinfo.packet_name), result_data);
		// The handler decides whether and with what payload Send_CallBack is called.
		Dic_RecivePacket[recive_packet.packetinfo.packet_name].Invoke(JsonToObj);
	}

    /// <summary>
    /// Returns true when the response should still reach its handler and false to stop dispatch.
    /// Most false branches open a popup or a cost prompt first.
    /// </summary>
    bool Check_Packet(int retcode)
    {
		
		switch ((RETURN_CODE)retcode)
		{
			// A security-key error shows a localized error and routes its close button to
			// OnNetworkError, which acts according to the current scene.
			case RETURN_CODE.NOT_SECURITYKEY:
				{
                    SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(
                        "Error", string.Format("{0}", Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.error_locale, (int)retcode)),
                        OnNetworkError);
                }
				return false;
            // An empty-user code opens the nickname dialog instead of dispatching.
            case RETURN_CODE.EMPTY_USER:
                {
                    SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_nickname");
                }
                return false;
			// A server-update code starts the maintenance check chain in Server_Check.
			case RETURN_CODE.SERVER_UPDATE:
                {
                    Server_Check();
                }
                return false;
			// ERROR_STAMINA, EMPTY_MAIL_BOX and MAX_FRIEND are passed through so their handlers
			// receive the data without any popup here.
			case RETURN_CODE.ERROR_STAMINA:
                {
                    return true;
                }
			// Each LICK_ code runs Util.Cost_Check for the matching currency and stops dispatch.
			case RETURN_CODE.LICK_GOLDEN:
				{
					Util.Cost_Check(COST_TYPE.GOLDEN_BALL);
				}
				return false;
			case RETURN_CODE.LICK_COIN:
				{
					Util.Cost_Check(COST_TYPE.COIN);
				}
				return false;
			case RETURN_CODE.LICK_MONPIN:
				{
					Util.Cost_Check(COST_TYPE.MONPIN_POINT);
				}
				return false;
			case RETURN_CODE.LICK_MATERIAL:
				{
					Util.Cost_Check(COST_TYPE.MATERIAL);
				}
				return false;
			case RETURN_CODE.LICK_STAMINA:
				{
					Util.Cost_Check(COST_TYPE.STAMINA);
				}
				return false;
            case RETURN_CODE.MAX_EQUIP:
                {
                    SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_maxequip");
                }
                return false;

			case RETURN_CODE.EMPTY_MAIL_BOX:
				{
					return true;
				}

			case RETURN_CODE.MAX_FRIEND:
				{
					return true;
				}
			case RETURN_CODE.SUCCESS_QUERY:
			case RETURN_CODE.SUCCESS_PACKET_1:
			case RETURN_CODE.SUCCESS_PACKET_2:
			case RETURN_CODE.SUCCESS_PACKET_3:

				return true;

			// The payment-limit code shows a notice but still returns true, so the handler runs.
			case RETURN_CODE.CESA_DEPOSITS_LIMIT_REACHED:
				{
					SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.limite_payment), Util.Dial_Locale(LOCALE_INDEX.over_month_payment));
				}
				return true;

			// Unlisted codes show the error string looked up in error_locale by the numeric code,
			// then stop dispatch.
			default:
				{

					SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(
						"Error", string.Format("{0}", Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.error_locale, (int)retcode))); 
				}
				return false;
		}
    }
    /// <summary>
    /// Closes the notice or check popup, then opens the maintenance confirm, whose button quits the
    /// game.
    /// </summary>
    void Server_Update_CallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        ServerMaintenancePopUp();
    }
    /// <summary>
    /// In AwakeScene it hands off to TestServer.Call_Exception. Elsewhere it fetches the
    /// information list and looks for a notice to show before the maintenance prompt.
    /// </summary>
    void Server_Check()
    {
        Scene InGameScene = SceneManager.GetActiveScene();
        if (String.Compare(InGameScene.name, "AwakeScene", StringComparison.OrdinalIgnoreCase) == 0)
        {
            SingletoneMonobehaviour<TestServer>.Instance.Call_Exception(1);
        }
        else
        {
            //점검 안할거니까 팝업 안띄우게
            QPacket packet = new QPacket("requestInformationPage", PACKET_TYPE.POST);
            packet.InsertParam("country_code", BumperSettings.GetInstance().CountryCode);
            // open_popup is set to false so that this request does not open TestServer's own
            // popup.
            packet.open_popup = false;
            SingletoneMonobehaviour<TestServer>.Instance.Send(packet, ServerCheck_CallBack,false);
        }
    }
    /// <summary>
    /// Requests details for the first entry with infoCategoryId 4 and stops there. With no such
    /// entry, or an empty or null list, it shows the check_server message. Both paths end in
    /// Server_Update_CallBack.
    /// </summary>
    void ServerCheck_CallBack(object[] obj)
    {
        informationData informationdata = obj[0] as informationData;
        if (informationdata != null && informationdata.entry.Count != 0)
        {
            for (int i = 0; i < informationdata.entry.Count; i++)
            {
                if (informationdata.entry[i].infoCategoryId == 4)
                {
                    QPacket packet = new QPacket("requestInformationDetailPage", PACKET_TYPE.POST);
                    packet.InsertParam("infoId", informationdata.entry[i].infoId.ToString());
                    packet.InsertParam("country_code", BumperSettings.GetInstance().CountryCode);
                    SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Notice_CallBack,false);
                    return;
                }
            }
        }

        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.check_server), Server_Update_CallBack);
    }
    /// <summary>
    /// Writes the notice body to Notice.html under persistentDataPath, with newlines turned into
    /// &lt;br&gt; tags. It then opens that file in the notice popup.
    /// </summary>
    public void Notice_CallBack(object[] obj)
    {
        requestInformationDetailPage detailinfo = obj[0] as requestInformationDetailPage;

        string path = Application.persistentDataPath + "/Notice.html";
        // If the write fails, nothing is shown and the maintenance chain ends here.
        if (Util.FileWrite(path, detailinfo.infoBody.Replace("\n", "<br>"), false, Encoding.UTF8) == false)
        {
            return;
        }

        // Closing the notice continues to Server_Update_CallBack and then the quit prompt.
        Util.Open_NoticePopup(new object[]{"file://" + path, null, null}, Server_Update_CallBack);
    }


    /// <summary>
    /// Opens the final maintenance confirm from two dial_locale strings and returns the popup id
    /// from UIManager.
    /// </summary>
    public int ServerMaintenancePopUp()
    {
        string title = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 99);
        string message = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 280);

		return SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_confirm",
                                                        title,
                                                        message,
                                                        ServerMaintenanceCallBack);
    }

    /// <summary>
    /// Last step of the maintenance chain: closing the confirm quits the game.
    /// </summary>
    void ServerMaintenanceCallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        Util.QuitGame();
    }

    /// <summary>
    /// Pass-through handlers like this forward the converted object unchanged as the only element
    /// of the callback array.
    /// </summary>
    void RgetAppStartInfo(object Data)
    {
        Send_CallBack(new object[]{Data});
    }

    void RcreateNativeToken(object Data)
    {
        Send_CallBack(new object[] { Data });
    }
    


    void RBridgePacket(object Data)
    {
        Send_CallBack( new object[]{Data});
    }


    private void RgetLoginPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }


    private void RgetStaticGameDataPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }


    private void RjoinUserPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }

    private void RsellBallPage(object Data)
    {
        return;
    }

    /// <summary>
    /// Plays the sell sound and sets the coin balance from the response. The sender then receives
    /// only isPost.
    /// </summary>
    private void RsellEquipPage(object Data)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_item_sell);
        sellEquipPage SellData = Data as sellEquipPage;
        UserDataManager.Coin.Value = SellData.coin;
        Send_CallBack(new object[] { SellData.isPost });
    }
    private void RstrengtheningSkillsPage(object Data)
	{
		strengtheningSkillsPage StrengData = Data as strengtheningSkillsPage;

		UserDataManager.Coin.Value = StrengData.retCoin;
		UserDataManager.MonpinPoint.Value = StrengData.retMonpinPoint;

		Send_CallBack(new object[] { StrengData.retSkill_level });
	}


    /// <summary>
    /// Sets coins, then appends one MyMaterial per victim_list entry to MaterialInfos. It adds
    /// entries and never replaces existing ones, and the sender receives the whole response.
    /// </summary>
    private void RgetVBoostPage(object iData)
    {
        getVBoostPage data = iData as getVBoostPage;
        UserDataManager.Coin.Value = data.coin;

        for (int i = 0; i < data.victim_list.Count; ++i)
        {
            int iVictId = -1;
            JsonUtil.Parse(data.victim_list[i], "victim_id", out iVictId);
            int iVictCnt = -1;
            JsonUtil.Parse(data.victim_list[i], "amount", out iVictCnt);

            MyMaterial matInfo = new MyMaterial(iVictId, iVictCnt);
            UserDataManager.MaterialInfos.Add(matInfo);
        }

        Send_CallBack(new object[] { iData });
    }

    /// <summary>
    /// Same material handling as RgetVBoostPage, but the coin value comes from retCoin.
    /// </summary>
    private void RballSynthesisPage(object Data)
    {
        ballSynthesisPage synthdata = Data as ballSynthesisPage;
        UserDataManager.Coin.Value = synthdata.retCoin;

        for (int i = 0; i < synthdata.victim_list.Count; i++)
        {
            int victim_id = -1;
            JsonUtil.Parse(synthdata.victim_list[i], "victim_id", out victim_id);
            int amount = -1;
            JsonUtil.Parse(synthdata.victim_list[i], "amount", out amount);

            MyMaterial matInfo = new MyMaterial(victim_id, amount);

            UserDataManager.MaterialInfos.Add(matInfo);
        }
        Send_CallBack(new object[] { Data });
    }


    /// <summary>
    /// The wallet is credited first, by buy_type cast to COST_TYPE plus the bonus golden balls.
    /// Each buyResult reward is then applied, and the list itself goes to the sender.
    /// </summary>
    void RbuyStorePage(object Data)
    {
		buyStorePage buydata = Data as buyStorePage;

        Singletone<UserDataManager>.Instance.Get_Wallet((COST_TYPE)buydata.buy_type, buydata.buy_amount, buydata.bonusGoldenBall);
        for (int i = 0; i < buydata.buyResult.Count; ++i)
        {
            Singletone<UserDataManager>.Instance.Get_Reward(buydata.buyResult[i]);
        }
        Send_CallBack(new object[] { buydata.buyResult });
    }



    private void RsetCommentPage(object Data)
    {        
        Send_CallBack(new object[] { Data });
    }

    private void RgetPostBoxListPage(object Data)
    {
        getPostBoxListPage postBoxData = Data as getPostBoxListPage;
        Send_CallBack(new object[] { postBoxData.presentList });
    }

    private void RopenPostBoxPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }

    /// <summary>
    /// Rebuilds every party from the three index lists and the maxDeck setting in the game config
    /// table.
    /// </summary>
    private void RballDeckConfigurePage(object Data)
    {
        ballDeckConfigurePage config = Data as ballDeckConfigurePage;


		// Party keys are fixed at 1, 2 and 3, so only the first three parties take server data.
		List<int> party_key = Util.Convet_To_Int_List("1,2,3");
		List<ulong> idx1 = Util.Convet_To_Ulong_List(config.ball_idx1_list);
		List<ulong> idx2 = Util.Convet_To_Ulong_List(config.ball_idx2_list);
		List<ulong> idx3 = Util.Convet_To_Ulong_List(config.ball_idx3_list);

		//최종 덱 갯수
		int MaxDeck = Convert.ToInt32(Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_BALL)["maxDeck"]);

		// With maxDeck 5, parties 1 to 3 are filled from idx1[i], idx2[i] and idx3[i], and parties
		// 4 and 5 get [0,0,0]. When maxDeck is 3 or more, each list needs at least three entries.
		// The callback carries no payload.
		for (int i = 0; i < MaxDeck; i++)
		{
			List<ulong> ids = new List<ulong>();

			//서버는 처음받은 덱 갯수의 데이터를 주니까 처음받은 덱갯수만큼 덱을 복구해준다.
			if (party_key.Count <= i)
			{
				ids.Add(0);
				ids.Add(0);
				ids.Add(0);
			}
			else
			{
				ids.Add(idx1[i]);
				ids.Add(idx2[i]);
				ids.Add(idx3[i]);
			}

			// Past the fixed keys, the party number is i + 1, which continues the numbering after
			// 3.
			UserDataManager.PartyData.SetParty(party_key.Count <= i ? i + 1 : party_key[i], ids);
		}
		Send_CallBack();
    }

    /// <summary>
    /// Sets coins and passes the new level and the remaining experience, in that order.
    /// </summary>
    private void RupgradeEquipmentPage(object Data)
    {
        upgradeEquipmentPage uqData = Data as upgradeEquipmentPage;

        UserDataManager.Coin.Value = uqData.retCoin;
        
        Send_CallBack(new object[]{uqData.level,uqData.retExp});
    }

    private void RgetFriendListPage(object Data)
    {
        getFriendListPage friendList = Data as getFriendListPage;
        Send_CallBack(new object[] { friendList.friendList });
    }

    private void RacceptFriendPage(object Data)
    {
        acceptFriendPage acceptFriend = Data as acceptFriendPage;
        Send_CallBack(new object[] { acceptFriend.friendIdx });
    }

    private void RrejectFriendPage(object Data)
    {
        rejectFriendPage rejectFriend = Data as rejectFriendPage;
        Send_CallBack(new object[] { rejectFriend.friend_idx_list });
    }

    private void RsettingEquipmentPage(object Data)
    {
        settingEquipmentPage cfData = Data as settingEquipmentPage;
        Send_CallBack(new object[] {cfData.equip_slot });
    }
    private void RunlockEquipPage(object Data)
	{
		unlockEquipPage unlockData = Data as unlockEquipPage;
		UserDataManager.GoldenBall.Value = unlockData.golden_ball;
		UserDataManager.GiftGoldenBall.Value=unlockData.bonus_golden_ball;
		Send_CallBack(new object[] { unlockData.equip_slot });
	}


    private void RgetFriendInfoPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }

    /// <summary>
    /// The popup is shown first. Send_CallBack waits for InviteFriend_CallBack, so the sender is
    /// notified only after the user confirms.
    /// </summary>
    private void RinviteFriendPage(object Data)
    {
        inviteFriendPage inviteFriend = Data as inviteFriendPage;

        // A retcode of -19 selects the max_friend message, and any other code selects
        // friend_request_msg.
        if(inviteFriend.retcode == -19)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.max_friend) , InviteFriend_CallBack);
        }
        else
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.friend_request_msg), InviteFriend_CallBack);
        }        
    }

    /// <summary>
    /// Closes the invite popup and then fires the pending callback with no payload.
    /// </summary>
    private void InviteFriend_CallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        Send_CallBack();
    }


    /// <summary>
    /// Syncs TimeManager to the server's now_time before the sender handles the list.
    /// </summary>
    private void RrequestAdventureList(object Data)
    {
        requestAdventureList adventurelistdata = Data as requestAdventureList;
        SingletoneMonobehaviour<TimeManager>.Instance.Set_ServerTime(adventurelistdata.now_time);
        Send_CallBack(new object[] { Data });
    }

    private void RstartAdventure(object Data)
    {
        Send_CallBack(new object[] { Data });     
    }   

    /// <summary>
    /// Applies each reward through Get_Reward and then notifies the sender without data.
    /// </summary>
    private void RendAdventure(object Data)
    {
        endAdventure enddata = Data as endAdventure;
        for (int i = 0; i < enddata.reward_list.Count; i++)
        {
            Singletone<UserDataManager>.Instance.Get_Reward(enddata.reward_list[i]);
        }
        Send_CallBack();
    }

    private void RrevokeAdventure(object Data)
    {
        Send_CallBack();
    }

    void RgameStartPage(object Data)
    {
        Send_CallBack(new object[] {Data });
    }

    /// <summary>
    /// Updates friend and stamina caps, monpin points, stamina and last charge time before
    /// forwarding the response.
    /// </summary>
    void RgameEndPage(object Data)
    {
        gameEndPage endData = Data as gameEndPage;
        Singletone<UserDataManager>.Instance.Set_MaxCount(endData.max_friend, endData.max_stamina);
        UserDataManager.MonpinPoint.Value = endData.user_monpin_point;
        UserDataManager.Stemina.Value = endData.stamina;        
        UserDataManager.LastChargeTime.Value = endData.last_charge_time;
        Send_CallBack(new object[] {Data});        
    }

    /// <summary>
    /// Stores the paid and bonus golden ball balances returned by the server, with no payload to
    /// the sender.
    /// </summary>
    void RcontinuePage(object Data)
    {
        continuePage continuedata = Data as continuePage;
        UserDataManager.GoldenBall.Value = continuedata.goldenBall;
        UserDataManager.GiftGoldenBall.Value = continuedata.bonusGoldenBall;
        Send_CallBack();
    }

    void RsetLastUserPage(object Data)
    {
        Send_CallBack(new object[] { Data });        
    }

    void RrequestBillingPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }

    void RcheckBillingPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }


    void RgetBirthDayPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }

    void RsetBirthDayPage(object Data)
    {
        Send_CallBack(new object[] { Data });
    }

    /// <summary>
    /// A response that is not a gachaPage returns without notifying the sender.
    /// </summary>
    void RgachaPage(object Data)
    {
        gachaPage gachaData = Data as gachaPage;

        if (null == gachaData)
        {
            return;
        }

        // price_type 1 updates paid and free golden balls, and 3 updates coins. Other values
        // change no balance, but rewards are still applied.
        if (gachaData.price_type == 1)
        {
            UserDataManager.GoldenBall.Value = gachaData.paid_golden_ball;
            UserDataManager.GiftGoldenBall.Value = gachaData.free_golden_ball;
            JJDebug.Log(string.Format("Receive GoldenBall Gacha {0} + {1}",
                gachaData.paid_golden_ball,
                gachaData.free_golden_ball));
        }
        else if (gachaData.price_type == 3)
        {
            UserDataManager.Coin.Value = gachaData.coin;
            JJDebug.Log(string.Format("Receive Coin Gacha {0}", gachaData.coin));

        }


        // Rewards are applied before the list is handed to the sender.
        for (int i = 0; i < gachaData.reward_list.Count; i++)
        {
            Singletone<UserDataManager>.Instance.Get_Reward(gachaData.reward_list[i]);
        }



        Send_CallBack(new object[] { gachaData.reward_list });
    }

    void RchangeNickNamePage(object Data)
    {
        changeNickNamePage namedata = Data as changeNickNamePage;
        Send_CallBack(new object[] {namedata.nick_name_date });
    }

    void RgetFriendListPage2(object data)
    {
        Send_CallBack(new object[] { data });
    }

    void RsendGiftPage(object data)
    {        
        Send_CallBack(new object[] { data });
    }

	/// <summary>
	/// Forwards only informationData, which ServerCheck_CallBack reads as obj[0].
	/// </summary>
	void RrequestInformationPage(object data)
	{
		requestInformationPage PageData = data as requestInformationPage;
		Send_CallBack(new object[] { PageData.informationData }); ;
	}

	void RuseItemPage(object data)
    {
        Send_CallBack(new object[] { data });
    }
	void RrequestInformationDetailPage(object data)
	{
		Send_CallBack(new object[] { data }); ;
	}

	void RgetUserBallBookPage(object data)
	{
		Send_CallBack(new object[] { data });
	}

	void RchangeOptionPage(object data)
	{
		Send_CallBack(new object[] { data });
	}


	void RgetVersionPage(object data)
	{
		Send_CallBack(new object[] { data });
	}

	void RgameCheckPage(object data)
	{
		Send_CallBack();
	}
	void RgetDataAchievementPage(object data)
	{
		Send_CallBack(new object[] { data });
	}
	void RgetRewardAchievementPage(object data)
	{
		Send_CallBack(new object[] { data });
	}

    void RsendPushPage(object data)
    {
        Send_CallBack();
    } 


    void RrequestSerialCode(object data)
    {
        Send_CallBack(new object[] { data });
    }


    /// <summary>
    /// Stores both golden ball balances and the new equipment capacity, with no payload to the
    /// sender.
    /// </summary>
    void RexpandEquipInventoryPage(object data)
    {
        expandEquipInventoryPage expandData = data as expandEquipInventoryPage;

		UserDataManager.GiftGoldenBall.Value = expandData.bonusGoldenBall;
		UserDataManager.GoldenBall.Value = expandData.goldenBall;
		Singletone<UserDataManager>.Instance.Set_Max_EquipCount(expandData.equip_count);

        Send_CallBack();
    }

    void RgetNewCountPage(object data)
    {
    }

	void RgetPeoplePage(object data)
	{
		Send_CallBack(new object[] { data });
	}

	void RgetEndAchievementPage(object data)
	{
		Send_CallBack(new object[] { data });
	}

    /// <summary>
    /// Sets stamina, charge time and server time without calling Send_CallBack.
    /// </summary>
    void RaddStaminaPage(object data)
    {
        addStaminaPage staminaData = data as addStaminaPage;        
        UserDataManager.Stemina.Value = staminaData.retStamina;
        UserDataManager.LastChargeTime.Value = staminaData.retLastChargeTime;
        SingletoneMonobehaviour<TimeManager>.Instance.Set_ServerTime(staminaData.serverTime);
       
    }

	void RequipLockOnOffPage(object data)
	{
		Send_CallBack(new object[] { data });
	}

	void RcheckProviderPage(object data)
	{
		Send_CallBack();
	}

	void RgetTotalLobbyCallPage(object data)
	{
		Send_CallBack(new object[] { data });
	}
	void RupdateTutorialStep(object data)
	{
		Send_CallBack(new object[] { data });
	}

    /// <summary>
    /// SendCallBack 이 패킷을 보낸 스크립트로 서버에서 받은 패킷을 전달해주는 변수
    /// </summary>
	System.Action<object[]> recivecallback;
	/// <summary>
	/// Invokes the pending callback at most once and then clears it, so a second call does nothing.
	/// A null data argument reaches the callback as null.
	/// </summary>
	void Send_CallBack(object[] data = null)
    {
		if (recivecallback != null)
		{ recivecallback(data); recivecallback = null; }
	}

    /// <summary>
    /// Closes the error popup, then reacts by scene name, compared without regard to case.
    /// AwakeScene and any unknown scene quit, InGameScene shows the loading popup and then calls
    /// SceneState(1), and GameScene returns to the lobby state.
    /// </summary>
    void OnNetworkError(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);

        Scene InGameScene = SceneManager.GetActiveScene();
        if (String.Compare(InGameScene.name, "AwakeScene", StringComparison.OrdinalIgnoreCase) == 0)
        {
            Util.QuitGame();
        }
        else if (String.Compare(InGameScene.name, "InGameScene", StringComparison.OrdinalIgnoreCase) == 0)
        {
            IndicatorManager.Instance.OpenLoadingPopUp(
                ()=> { SingletoneMonobehaviour<SceneControl>.Instance.SceneState(1); });
        }
        else if (String.Compare(InGameScene.name, "GameScene", StringComparison.OrdinalIgnoreCase) == 0)
        {
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_middle);
        }
        else
        {
            Util.QuitGame();
        }
    }
}
