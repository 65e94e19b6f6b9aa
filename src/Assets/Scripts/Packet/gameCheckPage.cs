/// <summary>
/// Serializable class with a single integer field, retcode.
/// </summary>
[System.Serializable]
public class gameCheckPage
{
    public int                  retcode;
}
