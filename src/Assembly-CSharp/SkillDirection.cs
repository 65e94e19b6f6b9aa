/*
 * Flag bits for eight 45-degree directions, so DEGREE_000 | DEGREE_180 combines to 0x11.
 */
using System;

[Flags]
public enum SkillDirection
{
    NONE = 0,
    DEGREE_000 = 1,
    DEGREE_045 = 2,
    DEGREE_090 = 4,
    DEGREE_135 = 8,
    DEGREE_180 = 0x10,
    DEGREE_225 = 0x20,
    DEGREE_270 = 0x40,
    DEGREE_315 = 0x80,
}
