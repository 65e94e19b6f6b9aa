/// <summary>
/// String names grouped by skill. Use each value exactly as written; do not build names by adding
/// or removing a shared prefix.
/// </summary>
public class SkillURLType {


		// Laser
	public const string LASER							= "prefab_eff_skill_laser";				//레이저[공속 체인 2].
	public const string BULLET							= "prefab_eff_skill_bullet";			//분리타격 추적 아님.
	public const string HOMING							= "prefab_eff_skill_homing";			//분리타격 추적형태.
	public const string WAVE							= "prefab_eff_skill_wave";				//몬스터 화면 하단으로 데미지 .
	public const string SLOT_ATTACK						= "prefab_eff_slot_attack";				//슬롯- 일정 시간마다 몬스터 데미지 (골드 보석)
	public const string GREATMAGIC						= "prefab_eff_skill_greatmagic"; 		//랜덤 타겟 몬스터에게 번개 데미지 주기 .
	public const string ELEMENTAL						= "prefab_eff_elemental";	            //보스 속성 보호막		
	public const string BOSS_GIMMICK_PAD				= "prefab_eff_boss_skill_gimmick_pad";
	public const string BOSS_GIMMICK_BARRIER			= "prefab_eff_boss_skill_gimmick_barrier";
	public const string BOSS_GIMMICK_WALL				= "prefab_eff_boss_skill_gimmick_wall";
	public const string BOSS_GIMMICK_MINE				= "prefab_eff_boss_skill_gimmick_mine";
	public const string HEALING							= "prefab_eff_skill_healing";			//막가파 . 버그 .기본공격마다 적용됨		
	public const string SLOT_HEAL						= "prefab_eff_slot_heal";				//슬롯 이펙트
	
	public const string FREEZE_IDLE						= "prefab_eff_mon_freeze_idle";			//동상 . 기본공격 못함 .
	public const string POISONING						= "prefab_eff_mon_poisoning";			//중독 . 공격 효과 다름 .
	public const string ESHOCK							= "prefab_eff_mon_eshock";				//감전 . 마지막 공격자에게 이동 .

	/// <summary>
	/// This value has no "prefab_eff_" prefix, unlike the effect entries above.
	/// </summary>
	public const string BALL_ATTACK_UP					= "time_ball_attack_up";				// 추가 공격력

	public const string SLOT_SKILL						= "prefab_eff_slot_skill";				// 스킬 게이지 슬롯 효과
	public const string SLOT_CHESTRUS					= "prefab_eff_slot_chestrus";			// 트레져 체스트 슬롯 효과
	public const string SLOT_GOLDRUSH					= "prefab_eff_slot_goldrush";			// 골드 러시 슬롯 효과

    public const string BEHEMOTH_HEAD					= "prefab_eff_behemoth_head";			// 블루 드래곤 보스 - 화염 파동
    public const string BEHEMOTH_R_ARM					= "prefab_eff_behemoth_R_arm";			// 블루 드래곤 보스 - 화염 진삭
	public const string BEHEMOTH_L_ARM					= "prefab_eff_behemoth_L_arm";			// 블루 드래곤 보스 - 화염 대지
	public const string BEHEMOTH_TAIL					= "prefab_eff_behemoth_tail";			// 블루 드래곤 보스 - 전기 태풍
	public const string BEHEMOTH							= "prefab_eff_behemoth";				// 블루 드래곤 보스 - 화염 지옥

