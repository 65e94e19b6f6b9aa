/*
 * Cut-scene popup. When opened with parameters, it shows the monster whose id is param[0] and a
 * background chosen through the current stage's zone. OnFinish reports back to the opener and then
 * closes the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CutSceneViewer : BasePopUpFrame
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Image _sceneBg;
    [SerializeField]
    private Image _talkBox;
    [SerializeField]
    private Text  _talk;
    [SerializeField]
    private Image Onomatopoeia;

    [SerializeField]
    private Image _character;
    [SerializeField]
    private Image _monster;

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);

        // Without parameters, neither the character nor the background is set.
        if (param == null)
            return;

        if (_character != null)
        {
            // param[0] is unboxed by cast, so it must hold an int.
            static_ball_item _ball = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData((int)param[0]);
            _character.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), _ball.resource_name));
        }
        
        var stageId = SingletoneMonobehaviour<InGameDataManager>.Instance.StageId;
        int zone_id = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(stageId).zone_id;
        string resource_path = Singletone<DataTableManager>.Instance.zone_table_DataTable.GetData(zone_id).cut_in;
        _sceneBg.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ZONE), resource_path));
    }

    public void OnFinish()
    {
        Util.Invoke(_onSelectEvent, PopupId, null);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    void Start()
    {
    }

    void Update()
    {
        if (null != Onomatopoeia)
        {
            // This is repeated every frame so the onomatopoeia stays last among its siblings and
            // is drawn above them.
            Onomatopoeia.transform.SetAsLastSibling();
        }
    }
}
