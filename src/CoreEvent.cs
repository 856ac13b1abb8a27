/// <summary>
/// Pairs an EMSG with its payload; T must match the type the listener registered with.
/// </summary>
public class CoreEvent<T>
{
    public EMSG type;
    public T data;

    public CoreEvent(EMSG type, T data)
    {
        this.type = type;
        this.data = data;
    }
}
