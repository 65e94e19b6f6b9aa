// the effects a monster's effect list names
public enum EEffectType
{
    MONSTER_SUMMONS = 0,
}
