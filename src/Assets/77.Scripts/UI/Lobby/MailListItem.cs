/*
 * Shows one mail row. Set copies the id, texts and timestamp into labels and stores the receive
 * callback, which the receive button then calls with that id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MailListItem : BaseListItem
{
    [SerializeField]
    private Image _icon;
    [SerializeField]
    private Text _titleLabel;
    [SerializeField]
    private Text _commentLabel;
    [SerializeField]
    private Text _dateLabel;
    [SerializeField]
    private Text _timeLabel;

    private int _mailId;
    private event Action<int> _onClickReceive;

    public void Set(int id, string title, string comment, DateTime recvDateTime, Action<int> onClickRecv)
    {
        _mailId = id;
        _titleLabel.text = title;
        _commentLabel.text = comment;
        // "d" is the current culture's short date. "hh" below is the 12-hour clock, so 15:04:09
        // shows as "03:04:09" with no AM/PM marker.
        _dateLabel.text = recvDateTime.ToString("d");
        _timeLabel.text = recvDateTime.ToString("hh:mm:ss");
        _onClickReceive = onClickRecv;
    }

    public void OnClickReceiveButton()
    {
        Util.Invoke(_onClickReceive, _mailId);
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
