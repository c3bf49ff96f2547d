/*
 * Keeps one process-wide set of loading names: StartLoading adds a name, EndLoading removes it,
 * and IsLoading tests whether it is in the set.
 */
using System.Collections.Generic;

/// <summary>
/// Tracks the loadings running, by name.
/// </summary>
public class LoadingMCManager
{
    public static LoadingMCManager Instance { get; private set; } = new LoadingMCManager();

    public HashSet<string> Running { get; } = new HashSet<string>();

    public void StartLoading(string name)
    {
        // A name started twice is stored once, so a single EndLoading clears it.
        Running.Add(name);
    }

    public void EndLoading(string name)
    {
        Running.Remove(name);
    }

    public bool IsLoading(string name)
    {
        return Running.Contains(name);
    }
}
