/*
 * Shows serial codes on open: it plays a sound and requests the codes for campaign "1", then
 * writes the first two codes of the reply into the two labels. The device back button closes the
 * screen while it is enabled.
 */
using ST.UI;
using ST.Util;
using UnityEngine;
using UnityEngine.UI;

public class SerialCode : BaseUIFrame {

	public Text XBOXCode;
	public Text PS4Code;

	public override void Open (object param)
	{
		base.Open(param);

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		RequestSerialCode();

	}

	public override void Close ()
	{
		base.Close();
	}

	public void OnClickBackButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);

        GameSceneController.Instance.CloseUi(this);
    }

	public void RequestSerialCode()
	{
		QPacket packet = new QPacket("requestSerialCode", PACKET_TYPE.POST);

		// The campaign id is sent as the string "1".
		packet.Params.Add("campaign_id", "1");

		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, RequestSerialCode_CallBack, false);

	}
	void RequestSerialCode_CallBack(object[] obj)
	{
		requestSerialCode data = obj[0] as requestSerialCode;

		// The first serial goes to the PS4 label and the second to the XBOX label, so the reply
		// must hold at least two entries.
		PS4Code.text =	data.serial[0];
		XBOXCode.text = data.serial[1];

		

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

}
