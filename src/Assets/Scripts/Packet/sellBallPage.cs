/// <summary>
/// Serializable class with only an integer retcode field.
/// </summary>
[System.Serializable]
public class sellBallPage
{
    public int                  retcode;
}
