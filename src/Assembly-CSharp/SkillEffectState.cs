/// <summary>
/// Two-value effect state, with None as the zero default and Complete as 1.
/// </summary>
public enum SkillEffectState
{
    None = 0,
    Complete = 1,
}
