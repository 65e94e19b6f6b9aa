/*
 * Fills one list row describing a friend helper and reports taps back to the owner with that
 * friend's uid. Set must run first, because it stores the uid and the callback that
 * OnClickFriendItem later hands to Util.Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HelperListItem : BaseListItem
{
    [SerializeField]
    private Text _leaderLevelLabel;

    [SerializeField]
    private Image _leaderPortrait;

    [SerializeField]
    private Text _userNameLabel;

    [SerializeField]
    private Text _userLevelLabel;

    [SerializeField]
    private Text _attackLabel;

    [SerializeField]
    private Text _defenceLabel;

    [SerializeField]
    private Text _coolTimeLabel;

    [SerializeField]
    private Text _getPointLabel;

    [SerializeField]
    private Image[] _skillIcons = new Image[2];
    
    private ulong _friendUid;

    private event Action<ulong> _onClickItem;

    public void OnClickFriendItem()
    {
        Util.Invoke(_onClickItem, _friendUid);
    }

    public void Set(
        ulong friendUid, 
        int leaderLv,
        string userName,
        int userLv,
        int attack,
        int defence,
        TimeSpan coolTime,
        int getPoint,
        Action<ulong> onClickItem)
    {

        // The callback and uid are kept together so a later tap reports the friend this row was
        // last filled with.
        _onClickItem = onClickItem;
        _friendUid = friendUid;

        _leaderLevelLabel.text = string.Format("Lv {0}", leaderLv);
        _userNameLabel.text = userName;
        _userLevelLabel.text = string.Format("LV {0}", userLv);
        _attackLabel.text = string.Format("{0}", attack);
        _defenceLabel.text = string.Format("{0}", defence);
        // Fields are not zero-padded and Days are dropped: 1h 5m 3s shows "1:5:3", and 26 hours
        // shows "2:0:0".
        _coolTimeLabel.text = string.Format("{0}:{1}:{2}", coolTime.Hours, coolTime.Minutes, coolTime.Seconds);
        _getPointLabel.text = string.Format("{0}", getPoint);
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
