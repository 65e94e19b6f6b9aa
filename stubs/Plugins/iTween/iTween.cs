// Stand-in for the iTween plug-in: the calls the game makes (MoveTo, MoveAdd, MoveUpdate, ShakePosition,
// Pause, Resume, Hash). A tween is an iTween component on the target that moves or shakes it over
// simulated time in its Update, then sends "oncomplete" to "oncompletetarget" (default: the target) and
// removes itself. A path is followed as straight lines through its points; "orienttopath" is not applied.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutCubic,
	}

	private enum TweenType
	{
		Move,
		MoveAdd,
		Shake,
	}

	private static List<iTween> tweens = new List<iTween>();

	private TweenType type;
	private Hashtable args;
	private EaseType easeType;
	private float delay;
	private float time;
	private float elapsed;
	private bool started;
	private bool finished;
	private bool isPaused;
	private Vector3[] points;
	private Vector3 shakeStart;
	private Vector3 shakeAmount;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		// An odd trailing key is dropped silently in this stub; iTween itself logs an error for an
		// odd argument count and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, TweenType.Move, args);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, TweenType.MoveAdd, args);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, TweenType.Shake, args);
	}

	// One step towards "position" (a Vector3 or a Transform), meant to be called repeatedly.
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		float updateTime = args.Contains("time") ? ToFloat(args["time"]) : 0.05f;
		Transform trans = target.transform;
		trans.position = Vector3.Lerp(trans.position, ToPosition(args["position"]), updateTime > 0f ? Mathf.Clamp01(Time.deltaTime / updateTime) : 1f);
	}

	public static void Pause()
	{
		foreach (iTween tween in tweens)
			tween.isPaused = true;
	}

	public static void Resume()
	{
		foreach (iTween tween in tweens)
			tween.isPaused = false;
	}

	private static void Launch(GameObject target, TweenType type, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.type == type && !running.finished)
			{
				running.finished = true;
				Destroy(running);
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		// Without "easetype" this stub eases linearly, and it has only linear and easeInOutCubic;
		// iTween's default is easeOutExpo.
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.delay = args.Contains("delay") ? ToFloat(args["delay"]) : 0f;
		tweens.Add(tween);
	}

	private void Begin()
	{
		started = true;
		Vector3 start = transform.position;
		switch (type)
		{
			case TweenType.Move:
				List<Vector3> path = new List<Vector3>();
				path.Add(start);
				if (args.Contains("path"))
					path.AddRange((Vector3[])args["path"]);
				else
					path.Add(ToPosition(args["position"]));
				points = path.ToArray();
				break;
			case TweenType.MoveAdd:
				points = new Vector3[] { start, start + transform.rotation * Amount() };
				break;
			case TweenType.Shake:
				shakeStart = start;
				shakeAmount = Amount();
				break;
		}

		time = args.Contains("time") ? ToFloat(args["time"]) : 1f;
		if (args.Contains("speed") && points != null)
			time = PathLength() / ToFloat(args["speed"]);
	}

	private void Update()
	{
		if (isPaused || finished)
			return;
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!started)
			Begin();

		elapsed += Time.deltaTime;
		float percent = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;

		if (type == TweenType.Shake)
		{
			float left = 1f - percent;
			transform.position = shakeStart + new Vector3(UnityEngine.Random.Range(-shakeAmount.x, shakeAmount.x) * left,
				UnityEngine.Random.Range(-shakeAmount.y, shakeAmount.y) * left,
				UnityEngine.Random.Range(-shakeAmount.z, shakeAmount.z) * left);
		}
		else
		{
			transform.position = PointOnPath(Ease(percent));
		}

		if (percent >= 1f)
			Complete();
	}

	private void Complete()
	{
		finished = true;
		string oncomplete = args["oncomplete"] as string;
		if (!string.IsNullOrEmpty(oncomplete))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			// The callback is sent requiring a receiver, so a missing method logs an error in this
			// stub; iTween sends it with DontRequireReceiver.
			if (args.Contains("oncompleteparams"))
				target.SendMessage(oncomplete, args["oncompleteparams"]);
			else
				target.SendMessage(oncomplete);
		}
		Destroy(this);
	}

	private void OnDestroy()
	{
		tweens.Remove(this);
	}

	private float Ease(float t)
	{
		if (easeType == EaseType.easeInOutCubic)
			return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
		return t;
	}

	private Vector3 Amount()
	{
		if (args.Contains("amount"))
			return (Vector3)args["amount"];
		return new Vector3(args.Contains("x") ? ToFloat(args["x"]) : 0f,
			args.Contains("y") ? ToFloat(args["y"]) : 0f,
			args.Contains("z") ? ToFloat(args["z"]) : 0f);
	}

	private float PathLength()
	{
		float length = 0f;
		for (int i = 1; i < points.Length; i++)
			length += Vector3.Distance(points[i - 1], points[i]);
		return length;
	}

	// The point at fraction t of the path's length.
	private Vector3 PointOnPath(float t)
	{
		float length = PathLength();
		if (length <= 0f)
			return points[points.Length - 1];
		float along = t * length;
		for (int i = 1; i < points.Length; i++)
		{
			float segment = Vector3.Distance(points[i - 1], points[i]);
			if (along <= segment || i == points.Length - 1)
				return segment > 0f ? Vector3.Lerp(points[i - 1], points[i], along / segment) : points[i];
			along -= segment;
		}
		return points[points.Length - 1];
	}

	private static Vector3 ToPosition(object value)
	{
		Transform trans = value as Transform;
		if (trans != null)
			return trans.position;
		return (Vector3)value;
	}

	private static float ToFloat(object value)
	{
		return Convert.ToSingle(value);
	}
}
