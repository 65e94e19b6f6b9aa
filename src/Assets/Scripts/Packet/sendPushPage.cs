/// <summary>
/// Serializable holder containing a single integer retcode.
/// </summary>
[System.Serializable]
public class sendPushPage
{
    public int                  retcode;
}
