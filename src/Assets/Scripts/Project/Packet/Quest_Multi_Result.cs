/*
 * Shows the result screen for a successful quest. Open resets the lists, takes the result packet
 * and splits its rewards by Flag into normal and bonus lists. Open then builds both steps at once,
 * which also applies exp, coins, ball levels and rewards to user data. Btn_Next advances the step:
 * step 2 plays the reward effects one at a time through a coroutine, and step 3 opens a loading
 * popup that moves to the home scene. The friend_search region handles a friend info reply by
 * showing a friend request popup and sending an invite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Quest_Multi_Result : BaseUIFrame
{
	[SerializeField] GameObject Pnl_Step_1;
	[SerializeField] UnityEngine.UI.Text Get_User_Exp;
	[SerializeField] UnityEngine.UI.Text Get_Exp;
	[SerializeField] UnityEngine.UI.Text Get_Coin;
	[SerializeField] List<Transform> Party_infos;

	[SerializeField] GameObject Pnl_Step_2;
	[SerializeField] Transform RewardList;
	[SerializeField] Transform LuckyBonus;

	/// <summary>
	/// Taken from the Open parameter with `as`, so it is null when the parameter has another type.
	/// </summary>
	GAME_PACKET_DATA.GAME_PACKET_NT_RESULT_SUCCESS Result_Data = null;

	/// <summary>
	/// Rewards with Flag 0 go here; every other flag goes into Bonus_List.
	/// </summary>
	List<RReward> GetReward_List = new List<RReward>();
	List<RReward> Bonus_List = new List<RReward>();
	/// <summary>
	/// Reward items in creation order: normal rewards first, then bonuses. The effect coroutine
	/// plays them in this order.
	/// </summary>
	List<Item_Stage_Clear> regist_reward = new  List<Item_Stage_Clear>();



	/// <summary>
	/// 1 is the growth panel, 2 the reward panel, and 3 the step that leaves for home.
	/// </summary>
	int Current_Step;
	/// <summary>
	/// True while a reward effect plays; Effect_Finish clears it so the coroutine can move on.
	/// </summary>
	bool Effect_state;

    public void OnClickCloseButton()
    {
        
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }
	public override void Open(object param)
	{
		base.Open(param);


		// Clears the lists before reading the new packet so entries from an earlier result are not
		// mixed in.
		Reset_Data();

		Result_Data = param as GAME_PACKET_DATA.GAME_PACKET_NT_RESULT_SUCCESS;

		Convert_To_Reward();

		Set_Step_1();
		// Both steps are built here. Set_Step_2 grants the rewards to user data at Open time, not
		// when panel 2 is shown.
		Set_Step_2();

		Set_Panel(1);
	}

	public override void Close()
	{
		base.Close();
		Reset_Data();
	}

	void Reset_Data()
	{
		Pnl_Step_1.SetActive(true);
		Pnl_Step_2.SetActive(true);
		GetReward_List.Clear();
		Bonus_List.Clear();
		regist_reward.Clear();
	}

	void Set_Panel(int index)
	{
		Current_Step = index;

		Pnl_Step_1.SetActive(Current_Step == 1);
		// Using >= keeps the reward panel visible at step 3 while the loading popup opens.
		Pnl_Step_2.SetActive(Current_Step >= 2);


		if (index == 2)
		{
			StartCoroutine("StageReward_Effect");
		}


		if (Current_Step == 3)
		{
			IndicatorManager.Instance.OpenLoadingPopUp(delegate ()
			{
				SceneControl.Instance.SceneState(SCENE_INDEX.HOME);
			});
		}
	}
		
	#region friend_search

	getFriendInfoPage friendinfo;

	private void SearchFriend_CallBack(object[] obj)
	{
		friendinfo = (getFriendInfoPage)obj[0];
		if (friendinfo.state == 0)
		{
			//아무 정보 없는 경우 로비로 이동
			GameSceneController.Instance.ActiveLobby(GAME_UI_STATE.prefab_ui_singlequest);
		}
		else
		{
			// Stays an empty RBallInfo if no ball in the list matches leader_ball_key.
			RBallInfo leaderball = new RBallInfo();
			for (int i = 0; i < friendinfo.ball_list.Count; i++)
			{ 
				if (friendinfo.ball_list[i].ball_key == friendinfo.leader_ball_key)
				{
					leaderball = friendinfo.ball_list[i];
					break;
				}
			}
			SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_Friend_Request", new object[] { leaderball, friendinfo.nick_name }, Search_Friend_CallBack);
		}
	}

	private void Search_Friend_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);

		// The popup returns a bool. True sends an invite using the user_idx of the friendinfo
		// stored by SearchFriend_CallBack; false returns to the lobby.
		if ((bool)obj)
		{
			QPacket request_friend = new QPacket("inviteFriendPage", PACKET_TYPE.POST);
			request_friend.Params.Add("friendIdx", friendinfo.user_idx.ToString());

			SingletoneMonobehaviour<TestServer>.Instance.Send(request_friend, Request_Friend_CallBack);
		}
		else
		{
			GameSceneController.Instance.ActiveLobby(GAME_UI_STATE.prefab_ui_singlequest);
		}

	}

	private void Request_Friend_CallBack(object[] obj)
	{
		GameSceneController.Instance.ActiveLobby(GAME_UI_STATE.prefab_ui_singlequest);
	}
	#endregion

	void Convert_To_Reward()
	{
		// Level is set before Set_Step_1, which compares Level.PrevValue with Level.Value to
		// decide on the level-up sound.
		UserDataManager.Level.Value = Result_Data.UserLevel;
		// 보상 !!
		for (int i = 0; i < Result_Data.RewardDatas.Count; i++)
		{
			// The same Flag split applies to the three arrays in order: items, balls, then
			// equipment.
			if (Result_Data.RewardDatas[i].Flag == 0)
			{
				GetReward_List.Add(new RReward(Result_Data.RewardDatas[i]));
			}
			else
			{
				Bonus_List.Add(new RReward(Result_Data.RewardDatas[i]));
			}
		}

		for (int i = 0; i < Result_Data.RewardBallDatas.Count; i++)
		{
			if (Result_Data.RewardBallDatas[i].Flag == 0)
			{
				GetReward_List.Add(new RReward(Result_Data.RewardBallDatas[i]));
			}
			else
			{
				Bonus_List.Add(new RReward(Result_Data.RewardBallDatas[i]));
			}
		}

		for (int i = 0; i < Result_Data.RewardEquipDatas.Count; i++)
		{
			if (Result_Data.RewardEquipDatas[i].Flag == 0)
			{
				GetReward_List.Add(new RReward(Result_Data.RewardEquipDatas[i]));
			}
			else
			{
				Bonus_List.Add(new RReward(Result_Data.RewardEquipDatas[i]));
			}
		}
	}

	/// <summary>
	/// 성장 부분 Base
	/// </summary>
	void Set_Step_1()
	{

		// Gained exp is the new total minus the stored one; 1500 - 1200 shows 300. This has to run
		// before the stored value is overwritten on the next line but one.
		Get_User_Exp.text = ((int)Result_Data.Exp - UserDataManager.Exp.Value).ToString();
		Get_Exp.text = string.Empty;
		UserDataManager.Exp.Value = (int)Result_Data.Exp;

		// The level-up sound plays only when the previous level is positive and differs from the
		// new one.
		if (UserDataManager.Level.PrevValue > 0 && UserDataManager.Level.PrevValue != UserDataManager.Level.Value)
		{
			SoundManager.Instance.PlaySound(SOUND_INDEX.se_user_levelup);
		}

		

		int coin = 0;
		for (int i = 0; i < GetReward_List.Count; i++)
		{
			// Type 3 rewards are summed as coins. Amounts 100 and 50 add 150 to Coin.Value here,
			// and Set_Step_2 skips type 3 so coins are not granted again through Get_Reward.
			if (GetReward_List[i].type == 3)
			{
				coin += GetReward_List[i].amount;
			}
		}

		Get_Coin.text = coin.ToString();
		int getcoin = UserDataManager.Coin.Value + coin;
		UserDataManager.Coin.Value = getcoin;

		// Each updated ball uses the Party_infos slot with the same index, so Party_infos needs at
		// least that many entries.
		for (int i = 0; i < Result_Data.UpdateEndBalls.Count; i++)
		{
			PartyInfo_Set(i);
		}
	}

	void PartyInfo_Set(int index)
	{
		MonsterInfo data = UserDataManager.MonsterInfos.GetData(Result_Data.UpdateEndBalls[index].BallIndex);
		if (data != null)
		{
			// The current level label is written before Set_Level_N_Exp updates the data, and the
			// next label after it, so the two labels show before and after.
			Party_infos[index].FindChild("img_slot_CurLevel/Lb_CurLevel").GetComponent<UnityEngine.UI.Text>().text = data.level.Value.ToString();
			data.Set_Level_N_Exp(Result_Data.UpdateEndBalls[index].BallLevel, (int)Result_Data.UpdateEndBalls[index].BallExp);
			Party_infos[index].FindChild("img_slot_NextLevel/Lb_NextLevel").GetComponent<UnityEngine.UI.Text>().text = data.level.Value.ToString();
			Item_Character.Create_Item(data, ITEM_CHARACTER_TYPE.MY_BALL, Party_infos[index].FindChild("img_slot"), Vector3.zero, Vector3.one);
		}
	}

	void Set_Step_2()
	{
		for (int i = 0; i < GetReward_List.Count; i++)
		{
			if (GetReward_List[i].type == 3)
			{
				continue;
			}

			Item_Stage_Clear temp = Item_Stage_Clear.Create_Item(Ingame_Reward_Type.BASE, GetReward_List[i], RewardList, Vector3.zero, Vector3.one);
			temp.EndEffect_CallBack = Effect_Finish;
			regist_reward.Add(temp);
			Singletone<UserDataManager>.Instance.Get_Reward(GetReward_List[i]);
			
		}

		for (int i = 0; i < Bonus_List.Count; i++)
		{
			Item_Stage_Clear temp = Item_Stage_Clear.Create_Item(Ingame_Reward_Type.LUCKY, Bonus_List[i], LuckyBonus, Vector3.zero, Vector3.one);
			temp.EndEffect_CallBack = Effect_Finish;
			regist_reward.Add(temp);
			Singletone<UserDataManager>.Instance.Get_Reward(Bonus_List[i]);
		}
	}
	IEnumerator StageReward_Effect()
	{
		// Starts each effect, sets Effect_state, then yields a frame at a time until Effect_Finish
		// clears the flag, so effects play strictly one after another.
		for (int i = 0; i < regist_reward.Count; i++)
		{
			regist_reward[i].Start_Effect();
			Effect_state = true;
			while (Effect_state)
			{
				yield return null;
			}
		}
		
	}
	void Effect_Finish()
	{
		Effect_state = false;
	}

	public void Btn_Next()
	{
		// Moves to the next step: 1 to 2 starts the reward effects, and 2 to 3 leaves for home.
		Set_Panel(Current_Step + 1);
	}
}
