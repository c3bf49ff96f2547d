/// <summary>
/// The second event bus, beside ModelManager.kDispatcher.
/// </summary>
public class MessegeCenter : KEventDispatcher<string>
{
    public static MessegeCenter Instance { get; private set; } = new MessegeCenter();
}
