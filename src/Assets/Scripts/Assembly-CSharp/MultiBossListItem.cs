/*
 * A scroll-list row that shows one boss's localized name and, when clicked, passes that boss id
 * back to the callback the owning screen handed to Set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiBossListItem : BaseListItem
{
	[SerializeField]
	private Text	_bossNameLabel;

	private int		_bossId;

	private System.Action<int>	_onSelectBoss;

	public void OnClickBoss()
	{
		Util.Invoke(_onSelectBoss, _bossId);
	}

	public void Set(int bossId, System.Action<int> onSelectBoss)
	{
		_bossId		= bossId;
		_onSelectBoss	= onSelectBoss;

		// The boss id is also the key into the ball-name locale table, so the row label and the
		// reported id always refer to the same entry.
		_bossNameLabel.text	= Singletone<LocaleDataManager>.Instance.GetFirstString(Constants.LOCALE_DATA.ball_name_locale, bossId);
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
