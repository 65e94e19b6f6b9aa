/*
 * A scroll-list row that shows one stage's localized name and, when clicked, passes that stage id
 * back to the callback the owning screen handed to Set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiBossStageListItem : BaseListItem
{
	[SerializeField]
	private Text	_stageNameLabel;

	private int		_stageId;

	private System.Action<int>	_onSelectBoss;

	public void OnClickItem()
	{
		Util.Invoke(_onSelectBoss, _stageId);
	}

	public void Set(int stageId, System.Action<int> onSelectBoss)
	{
		_stageId		= stageId;
		_onSelectBoss	= onSelectBoss;

		// The stage id is the key into the stage-name locale table and is the same value later
		// passed to the click callback.
		_stageNameLabel.text	= Singletone<LocaleDataManager>.Instance.GetFirstString(Constants.LOCALE_DATA.stage_name_locale, stageId);
	}

	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
}
