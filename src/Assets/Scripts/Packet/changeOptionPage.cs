/// <summary>
/// Serializable holder whose only field is an integer retcode.
/// </summary>
[System.Serializable]
public class changeOptionPage
{
    public int                  retcode;
}
