using System;
using System.Collections;
using UnityEngine;

// a party member in battle: its Ball, its place in the party, its skill; Play puts the ball on the field, Stop takes it off
public class BallController : MonoBehaviour
{
	private const string SPAWN_EFFECT = "prefab_eff_character_spawn";
	private const string SKILL_ORB_EFFECT = "prefab_eff_skill_orb";

	[SerializeField]
	private Ball _ball;
	private DriftPath _ballPath;

	public Ball Ball
	{
		get { return _ball; }
	}

	// the flipper's edge the ball rests on
	public DriftPath BallPath
	{
		get { return _ballPath; }
	}

	public MonsterInfo MonsterInfo { get; private set; }
	public int Index { get; private set; }
	public bool IsLive { get; set; }
	public bool IsHealper { get; set; }

	public bool isLeader
	{
		get { return Index == 0; }
	}

	public int BallId
	{
		get { return MonsterInfo.Ball_Data.ball_id; }
	}

	public bool IsActive
	{
		get { return _ball.gameObject.activeSelf; }
	}

	public void Set(ulong ballKey, int index, MonsterInfo monsterInfo)
	{
		Index = index;
		MonsterInfo = monsterInfo;
		IsHealper = false;
		_ball.Set(this, monsterInfo);
	}

	// puts the ball at localPosition; after the spawn effect a ready ball lies on the flipper; a lifeTime ends the ball's turn (multi ball)
	public void Play(Vector3 localPosition, BallState state, Action onFinishSpawn, float lifeTime = 0f, Action onFinishLifeTime = null)
	{
		StopAllCoroutines();
		_ball.gameObject.SetActive(true);
		_ball.Spawn(localPosition, state);

		Action onSpawn = () =>
		{
			if (_ball.State == BallState.BallReady)
			{
				_ball.PutOnFlipper();
			}
			Util.Invoke(onFinishSpawn);
		};
		if (SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition(SPAWN_EFFECT, _ball.Position, onSpawn) == null)
		{
			onSpawn();
		}
		if (lifeTime > 0f)
		{
			StartCoroutine(WaitLifeTime(lifeTime, onFinishLifeTime));
		}
	}

	private IEnumerator WaitLifeTime(float lifeTime, Action onFinish)
	{
		while (lifeTime > 0f)
		{
			yield return null;
			lifeTime -= InGameManager.Instance.DeltaTime;
		}
		Util.Invoke(onFinish);
	}

	public void Stop()
	{
		StopAllCoroutines();
		_ball.ResetPosition();
		_ball.gameObject.SetActive(false);
	}

	public void Pause()
	{
		_ball.Pause();
	}

	public void Resume()
	{
		_ball.Resume();
	}

	public void FlipperShot(bool isSkillHold, Vector2 dragVector)
	{
		_ball.Shot(isSkillHold, dragVector);
	}

	// the active skill; without one the game goes on at once
	public void UseSkill()
	{
		if (Skill.instance == null || !Skill.instance.playSkill(_ball, MonsterInfo.select_skill_id.Value, MonsterInfo.skill_level.Value - 1))
		{
			_ball.Resume();
			InGameManager.Instance.pauseGame = false;
		}
	}

	// an orb flies from startTransform to this member's skill button and fills its gauge
	public void rechageSkillPoint(float gauge, Transform startTransform, Transform targetTransform, float speed)
	{
		SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectMoveTo(SKILL_ORB_EFFECT, startTransform, targetTransform, speed, () =>
		{
			InGameScene.Instance.InGameUi.AddSkillGauge(Index, gauge);
		});
	}

	private void Awake()
	{
		if (_ball == null)
		{
			_ball = GetComponentInChildren<Ball>(true);
		}
		_ballPath = GetComponent<DriftPath>();
		if (_ballPath == null)
		{
			_ballPath = gameObject.AddComponent<DriftPath>();
		}
	}
}
