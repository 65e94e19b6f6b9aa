/*
 * Shows an information popup with a thumbnail, title, comment and an optional frame image, and
 * closes on confirm or back. Close also runs Reset_Data.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Popup_Infomation : BaseTextPopUpFrame
{
	[SerializeField]
	private Image Thumbnail = null;

	[SerializeField]
	private Image Flame = null;	// 아이템일경우 사용한다.
	
	public void OnClickConfirmButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );
		// Closes through the parameterless ClosePopUp rather than by this popup's id.
		UIManager.Instance.ClosePopUp();
	}
	

	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
	}

	public override void Close()
	{
		base.Close ();

		Reset_Data();
	}

	private void Reset_Data()
	{
		
	}

	/// <summary>
	/// param[0] : 이미지
	/// param[1] : 제목
	/// param[2] : 표시할요소 획득 방법 Comment
	/// </summary>
	public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
	{
		string ThumnailName	= param[0].ToString();
		Thumbnail.sprite	= Util.LoadTextureToSprite(ThumnailName);

		string Title = param[1].ToString();
		_titleLabel.text = Title;

		string comment = param[2].ToString();
		_commentLabel.text = comment;


		// A fourth parameter, when present, names the frame image and shows it; otherwise the
		// frame is hidden.
		if( param.Length >= 4 )
		{
			string sFlame = param[3].ToString();

			Flame.sprite = Util.LoadTextureToSprite(sFlame);
			Flame.gameObject.SetActive(true);
		}
		else
		{
			Flame.gameObject.SetActive(false);
		}
	}

}
