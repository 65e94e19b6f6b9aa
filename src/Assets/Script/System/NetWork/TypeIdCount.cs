public class TypeIdCount
{
    public int Type;
    public int Id;
    public int Count;

    public TypeIdCount(int type, int id, int count)
    {
        Type = type;
        Id = id;
        Count = count;
    }
}
