using System.Collections.Generic;

/// <summary>
/// Keeps the guide steps ended: HasStep gives the sub step a step ended at, or -1 while it is open.
/// </summary>
public class GuideManager
{
    public static GuideManager Instance { get; private set; } = new GuideManager();

    private Dictionary<int, int> ended = new Dictionary<int, int>();

    public int HasStep(int step)
    {
        int sub;
        return ended.TryGetValue(step, out sub) ? sub : -1;
    }

    public void EndStep(int step, int sub)
    {
        ended[step] = sub;
    }
}
