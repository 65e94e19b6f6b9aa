using UnityEngine;
using UnityEngine.UI;

// A popup with a title, a comment and up to two button labels (yes/no, confirm).
public class BaseTextPopUpFrame : BasePopUpFrame
{
    [SerializeField]
    protected Text _titleLabel = null;

    [SerializeField]
    protected Text _commentLabel = null;

    [SerializeField]
    protected Text _yesLabel = null;

    [SerializeField]
    protected Text _noLabel = null;

    public virtual void Open( int popupId, string title, string comment, System.Action<int, object> onselectEvent )
    {
        Open( popupId, onselectEvent );

        _titleLabel.text = title;
        _commentLabel.text = comment;
    }

    // An empty label keeps the button's own text.
    public virtual void Open( int popupId, string title, string comment, string lb_yes, string lb_no, System.Action<int, object> onselectEvent )
    {
        Open( popupId, title, comment, onselectEvent );

        if ( !string.IsNullOrEmpty( lb_yes ) )
            _yesLabel.text = lb_yes;

        if ( !string.IsNullOrEmpty( lb_no ) )
            _noLabel.text = lb_no;
    }
}
