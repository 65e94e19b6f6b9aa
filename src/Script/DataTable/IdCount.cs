/// <summary>
/// Serializable pair of an integer Id and an integer Count.
/// </summary>
[System.Serializable]
public class IdCount
{
    public int Id;
    public int Count;
}
