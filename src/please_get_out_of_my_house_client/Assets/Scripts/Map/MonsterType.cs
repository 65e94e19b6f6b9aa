// static_monster boss_type: 0 normal, 10 multi boss
public enum MonsterType
{
    Normal = 0,
    StageBoss = 1,
    ZoneBoss = 2,
    MultiBoss = 10,
}
