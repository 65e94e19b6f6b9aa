/*
 * Shows one score value. Once End is called, it calls InGameManager.AddOneShotScore and glides the
 * label to the stored target position in Update, hiding the label on arrival.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 한 샷의 점수 : 샷이 끝나면 (End) 총점에 더하고 총점 자리로 날아가 사라진다
/// </summary>
public class ScoreEffectController : MonoBehaviour
{
	/// <summary>
	/// Local units per second: 1000 units of travel take 0.5 seconds.
	/// </summary>
	private const float MOVE_SPEED = 2000f;

	[SerializeField]
	private Text _scoreLabel;

	private Vector3 _targetPosition;
	private bool _isShow;
	private bool _isEnd;

	public void Initialize(ulong iScore, Vector2 iPosition, Vector2 iTargetPosition)
	{
		_targetPosition = iTargetPosition;
		_isShow = true;
		_isEnd = false;
		transform.localPosition = iPosition;
		// Digits are grouped with the culture's separator, e.g. 1234567 shows as 1,234,567.
		_scoreLabel.text = iScore.ToString("#,0");
		_scoreLabel.gameObject.SetActive(true);
	}

	public void End()
	{
		// Guards against repeat calls, so the score is added at most once per Initialize.
		if (!_isShow)
		{
			return;
		}
		_isShow = false;
		_isEnd = true;
		InGameManager.Instance.AddOneShotScore();
	}

	private void Update()
	{
		if (!_isEnd)
		{
			return;
		}
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, _targetPosition, MOVE_SPEED * Time.deltaTime);
		// MoveTowards lands exactly on the target, so this equality test ends the flight.
		if (transform.localPosition == _targetPosition)
		{
			_isEnd = false;
			_scoreLabel.gameObject.SetActive(false);
		}
	}
}
