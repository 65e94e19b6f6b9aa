/*
 * Title popup. Open localizes the notice button label from ui_locale and attaches its click
 * handler. A tap on the title reports this popup's id to the select event. The notice button posts
 * a requestInformationPage request with the country code, and the reply opens a notice list popup
 * when it has entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Pnl_Title : BasePopUpFrame
{
	[SerializeField]
	private Text NewsButtonText;
	[SerializeField]
	private Button NewsButtonButton;
	public override void Open(int popupId, Action<int, object> onselectEvent)
	{
		base.Open(popupId, onselectEvent);

		NewsButtonText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_noticebtn");

		// Registers the notice handler through code, on each Open, rather than through the
		// inspector.
		NewsButtonButton.onClick.AddListener(OnClickNoticeButton);
	}

	public void OnClickTitle()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		// Forwards this popup's id with no payload to the select event passed to Open.
		Util.Invoke(_onSelectEvent, PopupId, null);
	}

	public void OnClickNoticeButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		var packet = new QPacket("requestInformationPage", PACKET_TYPE.POST);
		packet.InsertParam("country_code", BumperSettings.GetInstance().CountryCode);
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, RequestInfomation_CallBack, false);
	}

	private void RequestInfomation_CallBack(object[] obj)
	{
		// The reply's first element is read as informationData. With zero entries nothing opens.
		informationData data = obj[0] as informationData;
		if(data.entry.Count > 0)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_notice_list", new object[] { data } , OnClick_Webview);
		}
	}

	void OnClick_Webview(int popupid, object obj)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		
		// Closing by id shuts only the notice list popup; the title popup stays open.
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
	}
}
