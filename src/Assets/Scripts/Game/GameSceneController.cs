using UnityEngine;
using System.Collections.Generic;

// The lobby of GameScene: the header, the footer and the background, and the screen shown
// (one GAME_UI_STATE at a time) with the back stack of the screens under it.
public class GameSceneController : MonoBehaviour
{
    const string PREFAB_LOBBY_PROFILE = "prefab_ui_lobby_profile";
    const string PREFAB_LOBBY_MAIN_BTN = "prefab_ui_lobby_main_btn";
    const string PREFAB_LOBBY_BACKGROUND = "prefab_ui_lobby_background";

    static GameSceneController _instance = null;
    public static GameSceneController Instance
    {
        get
        {
            return _instance;
        }
    }

    Pnl_ProfileBG _userProfileUI = null;
    Pnl_MainBtn _mainButtonUI = null;
    UI_BackGround _backGround = null;

    GAME_UI_STATE _currentState = GAME_UI_STATE.prefab_ui_lobby_middle;
    BaseUIFrame _currentUI = null;

    // the screens under the current one, the last on top
    List<PushUiData> _pushUiDatas = new List<PushUiData>();

    // GameScene holds the lobby layer only (UI_LAYER.IN_GAME is the battle of InGameScene)
    UI_LAYER _currentLayer = UI_LAYER.LOBBY;

    bool _isOpenTitle = false;

    public GAME_UI_STATE CurrentState
    {
        get
        {
            return _currentState;
        }
    }

    public UI_LAYER CurrentLayer
    {
        get
        {
            return _currentLayer;
        }
    }

    public bool IsOpenTitle
    {
        get
        {
            return _isOpenTitle;
        }
        set
        {
            _isOpenTitle = value;
        }
    }

    public BaseUIFrame CurrentUI()
    {
        return _currentUI;
    }

    public GameObject GetUserProfileUI()
    {
        return null != _userProfileUI ? _userProfileUI.gameObject : null;
    }

    public GameObject GetMainButtonUI()
    {
        return null != _mainButtonUI ? _mainButtonUI.gameObject : null;
    }

    //=----------------------------------------------------------------------
    // Lobby.
    public void ActiveLobby()
    {
        ActiveLobby( GAME_UI_STATE.prefab_ui_lobby_middle );
    }

    public void ActiveLobby( GAME_UI_STATE state )
    {
        if ( null == _backGround )
            _backGround = CreateStaticUi<UI_BackGround>( PREFAB_LOBBY_BACKGROUND );

        if ( null == _userProfileUI )
            _userProfileUI = CreateStaticUi<Pnl_ProfileBG>( PREFAB_LOBBY_PROFILE );

        if ( null == _mainButtonUI )
            _mainButtonUI = CreateStaticUi<Pnl_MainBtn>( PREFAB_LOBBY_MAIN_BTN );

        SetState( GAME_UI_STATE.prefab_ui_lobby_middle );

        if ( GAME_UI_STATE.prefab_ui_lobby_middle != state )
        {
            SetState( state );
        }
    }

    // Placed on the UI layer under the prefab's own name, as a scene object is.
    T CreateStaticUi<T>( string prefabName ) where T : BaseUIFrame
    {
        GameObject obj = ResourceManager.Instance.Prefab_Create( prefabName, false ) as GameObject;

        if ( null == obj ) return null;

        obj.name = prefabName;
        Util.LinkTransform( SingletoneMonobehaviour<UIManager>.Instance.UILayer, obj.transform );

        T frame = obj.GetComponent<T>();
        frame.Open( null );
        return frame;
    }

    public void Refresh_NewInfo()
    {
        if ( null != _mainButtonUI )
            _mainButtonUI.Refresh_NewCount();

        if ( null != _userProfileUI )
            _userProfileUI.Refresh_NewCount();
    }

    public void Add_System_Msg( notice_info noticeinfo )
    {
        if ( null != _mainButtonUI )
            _mainButtonUI.AddSystemChat( noticeinfo );
    }

    //=----------------------------------------------------------------------
    // Screens.
    public void SetState( GAME_UI_STATE state )
    {
        SetState( state, null );
    }

