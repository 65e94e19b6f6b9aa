/*
 * Shows the achievement screen with a base tab and a weekly tab. Open clears both new-item
 * counters and sends getEndAchievementPage. Its callback then sends getDataAchievementPage, and
 * that reply fills both lists. Btn_Tap switches which tab is visible. Close destroys the built
 * items. The device back button is hooked only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ST.UI;
using ST.Util;
using UnityEngine.Assertions;

public class Achivement_Main : BaseUIFrame {

	[SerializeField]
	private Transform Base_Achievement_Parent;
	[SerializeField]
	private Transform Week_Achievement_Parent;
	[SerializeField]
	private Button Btn_Base;
	[SerializeField]
	private Button Btn_Week;
	[SerializeField]
	private GameObject Obj_Base;
	[SerializeField]
	private GameObject Obj_Week;

	/// <summary>
	/// Assigned in Achievement_CallBack, and both Set_ methods read it, so they can only run after
	/// the second reply arrives.
	/// </summary>
	private getDataAchievementPage Achievement_Data;

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		
        GameSceneController.Instance.CloseUi(this);
    }

	protected override void OnEnable ()
	{
		base.OnEnable();
		// device back btn click
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}

	protected override void OnDisable ()
	{
		base.OnDisable();
		// device back btn click
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}

	public override void Open (object param)
	{
		base.Open(param);

        // Both counters are zeroed before Refresh_NewInfo, so the refresh sees them as read.
        Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.ACHIEVEMENT, 0);
        Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.WEEKACHIEVEMENT, 0);

        GameSceneController.Instance.Refresh_NewInfo();

        QPacket packet = new QPacket("getEndAchievementPage", PACKET_TYPE.POST);

        // The data request is sent only from this request's callback, so the two calls always run
        // in this order.
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, getEndAchievementPage_CallBack, false);

		// The screen opens on the weekly tab.
		Btn_Tap(1);

		// The MISSION tutorial is booted only when that phase is unfinished and IsBoot returns
		// false.
		if (false == SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.MISSION) &&
			false == SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
		{
			SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(SceneControl.HomeSceneState.MISSION);


			SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
		}
	}

	void getEndAchievementPage_CallBack (object[] obj)
	{
		QPacket packet = new QPacket("getDataAchievementPage", PACKET_TYPE.POST);

		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Achievement_CallBack, false);
	}

	public override void Close ()
	{
		base.Close();

		// Items created under these parents are removed so the next Open starts with empty lists.
		Util.RemoveChildren(Base_Achievement_Parent);
		Util.RemoveChildren(Week_Achievement_Parent);
	}

	void Achievement_CallBack (object[] obj)
	{
		Achievement_Data = obj[0] as getDataAchievementPage;

		Set_Base_Achievement();
		Set_Week_Achievement();
	}

	void Set_Base_Achievement ()
	{
		List<static_achievement_master_item> item = Singletone<DataTableManager>.Instance.achivement_master_DataTable.GetAchievements(ST.Achievement_Play_Type.BASE, ST.Achievement_Type.BASE);

		Dictionary<int, List<static_achievement_master_item>> Achi_list = new Dictionary<int, List<static_achievement_master_item>>();

		for(int i=0; i < item.Count; ++i) {
			// An item with pre_clear[0] of 0 creates the list for its achievement_list_id, and the
			// items after it are appended to that list. A list's starting item must come first in
			// the table's order.
			if(item[i].pre_clear[0] == 0) {
				if(Achi_list.ContainsKey(item[i].achievement_list_id) == false) {
					Achi_list.Add(item[i].achievement_list_id, new List<static_achievement_master_item>());
				}
			}

			Achi_list[item[i].achievement_list_id].Add(item[i]);
		}

		foreach(KeyValuePair<int, List<static_achievement_master_item>> value in Achi_list) {
			for(int i=0; i < value.Value.Count; ++i) {
				// Type 0 means not cleared, 1 means cleared with reward not taken ("n"), and 2
				// means cleared and rewarded.
				int type = 0;
				for(int j=0; j < Achievement_Data.clear_achivement.Count; ++j) {
					if(Achievement_Data.clear_achivement[j].id == value.Value[i].achievement_id) {
						type = 2;

						if(Achievement_Data.clear_achivement[j].is_reward_clear == "n")
							type = 1;
						break;
					}
				}

				// Only the first item in each chain that is not type 2 is shown. For example, in a
				// chain A1 (type 2) then A2 ("n"), A2 is shown as type 1. A chain whose items are
				// all type 2 shows nothing.
				if(type != 2) {
					Item_Achivement.Create_Item(type, 0, value.Value[i], Base_Achievement_Parent, Vector3.zero);
					break;
				}
			}
		}
	}

	void Set_Week_Achievement ()
	{
		for(int i=0; i < Achievement_Data.not_clear_week_achivement.Count; ++i) {
			static_achievement_master_item list = Singletone<DataTableManager>.Instance.achivement_master_DataTable.GetData( Achievement_Data.not_clear_week_achivement[i].id );

			// Uncleared weekly achievements are created as type 0 and carry their week_id.
			Item_Achivement.Create_Item(0,  Achievement_Data.not_clear_week_achivement[i].week_id,  list, Week_Achievement_Parent, Vector3.zero);
		}

		for(int i=0; i < Achievement_Data.clear_week_achivement.Count; ++i) {

			static_achievement_master_item list = Singletone<DataTableManager>.Instance.achivement_master_DataTable.GetData( Achievement_Data.clear_week_achivement[i].id );

			if (Achievement_Data.clear_week_achivement[i].is_reward_clear == "y")
			{
				continue;
			}

			// Entries with "y" were skipped above, so every entry reaching this call is created as
			// type 1.
			Item_Achivement.Create_Item (Achievement_Data.clear_week_achivement [i].is_reward_clear == "y" ? 
				2 : 1, Achievement_Data.clear_week_achivement[i].week_id, list, 
				Week_Achievement_Parent, Vector3.zero);
		}
	}

	IEnumerator Load_Achive ()
	{
		yield break;
	}

	public void Btn_Tap (int index)
	{
		// Index 0 selects the base tab and 1 the weekly tab. The shown tab's button is disabled.
		Btn_Base.interactable = index != 0;
		Obj_Base.SetActive (index == 0);
		Btn_Week.interactable = index != 1;
		Obj_Week.SetActive (index == 1);
	}
}
