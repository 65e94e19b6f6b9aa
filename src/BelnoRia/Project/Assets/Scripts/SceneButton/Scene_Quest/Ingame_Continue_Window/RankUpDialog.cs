using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 결과창의 랭크 업 창 : 이전 랭크 -> 새 랭크 (닫기는 Quest_Result.CloseLevelUpWindow), 튜토리얼의 랭크 업 단계를 띄운다
/// </summary>
public class RankUpDialog : MonoBehaviour
{
    [SerializeField]
    Text _oldRankLabel;

    [SerializeField]
    Text _newRankLabel;

    public void Open(int oldRank, int newRank)
    {
        _oldRankLabel.text = oldRank.ToString();
        _newRankLabel.text = newRank.ToString();

        // 튜토리얼 : 첫 랭크 업 안내 (홈 상태 18)
        SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(18);
        // This runs on every Open, whatever the two rank values are.
        SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
    }
}
