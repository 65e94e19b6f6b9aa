/*
 * Slot skills do all their work inside initialize: the detail type selects one handler, and the
 * skill is destroyed right afterwards, with no targeting or effect phase. The attack handler
 * damages every live monster in the current wave and reports the summed damage as a stage mission
 * value. The gauge, heal and score handlers take their amount from stat 0 or from the caster's
 * current attack. The chest-rush and gold-rush handlers have empty bodies.
 */
using UnityEngine;

public class SkillSlot : BaseSkill  {

	public SkillSlot()
		:base(){}

	protected override void initialize( Skill.Element element ) {
		// Must be assigned before the switch, because every handler reads element.
		this.element = element;

		switch( element.skillElement.type_detail ) {
		case SkillDetailType.SLOT_ATK : 
			processSkill_Attack();
			break;
		case SkillDetailType.SLOT_CHESTRUS :
			processSkill_Chestrus();
			break;
		case SkillDetailType.SLOT_GOLDRUSH :
			processSkill_GoldRush();
			break;
		case SkillDetailType.SLOT_SKILL_GAUGE :
			processSkill_SkillGauge();
			break;
		case SkillDetailType.SLOT_HEAL :
			processSkill_Heal();
			break;
		case SkillDetailType.SLOT_SCORE_UP :
			processSkill_Score_Up();
			break;
		}

		// Runs for every detail type, including ones the switch does not match.
		destorySkill();
	}

	// 슬롯 패시브 기능
	// 1.1	전체 몬스터 추가 공격력 데미지
	// 1.2	트레져 체스트 등장 확률
	// 1.3	골드 러시
	// 1.4	스킬 게이지 자동 충전
	// 1.5	공 전체 힐링
	// 1.6	전체 점수 획득량 증가

	// 1.1	==============================================
	protected void processSkill_Attack() {

		var lstMonsterControllers = InGameManager.Instance.StageMapController.CurrentWaveController.monsterList;

		int imToatlDamage = 0;

		foreach( var iController in lstMonsterControllers ) {

			if ( !iController.IsLive )
				continue;

			imToatlDamage += attack( iController );
		}

		// For example, two live monsters taking 120 and 80 report 200.
		InGameManager.Instance.SetStageMissionValue( StageMissionType.TotalDamage , imToatlDamage );
	}

	// 1.2	==============================================
	protected void processSkill_Chestrus() {
	}

	// 1.3	==============================================
	protected void processSkill_GoldRush() {

	}

	// 1.4	==============================================
	protected void processSkill_SkillGauge() {

		var value = element.skillElement.getStat( 0 );
		InGameManager.Instance.GetSkillGuageRechage( value, InGameManager.Instance.CurrentBallController.Ball.transform );
	}

	// 1.5	==============================================
	protected void processSkill_Heal() {

		// The heal amount comes from the caster's current attack through getAttack with index 0,
		// and the same value goes to each live ball.
		var value = element.skillElement.getAttack( element.casterUnit.CurrentAttack, 0 );

		foreach( var iController in InGameManager.Instance.BallControllers ) {
			if ( !iController.IsLive ) continue;

			iController.Ball.Heal( value );
		}
	}

	// 1.6	==============================================
	protected void processSkill_Score_Up() {

		var value = element.skillElement.getAttack(element.casterUnit.CurrentAttack, 0 );

		InGameManager.Instance.AddSlotScore( value );		
	}

	// 슬롯 스킬 데미지 계산 (넉백 / 그로기 없음)
	protected override int attack( BaseUnit cuTargetBaseUnit ) {

		// Stat 0 is a percentage: 25 is passed as 0.25 to DamageProcess.
		var damageper = element.skillElement.getStat( 0 );
		var imToatlDamage = 0;

		Damage iDamage = null;
		iDamage = cuTargetBaseUnit.DamageProcess( element.casterUnit.gameObject, 0, false, false, damageper / 100.0f );
		cuTargetBaseUnit.Damage( iDamage );		

		// A null Damage adds nothing to the total.
		if ( iDamage != null )		
			imToatlDamage = iDamage.Value;		

		return imToatlDamage;
	}
}
