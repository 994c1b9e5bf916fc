/*
 * Provides a string-keyed event hub in which each name maps to one wrapper holding a UnityAction
 * with zero, one or two arguments. Listeners are added to, removed from or invoked on that
 * wrapper. The first AddEvent for a name fixes its argument signature, and later calls for that
 * name cast to the wrapper type of their own signature. Invoking or removing an unknown name does
 * nothing, and ClearEvent drops every registration at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
public class EventManager : SigleManger<EventManager>
{
    public Dictionary<string , IEvent> EventDic = new Dictionary<string, IEvent>();

    public void AddEvent(string name,UnityAction action)
    {
        if(EventDic.ContainsKey(name))
        {
            // Callers must use the same signature the name was first registered with; otherwise
            // the as-cast yields null and the next line throws.
            EventAction action1 = EventDic[name] as EventAction;
            action1.action +=action;
        }
        else
        {
            EventDic.Add(name,new EventAction(action));
        }
    }
    public void AddEvent<T>(string name,UnityAction<T> action)
    {
        if(EventDic.ContainsKey(name))
        {
            EventAction<T> action1 = EventDic[name] as EventAction<T>;
            action1.action +=action;
        }
        else
        {
            EventDic.Add(name,new EventAction<T>(action));
        }
    }
     public void AddEvent<T,T1>(string name,UnityAction<T,T1> action)
    {
        if(EventDic.ContainsKey(name)) 
        {
            EventAction<T,T1> action1 = EventDic[name] as EventAction<T,T1>;
            action1.action +=action;
        }
        else
        {
            EventDic.Add(name,new EventAction<T,T1>(action));
        }
    }
    /// <summary>
    /// 移除不带参数的事件
    /// </summary>
    /// <param name="name"></param>
    /// <param name="action"></param>
    public void RemoveEvent(string name,UnityAction action)
    {
        if(EventDic.ContainsKey(name))
        {
             EventAction action1 = EventDic[name] as EventAction;
            // Removing the last listener leaves a wrapper with a null delegate in the dictionary,
            // which the ?.Invoke calls tolerate.
            action1.action -=action;
        }
    }
    public  void RemoveEvent<T>(string name,UnityAction<T> action)
    {
        if(EventDic.ContainsKey(name))
        {
            EventAction<T> action1 = EventDic[name] as EventAction<T>;
            action1.action-=action;
        }
    }
    public void RemoveEvent<T,T1>(string name,UnityAction<T,T1> action)
    {
        if(EventDic.ContainsKey(name))
        {
            EventAction<T,T1> action1 = EventDic[name] as EventAction<T,T1>;
            action1.action-=action;
        }
    }
    /// <summary>
    /// 调用不带参数的事件
    /// </summary>
    /// <param name="name"></param>
    public void InvokEvent(string name)
    {
       if(EventDic.ContainsKey(name))
       {
        (EventDic[name] as EventAction).action?.Invoke();
       }
    }
    public void InvokEvent<T>(string name,T value)
    {
        if(EventDic.ContainsKey(name))
       {
        (EventDic[name] as EventAction<T>).action?.Invoke(value);
       }
    }
        public void InvokEvent<T,T1>(string name,T value,T1 value2)
    {
        if(EventDic.ContainsKey(name))
       {
        (EventDic[name] as EventAction<T,T1>).action?.Invoke(value,value2);
       }
    }
    public void ClearEvent()
    {
        EventDic.Clear();
    }
}
public class EventAction :IEvent
{
    public UnityAction action;
    /// <summary>
    /// Each wrapper starts with its first listener, and AddEvent chains later listeners onto it.
    /// </summary>
    public EventAction(UnityAction _action)
    {
        action += _action;
    }
}
public class EventAction<T>:IEvent
{
    public UnityAction<T>action;
    public EventAction(UnityAction<T> _action)
    {
        action += _action;
    }
}
public class EventAction<T,T1>:IEvent
{
    public UnityAction<T,T1> action;
    public EventAction(UnityAction<T,T1> _action)
    {
        action += _action;
    }
}
