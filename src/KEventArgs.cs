/*
 * String-keyed bag of event arguments.
 */
using System.Collections.Generic;

public class KEventArgs
{
    public Dictionary<string, object> data = new Dictionary<string, object>();

    public void Set(string key, object value)
    {
        data[key] = value;
    }

    /// <summary>
    /// Returns null for a missing key, the same as for a stored null.
    /// </summary>
    public object Get(string key)
    {
        object value;
        return data.TryGetValue(key, out value) ? value : null;
    }
}
