/*
 * Plays every uTweener under this object together in one direction and calls back when they
 * finish. Start collects the tweens, replacing the serialized array, and records each one's delay
 * and duration. Reset_Tween uses those values to restore them. Play_Tween stops any earlier wait,
 * plays all tweens and starts Co_Play_Tween. That coroutine waits until no Once-style tween is
 * enabled, then End_Tween invokes Forward or Revserse depending on the last direction played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using uTools;

public class TweenPlayer : MonoBehaviour 
{
	[System.Serializable]
	public enum direction
	{
		Forward = 0,
		Reverse
	}
	[SerializeField]
	private uTweener[] Tweens = null;

	private direction tween_direction;

	[SerializeField]
	public System.Action Forward = null;

	public System.Action Revserse = null;

	/// <summary>
	/// Cleared during a play and set again when it ends.
	/// </summary>
	private bool Playing = true;

	/// <summary>
	/// One list per tween, in Tweens order: index 0 holds the original delay, index 1 the original
	/// duration.
	/// </summary>
	private List<List<float>> Base_Value = new List<List<float>>();

	private void Start()
	{
		Tweens = this.transform.GetComponentsInChildren<uTweener>();
		for (int i = 0; i < Tweens.Length; ++i)
		{
			Base_Value.Add(new List<float>());
			Base_Value[i].Add(Tweens[i].delay);
			Base_Value[i].Add(Tweens[i].duration);
		}
	}

	public void Play_Tween( direction dir)
	{
		// Coroutines cannot start on an inactive object, so plays while hidden are dropped and no
		// callback fires.
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}


		// Stopping the previous wait means only the latest direction's callback fires when calls
		// overlap.
		this.StopCoroutine("Co_Play_Tween");

		Playing = false;
		this.tween_direction = dir;
		for (int i = 0 ; i < Tweens.Length ;++i)
		{
			Tweens[i].Play(dir == direction.Forward ? uTools.PlayDirection.Forward : PlayDirection.Reverse);
		}

		this.StartCoroutine("Co_Play_Tween");
	}
	
	
	public void Reset_Tween()
	{
		for (int i = 0; i < Tweens.Length; ++i)
		{
			Tweens[i].Reset();
			Tweens[i].delay = Base_Value[i][0];
			Tweens[i].duration = Base_Value[i][1];

			// Position tweens are also snapped back to their start position, because a reset alone
			// does not move the transform.
			var comp = Tweens[i].GetComponent<uTweenPosition>();
			if (comp != null)
			{
				Tweens[i].transform.localPosition = comp.from;
			}
		}

	}

	private IEnumerator Co_Play_Tween()
	{
		var check = true;
		// With no tweens the loop is skipped and the callback runs at once, inside Play_Tween.
		while (Tweens.Length > 0)
		{
			check = false;
			for (int i = 0; i < Tweens.Length; ++i)
			{
				// Looping tweens never finish, so only Once tweens are counted. With none, the
				// wait ends after one frame.
				if (Tweens[i].loopStyle == uTweener.Style.Once)
				{
					check |= Tweens[i].enabled;
				}
			}
			yield return null;
			if (!check)
			{
				break;
			}
		}

        Playing = true;
		End_Tween();
	}
	/// <summary>
	/// Picks the callback from the direction of the last Play_Tween; a null callback is skipped.
	/// </summary>
	public void End_Tween()
	{
		if (this.tween_direction == direction.Forward)
		{
            if (Forward != null)
            {
                Forward();
            }
		}
		else
		{
            if (Revserse != null)
            {
                Revserse();
            }
		}
	}
}
