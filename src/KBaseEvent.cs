/// <summary>
/// Pairs an event type with its arguments; KEventDispatcher builds one per dispatch.
/// </summary>
public class KBaseEvent<T, TArgs>
{
    public T type;
    public TArgs data;

    public KBaseEvent(T type, TArgs data)
    {
        this.type = type;
        this.data = data;
    }
}
