/*
 * Set copies a member's stats into the unit fields, and Spawn clears whatever a previous shot left
 * behind. FixedUpdate then drives the ball by its state: in BallPendulum it swings along
 * BallController.BallPath, and in BallGravity it gains PhysicsManager's gravity each step or,
 * while a drift target is set, moves along a stage drift path. Shot moves a ball from BallPendulum
 * or BallCharge to BallGravity, and Fly's landing test brings it back through LandOnFlipper.
 * SetState keeps the rigidbody kinematic in every state but BallGravity, and Pause and Resume park
 * and restore its velocity in _pauseVelocity.
 */
using System.Collections.Generic;
using UnityEngine;

// the ball of a party member: stats from its MonsterInfo; it rests on the flipper's edge (BallPendulum), is shot from there
// and flies under gravity (BallGravity), bouncing off what it hits, until it drops back on the flipper
public class Ball : BaseUnit
{
	/// <summary>
	/// Shot compares these with Ball_Data.spin_type; _spinType is SPIN_NONE unless a held shot sets
	/// it, and Spawn and LandOnFlipper set it back.
	/// </summary>
	public const int SPIN_NONE = 0;
	public const int SPIN_SPEAR = 1;
	public const int SPIN_BURST = 2;
	public const int SPIN_DRIFT = 3;

	[SerializeField]
	private float _shotSpeed = 12f;
	[SerializeField]
	private float _spearSpeedRate = 1.5f;
	[SerializeField]
	private float _driftSpeed = 10f;
	[SerializeField]
	private float _skillRecoveryInitialValume = 5f;
	[SerializeField]
	private float _skillRecoveryCorrection = 0.1f;

	private Rigidbody2D _rigidbody;
	private BallState _state = BallState.BallReady;
	/// <summary>
	/// Filled by Pause and given back by Resume; ResetVelocity clears it so a reset ball cannot
	/// resume with an old speed.
	/// </summary>
	private Vector2 _pauseVelocity;
	/// <summary>
	/// Distance along BallPath from its first point, kept between 0 and the path length by Swing.
	/// </summary>
	private float _pathDistance;
	/// <summary>
	/// Signed speed along the path: positive moves towards later points.
	/// </summary>
	private float _pathSpeed;
	private int _spinType = SPIN_NONE;
	private bool _isBurstUsed;
	private bool _isLeftDrift;
	/// <summary>
	/// -1 means no drift; while it is 0 or more, Fly hands every step to Drift and skips gravity
	/// and landing.
	/// </summary>
	private int _driftTargetIndex = -1;
	private int _speed;
	private int _sp;

	public BallController BallController { get; private set; }
	public MonsterInfo MonsterInfo { get; private set; }
	public MonsterController WeakPointTarget { get; set; }
	/// <summary>
	/// Added to gravity as an acceleration in Fly; Spawn and LandOnFlipper zero it.
	/// </summary>
	public Vector2 CurveVelocity { get; set; }
	public bool IsPutonRail { get; private set; }

	public BallState State
	{
		get { return _state; }
	}

	public int passiveSkillIndex
	{
		get { return MonsterInfo.Ball_Data.passive_skill_id; }
	}

	public int leaderPassiveSkillIndex
	{
		get { return MonsterInfo.Ball_Data.leader_pass_skill_id; }
	}

	public int SP
	{
		get { return _sp; }
	}

	public Vector2 Velocity
	{
		get { return GetRigidbody().velocity; }
		set { GetRigidbody().velocity = value; }
	}

	// the direction, keeping the speed
	public Vector3 NormalizeVelocity
	{
		get { return Velocity.normalized; }
		set
		{
			float speed = Velocity.magnitude;
			// A ball at rest takes _shotSpeed as its speed: with the default 12, setting (1, 0) on
			// a still ball gives velocity (12, 0).
			Velocity = ((Vector2)value).normalized * (speed > 0f ? speed : _shotSpeed);
		}
	}

	public Vector3 Position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Vector3 LocalPosition
	{
		get { return transform.localPosition; }
	}

	public Rigidbody2D GetRigidbody()
	{
		// The rigidbody is looked up, or added, only once; gravityScale is set only at that time.
		if (_rigidbody == null)
		{
			_rigidbody = GetComponent<Rigidbody2D>();
			if (_rigidbody == null)
			{
				_rigidbody = gameObject.AddComponent<Rigidbody2D>();
			}
			// the ball falls by PhysicsManager's gravity, paused with the game
			_rigidbody.gravityScale = 0f;
		}
		return _rigidbody;
	}

