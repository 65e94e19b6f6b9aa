/// <summary>
/// Serializable class carrying nothing but an integer retcode.
/// </summary>
[System.Serializable]
public class checkProviderPage
{
    public int                  retcode;
}
