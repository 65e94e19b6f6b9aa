/// <summary>
/// Status stages ready, play, wait and finish as 0 to 3; NONE is -1 and MAX_COUNT is 4.
/// </summary>
public enum endStatus
{
    NONE = -1,
    STATUS_READY = 0,
    STATUS_PLAY = 1,
    STATUS_WAIT = 2,
    STATUS_FINISH = 3,
    MAX_COUNT = 4,
}
