/*
 * The multiplayer entry menu. Index 3 only opens a confirm dialog; every other index creates a
 * UiQuestInfo and opens host selection.
 */
using UnityEngine;

public class Multi_Menu : BaseUIFrame 
{
	public void OnClickCloseButton()
	{
		GameSceneController.Instance.CloseUi(this);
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

	public void Btn_Menu(int index)
	{
		if(index == 3)
		{
			UIManager.Instance.OpenConfirmPopUp(string.Empty, "1");

			return;
		}

		// Index 1 gives a non-host quick quest, index 2 a hosted friend quest, and any other index
		// except 3 a non-host friend quest.
		UiQuestInfo questInfo = new UiQuestInfo(index == 1 ? QuestType.Multi_Quick : QuestType.Multi_Friend);
			
		questInfo.IsHost	= index == 2;
		
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_multi_selecthost, questInfo);
    }
}
