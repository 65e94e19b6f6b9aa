/*
 * Window with a click counter that rises on each skill button press and is returned from Push. The
 * count starts from the int passed to Open, or zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_1 : BaseUIFrame 
{
	[SerializeField]
	Text _status;

	private int _clickCount;

	public override void Open(object param)
	{
		base.Open(param);
		// A null param starts the count at 0; any other value must be a boxed int or the cast
		// throws.
		_clickCount = param != null ? (int)param : 0;
		RefreshUi();
	}

	void RefreshUi()
	{
		_status.text = string.Format("{0}", _clickCount);
	}

	public override object Push()
	{
		base.Push();
		return _clickCount;
	}

	public void OnClickSkillButton()
	{
		_clickCount++;
		RefreshUi();
	}

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<UIManager>.Instance.CloseUi("UI_1");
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
