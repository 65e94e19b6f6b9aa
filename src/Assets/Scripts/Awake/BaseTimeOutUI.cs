using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 정해진 시간 동안 보여주고 닫히는 화면 (주의 문구, 로고)
/// </summary>
public class BaseTimeOutUI : MonoBehaviour
{
	[SerializeField]
	private float _timeOut = 2.0f;

	public Action OnFinishEvent;

	public void Open()
	{
		gameObject.SetActive(true);
		StartCoroutine(TimeOut());
	}

	IEnumerator TimeOut()
	{
		yield return new WaitForSeconds(_timeOut);

		if (OnFinishEvent != null)
		{
			OnFinishEvent();
		}
		gameObject.SetActive(false);
	}
}
