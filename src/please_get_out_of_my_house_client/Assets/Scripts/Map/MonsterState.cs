// a monster is counted alive while it runs
public enum MonsterState
{
    None = 0,
    Run = 1,
    Dead = 2,
}
