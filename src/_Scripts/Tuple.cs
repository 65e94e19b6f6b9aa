/// <summary>
/// Immutable pair with value equality: Equals compares both items with object.Equals, the hash XORs
/// the item hashes (null counts as 0), and == treats two nulls as equal and one null as unequal.
/// </summary>
public class Tuple<T1, T2>
{
    public T1 First { get; private set; }
    public T2 Second { get; private set; }

    public Tuple(T1 first, T2 second)
    {
        First = first;
        Second = second;
    }

    public override bool Equals(object obj)
    {
        Tuple<T1, T2> other = obj as Tuple<T1, T2>;
        return !ReferenceEquals(other, null) && Equals(First, other.First) && Equals(Second, other.Second);
    }

    public override int GetHashCode()
    {
        return (First == null ? 0 : First.GetHashCode()) ^ (Second == null ? 0 : Second.GetHashCode());
    }

    public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b)
    {
        return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
    }

    public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b)
    {
        return !(a == b);
    }
}
