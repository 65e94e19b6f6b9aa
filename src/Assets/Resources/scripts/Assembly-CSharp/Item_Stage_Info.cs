using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 선택한 스테이지 정보 (존 이름, 스테이지 이름, 난이도) : 도우미 선택, 파티 선택 화면의 상단
/// </summary>
public class Item_Stage_Info : MonoBehaviour
{
    static readonly string[] Difficult_Text = new string[4] { "Easy", "Normal", "Hard", "ExtraHard" };

    [SerializeField]
    private Text _zoneNameLabel;

    [SerializeField]
    private Text _stageNameLabel;

    [SerializeField]
    private Text _difficultyLabel;

    public void SetStageData(int zoneId, int stageId, int difficultyId)
    {
        _zoneNameLabel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.zone_master_locale, zoneId);
        _stageNameLabel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.stage_name_locale, stageId);
        _difficultyLabel.text = Difficult_Text[difficultyId];
    }
}
