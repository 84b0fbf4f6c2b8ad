// Stand-in for the Android rate-us popup plugin: there is no user to answer, so the popup is logged and closes at once without rating; "complete" reaches each listener added for it.
using System;
using System.Collections.Generic;

/// <summary>
/// An event sent by a popup; dispatcher is the popup that sent it.
/// </summary>
public class CEvent
{
    public CEvent(object dispatcher)
    {
        this.dispatcher = dispatcher;
    }

    public object dispatcher { get; private set; }
}

/// <summary>
/// A "Rate us" popup. Create logs the title and message. Nobody can press a button, so the
/// popup is closed (dismissed: not rated, the url is not opened) as soon as it is made. Its
/// "complete" event has therefore already happened when a listener is added, so each listener
/// added for "complete" is called once, at once, from addEventListener. Only that new listener
/// is called, not the list, so a handler that removes itself meanwhile changes no list being
/// walked, and no earlier listener hears "complete" twice.
/// </summary>
public class AndroidRateUsPopUp
{
    readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

    AndroidRateUsPopUp()
    {
    }

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        UnityEngine.Debug.Log("Rate-us popup: " + title + " / " + message + " (no user to answer; closed without rating)");
        return new AndroidRateUsPopUp();
    }

    public void addEventListener(string type, Action<CEvent> listener)
    {
        List<Action<CEvent>> list;
        if (!listeners.TryGetValue(type, out list))
        {
            list = new List<Action<CEvent>>();
            listeners[type] = list;
        }
        list.Add(listener);
        if (type == "complete")
        {
            listener(new CEvent(this));
        }
    }

    public void removeEventListener(string type, Action<CEvent> listener)
    {
        List<Action<CEvent>> list;
        if (listeners.TryGetValue(type, out list))
        {
            list.Remove(listener);
        }
    }
}
