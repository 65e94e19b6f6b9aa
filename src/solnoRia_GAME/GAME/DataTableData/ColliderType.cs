/// <summary>
/// Collider shape kinds: box, circle or polygon, with NONE as zero.
/// </summary>
public enum ColliderType
{
    NONE = 0,
    BOX = 1,
    CIRCLE = 2,
    POLYGON = 3,
}
