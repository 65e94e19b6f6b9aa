/*
 * A drag-driven carousel. Start spaces the portrait transforms evenly on a circle around a root.
 * The user spins the root horizontally by dragging, and on release it eases to the nearest
 * portrait's angle. A release without a drag instead casts a ray from the camera and passes the
 * click to the first hit upgrade item of the configured type. While moving, Update slerps toward
 * the target and re-sorts sibling order by depth.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Upgrade_Rotation : Selectable, IBeginDragHandler, IDragHandler
{
    [SerializeField]
    private float _fogStartDistance = -424.3f;
    [SerializeField]
    private float _fogEndDistance = -954.6f;
    /// <summary>
    /// Degrees of root rotation per pixel of horizontal drag; a 100-pixel drag to the left turns
    /// the root by 30 degrees.
    /// </summary>
    [SerializeField]
    private float _rotateFactor = 0.3f;
    /// <summary>
    /// Any count works; Start spaces them 360 / Length degrees apart, which is 72 for five.
    /// </summary>
    [SerializeField]
    private Transform[] _portraits = new Transform[5];
    /// <summary>
    /// Radius along local z at which each portrait is placed before it is rotated to its angle.
    /// </summary>
    [SerializeField]
    private float center_to_dist = -500f;

    /// <summary>
    /// When false, drag, begin-drag and pointer-up handling are all skipped.
    /// </summary>
    [SerializeField]
    private bool Rotation_Check = true;

    /// <summary>
    /// MATERIAL sends ray clicks to Item_Upgrade_material; any other value sends them to
    /// Item_Upgrade_limite.
    /// </summary>
    [SerializeField]
    private RotationIndex Upgrade_type;

    #region Hide Private Variable
    /// <summary>
    /// Rotation the root eases toward; it changes only when a drag ends near a portrait angle.
    /// </summary>
    private Quaternion _targetRotation = Quaternion.identity;
    [SerializeField]
    private Color _fogColor;
    [SerializeField]
    private Camera _camera;
    [SerializeField]
    private Transform _portraitRoot;

    private Vector2 _prevDragPos;
    private bool _isDrag;
    /// <summary>
    /// True once the root has reached _targetRotation; while false, Update keeps slerping and
    /// re-sorting.
    /// </summary>
    private bool _isFinishMove;

    /// <summary>
    /// Each portrait's resting angle in degrees, indexed like _portraits.
    /// </summary>
    private List<float> _originalRot = new List<float>();
    /// <summary>
    /// Half the spacing between portraits; a root angle this close to a portrait's angle snaps to
    /// it.
    /// </summary>
    private float _angleRange;
    private int Rotatoin_Index;

    public event System.Action<ulong> OnChangePortraitEvent;

    #endregion

    public enum RotationIndex
    {
        MATERIAL,
        LIMITE,
        ALL,
    }

    /// <summary>
    /// 초기화
    /// </summary>
    void Start()
    {
        _originalRot.Clear();

        float angle = 360.0f / (float)_portraits.Length;
        _angleRange = angle / 2.0f;
        float startAngle = 0.0f;

        foreach (var port in _portraits)
        {
            _originalRot.Add(startAngle);

            // Rotates the point (0, 0, center_to_dist) by -startAngle around y, so each portrait
            // lies on the same circle.
            port.transform.localPosition = Quaternion.Euler(0, -startAngle, 0) * new Vector3(0, 0, center_to_dist);
            startAngle += angle;
        }

        // The root starts at zero rotation, matching _originalRot[0].
        _portraitRoot.transform.localEulerAngles = Vector3.zero;

        _isFinishMove = true;

        Refresh();
    }

    /// <summary>
    /// Drag
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        if (Rotation_Check == false)
        {
            return;
        }

        _portraitRoot.Rotate(0, (_prevDragPos - eventData.position).x * _rotateFactor, 0);
        _prevDragPos = eventData.position;
    }

    /// <summary>
    /// Begin Drag
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (Rotation_Check == false)
        {
            return;
        }

        _prevDragPos = eventData.position;
        _isDrag = true;
        // Clearing _isFinishMove lets Update keep re-sorting depth order during the drag, while
        // the slerp stays paused.
        _isFinishMove = false;
    }

    /// <summary>
    /// Pointer Up
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (Rotation_Check == false)
        {
            return;
        }

        base.OnPointerUp(eventData);
        _prevDragPos = Vector2.zero;

        if (_isDrag)
        {
            _isDrag = false;

            // Picks the first portrait within _angleRange of the root's y angle, also testing one
            // full turn up for angles near 360. With five portraits the range is 36, so root 100
            // snaps to 72 and root 340 snaps to 0 via 360 + 0 - 340 = 20. If none matches, the
            // previous target stays.
            for (int index = 0; index < _originalRot.Count; index++)
            {
                float val = _originalRot[index];

                float sub = val - _portraitRoot.transform.rotation.eulerAngles.y;

                if (Mathf.Abs(val - _portraitRoot.transform.rotation.eulerAngles.y) < _angleRange ||
                    Mathf.Abs(360.0f + val - _portraitRoot.transform.rotation.eulerAngles.y) < _angleRange)
                {
                    _targetRotation.eulerAngles = new Vector3(0, val, 0);
                    break;
                }
            }
        }
        else
        {
            // The pointer is scaled by 720 / Screen.width before the ray is built; on a 1440-wide
            // screen, a tap at x 1000 is cast from x 500.
            float referenceWidth = 720f;

            float ratio = referenceWidth / Screen.width;

            ray = _camera.ScreenPointToRay(eventData.position * ratio);
            // Hits within 5000 units are checked in the order returned, and only the first one
            // carrying the matching item component receives the click.
            RaycastHit[] hit = Physics.RaycastAll(ray, 5000f);

            if(hit.Length > 0)
            {
                for (int i = 0; i < hit.Length; i++)
                {
                    if(Upgrade_type == RotationIndex.MATERIAL)
                    {
                        if (hit[i].collider.GetComponent<Item_Upgrade_material>() != null)
                        {
                            hit[i].collider.GetComponent<Item_Upgrade_material>().Default_ClickEvent(null);
                            break;
                        }
                    }
                    else
                    {
                        if (hit[i].collider.GetComponent<Item_Upgrade_limite>() != null)
                        {
                            hit[i].collider.GetComponent<Item_Upgrade_limite>().Default_ClickEvent(null);
                            break;
                        }
                    }
                      
                }
            }

        }
    }

    public Vector3 test = Vector3.zero;
    private Ray ray = new Ray();

    /// <summary>
    /// 업데이트
    /// </summary>
    void Update()
    {
        // Draws the last click ray each frame for the scene view.
        Debug.DrawRay(ray.origin, ray.direction * 5000f, Color.red);
        if (_isDrag == false && _isFinishMove == false)
        {
            // Each frame moves the root by deltaTime × 5 of the way to the target. The move counts
            // as finished only when the remaining angle is within Mathf.Epsilon.
            _portraitRoot.transform.rotation = Quaternion.Slerp(_portraitRoot.transform.rotation, _targetRotation, Time.deltaTime * 5f);
            _isFinishMove = (Mathf.Epsilon >= Mathf.Abs(Quaternion.Angle(_portraitRoot.transform.rotation, _targetRotation)));
        }

        // Depth order is re-sorted every frame while moving, including during a drag, and stops
        // once the move finishes.
        if (_isFinishMove == false)
        {
            Refresh();
        }
    }

    /// <summary>
    /// 리프레시
    /// </summary>
    private void Refresh()
    {
        // Compares pairs with nested loops; j starts at 1, so pairs where i equals j are also
        // compared, but they never swap.
        for (int i = 0; i < _portraits.Length - 1; ++i)
        {
            for (int j = 1; j < _portraits.Length; ++j)
            {
                ZSortSiblingIndex(_portraits[i].transform, _portraits[j].transform);
            }
        }
    }

    private void ZSortSiblingIndex(Transform transform0, Transform transform1)
    {
        // Swaps so the transform with the larger z ends up with the lower sibling index, which
        // Unity UI draws first, behind the other.
        if (transform0.transform.position.z > transform1.transform.position.z)
        {
            if (transform0.GetSiblingIndex() > transform1.GetSiblingIndex())
            {
                Util.SwapSiblingIndex(transform0, transform1);
            }
        }
        else
        {
            if (transform0.GetSiblingIndex() < transform1.GetSiblingIndex())
            {
                Util.SwapSiblingIndex(transform0, transform1);
            }
        }
    }
}
