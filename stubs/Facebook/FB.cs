// Stand-in for the Facebook SDK (global FB): never logged in, offline; each call answers its callback at once, with an error where Facebook would be needed.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public delegate void FacebookDelegate(FBResult result);

public enum HttpMethod
{
    GET,
    POST,
    DELETE
}

/// <summary>
/// One answer from Facebook. Error is null on success; Text is the answer's body, null when there
/// is none; Texture is set only for a picture, which this stand-in never has.
/// </summary>
public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Error { get; private set; }

    public string Text { get; private set; }

    public Texture2D Texture { get; private set; }
}

/// <summary>
/// Layout hints for the Facebook canvas (web player). There is no canvas here, so a hint only
/// records what it asks for.
/// </summary>
public static class FBScreen
{
    public static Layout CenterVertical()
    {
        return new Layout("center vertical", 0);
    }

    public static Layout CenterHorizontal()
    {
        return new Layout("center horizontal", 0);
    }

    public static Layout Top(float margin)
    {
        return new Layout("top", margin);
    }

    public static Layout Left(float margin)
    {
        return new Layout("left", margin);
    }

    public class Layout
    {
        internal Layout(string kind, float margin)
        {
            Kind = kind;
            Margin = margin;
        }

        internal string Kind { get; private set; }

        internal float Margin { get; private set; }

        public override string ToString()
        {
            return Kind == "top" || Kind == "left" ? Kind + " " + Margin : Kind;
        }
    }
}

/// <summary>
/// The Facebook entry point. There is no Facebook here: init completes at once, nobody is ever
/// logged in, and every call that needs a session or the network answers its callback
/// synchronously with an error.
/// </summary>
public static class FB
{
    const string NoFacebook = "Facebook is not available here (offline stand-in)";
    const string NotLoggedIn = "Not logged in to Facebook (offline stand-in)";

    // Set while FB.API delivers its error answer. A callback that calls FB.API again from inside
    // that answer (InteractiveConsole.APICallback retries on every error) would otherwise recurse
    // without end, so such a nested call is logged and not answered.
    static bool answeringApi;

    public static bool IsLoggedIn
    {
        get { return false; }
    }

    /// <summary>
    /// The logged-in user's id; empty, since nobody is ever logged in.
    /// </summary>
    public static string UserId
    {
        get { return ""; }
    }

    /// <summary>
    /// Completes at once: onInitComplete is called before Init returns. onHideUnity is never
    /// called, because no Facebook dialog ever covers the game.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
    {
        Util.Log("FB.Init: offline, not logged in");
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    /// <summary>
    /// No login can happen: the callback gets an error and IsLoggedIn stays false.
    /// </summary>
    public static void Login(string scope, FacebookDelegate callback)
    {
        Util.Log("FB.Login(" + scope + "): " + NoFacebook);
        Answer(callback, new FBResult(null, NoFacebook));
    }

    public static void Logout()
    {
        Util.Log("FB.Logout: nobody is logged in");
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback)
    {
        AnswerApi(query, method, callback);
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
    {
        AnswerApi(query, method, callback);
    }

    public static void PublishInstall(FacebookDelegate callback)
    {
        Answer(callback, new FBResult(null, NoFacebook));
    }

    /// <summary>
    /// No request dialog can be shown while logged out; the callback gets an error.
    /// </summary>
    public static void AppRequest(
        string message,
        string[] to = null,
        string filters = "",
        string[] excludeIds = null,
        int? maxRecipients = null,
        string data = "",
        string title = "",
        FacebookDelegate callback = null)
    {
        Util.Log("FB.AppRequest \"" + title + "\": " + NotLoggedIn);
        Answer(callback, new FBResult(null, NotLoggedIn));
    }

    /// <summary>
    /// Nothing is posted while logged out; the callback gets an error.
    /// </summary>
    public static void Feed(
        string toId = "",
        string link = "",
        string linkName = "",
        string linkCaption = "",
        string linkDescription = "",
        string picture = "",
        string mediaSource = "",
        string actionName = "",
        string actionLink = "",
        string reference = "",
        Dictionary<string, string[]> properties = null,
        FacebookDelegate callback = null)
    {
        Util.Log("FB.Feed \"" + linkDescription + "\": " + NotLoggedIn);
        Answer(callback, new FBResult(null, NotLoggedIn));
    }

    /// <summary>
    /// The game was not started from a Facebook link, so the answer is a success with an empty
    /// link.
    /// </summary>
    public static void GetDeepLink(FacebookDelegate callback)
    {
        Answer(callback, new FBResult("", null));
    }

    static void AnswerApi(string query, HttpMethod method, FacebookDelegate callback)
    {
        if (answeringApi)
        {
            Util.LogError("FB.API " + method + " " + query + " was called again from its own error answer; not answered, so the retry stops");
            return;
        }
        answeringApi = true;
        try
        {
            Answer(callback, new FBResult(null, NotLoggedIn));
        }
        finally
        {
            answeringApi = false;
        }
    }

    static void Answer(FacebookDelegate callback, FBResult result)
    {
        if (callback != null)
        {
            callback(result);
        }
    }

    /// <summary>
    /// Facebook canvas (web player) calls. There is no canvas here.
    /// </summary>
    public static class Canvas
    {
        /// <summary>
        /// Nothing is bought: there is no payment dialog, and the call has no answer.
        /// </summary>
        public static void Pay(string product, string action)
        {
            Util.Log("FB.Canvas.Pay(" + product + ", " + action + "): " + NoFacebook + "; nothing bought");
        }

        /// <summary>
        /// There is no canvas to resize; the request is only logged.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullScreen, int preferredFullScreenWidth, params FBScreen.Layout[] layoutParams)
        {
            Util.Log("FB.Canvas.SetResolution(" + width + "x" + height + ", fullScreen " + fullScreen + ", " + string.Join(", ", (object[])layoutParams) + "): no canvas");
        }
    }

    /// <summary>
    /// App events go to Facebook's analytics; offline they are only logged.
    /// </summary>
    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string text = "FB.AppEvents: " + logEvent;
            if (valueToSum.HasValue)
            {
                text += " " + valueToSum.Value;
            }
            if (parameters != null)
            {
                List<string> pairs = new List<string>();
                foreach (KeyValuePair<string, object> pair in parameters)
                {
                    pairs.Add(pair.Key + "=" + pair.Value);
                }
                text += " {" + string.Join(", ", pairs) + "}";
            }
            Util.Log(text + " (offline, not sent)");
        }
    }
}
