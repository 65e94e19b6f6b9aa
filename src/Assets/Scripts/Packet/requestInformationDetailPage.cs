/// <summary>
/// Serializable holder of an infoBody string and an integer retcode.
/// </summary>
[System.Serializable]
public class requestInformationDetailPage
{
    public string               infoBody;
    public int                  retcode;
}
