using UnityEngine;
using System.Collections.Generic;
using System.IO;

using KiiCorp.Cloud.Analytics;
using KiiCorp.Cloud.Storage;

using System;

/// <summary>
/// This reads key=value pairs from the config file and initializes the Kii SDK once, on first use
/// of the type.
/// </summary>
public class KiiAutoInitialize : ScriptableObject {
    public const string CFG_FILE_PATH = "Assets/Plugins/KiiConfig.txt";

    public const string CFG_APP_ID = "cfg.AppId";
    public const string CFG_APP_KEY = "cfg.AppKey";
    public const string CFG_APP_SITE = "cfg.AppSite";

    private static KiiAutoInitialize sInstance;

    private string mFile;
    private Dictionary<string, string> mDict = new Dictionary<string, string>();

    /// <summary>
    /// The static constructor runs before the first member access, so Kii is initialized before
    /// anything else in this class is used. Keys missing from the file fall back to the given
    /// defaults.
    /// </summary>
    static KiiAutoInitialize() {
        KiiAutoInitialize instance = KiiAutoInitialize.Instance;
        string appId = instance.GetAppId("__KII_APP_ID__");
        string appKey = instance.GetAppKey("__KII_APP_KEY__");
        Kii.Site appSite = instance.GetAppSiteValue();
        // Site must be resolved before Initialize, because Kii needs it together with the id and
        // key.
        Kii.Initialize(appId, appKey, appSite);

        KiiAnalytics.Site analyticsAppSite = instance.GetAnalyticsAppSiteValue();
        KiiAnalytics.Initialize(appId, appKey, analyticsAppSite, instance.GetDeviceID());
    }

    /// <summary>
    /// Get default app's device ID.
    /// </summary>
    /// <returns>default app's device ID</returns>
    public string GetDeviceID()
	{
		// This returns a stored id, or creates a new GUID and persists it, so the id stays the
		// same across launches.
		var deviceId = ReadDeviceIDFromStorage();
		if (deviceId == null) {
			deviceId = Guid.NewGuid().ToString();
			SaveDeviceID(deviceId);
		}
		return deviceId;
	}
	
	private static string ReadDeviceIDFromStorage()
	{
		var id = PlayerPrefs.GetString("deviceId",null);
		// An empty stored string is treated as absent.
		if (id == null || id.Length == 0) {
			id = null;
		}
		return id;
	}
	
	
	private static void SaveDeviceID(string id)
	{
		PlayerPrefs.SetString("deviceId", id);
		// Saving at once keeps the id if the app is killed before the normal save.
		PlayerPrefs.Save();
    }
		
		    /// <summary>
    /// Get KiiAutoInitialize singleton instance.
    /// </summary>
    public static KiiAutoInitialize Instance {
        get {
            // The instance is created lazily. There is no locking, so it is meant for use on the
            // main thread.
            if (sInstance == null) {
                sInstance = ScriptableObject.CreateInstance<KiiAutoInitialize>();
            }

            return sInstance;
        }
    }

    private KiiAutoInitialize()
    {
        // Path separators are converted to the platform's form before the file check. The path is
        // relative to the program's folder, where the build puts the file.
        mFile = Path.Combine(AppContext.BaseDirectory, CFG_FILE_PATH.Replace("/", "" + Path.DirectorySeparatorChar));
        if (File.Exists(mFile))
        {
            StreamReader reader = new StreamReader(mFile);
            while(!reader.EndOfStream)
            {
                string str = reader.ReadLine();
                // Reading stops at the first blank line, so entries after it are ignored.
                if (str == null || str.Trim().Length == 0) break;
                str = str.Trim();
                // Each line is split only on the first '=', so values may contain '='. Lines
                // without '=' are skipped, and a repeated key keeps its last value.
                string[] splitted = str.Split(new char[] { '=' }, 2);
                if (splitted.Length >= 2)
                {
                    mDict[splitted[0].Trim()] = splitted[1].Trim();
                }
            }
            reader.Close();
        }
    }

    /// <summary>
    /// Returns the value corresponding to the key in the config file if it exists, otherwise return the defaultValue.
    /// </summary>
    /// <param name="key">The key string</param>
    /// <param name="defaultValue">The default string value</param>
    /// <returns>The corresponding string to the key or default value</returns>
    public string Get(string key, string defaultValue) {
        // Missing keys return defaultValue. A key present with an empty value returns an empty
        // string.
        if (mDict.ContainsKey(key)) {
            return mDict[key];
        }

        return defaultValue;
    }

    /// <summary>
    /// Returns the value corresponding to the key in the config file if it exists, otherwise return String.Empty;
    /// </summary>
    /// <param name="key">The key string</param>
    /// <returns>The corresponding string or empty string</returns>
    public string Get(String key) {
        return Get(key, String.Empty);
    }

    /// <summary>
    /// Returns the app ID string
    /// </summary>
    /// <param name="defaultValue"></param>
    /// <returns>The App ID</returns>
    public string GetAppId(string defaultValue) {
        return Get(CFG_APP_ID, defaultValue);
    }

    /// <summary>
    /// Returns the app Key string
    /// </summary>
    /// <param name="defaultValue"></param>
    /// <returns>The App Key</returns>
    public string GetAppKey(string defaultValue) {
        return Get(CFG_APP_KEY, defaultValue);
    }

    /// <summary>
    /// Returns the app site abbreviation string
    /// </summary>
    /// <param name="defaultValue"></param>
    /// <returns>The App site abbreviation</returns>
    public string GetAppSite(string defaultValue) {
        return Get(CFG_APP_SITE, defaultValue);
    }

    /// <summary>
    /// Returns the Kii.Site corresponding to the value on config file or Kii.Site.US;
    /// </summary>
    /// <returns>The Kii.Site</returns>
    public Kii.Site GetAppSiteValue() {
        // Only the exact strings US, JP and CN are recognized. Any other value, including a
        // lowercase one, falls back to US.
        string appSite = GetAppSite("US");
        if (appSite.Equals("US")) {
            return Kii.Site.US;
        }
        else if (appSite.Equals("JP")) {
            return Kii.Site.JP;
        }
        else if (appSite.Equals("CN"))
        {
            return Kii.Site.CN;
        }
        return Kii.Site.US;
    }

    //Get AnalyticsSite
    public KiiAnalytics.Site GetAnalyticsAppSiteValue() {
        // This mirrors GetAppSiteValue, so the analytics site matches the storage site.
        string appSite = GetAppSite("US");

        if (appSite.Equals("US")) {
            return KiiAnalytics.Site.US;
        }
        else if (appSite.Equals("JP")) {
            return KiiAnalytics.Site.JP;
        }
        else if (appSite.Equals("CN"))
        {
            return KiiAnalytics.Site.CN;
        }
        return KiiAnalytics.Site.US;
    }
}
