/*
 * Keeps one multicast delegate per EMSG. AddEventListener combines the new listener onto it,
 * starting from null when there is none. DispatchEvent casts that delegate to Action<CoreEvent<T>>
 * and calls every listener in the order they were added. Listeners of a different T on the same
 * EMSG make Delegate.Combine throw.
 */
using System;
using System.Collections.Generic;

public enum EMSG
{
    UI_MainCity_ADD_UIFX,
    UI_Reward_Append_Reward,
}

public class EventMgr : Singleton<EventMgr>
{
    private Dictionary<EMSG, Delegate> m_Listeners = new Dictionary<EMSG, Delegate>();

    public void AddEventListener<T>(EMSG type, Action<CoreEvent<T>> listener)
    {
        Delegate listeners;
        m_Listeners.TryGetValue(type, out listeners);
        m_Listeners[type] = Delegate.Combine(listeners, listener);
    }

    public void DispatchEvent<T>(CoreEvent<T> evt)
    {
        Delegate listeners;
        if (m_Listeners.TryGetValue(evt.type, out listeners))
        {
            ((Action<CoreEvent<T>>)listeners)(evt);
        }
    }
}
