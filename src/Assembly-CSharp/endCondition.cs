/// <summary>
/// Condition kinds 0 to 6, with NONE at -1 and MAX_COUNT 7 counting them.
/// </summary>
public enum endCondition
{
    NONE = -1,
    SCENE_TYPE = 0,
    LEVEL = 1,
    WAVE_TYPE = 2,
    WAVE_INDEX = 3,
    CLEAR_STAGE_INDEX = 4,
    PROGRESS_STAGE_INDEX = 5,
    IS_RESULT = 6,
    MAX_COUNT = 7,
}
