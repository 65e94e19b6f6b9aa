/*
 * UI frame that closes itself when the back button is pressed; Open only runs the base behaviour,
 * so the serialized party, skill, stat, ID and comment fields are not filled by this class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Friend_Profile : BaseUIFrame
{
	#region UI_Parameter
	[SerializeField] List<Transform> Party_Slots;
	[SerializeField] Text Leader_Skill_Name;
	[SerializeField] Text Leader_Skill_Info;
	[SerializeField] Text Attack;
	[SerializeField] Text Defend;
	[SerializeField] Text Speed;
	[SerializeField] Text Luck;
	[SerializeField] Text MY_ID;
	[SerializeField] Text Comment;
	#endregion
	
	#region Public_Method
	public void OnClickBackButton()
	{
		// Unlike the other friend frames, closing plays no cancel sound.
		GameSceneController.Instance.CloseUi(this);
	}
	protected override void OnEnable()
	{
		base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
	public override void Open(object param)
	{
		base.Open(param);
	}
	#endregion
}
