using UnityEngine;

// A screen of the UI layer, opened by UIManager.OpenUi through GameSceneController.SetState.
public class BaseUIFrame : BaseFrame
{
    string _tagName = string.Empty;
    bool _isOpen = false;
    object _param;

    protected bool _isClose = false;

    public string TagName
    {
        get
        {
            return _tagName;
        }
        set
        {
            _tagName = value;
        }
    }

    public bool IsOpen
    {
        get
        {
            return _isOpen;
        }
    }

    public virtual void Open( object param )
    {
        _isOpen = true;
        _param = param;
        gameObject.SetActive( true );
    }

    public virtual void Close()
    {
        _isOpen = false;
        gameObject.SetActive( false );
    }

    // The param that opens this screen again when GameSceneController comes back to it (by default, the one it was opened with).
    public virtual object Push()
    {
        return _param;
    }

    // false keeps the screen open when GameSceneController is about to leave it.
    public virtual bool Check_Close()
    {
        return true;
    }
}
