// Stand-in for the Flurry analytics agent: offline; each call is logged as one line through Debug.Log and sent nowhere.
using System.Collections.Generic;

public class FlurryAgent
{
    static FlurryAgent instance;

    FlurryAgent()
    {
    }

    public static FlurryAgent Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FlurryAgent();
            }
            return instance;
        }
    }

    public void onStartSession(string apiKey)
    {
        UnityEngine.Debug.Log("Flurry: session start (key " + apiKey + ")");
    }

    public void logEvent(string eventId)
    {
        UnityEngine.Debug.Log("Flurry: event " + eventId);
    }

    /// <summary>
    /// Logs "Flurry: event NAME {key=value, ...}", the pairs in the dictionary's order.
    /// </summary>
    public void logEvent(string eventId, Dictionary<string, string> parameters)
    {
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, string> pair in parameters)
        {
            pairs.Add(pair.Key + "=" + pair.Value);
        }
        UnityEngine.Debug.Log("Flurry: event " + eventId + " {" + string.Join(", ", pairs) + "}");
    }

    public void onPageView()
    {
        UnityEngine.Debug.Log("Flurry: page view");
    }

    public void onEndSession()
    {
        UnityEngine.Debug.Log("Flurry: session end");
    }
}
