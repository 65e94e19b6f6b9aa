/// <summary>
/// Throws InvalidOperationException when the condition is false; otherwise does nothing.
/// </summary>
public static class Assertion
{
    public static void Is(bool condition)
    {
        if (!condition)
        {
            throw new System.InvalidOperationException("Assertion failed");
        }
    }
}