	/// <summary>
	/// Shot, Swing and SetState read MonsterInfo and BallController, so Set has to come before the
	/// ball is spawned or shot.
	/// </summary>
	public void Set(BallController ballController, MonsterInfo monsterInfo)
	{
		BallController = ballController;
		MonsterInfo = monsterInfo;
		unitType = UnitType.BALL;
		ElementalId = monsterInfo.Ball_Data.elemental_id;
		unitTribeType = (UnitTribeType)monsterInfo.Ball_Data.tribe_type;
		unitClassType = (UnitClassType)monsterInfo.Ball_Data.develop_type;
		level = monsterInfo.level.Value;
		skillLevel = monsterInfo.skill_level.Value;
		_maxHp = monsterInfo.hp.Value;
		_attack = monsterInfo.att.Value;
		_defence = monsterInfo.def.Value;
		_luck = monsterInfo.luck.Value;
		_speed = monsterInfo.speed.Value;
		_sp = monsterInfo.sp.Value;
		// A newly set ball starts at full HP.
		_hp = _maxHp;
	}

	public float GetSkillRecoveryInitialValume()
	{
		return _skillRecoveryInitialValume;
	}

	// what the skill-point buffs add
	public float GetSkillRecoveryDataVolume()
	{
		return (float)UpdateStat(StatType.SKILL_POINT, 0f);
	}

	public float GetSkillRecoveryCorrection()
	{
		return _skillRecoveryCorrection;
	}

	public void Spawn(Vector3 localPosition, BallState state)
	{
		// Spawn clears the spin, drift, curve and weak-point target so that nothing from an
		// earlier shot carries over; _isPause is cleared directly because ResetVelocity has
		// already emptied the saved velocity.
		transform.localPosition = localPosition;
		ResetVelocity();
		_isPause = false;
		_spinType = SPIN_NONE;
		_driftTargetIndex = -1;
		CurveVelocity = Vector2.zero;
		WeakPointTarget = null;
		// SetState comes last, because for BallPendulum it measures _pathDistance from Position,
		// which must already be the new one.
		SetState(state);
	}

	public void PutOnFlipper()
	{
		SetState(BallState.BallPendulum);
		List<Vector3> path = BallController.BallPath.Path;
		// SetState has found the path point nearest the ball; the ball is snapped onto it, keeping
		// its z. With an empty path the ball stays where it is.
		if (path.Count > 0)
		{
			Vector3 point = GetPathPoint(path, _pathDistance);
			Position = new Vector3(point.x, point.y, Position.z);
		}
	}

