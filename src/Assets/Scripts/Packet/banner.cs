/// <summary>
/// Serializable pair of a thumbnail_name string and an integer event_type code.
/// </summary>
[System.Serializable]
public class banner
{
    public string               thumbnail_name;
    public int                  event_type;                 // BANNER_MOVE_TYPE
}
