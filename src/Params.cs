/*
 * String-keyed bag of values: Set overwrites an existing key, and Get gives null for a missing
 * key.
 */
using System.Collections.Generic;

public class Params
{
    private Dictionary<string, object> values = new Dictionary<string, object>();

    public void Set(string key, object value)
    {
        values[key] = value;
    }

    public object Get(string key)
    {
        object value;
        return values.TryGetValue(key, out value) ? value : null;
    }
}
