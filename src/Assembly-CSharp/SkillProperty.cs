/*
 * Combinable skill flags with one bit each, so USE_ELEMENTAL | PASS_DEFENCE gives 9.
 */
using System;

[Flags]
public enum SkillProperty
{
    NONE = 0,
    USE_ELEMENTAL = 1,
    APPLY_TO_ALL = 2,
    IS_HERO = 4,
    PASS_DEFENCE = 8,
    PASS_ELEMENT = 0x10,
    HEAL_BY_HP_RATE = 0x20,
}
