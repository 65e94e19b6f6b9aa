/// <summary>
/// Four ball phases numbered 0 to 3: ready, charge, pendulum and gravity.
/// </summary>
public enum BallState
{
    BallReady = 0,
    BallCharge = 1,
    BallPendulum = 2,
    BallGravity = 3,
}
