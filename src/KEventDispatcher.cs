/*
 * Event bus keyed by T. Each type holds a list of callbacks, which Dispach calls in the order they
 * were added.
 */
using System.Collections.Generic;

public class KEventDispatcher<T>
{
    public delegate void CallBack(KBaseEvent<T, KEventArgs> e);

    private Dictionary<T, List<CallBack>> listeners = new Dictionary<T, List<CallBack>>();

    public void AddEventListener(T type, CallBack callBack)
    {
        List<CallBack> list;
        if (!listeners.TryGetValue(type, out list))
        {
            list = new List<CallBack>();
            listeners[type] = list;
        }
        // Duplicates are kept, so a callback added twice runs twice per dispatch.
        list.Add(callBack);
    }

    public void RemoveEventListener(T type, CallBack callBack)
    {
        List<CallBack> list;
        if (listeners.TryGetValue(type, out list))
        {
            // Removes only the first matching entry.
            list.Remove(callBack);
        }
    }

    public bool HasEventListener(T type, CallBack callBack)
    {
        List<CallBack> list;
        return listeners.TryGetValue(type, out list) && list.Contains(callBack);
    }

    public void RemoveListenersOf(object target)
    {
        foreach (List<CallBack> list in listeners.Values)
        {
            // Matches by the delegate's target object, so it drops every instance method of target
            // under every type.
            list.RemoveAll(c => c.Target == target);
        }
    }

    public void Dispach(T type)
    {
        Dispach(type, null);
    }

    public void Dispach(T type, KEventArgs args)
    {
        List<CallBack> list;
        if (!listeners.TryGetValue(type, out list))
        {
            return;
        }
        KBaseEvent<T, KEventArgs> e = new KBaseEvent<T, KEventArgs>(type, args);
        // Iterates a copy, so a callback may add or remove listeners without changing who is
        // called in this round.
        foreach (CallBack callBack in list.ToArray())
        {
            callBack(e);
        }
    }
}
