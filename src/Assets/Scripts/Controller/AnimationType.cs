// the animations of a monster part
public enum AnimationType
{
    Idle = 0,
    Spawn = 1,
    Skill_1 = 2,
    Skill_2 = 3,
    Skill_3 = 4,
    Hit = 5,
    Damage = 6,
    Dead = 7,
    S_Idle = 8,
}
