/// <summary>
/// Serializable holder of one informationData object and an integer retcode.
/// </summary>
[System.Serializable]
public class requestInformationPage
{
    public informationData      informationData;
    public int                  retcode;
}
