/*
 * Shows one exploration slot and runs its small state machine. Set_Data reads the server record
 * and its master-table row, then picks NONE, COMPLETE or PLAYING. Set_State sets the title suffix,
 * which single action button shows (always with the reward button, except in NONE and IN_BOSS) and
 * whether ball slots are filled or cleared. PLAYING starts a once-a-second countdown that moves to
 * COMPLETE when time is up. Button handlers send endAdventure, startAdventure or revokeAdventure,
 * and their callbacks update the stored record and call Set_State again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class Item_ExploreList : BaseItemFrame
{
	[SerializeField]
	private Image explore_thumb				= null;
	[SerializeField]
	private Text explore_name				= null;
	

	[SerializeField]
	private List<Transform> character_slot	= null;

	[SerializeField]
	private Text end_time					= null;

	[SerializeField]
	private Button btn_next					= null;
	[SerializeField]
	private Button btn_get					= null;
	[SerializeField]
	private Button btn_boss					= null;
	[SerializeField]
	private Button btn_check				= null;
	[SerializeField]
	private Button btn_reward				= null;

	/// <summary>
	/// Server record for this slot; its fields are changed in place by the callbacks.
	/// </summary>
	private RAdventure MyAdventureInfo		= null;
	private static_adventure_item AdventureData		= null;  // 서버에서 받아온 holding id로 데이터 테이블에서 뽑아온 데이터
	private List<static_adventure_info_item> Adventure_SubData = new List<static_adventure_info_item>();
	private Explore_State current_status	= Explore_State.NONE;

	/// <summary>
	/// Cached display name that each state decorates with a status suffix.
	/// </summary>
	private string Explore_Name = string.Empty;

	public override void Set_Data( object[] item_datao )
	{
		MyAdventureInfo = (RAdventure)item_datao[0]; // 서버에서 받아온 데이터
		// A negative adventure_id still maps to a table row by its absolute value, so -12 reads
		// row 12; that branch keeps no name and no sub-rows.
		if (MyAdventureInfo.adventure_id >= 0)
		{
			AdventureData = Singletone<DataTableManager>.Instance.adventure_master_DataTable.GetData(MyAdventureInfo.adventure_id); // 서버에서 받아온 holding id로 데이터 테이블에서 뽑아옴
			Adventure_SubData.Clear();
			for (int i = 0; i < AdventureData.default_id.Count; i++)
			{
				Adventure_SubData.Add(Singletone<DataTableManager>.Instance.adventure_table_DataTable.GetData(AdventureData.default_id[i]));	
			}			
			Explore_Name = Singletone<LocaleDataManager>.Instance.GetFirstString( LOCALE_DATA.adventure_locale, AdventureData.adventure_id );
			// 썸네일 이미지 세팅
			explore_thumb.sprite	= Util.LoadTextureToSprite( string.Format( Util.Get_ImgPath( IMG_PATH_TYPE.ADVENTURE ), AdventureData.adventure_thumbnail ) );
		}
		else
		{
			AdventureData = Singletone<DataTableManager>.Instance.adventure_master_DataTable.GetData(MyAdventureInfo.adventure_id * -1); // 서버에서 받아온 holding id로 데이터 테이블에서 뽑아옴
			Adventure_SubData.Clear();
			Explore_Name = string.Empty;
			// 썸네일 이미지 세팅
			explore_thumb.sprite	= Util.LoadTextureToSprite( string.Format( Util.Get_ImgPath( IMG_PATH_TYPE.ADVENTURE ), AdventureData.adventure_thumbnail ) );
		}


		// 완료에 따른 처리
		// ----------------------------
		if( MyAdventureInfo.is_reward == "y" )			// 탐험 기록이 없는 상황
		{
			// The reward flag is checked first, so a claimed adventure shows NONE even if its end
			// time has passed; otherwise end_time before TimeManager.Now() means COMPLETE.
			Set_State( Explore_State.NONE );
		}
		else if( MyAdventureInfo.end_time < SingletoneMonobehaviour<TimeManager>.Instance.Now() ) // 탐험이 끝난 상황
		{
			Set_State( Explore_State.COMPLETE );
		}
		else 											// 탐험 진행중
		{
			Set_State( Explore_State.PLAYING );
		}
		// ----------------------------
	}

	private void Set_State( Explore_State state )
	{
		current_status = state;
		switch( state )
		{
		// Only the next button shows, and any ball icons are removed from the slots.
		case Explore_State.NONE :
			explore_name.text = Explore_Name;
			btn_get.gameObject.SetActive( false );
			btn_next.gameObject.SetActive( true );
			btn_boss.gameObject.SetActive( false );
			btn_check.gameObject.SetActive( false );
			btn_reward.gameObject.SetActive( false );
			Clear_RegistBall();
			end_time.text = "00:00:00";
			break;
		case Explore_State.PLAYING :
			explore_name.text = string.Format("{0}({1})", Explore_Name, Util.Dial_Locale(LOCALE_INDEX.explore_ing));
			btn_get.gameObject.SetActive( false );
			btn_next.gameObject.SetActive( false );
			btn_boss.gameObject.SetActive( false );
			btn_check.gameObject.SetActive( false );
			btn_reward.gameObject.SetActive( true );
			Set_RegistBall();
			// Started by method name; the countdown keeps updating end_time until the delay runs
			// out.
			StartCoroutine( "Start_CoolTime" );
			break;
		case Explore_State.COMPLETE :
			explore_name.text = string.Format("{0}({1})", Explore_Name, Util.Dial_Locale(LOCALE_INDEX.explore_complete));
			btn_get.gameObject.SetActive( false );
			btn_next.gameObject.SetActive( false );
			btn_boss.gameObject.SetActive( false );
			btn_check.gameObject.SetActive( true );
			btn_reward.gameObject.SetActive( true );
			Set_RegistBall();
			end_time.text = "00:00:00";
			break;
		case Explore_State.GETREWARD :
			explore_name.text = string.Format("{0}({1})", Explore_Name, Util.Dial_Locale(LOCALE_INDEX.explore_complete));
			// This replaces the line above, so GETREWARD shows the bare name.
			explore_name.text = Explore_Name;
			btn_get.gameObject.SetActive( true );
			btn_next.gameObject.SetActive( false );
			btn_boss.gameObject.SetActive( false );
			btn_check.gameObject.SetActive( false );
			btn_reward.gameObject.SetActive( true );
			Set_RegistBall();
			end_time.text = "00:00:00";
			break;
		case Explore_State.IN_BOSS :
			explore_name.text = Explore_Name;
			btn_get.gameObject.SetActive( false );
			btn_next.gameObject.SetActive( false );
			btn_boss.gameObject.SetActive( true );
			btn_check.gameObject.SetActive( false );
			btn_reward.gameObject.SetActive( false );
			Set_RegistBall();
			end_time.text = "00:00:00";
			break;
		}
	}

	/// <summary>
	/// Removes only the first child of each slot; Unity's Destroy takes effect at the end of the
	/// frame, so childCount is unchanged until then.
	/// </summary>
	private void Clear_RegistBall()
	{
		for( int i = 0; i < character_slot.Count; ++i )
		{
			if( character_slot[i].childCount != 0 )
			{
				Destroy( character_slot[i].GetChild( 0 ).gameObject );
			}
		}
	}

	/// <summary>
	/// Ball list entry i goes into character_slot[i]; zero keys and slots that already hold an icon
	/// are skipped, so calling this again adds no duplicates.
	/// </summary>
	private void Set_RegistBall()
	{
		for( int i = 0; i < MyAdventureInfo.ball_list.Count; ++i )
		{
			if( MyAdventureInfo.ball_list[i] <= 0 ) { continue; } // 비어있는 슬롯임
			
			if( character_slot[i].childCount == 0 ) // 비어있는 슬롯임
			{
				Item_Character.Create_Item( MyAdventureInfo.ball_list[i], character_slot[i], Vector3.zero, Vector3.one );
			}
		}
	}


	// 정적 객체
	public static Item_ExploreList Create_Item( RAdventure datainfo, Transform parent, Vector3 position, Vector3 scale )
	{
		// Uses the common prefab flow; the name is built from adventure_id, for example 5 gives
		// "explore_0005".
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_explore" ) as GameObject; // 프리팹을 생성
		Item_ExploreList temp_obj = temp.GetComponent<Item_ExploreList>();
		
		 // 이름 세팅
		temp_obj.name = string.Format( "explore_{0:0000}", datainfo.adventure_id ); 
		temp_obj.Set_Data(new object[] { datainfo });
		
		Util.LinkTransform( parent, temp_obj.transform );
		temp.transform.localScale	= scale; // 트랜스 폼 세팅해줌
		temp.transform.localPosition = position;
		
		return temp_obj; // 반환
	}

	public void Btn_View_Reward()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );

		// Passes both the server record and the master row to the reward popup.
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp( "prefab_ui_dlg_Explore_Reward", new object[] { MyAdventureInfo, AdventureData }, null );
	}

	public void Btn_Next()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );

		// Switches the game UI to the explore screen for this adventure.
		GameSceneController.Instance.SetState( GAME_UI_STATE.prefab_ui_explore, MyAdventureInfo );
	}
	
	public void Btn_Get()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );

		// Claims the reward; the server reply arrives in Reward_CallBack.
		QPacket packet = new QPacket( "endAdventure", PACKET_TYPE.POST );
		packet.Params.Add( "adventure_id", MyAdventureInfo.adventure_id.ToString() );

		SingletoneMonobehaviour<TestServer>.Instance.Send( packet, Reward_CallBack );
	}

	public void Reward_CallBack( object[] obj )
	{
		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp( string.Empty, Util.Dial_Locale( LOCALE_INDEX.Get_Adventure_Reward ) ); // 알림메세지 팝업

		// A negative id removes this tile entirely; otherwise the record is marked claimed and the
		// tile resets to NONE, which matches what Set_Data would pick.
		if (MyAdventureInfo.adventure_id < 0)
		{
			Destroy(this.gameObject);
		}
		else
		{
			MyAdventureInfo.is_reward = "y";
			Set_State( Explore_State.NONE );
		}
	}

	/// <summary>
	/// Only plays the touch sound.
	/// </summary>
	public void Btn_Boss()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );
	}
	
	private IEnumerator Start_CoolTime()
	{
		// Updates the remaining time once per second while Check_Delay reports time left, then
		// switches to COMPLETE.
		while( SingletoneMonobehaviour<TimeManager>.Instance.Check_Delay( MyAdventureInfo.end_time ) )
		{
			end_time.text = SingletoneMonobehaviour<TimeManager>.Instance.Str_Delay_Time( MyAdventureInfo.end_time );

			yield return new WaitForSeconds( 1.0f );
		}

		Set_State( Explore_State.COMPLETE );
	}

	/// <summary>
	/// Returns the 1-based position of play_id in default_id, or 0 if it is absent; for example
	/// [101,102,103] with play_id 102 gives 2.
	/// </summary>
	private int GetLevel()
	{
		for (int i = 0; i < AdventureData.default_id.Count; i++)
		{
			if (AdventureData.default_id[i] == MyAdventureInfo.play_id)
			{
				return i + 1;
			}
		}

		return 0;
	}

	private void ContinuePopup_CallBack(int popupid, object data)
	{
		// The yes/no popup is closed first; data is read as a bool, where yes restarts the
		// adventure and no revokes it.
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);

		QPacket packet = null;
		System.Action<object[]> callback = null;

		if (System.Convert.ToBoolean(data))
		{
			packet = new QPacket("startAdventure", PACKET_TYPE.POST);
			packet.Params.Add("adventure_id", MyAdventureInfo.adventure_id.ToString());
			packet.Params.Add("difficulty", GetLevel().ToString());
			List<ulong> ball_list = MyAdventureInfo.ball_list;
			string send_str = string.Empty;
			for (int i = 0; i < ball_list.Count; i++)
			{
				if (ball_list[i] == 0) { continue; }

				// Each nonzero key is prefixed with a comma, and Substring(1) then drops the
				// leading one; for example [5,0,9] builds ",5,9" and sends "5,9".
				send_str = string.Format("{0},{1}", send_str, ball_list[i]);
			}
			send_str = send_str.Substring(1);
			packet.Params.Add("ball_key_list", send_str);
			callback = ReStart_CallBack;
		}
		else
		{
			packet = new QPacket("revokeAdventure", PACKET_TYPE.POST);
			packet.Params.Add("adventure_id", MyAdventureInfo.adventure_id.ToString());
			callback = NotReStart_CallBack;
		}

		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, callback, false);
	}

	private void ReStart_CallBack( object[] obj )
	{
		// Takes the new end time from the reply and returns to PLAYING, which starts a new
		// countdown.
		startAdventure temp = obj[0] as startAdventure;
		MyAdventureInfo.end_time = temp.end_time;

		Set_State(Explore_State.PLAYING);
	}

	private void NotReStart_CallBack(object[] obj)
	{
		// After a revoke, the record is marked claimed so the tile shows as idle.
		MyAdventureInfo.is_reward = "y";

		Set_State(Explore_State.NONE);
	}

	private void End_CallBack( object[] obj )
	{
		// Clears the adventure flag on every ball in the list, then resets the tile to idle.
		revokeAdventure temp = obj[0] as revokeAdventure;
		
		for(int i = 0; i < MyAdventureInfo.ball_list.Count; i++)
		{
			UserDataManager.MonsterInfos.GetData(MyAdventureInfo.ball_list[i]).Set_Adventure(false);
		}

		MyAdventureInfo.is_reward = "y";
		Set_State( Explore_State.NONE );
	}

	public void Btn_Check()
	{
		// A successful run moves to GETREWARD so the get button appears; a failed run asks whether
		// to restart.
		if (MyAdventureInfo.success == true)
		{
			Set_State(Explore_State.GETREWARD);
		}
		else
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp("탐험", Util.Dial_Locale( LOCALE_INDEX.Failed_Adventure), ContinuePopup_CallBack);
		}
	}
}
