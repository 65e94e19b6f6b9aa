/*
 * Runs the in-game field-level gauge: addFieldLevel adds points until the gauge reaches 100, then
 * a two-second slot machine pauses the game and applies the next field-level id. Until
 * resetFieldLevel(true) loads the ordered ids from UserDataManager.FieldLevelID, the id list is
 * empty and addFieldLevel does nothing. PlaySlotMachine uses up one id per fill, records stage
 * missions, adds slot score and may play a skill. UpdateGauge mirrors the gauge and level onto a
 * scaled bar and lit lamps. The tutorial is moved forward after a charge shot and after each slot
 * run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 필드 레벨 : 몬스터를 맞힐 때마다 게이지가 차고, 다 차면 슬롯머신이 돌아
/// gameStartPage 의 fieldlevel_id 목록 순서대로 필드 레벨 효과 (스킬, 슬롯 점수)를 준다
/// </summary>
public class FieldLevelManager : MonoBehaviour
{
	public enum AnimationState
	{
		Idling,
		GimmickHit,
		Multi,
		StartWave,
		StageClear,
		NextWave,
	}

	private const int MAX_FIELD_GAUGE = 100;
	private const float SLOT_MACHINE_TIME = 2.0f;

	[SerializeField]
	private Animator _animator;
	[SerializeField]
	private Transform _gauge;
	[SerializeField]
	private GameObject[] _levelLamps = new GameObject[0];
	[SerializeField]
	private GameObject _chargeGauge;
	[SerializeField]
	private GameObject _slotMachine;

	private List<int> mFieldLevelIds = new List<int>();
	private int mFieldLevel;
	private int mFieldGauge;
	private bool mIsEnable = true;
	private bool mIsPlaySlotMachine;

	public bool IsPlaySlotMachine
	{
		get { return mIsPlaySlotMachine; }
	}

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	public void SetFieldLevelEnable(bool isEnable)
	{
		mIsEnable = isEnable;
	}

	public void ChangeAnimetion(AnimationState state)
	{
		// Animator state names must match the enum member names, since ToString supplies them.
		_animator.Play(state.ToString());
	}

	public void StartChargeGauge()
	{
		_chargeGauge.SetActive(true);
	}

	// 튜토리얼은 차지 샷을 쏘면 다음으로 간다
	public void EndChargeGauge()
	{
		// Counts as tutorial progress only while the charge gauge is showing, so a repeated call,
		// which finds it already hidden, doesn't advance twice.
		if (_chargeGauge.activeSelf && SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
		{
			SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
		}
		_chargeGauge.SetActive(false);
	}

	public void resetFieldLevel(bool isResetLevel)
	{
		// Passing false keeps the level and id list and only empties the gauge.
		mFieldGauge = 0;
		if (isResetLevel)
		{
			mFieldLevel = 0;
			mFieldLevelIds.Clear();
			// Ids are '^'-separated; empty pieces from leading, trailing or doubled separators are
			// skipped, so "3^^5^" yields [3, 5].
			foreach (string id in UserDataManager.FieldLevelID.Value.Split('^'))
			{
				if (!string.IsNullOrEmpty(id))
				{
					mFieldLevelIds.Add(Util.StringToint(id));
				}
			}
		}
		UpdateGauge();
		ChangeAnimetion(AnimationState.Idling);
	}

	public void addFieldLevel(int value)
	{
		// Ignored while disabled, during a slot run, when hidden in the hierarchy, or once every
		// id has been used, which also keeps PlaySlotMachine from indexing past the list.
		if (!mIsEnable || mIsPlaySlotMachine || !gameObject.activeInHierarchy || mFieldLevel >= mFieldLevelIds.Count)
		{
			return;
		}
		// Capped at 100: gauge 90 plus 30 becomes 100 and starts the slot machine; the coroutine
		// sets mIsPlaySlotMachine before its first yield, so further calls return early.
		mFieldGauge = Mathf.Min(mFieldGauge + value, MAX_FIELD_GAUGE);
		UpdateGauge();
		if (mFieldGauge >= MAX_FIELD_GAUGE)
		{
			StartCoroutine(PlaySlotMachine());
		}
	}

	public void takeTreasureBox(Vector3 worldPos)
	{
		SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_treasurechest_copper", worldPos);
		InGameManager.Instance.AddCoin(1);
	}

	private IEnumerator PlaySlotMachine()
	{
		mIsPlaySlotMachine = true;
		InGameManager.Instance.pauseGame = true;
		_slotMachine.SetActive(true);
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_slotmachine_start);

		// WaitForSeconds uses scaled time, so the wait stretches if Time.timeScale is lowered.
		yield return new WaitForSeconds(SLOT_MACHINE_TIME);

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_slotmachine_stop);
		_slotMachine.SetActive(false);
		mIsPlaySlotMachine = false;
		InGameManager.Instance.pauseGame = false;

		// Takes the id at the current level, then advances; with ids [3, 5], the first fill
		// applies 3 and the level becomes 1, lighting one lamp.
		int fieldLevelId = mFieldLevelIds[mFieldLevel];
		mFieldLevel++;
		mFieldGauge = 0;
		UpdateGauge();

		InGameManager.Instance.SetStageMissionValue(StageMissionType.UseSlotMachine);
		// Reports the level count after the increment.
		InGameManager.Instance.SetStageMissionValue(StageMissionType.UseFieldLevel, mFieldLevel);

		static_fieldlevel_item fieldData = Singletone<DataTableManager>.Instance.fieldlevel_table_DataTable.GetData(fieldLevelId);
		// An id missing from the table still uses up a level but grants no slot score or skill.
		if (fieldData != null)
		{
			InGameManager.Instance.AddSlotScore(fieldLevelId);
			// A skill_id of 0 plays no skill.
			if (fieldData.skill_id != 0)
			{
				Skill.instance.playSkill(InGameManager.Instance.CurrentBallController.Ball, fieldData.skill_id, 0);
			}
		}

		if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
		{
			SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
		}
	}

	private void UpdateGauge()
	{
		// Bar width is the gauge fraction: a gauge of 40 gives an x scale of 0.4.
		_gauge.localScale = new Vector3((float)mFieldGauge / MAX_FIELD_GAUGE, 1f, 1f);
		for (int i = 0; i < _levelLamps.Length; i++)
		{
			// Lamp i is lit when i is below the level, so level 2 lights lamps 0 and 1.
			_levelLamps[i].SetActive(i < mFieldLevel);
		}
	}
}
