/*
 * Sets up the scene's services and drives the game client each frame. Start initializes Facebook
 * and logs in to a fixed Kii account. It then keeps a store id in PlayerPrefs and initializes Kii
 * storage and analytics. On first run it registers a device user, then logs that user in. Update
 * forwards frame time to the client once it exists.
 */
using UnityEngine;
using TelriFen.Client;
using Core.Client;
using System;
using KiiCorp.Cloud.Storage;
using KiiCorp.Cloud.Analytics;

public class SceneScript : MonoBehaviour
{
    public InteractiveConsole fbint;
    private int id;
    public string get_data ;
    public string fbname ;
    public UILabel PlayerName;
    public UILabel conntLabel;
    public string deviceID;
    public string ID1;
    KiiUser user;
    bool thereIsConnection = false;

    static KiiUserCallback cd;
    void Start()
    {
        fbint.CallFBInit();
        KiiPush1();
        id = PlayerPrefs.GetInt("StoreID");
        // GetInt gives 0 for a missing key, so 0 means no id has been stored yet.
        if (id == 0)
        {
            id = KiiAutoInitialize.Instance.GetInstanceID() ;
            PlayerPrefs.SetInt("StoreID", id);
            PlayerPrefs.SetString("user", id.ToString());
        }
        KiiCorp.Cloud.Storage.Kii.Initialize("YOUR_KII_APP_ID", "YOUR_KII_APP_KEY", KiiCorp.Cloud.Storage.Kii.Site.JP);
        // Initialize KiiAnalytics
	    this.deviceID = SystemInfo.deviceUniqueIdentifier;
	    // Analytics is tagged with the device identifier, the same value used below as username.
	    KiiCorp.Cloud.Analytics.KiiAnalytics.Initialize("YOUR_KII_APP_ID",
	   "YOUR_KII_APP_KEY", KiiCorp.Cloud.Analytics.KiiAnalytics.Site.JP , this.deviceID);

        // This runs before the login, so on a first run the password it saves is already in
        // PlayerPrefs when the login reads it.
        registTest(deviceID);
	    // Login to the anonymous account; a user registered before "KiiPassword" was kept has the
	    // device id as password.
	    KiiUser.LogIn(this.deviceID, PlayerPrefs.GetString("KiiPassword", this.deviceID), (KiiUser loggedInUser, Exception e) =>
        {
            if (e != null)
            {
                Debug.Log("Login failed 111111: " + e.ToString());
            }
        });  
    }
    private void KiiPush1()
    {
        KiiCorp.Cloud.Storage.KiiUser.LogIn("YOUR_KII_USERNAME", "YOUR_KII_PASSWORD", new KiiCorp.Cloud.Storage.KiiUserCallback((KiiCorp.Cloud.Storage.KiiUser loggedInUser, Exception e) =>
                    {
                        if (e != null)
                        {
                            user = null;
                        }
                    }));
    }
    private void registTest(string deviceID)
    {
        string id = deviceID;
        Debug.Log("xxxx2:" + id);
        ID1 = PlayerPrefs.GetString("MainDeviceID");
        // Once MainDeviceID is saved, later runs skip registration.
        if (ID1 == string.Empty)
        {
            KiiUser.Builder builder = KiiUser.BuilderWithName(deviceID);
            KiiUser user = builder.Build();
            // The password is a random secret kept on the device, read back by the login in Start.
            PlayerPrefs.SetString("KiiPassword", Guid.NewGuid().ToString("N"));
            user.Register(PlayerPrefs.GetString("KiiPassword"));
            PlayerPrefs.SetString("MainDeviceID", deviceID);
            PlayerPrefs.Save();
        }
    }
    void OnEnable()
    {
        // Unity calls OnEnable before Start, so the world is set up before the Kii work, and it
        // runs again on every re-enable.
        BaseObjX.InitWorld();
    }
    void OnDisable()
    {

    }
    void Update()
    {
        // Each frame, ClientMain gets the elapsed seconds, but only after it has been created.
        if (ClientObj.ClientMain != null)
        {
            ClientObj.ClientMain.Update(Time.deltaTime);
        }
	}
}
