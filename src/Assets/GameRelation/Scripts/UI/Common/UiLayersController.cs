/*
 * Holds the four UI layer transforms and their cameras for a scene object that persists across
 * loads, and exposes them through a static instance and read-only properties. Awake stores the
 * most recently awakened component as the instance. It then fills any reference not set in the
 * Inspector by finding a child by name and taking the first camera under that layer.
 */
using UnityEngine;

public class UiLayersController : MonoBehaviour
{

    [SerializeField]
    Transform _uiLayer = null;
    [SerializeField]
    Camera _uiCamera = null;

    [SerializeField]
    Transform _uiEffectLayer = null;
    [SerializeField]
    Camera _uiEffectCamera = null;

    [SerializeField]
    Transform _popupLayer = null;
    [SerializeField]
    Camera _popupCamera = null;

    [SerializeField]
    Transform _popupEffectLayer = null;
    [SerializeField]
    Camera _popupEffectCamera = null;

    /// <summary>
    /// Overwritten in every Awake, so a later copy replaces an earlier one. It is null until some
    /// Awake runs.
    /// </summary>
    static UiLayersController _instance = null;
    public static UiLayersController Instance { get { return _instance; } }

    public Transform UiLayer
    {
        get
        {
            return _uiLayer;
        }
    }

    public Camera UiCamera
    {
        get
        {
            return _uiCamera;
        }
    }

    public Transform UiEffectLayer
    {
        get
        {
            return _uiEffectLayer;
        }
    }

    public Camera UiEffectCamera
    {
        get
        {
            return _uiEffectCamera;
        }
    }

    public Transform PopupLayer
    {
        get
        {
            return _popupLayer;
        }
    }

    public Camera PopupCamera
    {
        get
        {
            return _popupCamera;
        }
    }

    public Transform PopupEffectLayer
    {
        get
        {
            return _popupEffectLayer;
        }
    }

    public Camera PopupEffectCamera
    {
        get
        {
            return _popupEffectCamera;
        }
    }

    void Awake()
    {
        _instance = this;

        // Inspector values take precedence. transform.Find searches this object's children by name
        // or path, so each layer must sit under this object.
        if( _uiLayer == null )
            _uiLayer    = transform.Find("UI Layer");

        // The camera lookup depends on the layer resolved just above. If the layer was neither set
        // nor found, the camera stays null.
        if( _uiCamera == null )
        {
            if( _uiLayer != null )
                _uiCamera   = _uiLayer.GetComponentInChildren<Camera>();
        }

        if( _uiEffectLayer == null )
            _uiEffectLayer  = transform.Find("UI Effect Layer");

        if( _uiEffectCamera == null )
        {
            if( _uiEffectLayer != null )
                _uiEffectCamera = _uiEffectLayer.GetComponentInChildren<Camera>();
        }

        if( _popupLayer == null )
            _popupLayer     = transform.Find("PopUp Layer");

        if( _popupCamera == null )
        {
            if( _popupLayer != null )
                _popupCamera    = _popupLayer.GetComponentInChildren<Camera>();
        }

        if( _popupEffectLayer == null )
            _popupEffectLayer = transform.Find("Popup Effect Layer");

        if( _popupEffectCamera == null )
        {
            if( _popupEffectLayer != null )
                _popupEffectCamera  = _popupEffectLayer.GetComponentInChildren<Camera>();
        }

        // Keeps the whole layer hierarchy alive when scenes change, so the references handed out
        // stay valid.
        DontDestroyOnLoad( gameObject );
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
