/*
 * Shows the ball encyclopedia. Open clears the new-ball badge count and requests the user's book
 * page. The reply starts a coroutine that creates one entry per ball in the master table, first
 * marked NOT_VIEW_BALL. It then updates the entries named in the owned and helper rows, and Close
 * removes every entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ST.UI;
using ST.Util;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class Ball_Book : BaseUIFrame {

	[SerializeField]
	private Transform Trans_BallList;

	/// <summary>
	/// Maps ball_id to its created entry so server rows can be applied by id. It is cleared
	/// together with the children on Close; otherwise a reopen would hit duplicate keys in
	/// Dictionary.Add, which throws.
	/// </summary>
	private Dictionary<int, Item_Character> ball_list = new Dictionary<int, Item_Character>();

	public void OnClickBackButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		
        GameSceneController.Instance.CloseUi(this);
    }

	protected override void OnEnable()
	{
		base.OnEnable();

		// device back btn click
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		// device back btn click
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}


	public override void Close ()
	{
		base.Close ();

		Reset_Data();
	}

	void Reset_Data()
	{
		Util.RemoveChildren(Trans_BallList);
		ball_list.Clear();
	}

	// Use this for initialization
	public override void Open (object param)
	{
		base.Open(param);

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.NEWBALL_BOOK, 0);
        GameSceneController.Instance.Refresh_NewInfo();

        QPacket packet = new QPacket("getUserBallBookPage", PACKET_TYPE.POST);

		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, BallBook_CallBack, false);
	}

	void BallBook_CallBack (object[] obj)
	{
		getUserBallBookPage recivedata = obj[0] as getUserBallBookPage;

		StartCoroutine("Load_BallList", recivedata);		
	}

	IEnumerator Load_BallList (getUserBallBookPage recivedata)
	{
		List<static_ball_item> balllist = Singletone<DataTableManager>.Instance.ball_master_DataTable.List;

		int loadcount = 0;
		for (int i = 0; i < balllist.Count; i++)
		{
			// Waits for the end of the frame after every 10 created entries to spread the work
			// out; 25 balls are created as 10, 10 and 5 across three frames.
			if (loadcount == 10)
			{
				loadcount = 0;
				yield return new WaitForEndOfFrame();
			}

			Item_Character Item_Character = global::Item_Character.Create_Item(balllist[i].ball_id, Trans_BallList, Vector3.zero, Vector3.one);

			Item_Character.Set_BookInfo(BALL_BOOK_TYPE.NOT_VIEW_BALL);
			ball_list.Add(balllist[i].ball_id, Item_Character);

			loadcount++;
		}

		// These loops run only after every entry exists. Each ball_idx must match a ball_id from
		// the master table, or the dictionary indexer throws.
		for (int i = 0; i < recivedata.tbl_user_ball_book.Count; i++)
		{
			int ball_idx = System.Convert.ToInt32(recivedata.tbl_user_ball_book[i].ball_idx);
			ball_list[ball_idx].Set_BookInfo(BALL_BOOK_TYPE.GET_BALL);
		}

		// Helper rows are applied after owned rows, so for a ball that appears in both, the
		// VIEW_BALL call comes last.
		for (int i = 0; i < recivedata.tbl_user_helper_ball_book.Count; i++)
		{
			int ball_idx = System.Convert.ToInt32(recivedata.tbl_user_helper_ball_book[i].ball_idx);
			ball_list[ball_idx].Set_BookInfo(BALL_BOOK_TYPE.VIEW_BALL);
		}
	}

	public void btn_sort()
	{
		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp("", "1");
	}
}
