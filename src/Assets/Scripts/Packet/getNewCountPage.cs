/// <summary>
/// Serializable class whose one member is the integer retcode.
/// </summary>
[System.Serializable]
public class getNewCountPage
{
    public int                  retcode;
}