	public void SetPosition(Vector3 position, bool isLocal)
	{
		if (isLocal)
		{
			transform.localPosition = position;
		}
		else
		{
			transform.position = position;
		}
	}

	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
		ResetVelocity();
		_isPause = false;
		SetState(BallState.BallReady);
	}

	public void ResetVelocity()
	{
		GetRigidbody().velocity = Vector2.zero;
		_pauseVelocity = Vector2.zero;
	}

	public void Revive()
	{
		_hp = MaxHp;
		Util.Invoke(OnChangeHpEvent, this, _hp);
	}

	public override void Pause()
	{
		// The guard keeps a second Pause from saving the already-zeroed velocity over the real
		// one.
		if (_isPause)
		{
			return;
		}
		base.Pause();
		_pauseVelocity = GetRigidbody().velocity;
		GetRigidbody().velocity = Vector2.zero;
	}

	public override void Resume()
	{
		if (!_isPause)
		{
			return;
		}
		base.Resume();
		GetRigidbody().velocity = _pauseVelocity;
		// Reapplies SetState's rule: the body is dynamic only in BallGravity.
		GetRigidbody().isKinematic = _state != BallState.BallGravity;
	}

	public void SetChargeState()
	{
		// State is changed without SetState, so the body stays kinematic; FixedUpdate has no case
		// for BallCharge, so a charging ball holds still.
		if (_state == BallState.BallPendulum)
		{
			_state = BallState.BallCharge;
		}
	}

	public void ResetChargeState()
	{
		if (_state == BallState.BallCharge)
		{
			_state = BallState.BallPendulum;
		}
	}

	// from the flipper: up, or along the drag when it is long enough (each drag level adds 10% speed); a held touch shoots the ball's spin
	public void Shot(bool isSkillHold, Vector2 dragVector)
	{
		// Only a ball on the flipper can be shot; a call made while it flies or is ready does
		// nothing.
		if (_state != BallState.BallPendulum && _state != BallState.BallCharge)
		{
			return;
		}

		PhysicsManager physicsManager = PhysicsManager.Instance;
		Vector2 direction = Vector2.up;
		int power = 0;
		if (dragVector.magnitude >= physicsManager.IgnoreDragLimit)
		{
			// The y part is made positive and at least a fifth of the drag length, so the shot
			// always goes upward. For example, a drag of (10, -1) has length about 10.05 and gets
			// y = 2.01, giving a direction of about (0.98, 0.20).
			direction = new Vector2(dragVector.x, Mathf.Max(Mathf.Abs(dragVector.y), dragVector.magnitude * 0.2f)).normalized;
			// power counts the DragLevels the drag reaches, whatever their order in the list.
			foreach (float dragLevel in physicsManager.DragLevels)
			{
				if (dragVector.magnitude >= dragLevel)
				{
					power++;
				}
			}
		}
		// The stat is truncated to an int before it is divided. For example, with _shotSpeed 12, a
		// buffed speed of 50 and power 2: 12 × 1.5 × 1.2 = 21.6.
		float speed = _shotSpeed * (1f + (int)UpdateStat(StatType.SPEED, _speed) / 100f) * (1f + power * 0.1f);

		// The body becomes dynamic before it is given its velocity.
		SetState(BallState.BallGravity);
		SOUND_INDEX sound = SOUND_INDEX.se_flipper_up;
		if (isSkillHold)
		{
			// A spin_type outside 1..3 leaves the speed and the sound as for a plain shot;
			// _isBurstUsed is reset so that burst fires once per shot.
			_spinType = MonsterInfo.Ball_Data.spin_type;
			_isBurstUsed = false;
			switch (_spinType)
			{
			case SPIN_SPEAR:
				InGameManager.Instance.SetStageMissionValue(StageMissionType.UseSpinSpear);
				speed *= _spearSpeedRate;
				sound = SOUND_INDEX.se_ball_spin_01;
				break;
			case SPIN_BURST:
				InGameManager.Instance.SetStageMissionValue(StageMissionType.UseSpinBurst);
				sound = SOUND_INDEX.se_ball_spin_02;
				break;
			case SPIN_DRIFT:
				InGameManager.Instance.SetStageMissionValue(StageMissionType.UseSpinDrift);
				// A shot aimed left looks for a left-side drift path.
				StartDrift(direction.x < 0f);
				sound = SOUND_INDEX.se_ball_spin_03;
				break;
			}
		}
		GetRigidbody().velocity = direction * speed;
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(sound);
		InGameManager.Instance.StartResetTime();
	}

	// reflects the velocity on a surface whose normal points towards the ball, keeping elastic of the speed
	public void Bounce(Vector2 normal, float elastic)
	{
		if (_state != BallState.BallGravity || _isPause)
		{
			return;
		}

		Vector2 velocity = GetRigidbody().velocity;
		float along = Vector2.Dot(velocity, normal);
		// A velocity with no part into the surface is left alone, since reflecting it would turn
		// it into the surface. For example, normal (0, 1) and velocity (3, -4) give along -4, then
		// (3, 4), which elastic 0.8 makes (2.4, 3.2).
		if (along >= 0f)
		{
			return;
		}
		GetRigidbody().velocity = (velocity - 2f * along * normal) * elastic;
	}

	public void OnHitMonster(MonsterController monster)
	{
		InGameManager inGameManager = InGameManager.Instance;
		// Burst fires on the first monster hit of a held shot, whether or not that monster dies.
		if (_spinType == SPIN_BURST && !_isBurstUsed && Skill.instance != null)
		{
			_isBurstUsed = true;
			SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_attack_burst_monster_01);
			Skill.instance.playSkill(this, Skill.BURST_SKILL_INDEX, Skill.BURST_SKILL_LEVEL);
		}
		// The mission counts below are raised only for kills.
		if (monster.IsLive)
		{
			return;
		}

		switch (_spinType)
		{
		case SPIN_SPEAR:
			inGameManager.SetStageMissionValue(StageMissionType.KillMonsterBySpinSpear);
			break;
		case SPIN_BURST:
			inGameManager.SetStageMissionValue(StageMissionType.KillMonsterBySpinBurst);
			break;
		case SPIN_DRIFT:
			inGameManager.SetStageMissionValue(StageMissionType.KillMonsterBySpinDrift);
			break;
		}
		// A kill made by a ball other than the current one counts as a multi-ball kill.
		if (BallController.Index != inGameManager.CurrentBallIndex)
		{
			inGameManager.SetStageMissionValue(StageMissionType.KillMonsterByMultiBall);
		}
	}

	private void SetState(BallState state)
	{
		_state = state;
		// Invariant: the body is dynamic only while it flies.
		GetRigidbody().isKinematic = state != BallState.BallGravity;
		if (state == BallState.BallPendulum)
		{
			GetRigidbody().velocity = Vector2.zero;
			// The swing restarts from the path point nearest the ball, at rest; LandOnFlipper then
			// replaces the speed.
			_pathDistance = GetPathDistance(BallController.BallPath.Path, Position);
			_pathSpeed = 0f;
		}
	}

	private void StartDrift(bool isLeftDrift)
	{
		StageMapController stageMapController = InGameManager.Instance.StageMapController;
		if (stageMapController == null)
		{
			return;
		}
		foreach (DriftPath driftPath in stageMapController.GetComponentsInChildren<DriftPath>(true))
		{
			// The first left- or right-side DriftPath with at least two points starts the drift.
			// With none, or without a StageMapController, _driftTargetIndex stays negative and the
			// ball flies normally.
			if (driftPath.IsLeftSide == isLeftDrift && driftPath.Path.Count > 1)
			{
				Vector3 position = Position;
				_isLeftDrift = isLeftDrift;
				// Start index -1 with a step of 0 only asks for the first target; the moved copy
				// of the position is dropped, so the ball does not move here.
				_driftTargetIndex = stageMapController.GetDriftPathTargetIndex(isLeftDrift, -1, ref position, 0f);
				return;
			}
		}
	}

	private void FixedUpdate()
	{
		if (_isPause || !IsLive || BallController == null || InGameManager.Instance == null)
		{
			return;
		}

		// All stepping uses InGameManager's DeltaTime, not the physics step.
		float deltaTime = InGameManager.Instance.DeltaTime;
		switch (_state)
		{
		case BallState.BallPendulum:
			Swing(deltaTime);
			break;
		case BallState.BallGravity:
			Fly(deltaTime);
			break;
		}
	}

	// on the flipper's edge: gravity along the edge, losing speed, turning back at its ends
	private void Swing(float deltaTime)
	{
		List<Vector3> path = BallController.BallPath.Path;
		if (path.Count < 2)
		{
			return;
		}

		PhysicsManager physicsManager = PhysicsManager.Instance;
		float length = GetPathLength(path);
		// Gravity's part along the edge's tangent speeds the ball up or slows it down.
		_pathSpeed += Vector2.Dot(physicsManager.Gravity, GetPathTangent(path, _pathDistance)) * deltaTime;
		// The damping is raised to deltaTime so that the loss per second does not depend on the
		// step length. For example, 0.5 at a step of 0.02 gives about 0.986 per step, and 0.5 over
		// fifty steps.
		_pathSpeed *= Mathf.Pow(physicsManager.DropSpeedForFlipper, deltaTime);
		_pathDistance += _pathSpeed * deltaTime;
		// Past either end, the ball is clamped to that end and turned back with an extra loss: a
		// speed of 3 becomes -3 × DropSpeedForFlipper.
		if (_pathDistance < 0f || _pathDistance > length)
		{
			_pathDistance = Mathf.Clamp(_pathDistance, 0f, length);
			_pathSpeed = -_pathSpeed * physicsManager.DropSpeedForFlipper;
		}
		Vector3 point = GetPathPoint(path, _pathDistance);
		Position = new Vector3(point.x, point.y, Position.z);
	}

	private void Fly(float deltaTime)
	{
		if (_driftTargetIndex >= 0)
		{
			Drift(deltaTime);
			return;
		}

		Rigidbody2D body = GetRigidbody();
		// Velocity is changed by hand, and the rigidbody moves the ball by it.
		body.velocity += (PhysicsManager.Instance.Gravity + CurveVelocity) * deltaTime;

		List<Vector3> path = BallController.BallPath.Path;
		// The ball lands only while falling, on a path of at least two points, once it is at or
		// below the path's height at its x.
		if (body.velocity.y < 0f && path.Count > 1 && Position.y <= GetPathHeight(path, Position.x))
		{
			LandOnFlipper();
		}
	}

	private void Drift(float deltaTime)
	{
		Vector3 before = Position;
		Vector3 position = before;
		// The stage moves the copy along the drift path by up to _driftSpeed × deltaTime and gives
		// back the next target index.
		_driftTargetIndex = InGameManager.Instance.StageMapController.GetDriftPathTargetIndex(_isLeftDrift, _driftTargetIndex, ref position, _driftSpeed * deltaTime);
		Position = position;
		// While drifting, the body keeps no velocity. When the index turns negative, the ball
		// leaves with the last step's direction at _driftSpeed; if that step did not move the
		// ball, the velocity is zero.
		GetRigidbody().velocity = _driftTargetIndex < 0 ? (Vector2)(position - before).normalized * _driftSpeed : Vector2.zero;
	}

	// the shot is over: its score counts (ScoreEnd), and the ball swings on the flipper with what it keeps of its speed
	private void LandOnFlipper()
	{
		// The velocity is read before SetState zeroes it.
		Vector2 velocity = GetRigidbody().velocity;
		SetState(BallState.BallPendulum);
		float catchSpeed = PhysicsManager.Instance.FlpperCatchSpeed;
		// Only the part along the edge is kept, capped at the catch speed: with a cap of 5, a
		// tangent part of -8 becomes -5.
		_pathSpeed = Mathf.Clamp(Vector2.Dot(velocity, GetPathTangent(BallController.BallPath.Path, _pathDistance)), -catchSpeed, catchSpeed);
		_spinType = SPIN_NONE;
		CurveVelocity = Vector2.zero;
		WeakPointTarget = null;

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_flipper_contact);
		InGameManager.Instance.ClearResetTime();
		SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
	}

	private static float GetPathLength(List<Vector3> path)
	{
		// Uses 2D distances, so z is ignored; a path of fewer than two points has length 0.
		float length = 0f;
		for (int i = 1; i < path.Count; i++)
		{
			length += Vector2.Distance(path[i - 1], path[i]);
		}
		return length;
	}

	private static Vector3 GetPathPoint(List<Vector3> path, float distance)
	{
		if (path.Count == 0)
		{
			return Vector3.zero;
		}
		// Walks the segments and skips zero-length ones. A distance past the end gives the last
		// point; a negative one gives the first, because Lerp clamps. For example, on (0,0),
		// (3,4), (3,10), distance 7 passes the first segment of 5 and lands 2 into the segment of
		// 6, at (3, 6).
		for (int i = 1; i < path.Count; i++)
		{
			float segment = Vector2.Distance(path[i - 1], path[i]);
			if (distance <= segment && segment > 0f)
			{
				return Vector3.Lerp(path[i - 1], path[i], distance / segment);
			}
			distance -= segment;
		}
		return path[path.Count - 1];
	}

	private static Vector2 GetPathTangent(List<Vector3> path, float distance)
	{
		for (int i = 1; i < path.Count; i++)
		{
			float segment = Vector2.Distance(path[i - 1], path[i]);
			// Past the end, the last non-zero segment's direction is used; a path of fewer than
			// two points, or with no length, gives Vector2.right.
			if ((distance <= segment || i == path.Count - 1) && segment > 0f)
			{
				return ((Vector2)(path[i] - path[i - 1])).normalized;
			}
			distance -= segment;
		}
		return Vector2.right;
	}

	// the distance along the path of its point nearest to position
	private static float GetPathDistance(List<Vector3> path, Vector3 position)
	{
		float nearestDistance = 0f;
		float nearest = float.MaxValue;
		float walked = 0f;
		for (int i = 1; i < path.Count; i++)
		{
			Vector2 from = path[i - 1];
			Vector2 segment = (Vector2)path[i] - from;
			float segmentLength = segment.magnitude;
			// The ball is projected onto the segment and the result clamped to its ends; the
			// zero-length case keeps the segment's start.
			float along = segmentLength > 0f ? Mathf.Clamp(Vector2.Dot((Vector2)position - from, segment / segmentLength), 0f, segmentLength) : 0f;
			float gap = ((Vector2)position - (from + (segmentLength > 0f ? segment / segmentLength * along : Vector2.zero))).magnitude;
			// The strict comparison keeps the earlier segment on a tie; fewer than two points give
			// 0.
			if (gap < nearest)
			{
				nearest = gap;
				nearestDistance = walked + along;
			}
			walked += segmentLength;
		}
		return nearestDistance;
	}

	// the path's height under x (beyond its ends, the height of the nearer end)
	private static float GetPathHeight(List<Vector3> path, float x)
	{
		// path must not be empty; Fly checks for at least two points first.
		Vector3 left = path[0];
		Vector3 right = path[0];
		for (int i = 1; i < path.Count; i++)
		{
			Vector3 from = path[i - 1];
			Vector3 to = path[i];
			// Vertical segments are skipped. For example, on (0,0), (4,2), x = 1 gives 0.5, x = -3
			// gives 0, and x = 9 gives 2.
			if (Mathf.Min(from.x, to.x) <= x && x <= Mathf.Max(from.x, to.x) && from.x != to.x)
			{
				return Mathf.Lerp(from.y, to.y, (x - from.x) / (to.x - from.x));
			}
			if (to.x < left.x)
			{
				left = to;
			}
			if (to.x > right.x)
			{
				right = to;
			}
		}
		return x < left.x ? left.y : right.y;
	}
}
