/*
 * Stores the id and selection callback a popup is opened with, then shows the popup and moves it
 * to the last sibling slot so it draws above earlier siblings. Close only hides it.
 */
using UnityEngine;

// A popup of the PopUp layer, opened by UIManager.OpenPopUp under the id UIManager gives it.
public class BasePopUpFrame : BaseFrame
{
    /// <summary>
    /// Stays -1 until the first Open; Close keeps the last id.
    /// </summary>
    int _popupId = -1;

    protected object[] mParams = null;
    protected System.Action<int, object> _onSelectEvent = null;

    public int PopupId
    {
        get
        {
            return _popupId;
        }
    }

    public virtual void Open( int popupId, object[] param, System.Action<int, object> onselectEvent )
    {
        // Only this overload replaces mParams; the two-argument Open leaves the previous array in
        // place.
        mParams = param;
        Open( popupId, onselectEvent );
    }

    public virtual void Open( int popupId, System.Action<int, object> onselectEvent )
    {
        _popupId = popupId;
        _onSelectEvent = onselectEvent;

        gameObject.SetActive( true );
        UpdateSiblingIndex();
    }

    public virtual void Close()
    {
        gameObject.SetActive( false );
    }

    public virtual void UpdateSiblingIndex()
    {
        transform.SetAsLastSibling();
    }
}
