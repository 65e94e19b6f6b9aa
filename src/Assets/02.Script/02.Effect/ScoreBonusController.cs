using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 콤보 점수 보너스 배율 (x2 ...) : 콤보가 끊기면 (End) 사라진다
/// </summary>
public class ScoreBonusController : MonoBehaviour
{
	[SerializeField]
	private Text _bonusLabel;

	public void Initialize(int iBonus, Vector2 iPosition, Vector2 iTargetPosition)
	{
		transform.localPosition = iPosition;
		_bonusLabel.text = string.Format("x{0}", iBonus);
		_bonusLabel.gameObject.SetActive(true);
	}

	public void End()
	{
		_bonusLabel.gameObject.SetActive(false);
	}
}
