/// <summary>
/// Serializable class that holds just the integer retcode.
/// </summary>
[System.Serializable]
public class setCommentPage
{
    public int                  retcode;
}
