/*
 * The host-or-join step of the multiplayer flow. It keeps the UiQuestInfo passed to Open and hides
 * the join button for friend quests. Btn_Menu records whether the player hosts, then forwards the
 * same info to boss selection. RecvOnError shows a localized error dialog; confirming it closes
 * the dialog and returns to the lobby.
 */
using UnityEngine;
using GAME_PACKET_DATA;

public class MultiSelectHost : BaseUIFrame {

	[SerializeField]
	private GameObject	_joinButton;

	private	UiQuestInfo	_questInfo;

	public override void Open(object param)
	{
		base.Open(param);

		_questInfo	= param as UiQuestInfo;

		if(_questInfo != null && _joinButton != null)
		{
			// For a friend quest only the host choice remains visible; other quest types also show
			// join.
			_joinButton.SetActive(_questInfo.Type != QuestType.Multi_Friend);
		}
	}

	public override object Push ()
	{
		return _questInfo;
	}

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

	void RecvOnError(GAME_COMMONHEADPACKET.PACKET_BASE obj)
	{
		GAME_PACKET_NT_ERROR packet = obj as GAME_PACKET_NT_ERROR;
		
		if(packet == null)
		{
			return;
		}
		
		UIManager.Instance.OpenConfirmPopUp("ERROR", Singletone<LocaleDataManager>.Instance.GetFirstString(Constants.LOCALE_DATA.error_locale, packet.ErrorCode),OnClickError);	
	}

	void OnClickError(int popupId, object obj)
	{
		UIManager.Instance.ClosePopUp (popupId);
        
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_middle);
	}

	public void Btn_Menu(int index)
	{
		// Index 1 means host and any other index means join; Open must already have stored a
		// non-null quest info.
		_questInfo.IsHost	= index == 1;

		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_multi_selectboss, _questInfo);
	}
}
