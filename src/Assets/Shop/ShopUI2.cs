/*
 * Window showing a skill name that comes from Open's parameter or from OnClickSkill and is
 * returned from Push; the back button closes it while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_2 : BaseUIFrame 
{
	[SerializeField]
	Text _skillNameLabel;

	private string _skillName;

	public override void Open(object param)
	{
		base.Open(param);
		// Null becomes an empty name; a non-string param throws on the cast.
		_skillName = param != null ? (string)param : string.Empty;
		RefreshUi();
	}

	public override object Push()
	{
		base.Push();
		return _skillName;
	}

	public void OnClickSkill(string skillName)
	{
		_skillName = skillName;
		RefreshUi();
	}

	void RefreshUi()
	{
		_skillNameLabel.text = _skillName;
	}

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<UIManager>.Instance.CloseUi("UI_2");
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

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
