using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plain int constants. NONE is 0, so a zero value means no state is applied.
/// </summary>
public class BallSkillStateType {
	public const int	NONE		= 0;
	public const int	FREEZE		= 1;			// 스킬 : 동상
	public const int	POISON		= 2;			// 스킬 : 포이즌
	public const int	SHOCK		= 3;			// 스킬 : 전기
}
