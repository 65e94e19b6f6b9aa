/*
 * Drives a drag-to-rotate carousel of up to three ball portraits placed on a circle around the
 * root of an instantiated viewer prefab. SetBalls loads the sprites and lays the portraits out.
 * Dragging spins the root. Releasing the pointer or resuming the app picks the portrait slot
 * within half a spacing of the root's angle and raises OnChangePortraitEvent with that ball's key.
 * Update eases the root to that slot, re-sorts the portraits by depth, fogs the far ones, and
 * resizes this rect to the screen every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BallPortraitController : Selectable, IBeginDragHandler, IDragHandler {
    [SerializeField] private Color _fogColor;
    [SerializeField] private string BallPortraitPath;
    /// <summary>
    /// Camera-space z where the fog starts and ends. Refresh blends from white at the start to
    /// _fogColor at the end.
    /// </summary>
    [SerializeField] private float _fogStartDistance = -424.300f;
    [SerializeField] private float _fogEndDistance = -954.600f;
    [SerializeField] private float _rotateFactor = .3f;
    
    private BallPortraitViewer _portraitViewer;
    [SerializeField] private Camera _camera;
    [SerializeField] private Transform _portraitRoot;
    private Vector2 _prevDragPos;
    private bool _isDrag;
    private bool _isFinishMove = false;
    private Quaternion _targetRotation = Quaternion.identity;
    private float _angleRange;
    [SerializeField] private Image[] _portraits = new Image[3];
    private List<MonsterInfo> _ballInfos = new List<MonsterInfo>();

    private List<float> _originalRot = new List<float>();

    public event System.Action<ulong> OnChangePortraitEvent;

    private void Awake() {
        if (_portraitViewer == null) {
            _portraitViewer = (ResourceManager.Instance.Create(BallPortraitPath, false) as GameObject).GetComponent<BallPortraitViewer>();
            _camera = _portraitViewer.GetCamera();
            _portraitRoot = _portraitViewer.GetPortraitRoot();
            _portraits = _portraitViewer.GetPortraits();
        }
    }
    public void SetBalls(List<ulong> monsterIndexes) {
        for (var i = 0; i < 3; i++) {
            // Shows as many portraits as indexes; no more indexes than portrait slots are
            // expected.
            _portraits[i].gameObject.SetActive(i < monsterIndexes.Count);
        }
        if (monsterIndexes.Count == 0) { return; }
        using (var it = monsterIndexes.GetEnumerator()) {
            _ballInfos.Clear();
            if (Singletone<UserDataManager>.Instance.IsTutorialDone()) {
                while (it.MoveNext()) {
                    var info = UserDataManager.MonsterInfos.GetData(it.Current);
                    if (info == null) continue;
                    // The sprite slot is the number of infos loaded so far, so skipped unknown
                    // keys leave no gaps.
                    _portraits[_ballInfos.Count].sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), info.Ball_Data.resource_name));
                    _ballInfos.Add(info);
                }
            } else {
                // Before the tutorial is done, three fixed balls at max level are shown, whatever
                // indexes were passed.
                int[] BallList = { 7199, 7299, 7399 };
                var info = new static_ball_item[3];
                var tmp_a = new MonsterInfo[3];
                for (int i = 0; i < 3; i++) {
                    info[i] = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(BallList[i]);
                    tmp_a[i] = new MonsterInfo(info[i], info[i].max_level);
                    if (tmp_a[i] != null) {
                        var path = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), tmp_a[i].Ball_Data.resource_name);
                        _portraits[_ballInfos.Count].sprite = Util.LoadTextureToSprite(path);
                        _ballInfos.Add(tmp_a[i]);
                    }
                }
            }
        }
        _originalRot.Clear();
        // With three balls the slots sit 120° apart and a release snaps within ±60°. All three
        // portraits get a slot even when fewer balls are loaded.
        var monsterPortraitFactor = 360f / _ballInfos.Count;
        _angleRange = monsterPortraitFactor / 2f;
        var angle = 0f;
        foreach (var portrait in _portraits) {
            _originalRot.Add(angle);
            portrait.transform.localPosition = Quaternion.Euler(0, -angle, 0) * new Vector3(0, 0, -500);
            angle += monsterPortraitFactor;
        }
        _portraitRoot.transform.localEulerAngles = Vector3.zero;
        // Marked finished so that Update does not ease toward an old target; Refresh runs once
        // here instead.
        _isFinishMove = true;
        Refresh();
        Util.Invoke(OnChangePortraitEvent, _ballInfos[0].Key);
    }
    public void OnDrag(PointerEventData eventData) {
        // Horizontal drag turns the root: dragging 100 px right with factor 0.3 turns it by -30°.
        _portraitRoot.Rotate(0, (_prevDragPos - eventData.position).x * _rotateFactor, 0);
        _prevDragPos = eventData.position;
    }
    public void OnBeginDrag(PointerEventData eventData) {
        _prevDragPos = eventData.position;
        _isDrag = true;
        // Clearing _isFinishMove keeps Refresh running during the drag and lets Update ease after
        // release.
        _isFinishMove = false;
    }
    /// <summary>
    /// A tap without a drag sets a target but leaves _isFinishMove true, so the root does not move.
    /// </summary>
    public override void OnPointerUp(PointerEventData eventData) {
        base.OnPointerUp(eventData);
        _prevDragPos = Vector2.zero;
        _isDrag = false;
        var index = 0;
        foreach (var angle in _originalRot) {
            // The second test covers wraparound: a root at 350° matches slot 0, since 360 + 0 -
            // 350 = 10 is within range.
            if (Mathf.Abs(angle - _portraitRoot.transform.rotation.eulerAngles.y) < _angleRange ||
                Mathf.Abs(360 + angle - _portraitRoot.transform.rotation.eulerAngles.y) < _angleRange) {
                _targetRotation.eulerAngles = new Vector3(0, angle, 0);
                Util.Invoke(OnChangePortraitEvent, _ballInfos[index].Key);
                break;
            }
            index++;
        }
    }

    private void OnApplicationPause(bool pauseStatus) {
        // On resume, snaps to a slot the same way a pointer release does.
        if (!pauseStatus) {
            _prevDragPos = Vector2.zero;
            _isDrag = false;
            var index = 0;
            foreach (var angle in _originalRot) {
                if (Mathf.Abs(angle - _portraitRoot.transform.rotation.eulerAngles.y) < _angleRange ||
                    Mathf.Abs(360 + angle - _portraitRoot.transform.rotation.eulerAngles.y) < _angleRange) {
                    _targetRotation.eulerAngles = new Vector3(0, angle, 0);
                    Util.Invoke(OnChangePortraitEvent, _ballInfos[index].Key);
                    break;
                }
                index++;
            }
        }
    }
    
    private void Update() {
        if (!_isDrag && !_isFinishMove) {
            // Moves a fixed fraction toward the target each frame and stops once the remaining
            // angle reaches Mathf.Epsilon.
            _portraitRoot.transform.rotation = Quaternion.Slerp(_portraitRoot.transform.rotation, _targetRotation, Time.deltaTime * 5);
            _isFinishMove = Mathf.Epsilon >= Mathf.Abs(Quaternion.Angle(_portraitRoot.transform.rotation, _targetRotation));
        }
        if (!_isFinishMove) {
            Refresh();
        }
        RectTransform rt = GetComponent<RectTransform>();
        var size = rt.sizeDelta;
        // Height scales to a 720-unit reference width and by aspect over 9:16. At 1080x1920 with
        // size.x 0 the height is 720; at 1080x2160 it is 640.
        size.y = (Screen.width - size.x) * (720 / (float) Screen.width);
        size.y = size.y*(Screen.width/(float)Screen.height/0.5625f);
        rt.sizeDelta = size;
    }
    private void Refresh() {
        // Pairwise swaps give farther portraits (greater z) lower sibling indexes, so nearer ones
        // draw on top.
        for (var i = 0; i < _portraits.Length - 1; i++) {
            for (var j = 1; j < _portraits.Length; j++) {
                ZSortSiblingIndex(_portraits[i].transform, _portraits[j].transform);
            }
        }
        foreach (var portrait in _portraits) {
            var p = _camera.worldToCameraMatrix.MultiplyPoint(portrait.transform.position);
            // A portrait at p.z -689.45, halfway between the fog distances, gets a blend of 0.5.
            portrait.color = Color.Lerp(_fogColor, Color.white, Mathf.Clamp((_fogEndDistance - p.z) / (_fogEndDistance - _fogStartDistance), 0, 1));
        }
    }
    private void ZSortSiblingIndex(Transform transform0, Transform transform1) {
        if (transform0.transform.position.z > transform1.transform.position.z) {
            if (transform0.GetSiblingIndex() > transform1.GetSiblingIndex()) {
                Util.SwapSiblingIndex(transform0, transform1);
            }
        } else {
            if (transform0.GetSiblingIndex() < transform1.GetSiblingIndex()) {
                Util.SwapSiblingIndex(transform0, transform1);
            }
        }
    }
}
