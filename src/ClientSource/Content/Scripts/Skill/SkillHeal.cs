/*
 * Builds the heal skill's target list, then queues one effect element per heal. The single-heal
 * type targets the current ball, while the all and random types take every live ball.
 * initialize_Effect reads the same detail type: one effect for the current ball, one per listed
 * target, or effectCount effects, each drawn through getTargetUnit. Monster targeting takes every
 * live monster in the current wave.
 */
using UnityEngine;

public class SkillHeal : BaseSkill  {
	public SkillHeal()
		:base(){}

	// 공 대상 지정
	protected override void initialize_Target_List_Ball() {
		switch( element.skillElement.type_detail ) {
		// 공 1개 힐링
		case SkillDetailType.ACTIVE_HEAL_CURRENT :

			// The ball is added without a life check; initialize_Effect checks it before creating
			// the effect.
			listTarget.Add( InGameManager.Instance.CurrentBallController.Ball );
			break;
		// 모든 공 힐링
		case SkillDetailType.ACTIVE_HEAL_ALL :
		case SkillDetailType.ACTIVE_HEAL_RANDOM :

			foreach( BallController iController in InGameManager.Instance.BallControllers ) {
				if ( !iController.Ball.IsLive )
					continue;

				listTarget.Add( iController.Ball );
			}
			break;
		}
	}

	// 몬스터 대상 지정
	protected override void initialize_Target_List_Monster() {

		var lstMonsterControllers = InGameManager.Instance.StageMapController.CurrentWaveController.monsterList;

		foreach( var iController in lstMonsterControllers ) {

			if ( !iController.IsLive )
				continue;

			listTarget.Add( iController );
		}
	}

    protected override void initialize_Effect()
    {
		switch( element.skillElement.type_detail )
		{
			//1개 회복
			case SkillDetailType.ACTIVE_HEAL_CURRENT :
				{
					var cuTargetUnit = getTargetUnit();
					if ( !cuTargetUnit.IsLive ) break;

					var iElement = new BaseEffect.Element(	this, Vector3.zero, onRemoveEffect, onCollideObject, onExitCollideObject, resumeGame, cuTargetUnit );
					reserveCreateEffect( iElement );
				}
		        break;

			//한번에 회복
			case SkillDetailType.ACTIVE_HEAL_ALL :
				{
					foreach( var iTargetUnit in listTarget ) {
						// break leaves the whole loop, so targets listed after a dead one get no
						// effect.
						if ( !iTargetUnit.IsLive ) break;

						var iElement = new BaseEffect.Element(	this, Vector3.zero, onRemoveEffect, onCollideObject, onExitCollideObject, resumeGame, iTargetUnit );
						reserveCreateEffect( iElement );
					}
				}
		        break;

			//분리타격 회복
			case SkillDetailType.ACTIVE_HEAL_RANDOM :
				{
					// Each pass asks getTargetUnit for a target, and a dead result ends the loop
					// early.
					for( int i=0; i<effectCount; i++ ) {
						var cuTargetUnit = getTargetUnit();
						if ( !cuTargetUnit.IsLive ) break;

						var iElement = new BaseEffect.Element(	this, Vector3.zero, onRemoveEffect, onCollideObject, onExitCollideObject, resumeGame, cuTargetUnit );
						reserveCreateEffect( iElement );
					}
				}
		        break;
		}
    }
}