	// 리더 스킬
	public const string PARTY_DAMAGE_DOWN				= "party_ball_damage_down";				// 공 피격 시 모든 공 추가 피격 1~4번.
	/// <summary>
	/// Leader skill names use no "prefab_eff_" prefix.
	/// </summary>
	public const string PARTY_BALL_ATTACK_UP			= "party_ball_attack_up";				// 공 공격력 업.
	public const string MONSTER_DEFENCE_DOWN			= "monster_def_down";					// 몬스터 방어력 남은 생명력 X%감소.
	public const string PARTY_HP_UP						= "party_hp_up";						// 공 생명력 업
	public const string PARTY_LUCK_UP					= "party_luck_up";						// 공 치명타 확률 업
	public const string PARTY_SKILL_DAMAGE_UP			= "party_skilldamage_up";				// 공 스킬 데미지 업
	public const string PARTY_ATTACK_UP					= "party_attack_up";					// 공 모든 스탯업
	public const string PARTY_GEARDROP_UP				= "party_geardrop_up";					// 장비드롭 업
	public const string PARTY_MATERIALDROP_UP			= "party_materialdrop_up";				// 재료드롭 업
	public const string	PARTY_ITEMDROP_UP				= "party_itemdrop_up";					// 아이템드롭 업
	public const string	PARTY_COIN_UP					= "party_coin_up";						// 코인드롭 업

	// 스킬 아이디 매칭 가변.
	public const string BALL_HPDOWN_ATTACK_UP			= "ball_hpdown_attack_up";				// 공 생명력 당 추가 공격력.
	public const string BALL_HPDOWN_LUCK_UP				= "ball_hpdown_luck_up";				// 공 생명력 당 추가 치명타 확률
	public const string BALL_HPDOWN_SP_UP				= "ball_hpdown_sp_up";					// 공 생명력 당 추가 스킬 게이지 충전 X 퍼센트
	public const string BALL_HIT_HP_UP					= "ball_hit_hp_up";						// 공 격타 시 자동 회복 (총 X번)
	public const string BALL_FIRSTHIT_ATTACK_UP			= "ball_firsthit_attack_up";			// 공 첫번 공격 시 추가 데미지 피해
	public const string BALL_MONSTER_DAMAGE_DOWN		= "ball_monster_damage_down";			// 몬스터 공격 시 받는 데미지 감소. (% 감소가아니라 감소)
	
	/// <summary>
	/// BALL_INVINCIBLE is a "prefab_eff_" name even though it sits among the "ball_" names.
	/// </summary>
	public const string BALL_INVINCIBLE					= "prefab_eff_skill_invincible_barrier";			// 스킬 - 무적
	public const string BALL_EVILBEAST_ATTACK_UP		= "ball_evilbeast_attack_up";							// 스킬 - 사악한 짐승

	// 추가 외전 스킬 (잠에 취한 기사단 추가)
	public const string GIGA					= "prefab_eff_skill_special_giga";				// 스킬 - 기가띠용
	public const string GIGA_AWAKE				= "prefab_eff_skill_special_giga_awake";		// 스킬 - 각성 기가
	public const string EARTH_QUAKER			= "prefab_eff_skill_special_earthquaker";		// 스킬 - 내 스킬을 보아라!
	public const string EARTH_QUAKER_AWAKE		= "prefab_eff_skill_special_earthquaker_awake";	// 스킬 - 각성 내스킬을 보아라
	public const string MEGA_PUNCH				= "prefab_eff_skill_special_megapunch"; 		// 스킬 - 으랏&짜쟌건
	public const string MEGA_PUNCH_AWAKE		= "prefab_eff_skill_special_megapunch_awake";	// 스킬 - 각성 으랏짜&짜잔건
	/// <summary>
	/// The member is THENDER but its value spells thunder. Match on the value, not the member name.
	/// </summary>
	public const string THENDER					= "prefab_eff_skill_special_thunder";			// 스킬 - 요 앙 그대를 공식화하시면...
	public const string THENDER_AWAKE			= "prefab_eff_skill_special_thunder_awake";		// 스킬 - 각성 공식화
	/// <summary>
	/// SPEED_UP uses a "ball_buff_" name, not a prefab name like the other entries in this group.
	/// </summary>
	public const string SPEED_UP				= "ball_buff_spd_up";							// 스킬 - 가속

	/// <summary>
	/// BURST has no description, but it follows the same "prefab_eff_skill_" form.
	/// </summary>
	public const string BURST					= "prefab_eff_skill_burst";

	
}
