using UnityEngine;

// The loading curtain (Popup_Loading) drawn over a scene change: OpenLoadingPopUp closes it and
// then runs the callback (which loads the next scene); the next scene's CloseLoadingPopUp opens it.
public class IndicatorManager : SingletoneMonobehaviour<IndicatorManager>
{
    const string PREFAB_LOADING_POPUP = "prefab_ui_popup_loading";

    Popup_Loading _loadingPopUp = null;

    public void OpenLoadingPopUp( System.Action onFinishOpen )
    {
        if ( null == _loadingPopUp )
        {
            GameObject obj = ResourceManager.Instance.Prefab_Create( PREFAB_LOADING_POPUP, false ) as GameObject;
            Util.LinkTransform( transform, obj.transform );
            _loadingPopUp = obj.GetComponent<Popup_Loading>();
        }

        _loadingPopUp.Open( onFinishOpen );
    }

    public void CloseLoadingPopUp()
    {
        if ( null == _loadingPopUp ) return;

        _loadingPopUp.Close( null );
    }

    protected override void Awake()
    {
        base.Awake();

        // the curtain stays up across the scene change
        DontDestroyOnLoad( gameObject );
    }
}
