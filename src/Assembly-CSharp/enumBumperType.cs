/// <summary>
/// Bumper kinds numbered 0 to 6: walls, flipper, gimmick, enemy and drop point.
/// </summary>
public enum enumBumperType
{
    None = 0,
    WallOutside = 1,
    WallGround = 2,
    Flipper = 3,
    Gimmick = 4,
    Enemy = 5,
    DropPoint = 6,
}
