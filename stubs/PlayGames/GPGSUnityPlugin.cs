// Stand-in for the Google Play Games plugin: there is no Play Games service, so every connection or login fails and nothing is unlocked.
using System.Collections.Generic;
using TelriFen;

/// <summary>
/// The plugin's answers come back through response, which GPGSScript polls every frame and sets
/// back to "\0" (no answer) once handled.
/// </summary>
public static class GPGSUnityPlugin
{
    static bool debugLog;

    /// <summary>
    /// Achievements the game wants unlocked once a login succeeds.
    /// </summary>
    public static List<AchievementID> achievementIDs = new List<AchievementID>();

    /// <summary>
    /// The last answer not yet handled; "\0" when there is none.
    /// </summary>
    public static string response = "\0";

    /// <summary>
    /// With true, each call below logs a line through Debug.Log.
    /// </summary>
    public static void EnableDebugLog(bool enable)
    {
        debugLog = enable;
    }

    /// <summary>
    /// Starts the plugin; it only logs, since there is no service to start.
    /// </summary>
    public static void StartPlay(bool enable)
    {
        Log("StartPlay(" + enable + "): no Play Games service here");
    }

    /// <summary>
    /// Tries to connect and log in: the answer is "LoginFailed", set at once.
    /// </summary>
    public static void StartConnections()
    {
        Log("StartConnections: no Play Games service here; LoginFailed");
        response = "LoginFailed";
    }

    /// <summary>
    /// Stops the plugin; it only logs.
    /// </summary>
    public static void StopPlay()
    {
        Log("StopPlay");
    }

    /// <summary>
    /// Nobody is logged in, so nothing is unlocked and response is left as it is; it only logs.
    /// </summary>
    public static void UnlockAchievementImmediate(AchievementID id)
    {
        Log("UnlockAchievementImmediate(" + id + "): not logged in; not unlocked");
    }

    static void Log(string message)
    {
        if (debugLog)
        {
            UnityEngine.Debug.Log("GPGS: " + message);
        }
    }
}
