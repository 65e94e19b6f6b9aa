/// <summary>
/// Contract for pooled resources that exposes parameterless Pop and Push operations.
/// </summary>
public interface ST_IPooledResource
{
    void Pop();

    void Push();
}
