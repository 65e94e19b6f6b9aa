/*
 * Tracks screen frames and popups created from prefabs and parents them under a UI layer and a
 * popup layer that are found by name in the scene. Screen frames are cached by a tag name built
 * from the prefab name, so reopening one reuses the same instance. Popups are always fresh
 * instances keyed by an ever-growing integer id. After each popup open or close,
 * RefreshPopupGround places a shared backdrop with the newest popup and hides it when none remain.
 * SetIsEnable gates every popup opener.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : SingletoneMonobehaviour<UIManager>
{
    // Layers
    [SerializeField] Transform _uiLayer = null;
    [SerializeField] Transform _popUpLayer = null;

    public Transform UILayer
    {
        get
        {
            return _uiLayer;
        }
    }

    public Transform PopUpLayer
    {
        get
        {
            return _popUpLayer;
        }
    }

    /// <summary>
    /// One frame per tag name. OpenUi adds entries, while CloseUi and ReleaseAllUi remove them.
    /// CloseAllUi only hides entries, so they stay cached.
    /// </summary>
    Dictionary<string, BaseUIFrame> _uis = new Dictionary<string, BaseUIFrame>();
    /// <summary>
    /// Frames registered through AddStaticUi, kept free of duplicates. Start empties the list.
    /// </summary>
    List<BaseUIFrame> _staticUis = new List<BaseUIFrame>();
    /// <summary>
    /// Open popups by id. Ids come from _lastPopUpId, so a larger key means a later open.
    /// </summary>
    Dictionary<int, BasePopUpFrame> _popUps = new Dictionary<int, BasePopUpFrame>();

    /// <summary>
    /// Incremented before each popup is stored, so the first id is 1 and -1 can mark failure. It is
    /// never reset, not even by Release.
    /// </summary>
    int _lastPopUpId = 0;

    /// <summary>
    /// Shared backdrop for popups, found or created in RefreshUiLayer and parented under the popup
    /// layer.
    /// </summary>
    GameObject _popUpGround = null;

    /// <summary>
    /// When false, every popup opener returns -1 without loading anything. Frames opened with
    /// OpenUi are not affected.
    /// </summary>
    bool mIsEnable = true;

    public void SetIsEnable( bool iIsEnable )
    {
        mIsEnable = iIsEnable;
    }

    //=----------------------------------------------------------------------
    // UI Access.
    public BaseUIFrame OpenUi( string uiPrefabNameExt )
    {
        return OpenUi( uiPrefabNameExt, null );
    }

    public BaseUIFrame OpenUi( string uiPrefabNameExt, object param )
    {
        if( string.IsNullOrEmpty( uiPrefabNameExt ) ) return null;

        BaseUIFrame frame = null;

        string tagName = Util.MakeUiTagName( uiPrefabNameExt );

        // The first open of a tag creates, validates, caches and parents the frame. Later opens
        // skip all of that and call Open again on the cached frame with the new param.
        if( !_uis.ContainsKey( tagName ) )
        {
            GameObject prefabObj = ResourceManager.Instance.Create( uiPrefabNameExt, false ) as GameObject;

            // The as cast yields null when the created object isn't a GameObject, so a wrong asset
            // type fails here just like a missing one, and nothing is cached.
            if ( null == prefabObj )
            {
                JJDebug.LogError( "Load to fail : " + uiPrefabNameExt );
                return null;
            }

            frame = prefabObj.GetComponent<BaseUIFrame>();

            if ( null == frame )
            {
                JJDebug.LogError( "No BaseUIFrame Component in " + uiPrefabNameExt );
                // The created instance is handed back so that a prefab without BaseUIFrame isn't
                // left in the scene.
                ResourceManager.Instance.Release( prefabObj );
                return null;
            }

            _uis.Add( tagName, frame );
            frame.TagName = tagName;

            Util.LinkTransform( _uiLayer, frame.transform );
        }
        else
        {
            frame = _uis[tagName];
        }

        frame.Open( param );
        return frame;
    }

    /// <summary>
    /// Parents a newly created frame under iParent. If the tag is already cached, the frame keeps
    /// the parent it got on its first open.
    /// </summary>
    public BaseUIFrame OpenUi( string uiPrefabNameExt, object param, Transform iParent )
    {
        if ( string.IsNullOrEmpty( uiPrefabNameExt ) ) return null;

        BaseUIFrame frame = null;

        string tagName = Util.MakeUiTagName( uiPrefabNameExt );

        if ( !_uis.ContainsKey( tagName ) )
        {
            GameObject prefabObj = ResourceManager.Instance.Create( uiPrefabNameExt, false ) as GameObject;

            if ( null == prefabObj )
            {
                JJDebug.LogError( "Load to fail : " + uiPrefabNameExt );
                return null;
            }

            frame = prefabObj.GetComponent<BaseUIFrame>();

            if ( null == frame )
            {
                JJDebug.LogError( "No BaseUIFrame Component in " + uiPrefabNameExt );
                ResourceManager.Instance.Release( prefabObj );
                return null;
            }

            _uis.Add( tagName, frame );
            frame.TagName = tagName;

            Util.LinkTransform( iParent, frame.transform );
        }
        else
        {
            frame = _uis[ tagName ];
        }

        frame.Open( param );
        return frame;
    }

    /// <summary>
    /// Hides every cached frame but keeps it in _uis, so a later OpenUi reuses it.
    /// </summary>
    public void CloseAllUi()
    {
        foreach( KeyValuePair<string, BaseUIFrame> item in _uis )
        {
            item.Value.Close();
        }
    }

    /// <summary>
    /// Unlike CloseAllUi, this releases the instances and empties the cache, so the next OpenUi
    /// loads each frame afresh.
    /// </summary>
    public void ReleaseAllUi()
    {
        foreach( KeyValuePair<string, BaseUIFrame> item in _uis )
        {
            ResourceManager.Instance.Release( item.Value.gameObject );
        }
        _uis.Clear();
    }

    /// <summary>
    /// Takes the tag name itself, not the prefab name that OpenUi and CloseUi convert with
    /// Util.MakeUiTagName.
    /// </summary>
    public BaseUIFrame GetUi( string tagName )
    {
        if( !_uis.ContainsKey( tagName ) ) return null;
        return _uis[tagName];
    }

    /// <summary>
    /// Closes, unparents and releases the cached frame, then drops it from the cache. A name that
    /// was never opened is ignored.
    /// </summary>
    public void CloseUi( string uiPrefabFileExt )
    {
        string tagName = Util.MakeUiTagName( uiPrefabFileExt );

        if( !_uis.ContainsKey( tagName ) ) return;

        _uis[tagName].Close();
        _uis[tagName].gameObject.transform.parent = null;
        
        ResourceManager.Instance.Release( _uis[tagName].gameObject, true );
        
        _uis.Remove( tagName );
    }

    public void CloseUi( BaseUIFrame uiFrame )
    {
        if ( !_uis.ContainsValue( uiFrame ) ) return;

        // Linear search for the key holding this frame. Removing from _uis inside the foreach
        // works only because the loop breaks right after, since continuing to enumerate a modified
        // Dictionary throws.
        foreach ( KeyValuePair<string, BaseUIFrame> item in _uis )
        {
            if ( uiFrame == item.Value )
            {
                item.Value.Close();
                item.Value.gameObject.transform.parent = null;
                
                ResourceManager.Instance.Release( item.Value.gameObject, true );
                
                _uis.Remove( item.Key );
                break;
            }
        }
    }

    public BaseUIFrame FindOpenedTopUi()
    {
        List<BaseUIFrame> openedUis = new List<BaseUIFrame>();

        // 우선 열린 창들을 찾는다
        foreach( KeyValuePair<string, BaseUIFrame> item in _uis )
        {
            if( item.Value.IsOpen )
            {
                openedUis.Add( item.Value );
            }
        }

        if( openedUis.Count <= 0 ) return null;

        // 가장 높은 창을 찾는다.
        BaseUIFrame topUi = openedUis[0];
        // Keeps the open frame with the highest sibling index. For example, indices 2, 5 and 3
        // give the frame at 5, and a tie keeps the earlier frame. Sibling indices only order
        // frames that share a parent.
        for( int i = 1; i < openedUis.Count; ++i )
        {
            if( topUi.RectTransform.GetSiblingIndex() < openedUis[i].RectTransform.GetSiblingIndex() )
            {
                topUi = openedUis[i];
            }
        }
        return topUi;
    }

    //=----------------------------------------------------------------------
    // PopUp Access.
    public int OpenPopUp( string uiPrefabFileExt )
    {
        return OpenPopUp( uiPrefabFileExt, (object[])null, null );
    }

    /// <summary>
    /// Each call creates a new instance and nothing is reused, so opening the same prefab twice
    /// gives two popups with two ids.
    /// </summary>
    public int OpenPopUp( string uiPrefabFileExt, object[] param ,System.Action<int, object> onSelectEvent )
    {
        if( !mIsEnable ) return -1;

        string tagName = Util.MakeUiTagName( uiPrefabFileExt );

        GameObject prefabObj = ResourceManager.Instance.Prefab_Create( uiPrefabFileExt, false ) as GameObject;

        if ( null == prefabObj )
        {
            JJDebug.LogError( "Invalid UI : " + tagName );
            return -1;
        }

        BasePopUpFrame popUpFrame = prefabObj.GetComponent<BasePopUpFrame>();

        if ( null == popUpFrame )
        {
            JJDebug.LogError( "No BasePopUpFrame Component in " + uiPrefabFileExt );
            ResourceManager.Instance.Release( prefabObj );
            return -1;
        }

        // The id is taken only after both checks pass, so failed opens don't consume ids.
        _lastPopUpId++;
        _popUps.Add( _lastPopUpId, popUpFrame );

        Util.LinkTransform( _popUpLayer, popUpFrame.transform );

        popUpFrame.Open( _lastPopUpId, param, onSelectEvent );

        // Must run after _popUps.Add so the new popup counts as the newest and the backdrop is
        // placed with it.
        RefreshPopupGround();

        return _lastPopUpId;
    }

    /// <summary>
    /// Same flow as the object[] overload, with the arguments reordered and iParams optional.
    /// </summary>
    public int OpenPopUp( string uiPrefabFileExt, System.Action<int, object> onSelectEvent, object[] iParams = null )
    {
        if ( !mIsEnable ) return -1;

        string tagName = Util.MakeUiTagName( uiPrefabFileExt );

        GameObject prefabObj = ResourceManager.Instance.Prefab_Create( uiPrefabFileExt, false ) as GameObject;

        if ( null == prefabObj )
        {
            JJDebug.LogError( "Invalid UI : " + tagName );
            return -1;
        }

        prefabObj.transform.SetSiblingIndex( prefabObj.transform.childCount );

        BasePopUpFrame popUpFrame = prefabObj.GetComponent<BasePopUpFrame>();

        if ( null == popUpFrame )
        {
            JJDebug.LogError( "No BasePopUpFrame Component in " + uiPrefabFileExt );
            ResourceManager.Instance.Release( prefabObj );
            return -1;
        }

        _lastPopUpId++;
        _popUps.Add( _lastPopUpId, popUpFrame );

        Util.LinkTransform( _popUpLayer, popUpFrame.transform );

        popUpFrame.Open( _lastPopUpId , iParams ,  onSelectEvent );

        RefreshPopupGround();

        return _lastPopUpId;
    }

    public int OpenYesNoPopUp( string title, string comment, string str_yes, string str_no, System.Action<int, object> onSelectEvent )
    {
        return OpenPopUp( "prefab_ui_dlg_yes_no", title, comment, str_yes, str_no, onSelectEvent );
    }

    public int OpenYesNoPopUp( string title, string comment, System.Action<int, object> onSelectEvent )
    {
        return OpenPopUp( "prefab_ui_dlg_yes_no", title, comment, onSelectEvent );
    }

    /// <summary>
    /// The default handler closes the popup by the id it receives, so a plain confirm box dismisses
    /// itself when its handler fires.
    /// </summary>
    public int OpenConfirmPopUp( string title, string comment )
    {
        return OpenConfirmPopUp( title, comment, ( int popupId, object value ) => 
        {
            ClosePopUp( popupId );
        } );
    }

    public int OpenConfirmPopUp( string title, string comment, System.Action<int, object> onSelectEvent )
    {
        return OpenPopUp( "prefab_ui_dlg_confirm", title, comment, onSelectEvent );
    }

    public int OpenConfirmPopUp( string title, string comment, string button, System.Action<int, object> onSelectEvent )
    {
        // Passes an empty no-label to the five-text overload, leaving button as the only label.
        return OpenPopUp( "prefab_ui_dlg_confirm", title, comment, button, string.Empty, onSelectEvent );
    }

    public int OpenPopUp( string uiPrefabFileExt, string title, string comment, string lb_yes, string lb_no, System.Action<int, object> onSelectEvent )
    {
        if( !mIsEnable ) return -1;

        string tagName = Util.MakeUiTagName( uiPrefabFileExt );

        GameObject prefabObj = ResourceManager.Instance.Prefab_Create( uiPrefabFileExt, false ) as GameObject;

        if ( null == prefabObj )
        {
            JJDebug.LogError( "Invalid UI : " + tagName );
            return -1;
        }

        // Text popups need BaseTextPopUpFrame, whose Open takes the title, the body and the button
        // labels.
        BaseTextPopUpFrame popUpFrame = prefabObj.GetComponent<BaseTextPopUpFrame>();

        if ( null == popUpFrame )
        {
            JJDebug.LogError( "No BaseTextPopUpFrame Component in " + uiPrefabFileExt );
            ResourceManager.Instance.Release( prefabObj );
            return -1;
        }

        _lastPopUpId++;
        _popUps.Add( _lastPopUpId, popUpFrame );

        Util.LinkTransform( _popUpLayer, popUpFrame.transform );

        popUpFrame.Open( _lastPopUpId, title, comment, lb_yes, lb_no, onSelectEvent );

        RefreshPopupGround();

        return _lastPopUpId;
    }

    public int OpenPopUp( string uiPrefabFileExt, string title, string comment, System.Action<int, object> onSelectEvent )
    {
        if( !mIsEnable ) return -1;

        string tagName = Util.MakeUiTagName( uiPrefabFileExt );

        GameObject prefabObj = ResourceManager.Instance.Prefab_Create( uiPrefabFileExt, false ) as GameObject;

        if ( null == prefabObj )
        {
            JJDebug.LogError( "Invalid UI : " + tagName );
            return -1;
        }

        BaseTextPopUpFrame popUpFrame = prefabObj.GetComponent<BaseTextPopUpFrame>();

        if ( null == popUpFrame )
        {
            JJDebug.LogError( "No BaseTextPopUpFrame Component in " + uiPrefabFileExt );
            ResourceManager.Instance.Release( prefabObj );
            return -1;
        }

        _lastPopUpId++;
        _popUps.Add( _lastPopUpId, popUpFrame );

        Util.LinkTransform( _popUpLayer, popUpFrame.transform );

        popUpFrame.Open( _lastPopUpId, title, comment, onSelectEvent );

        RefreshPopupGround();

        return _lastPopUpId;
    }

    public int OpenStageMissionPopUp( int stageId, System.Action<int, object> onSelectEvent )
    {
        if( !mIsEnable ) return -1;

        string fileExt = Util.Get_Prefab_Path( "StageMissionPopUp" );

        string tagName = Util.MakeUiTagName( fileExt );

        // Loads through Create with a path from Util.Get_Prefab_Path, unlike the generic openers,
        // which use Prefab_Create.
        GameObject prefabObj = ResourceManager.Instance.Create( fileExt, false ) as GameObject;

        if ( null == prefabObj )
        {
            JJDebug.LogError( "Invalid UI : " + tagName );
            return -1;
        }

        StageMissionPopUp popUpFrame = prefabObj.GetComponent<StageMissionPopUp>();

        if ( null == popUpFrame )
        {
            JJDebug.LogError( "No StageMissionPopUp Component in " + fileExt );
            ResourceManager.Instance.Release( prefabObj );
            return -1;
        }

        _lastPopUpId++;
        _popUps.Add( _lastPopUpId, popUpFrame );

        Util.LinkTransform( _popUpLayer, popUpFrame.transform );

        popUpFrame.Open( _lastPopUpId, stageId, onSelectEvent );

        RefreshPopupGround();

        return _lastPopUpId;
    }

    public int OpenZoneMissionPopUp(int clearedMissionCount, int totalMissionCount, System.Action<int, object> onSelectEvent)
    {
        if (!mIsEnable) return -1;

        string fileExt = Util.Get_Prefab_Path("ZoneMissionPopUp");

        string tagName = Util.MakeUiTagName(fileExt);

        GameObject prefabObj = ResourceManager.Instance.Create(fileExt, false) as GameObject;

        if (null == prefabObj)
        {
            JJDebug.LogError("Invalid UI : " + tagName);
            return -1;
        }

        ZoneMissionPopUp popUpFrame = prefabObj.GetComponent<ZoneMissionPopUp>();

        if (null == popUpFrame)
        {
            JJDebug.LogError("No ZoneMissionPopUp Component in " + fileExt);
            ResourceManager.Instance.Release(prefabObj);
            return -1;
        }

        _lastPopUpId++;
        _popUps.Add(_lastPopUpId, popUpFrame);

        Util.LinkTransform(_popUpLayer, popUpFrame.transform);

        popUpFrame.Open(_lastPopUpId, clearedMissionCount, totalMissionCount, onSelectEvent);

        RefreshPopupGround();

        return _lastPopUpId;
    }

    /// <summary>
    /// Returns the largest id still open, or -1 when none are. For example, keys 3, 7 and 5 sort to
    /// 3, 5, 7 and give 7. Because ids only grow, that is the most recently opened popup left.
    /// </summary>
    private int GetLastPopUpIndex()
    {
        if( _popUps.Count <= 0 ) return -1;
        int[] idArr= new int[ _popUps.Count ];
        _popUps.Keys.CopyTo( idArr, 0 );
        System.Array.Sort( idArr );
        return idArr[ _popUps.Count - 1 ];
    }

    /// <summary>
    /// Closes the newest popup. With none open, -1 matches no key and nothing happens.
    /// </summary>
    public void ClosePopUp()
    {
        ClosePopUp( GetLastPopUpIndex() );
    }

    public void ClosePopUp( int index )
    {
        if( !_popUps.ContainsKey( index ) ) return;

        // Close and release happen before the removal and refresh, so RefreshPopupGround sees only
        // the remaining popups.
        RemovePopUp( _popUps[index] );

        _popUps.Remove( index );

        RefreshPopupGround();
    }

    void RemovePopUp( BasePopUpFrame popUpFrame )
    {
        if ( null == popUpFrame ) return;

        popUpFrame.Close();
        ResourceManager.Instance.Release( popUpFrame.gameObject );
    }

    /// <summary>
    /// With no popups the backdrop is hidden. Otherwise it is shown, sent to the end of its
    /// siblings and then swapped in order with the newest popup through Util.SwapSiblingIndex.
    /// </summary>
    void RefreshPopupGround()
    {
        if ( _popUps.Count <= 0 )
        {
            SetActivePopUpGround( false );
            return;
        }

        SetActivePopUpGround( true );

        // lastPopUp 의 한단계 아래로 설정.
        int lastPopUpId = GetLastPopUpIndex();

        if( lastPopUpId >= 0 )
        {
            BasePopUpFrame basePopUp = _popUps[lastPopUpId];

            // Unity's == also treats a destroyed object as null, so an entry whose popup was
            // destroyed elsewhere falls through to the cleanup below.
            if ( null != basePopUp )
            {
                _popUpGround.transform.SetAsLastSibling();
                Util.SwapSiblingIndex( basePopUp.transform, _popUpGround.transform );
                return;
            }
        }

        // invalid 팝업.
        JJDebug.LogError( "Invalid Popup ID : " + lastPopUpId );

        // Dropping the bad id and recursing retries with the next newest popup. Each pass removes
        // one key, so the recursion ends at a live popup or at an empty dictionary, where the
        // backdrop is hidden.
        _popUps.Remove( lastPopUpId );

        RefreshPopupGround();
    }

    // 이 함수로 닫지 말고 일반적으로 ClosePopUp() 함수로 닫아주세요.
    // Return To Home 등으로 인해 PopUp이 강제로 닫혔을 때 사용.
    public void CloseAllPopUp()
    {
        // Releases each popup, then clears the dictionary, and the refresh hides the backdrop
        // because none remain.
        foreach ( KeyValuePair<int, BasePopUpFrame> item in _popUps )
        {
            RemovePopUp( item.Value );
        }

        _popUps.Clear();
        RefreshPopupGround();
    }

    public void ClearStaticUis()
    {
        _staticUis.Clear();
    }

    public void AddStaticUi( BaseUIFrame frame )
    {
        if ( _staticUis.Contains( frame ) ) return;
        _staticUis.Add( frame );
    }

    public void RemoveStaticUi( BaseUIFrame frame )
    {
        if ( false == _staticUis.Contains( frame ) ) return;
        _staticUis.Remove( frame );
    }

    private void SetActivePopUpGround( bool isActive )
    {
        // The backdrop is looked up or created lazily the first time it is needed.
        if ( null == _popUpGround )
            RefreshUiLayer();

        if ( null != _popUpGround )
            _popUpGround.SetActive( isActive );
    }

    /// <summary>
    /// Public entry that re-finds the layers by name. It also deactivates the backdrop, so calling
    /// it with popups open hides the backdrop until the next popup open or close.
    /// </summary>
    public void refresh()
    {
        RefreshUiLayer();
    }

    /// <summary>
    /// Frees the tutorial controller, the backdrop, every popup and every cached frame, passing
    /// true to each release. The id counter and the static list are left as they are.
    /// </summary>
    public void Release()
    {
        if ( null != TutorialManager.Instance.InstanceController )
        {
            ResourceManager.Instance.Release( TutorialManager.Instance.InstanceController.gameObject, true );
            TutorialManager.Instance.InstanceController = null;
        }

        if ( _popUpGround != null )
        {
            ResourceManager.Instance.Release( _popUpGround, true );
            _popUpGround = null;
        }

        foreach ( KeyValuePair<int, BasePopUpFrame> item in _popUps )
        {
            ResourceManager.Instance.Release( item.Value.gameObject, true );
        }
        _popUps.Clear();

        foreach ( KeyValuePair<string, BaseUIFrame> item in _uis )
        {
            ResourceManager.Instance.Release( item.Value.gameObject, true );
        }
        _uis.Clear();
    }

    void Start()
    {
        // 타이틀이면 초기 생성
        if ( SceneControl.Instance.sceneState == SceneState.Title )
        {
            // Outside the title scene, the call below still runs RefreshUiLayer whenever no
            // backdrop is held yet.
            RefreshUiLayer();
        }

        // 기본적으로 팝업 검정 배경 비활성화
        SetActivePopUpGround( false );

        ClearStaticUis();
    }

    private void RefreshUiLayer()
    {
        // GameObject.Find searches every loaded scene and returns only active objects. A miss
        // leaves the previous reference in place rather than clearing it.
        GameObject uiLayerObj = GameObject.Find( "UI Layer" );
        if ( uiLayerObj != null )
        {
            _uiLayer = uiLayerObj.transform;
        }

        GameObject popupLayerObj = GameObject.Find( "PopUp Layer" );
        if ( popupLayerObj != null )
        {
            _popUpLayer = popupLayerObj.transform;
        }

        if ( _popUpGround == null )
        {
            // A backdrop already in the scene is reused before the prefab is instantiated.
            _popUpGround = GameObject.Find( "prefab_ui_dlg_ground" );

            if ( _popUpGround == null )
                _popUpGround = ResourceManager.Instance.Create( "Prefab/Ui/PopUp/prefab_ui_dlg_ground.prefab", false ) as GameObject;  
        }

        // If neither the lookup nor the load produced a backdrop, parenting is skipped and
        // SetActivePopUpGround does nothing until a later call finds one.
        if ( _popUpGround == null ) return;

        // The backdrop starts hidden, and RefreshPopupGround shows it once a popup exists.
        _popUpGround.SetActive( false );
        Util.LinkTransform( _popUpLayer, _popUpGround.transform );
    }
}
