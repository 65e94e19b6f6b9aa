/*
 * Names layer numbers and declares delegate types that return a value.
 */
namespace ST
{
    public enum Layer
    {
        UI = 5,
        UI_IGNORE_RAYCAST = 24,
        /// <summary>
        /// The members after 24 count upward, so RESERVED_007 is 25 and RESERVED_001 is 31.
        /// </summary>
        RESERVED_007,
        RESERVED_006,
        RESERVED_005,
        RESERVED_004,
        RESERVED_003,
        RESERVED_002,
        RESERVED_001
    }

    // Delegate
    public delegate TR ReturnEvent<TR>();
    /// <summary>
    /// These ReturnEvent overloads take one to three parameters and return TR.
    /// </summary>
    public delegate TR ReturnEvent<TR, TI>(TI iParam);
    public delegate TR ReturnEvent<TR, T0, T1>(T0 iParam0, T1 iParam1);
    public delegate TR ReturnEvent<TR, T0, T1, T2>(T0 iParam0, T1 iParam1, T2 iParam2);
}
