/*
 * Wraps one row of string key/value pairs and converts fields to typed values on demand; initData
 * must store the row before any Read call. A missing key logs an error and returns the type's
 * default, but only ReadInt also absorbs parse failures.
 */
using System;
using System.Collections.Generic;

public class BaseData
{
    private Dictionary<string, string> item;
    public virtual void initData(Dictionary<string, string> item)
    {
        this.item = item;
    }

    protected int ReadInt(string name)
    {
        if (!item.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(name + "attribute not found");
            return 0;
        }
        try
        {
            // An empty string yields 0; malformed text such as "abc" is caught below and also
            // yields 0.
            return item[name] != String.Empty ? int.Parse(item[name]) : 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    protected byte ReadByte(string name)
    {
        if (!item.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(name + "attribute not found");
            return 0;
        }
        // Empty text gives 0, but unlike ReadInt a parse error here is not caught.
        return item[name] != String.Empty ? byte.Parse(item[name]) : (byte)0;
    }
    protected short ReadShort(string name)
    {
        if (!item.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(name + "attribute not found");
            return 0;
        }
        return short.Parse(item[name]);
    }
    protected long ReadLong(string name)
    {
        if (!item.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(name + "attribute not found");
            return 0;
        }
        return long.Parse(item[name]);
    }
    protected bool ReadBool(string name)
    {
        if (!item.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(name + "attribute not found");
            return false;
        }
        // Only the exact text "1" is true; "true" or "2" read as false.
        return item[name] == "1";
    }
    protected string ReadString(string name)
    {
        if (!item.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(name + "attribute not found");
            return String.Empty;
        }
        return item[name];
    }
    protected float ReadFloat(string name)
    {
        if (!item.ContainsKey(name))
        {
            UnityEngine.Debug.LogError(name + "attribute not found");
            return 0;
        }
        return float.Parse(item[name]);
    }


    public virtual int getId()
    {
        // Calling this on a subclass that does not override it throws NotImplementedException.
        throw new NotImplementedException();
    }
}
