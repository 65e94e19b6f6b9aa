/// <summary>
/// Serializable holder of an integer tutorial step and a retcode.
/// </summary>
[System.Serializable]
public class updateTutorialStep
{
    public int                  step;
    public int                  retcode;
}
