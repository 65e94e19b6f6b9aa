using UnityEngine;

/// <summary>
/// Values are not ordered by tier. NONE sits at 13, between COIN_3 and SCORE_2, so a check like
/// "value &lt; NONE" would leave out the SCORE levels.
/// </summary>
public class FieldLevelType {
    public const int HEART_2    = 1;		// 10초당 생명력 회복
    public const int HEART_3    = 2;		// 7초당 생명력 회복
    public const int HIT_2      = 3;		// 매 3초 슬롯 공격
    public const int HIT_3      = 4;		// 매 1.5초 슬롯 공격
    public const int SKILL_2    = 5;		// 매 10 초 스킬 게이지 충전 40%
    public const int SKILL_3    = 6;		// 매 5초 스킬 게이지 충전 40%
    public const int ATTACK_2   = 7;		// 보석 처치 골드 획득 +1 (+4% 공격력)
    public const int ATTACK_3   = 8;		// 보석 처치 골드 획득 +2 (+7% 공격력)
    public const int TRESURECHEST_2 = 9;	// 트레져 체스트 스테이지 등장확률 +2% (+4% 공격력 )
    public const int TRESURECHEST_3 = 10;	// 트레져 체스트 스테이지 등장확률 +5% (+7% 공격력)
    public const int COIN_2     = 11;		// 획득코인 +3% (+4% 공격력)
    public const int COIN_3     = 12;		// 획득코인 +5% (+7% 공격력)
	public const int NONE		= 13;		// 스킬 레벨 없음
    public const int SCORE_2    = 14;		// 매 10초 스코어 + 50 : 필드 스킬
    public const int SCORE_3    = 15;		// 매 10초 스코어 + 100 : 필드 스킬
}
