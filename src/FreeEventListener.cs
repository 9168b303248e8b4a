/*
 * Holds one multicast delegate per callback signature: none, string, int, (long, int) and (long,
 * string). The overloads of AddListener and RemoveListener choose the delegate by argument type.
 * SendEvent invokes a delegate only when it has subscribers, and Clear drops every subscriber.
 */
using System;

public class FreeEventListener
{
    private Action _listeners;
    private Action<string> _listeners_string;
    private Action<int> _listeners_int;
    private Action<long, int> _listeners_long_int;
    private Action<long, string> _listeners_long_string;

    public void SendEvent()
    {
        if (_listeners != null)
        {
            _listeners();
        }
    }

    /// <summary>
    /// With p_init left true the event fires at once, so the new listener and every earlier one run
    /// immediately; pass false to subscribe without firing.
    /// </summary>
    public void AddListener(Action p_action, bool p_init = true)
    {
        _listeners += p_action;
        if (p_init)
        {
            SendEvent();
        }

    }
    public void RemoveListener(Action p_action)
    {
        // Delegate removal takes out the last matching subscription; removing one that was never
        // added leaves the list unchanged.
        _listeners -= p_action;
    }

    public void SendEvent(string p_string)
    {
        if (_listeners_string != null)
        {
            _listeners_string(p_string);
        }
    }

    /// <summary>
    /// Unlike the parameterless overload, the typed AddListener overloads never fire when
    /// subscribing.
    /// </summary>
    public void AddListener(Action<string> p_action)
    {
        _listeners_string += p_action;
    }

    public void RemoveListener(Action<string> p_action)
    {
        _listeners_string -= p_action;
    }

    public void SendEvent(int p_int)
    {
        if (_listeners_int != null)
        {
            _listeners_int(p_int);
        }
    }

    public void AddListener(Action<int> p_action)
    {
        _listeners_int += p_action;
    }

    public void RemoveListener(Action<int> p_action)
    {
        _listeners_int -= p_action;
    }

    public void SendEvent(long p_long, int p_int)
    {
        if (_listeners_long_int != null)
        {
            _listeners_long_int(p_long, p_int);
        }
    }

    public void AddListener(Action<long, int> p_action)
    {
        _listeners_long_int += p_action;
    }

    public void RemoveListener(Action<long, int> p_action)
    {
        _listeners_long_int -= p_action;
    }

    public void SendEvent(long p_long, string p_str)
    {
        if (_listeners_long_string != null)
        {
            _listeners_long_string(p_long, p_str);
        }
    }

    public void AddListener(Action<long, string> p_action)
    {
        _listeners_long_string += p_action;
    }

    public void RemoveListener(Action<long, string> p_action)
    {
        _listeners_long_string -= p_action;
    }

    public void Clear()
    {
        _listeners = null;
        _listeners_string = null;
        _listeners_int = null;
        _listeners_long_string = null;
        _listeners_long_int = null;
    }
}