    public void SetState( GAME_UI_STATE state, object param )
    {
        if ( null != _currentUI && state != _currentState )
        {
            if ( !_currentUI.Check_Close() ) return;

            _pushUiDatas.Add( new PushUiData( _currentLayer, GetPrefabName( _currentState ), _currentUI.Push() ) );

            SingletoneMonobehaviour<UIManager>.Instance.CloseUi( _currentUI );
            _currentUI = null;
        }

        // The home screen starts the stack anew; a screen already on it takes it back to there.
        int index = 0;
        if ( GAME_UI_STATE.prefab_ui_lobby_middle != state )
        {
            string prefabName = GetPrefabName( state );
            index = _pushUiDatas.FindIndex( data => data.TagName == prefabName );
        }

        if ( index >= 0 )
        {
            _pushUiDatas.RemoveRange( index, _pushUiDatas.Count - index );
        }

        OpenState( state, param );
    }

    public void CloseUi( BaseUIFrame uiFrame )
    {
        if ( null == uiFrame || uiFrame != _currentUI )
        {
            SingletoneMonobehaviour<UIManager>.Instance.CloseUi( uiFrame );
            return;
        }

        if ( !uiFrame.Check_Close() ) return;

        SingletoneMonobehaviour<UIManager>.Instance.CloseUi( uiFrame );
        _currentUI = null;

        if ( _pushUiDatas.Count > 0 )
        {
            PushUiData data = _pushUiDatas[_pushUiDatas.Count - 1];
            _pushUiDatas.RemoveAt( _pushUiDatas.Count - 1 );

            OpenState( (GAME_UI_STATE)System.Enum.Parse( typeof( GAME_UI_STATE ), data.TagName ), data.Param );
        }
        else if ( GAME_UI_STATE.prefab_ui_lobby_middle != _currentState )
        {
            OpenState( GAME_UI_STATE.prefab_ui_lobby_middle, null );
        }
    }

    void OpenState( GAME_UI_STATE state, object param )
    {
        _currentState = state;

        BaseUIFrame frame = SingletoneMonobehaviour<UIManager>.Instance.OpenUi( GetPrefabName( state ), param );

        // Open may already have moved on to another screen
        if ( _currentState == state )
        {
            _currentUI = frame;
        }

        if ( null != _mainButtonUI )
            _mainButtonUI.Btn_Effect( state );

        if ( null != _backGround )
            _backGround.OnOff_BG( state );
    }

    string GetPrefabName( GAME_UI_STATE state )
    {
        // prefab_ui_partybase shares its value, and ToString() may answer with either name
        if ( GAME_UI_STATE.prefab_ui_partymain == state )
            return nameof( GAME_UI_STATE.prefab_ui_partymain );

        return state.ToString();
    }

    //=----------------------------------------------------------------------
    // Unity.
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // back from another scene: straight to the lobby (the title path goes through GameScene)
        if ( SingletoneMonobehaviour<SceneControl>.Instance.sceneState != (int)SceneState.Title )
        {
            SingletoneMonobehaviour<UIManager>.Instance.refresh();
            ActiveLobby();

            // back from the gacha scenes: the shop on its tab shows what was drawn
            if ( null != Singletone<UserDataManager>.Instance.Get_Gacha_Info() )
                SetState( GAME_UI_STATE.prefab_ui_shop, UserDataManager.Shop_Index );

            // back from a stage's result: the helper list of the same stage (retry) or of the next one
            int stageReturn = SingletoneMonobehaviour<SceneControl>.Instance.TakeStageReturn();
            if ( 0 != stageReturn )
            {
                UiQuestInfo info = new UiQuestInfo( QuestType.Single );
                info.StageId = SingletoneMonobehaviour<InGameDataManager>.Instance.StageId;
                if ( SCENE_STATE.STAGE_NEXT == stageReturn )
                    info.StageId = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData( info.StageId ).next_stage_id[0];

                SetState( GAME_UI_STATE.prefab_ui_quest_helper, info );
            }
        }
    }

    void OnDestroy()
    {
        // the UI layer outlives the scene
        if ( null != _backGround )
            Destroy( _backGround.gameObject );

        if ( null != _userProfileUI )
            Destroy( _userProfileUI.gameObject );

        if ( null != _mainButtonUI )
            Destroy( _mainButtonUI.gameObject );

        // and so do the screens opened on it (the party screen that starts a battle is still open)
        if ( null != UiLayersController.Instance && null != UiLayersController.Instance.UiLayer )
        {
            foreach ( BaseUIFrame frame in UiLayersController.Instance.UiLayer.GetComponentsInChildren<BaseUIFrame>( true ) )
                Destroy( frame.gameObject );
        }

        _instance = null;
    }
}
