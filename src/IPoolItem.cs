/// <summary>
/// An object that ObjectPoolManager keeps: Reset readies it for reuse with the caller's parameters,
/// Release frees what it holds when the pool lets it go.
/// </summary>
public interface IPoolItem
{
    void Reset(params object[] pList);

    void Release();
}
