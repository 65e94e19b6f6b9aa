/*
 * Friend hub menu that plays its sounds, closes on the back button, shows the pending
 * friend-request count on one badge and turns each button index into a UI state.
 */
using UnityEngine;
using UnityEngine.UI;
using ST.UI.ButtonBadge;

public class Friend_Menu : BaseUIFrame
{
	#region UI_Parameter
	[SerializeField] Text[] MenuNewCount;
	#endregion
	
	#region Private_Parameter
	int select_index;
	#endregion
	
	#region Public_Method
	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		GameSceneController.Instance.CloseUi(this);
	}
	public override void Open(object param)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		base.Open(param);
		Set_NewCount();
	}
	#endregion
	
	#region Private_Method
	void Set_NewCount()
	{
		for(int i = 0; i < MenuNewCount.Length; i++)
		{
			Util.Set_NewCount(MenuNewCount[i], 0);
		}
		
		int new_count = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.REQUEST_FRIEND);
		// Only badge 3 gets a value, the REQUEST_FRIEND count, so MenuNewCount needs at least four
		// entries.
		Util.Set_NewCount(MenuNewCount[3], new_count);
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
	#endregion
	
	public void Btn_Menu(int index)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		// The state is 20 plus the button index, e.g. index 2 opens (GAME_UI_STATE)22.
		GameSceneController.Instance.SetState((GAME_UI_STATE)(20 + index));
	}
}
