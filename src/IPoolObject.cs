/// <summary>
/// Called by ObjectPool each time a pooled copy is handed out.
/// </summary>
public interface IPoolObject
{
    void Init();
}
