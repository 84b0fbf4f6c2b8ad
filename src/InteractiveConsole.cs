/*
 * Wraps Facebook SDK calls for the game: initialization, login, reading the player's name, app
 * requests, feed posts, API queries, canvas layout, app events and a screenshot upload. CallFBInit
 * starts the SDK. OnInitComplete and LoginCallback both request the player's name, which
 * UserCallBack shows in PlayerName and stores in PlayerPrefs. Most request methods take their
 * arguments from the public string fields and send their results to Callback, which fills
 * lastResponse and, for picture queries, lastResponseTexture. CallFBFeed also calls CallFBAPI,
 * which in turn calls CallFBPublishInstall, so one share sends three requests in a row.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public sealed class InteractiveConsole : MonoBehaviour
{
	public UILabel PlayerName;
	public UILabel conntLabel;
	public GameObject button;
	/// <summary>
	/// Set true by a successful login and false when the player cancels; an SDK error leaves it
	/// unchanged.
	/// </summary>
	public bool isInit = false;

	public string get_data;
	public string fbname;

    public string FriendSelectorTitle = "";
    public string FriendSelectorMessage = "Derp";
    /// <summary>
    /// Passed unchanged to AppRequest as a JSON-style array of filter names.
    /// </summary>
    public string FriendSelectorFilters = "[\"all\",\"app_users\",\"app_non_users\"]";
    public string FriendSelectorData = "{}";
    /// <summary>
    /// Comma-separated ids; when empty, null is passed and no one is excluded.
    /// </summary>
    public string FriendSelectorExcludeIds = "";
    /// <summary>
    /// Parsed only when a friend request is made. Empty means no limit. A non-numeric value also
    /// leaves the limit null and puts the parse message in status.
    /// </summary>
    public string FriendSelectorMax = "";

    
    public string DirectRequestTitle = "";
    public string DirectRequestMessage = "Herp";
    /// <summary>
    /// Comma-separated recipient ids; CallAppRequestAsDirectRequest throws when this is empty.
    /// </summary>
    public string DirectRequestTo = "";

    public string FeedToId = "";
	
     public string FeedLink = "https://play.google.com/store/apps/details?id=com.syvanix.laddoorunner";
    public string FeedLinkName = " ";
     public string FeedLinkCaption = "";

     public string FeedLinkDescription = "";
	
	
    public string FeedPicture = "https://developers.facebook.com/apps/YOUR_FACEBOOK_APP_ID/app-details/";
    public string FeedMediaSource = "";
    public string FeedActionName = "";
    public string FeedActionLink = "";
    public string FeedReference = "";
    /// <summary>
    /// When false, CallFBFeed sends null properties instead of FeedProperties.
    /// </summary>
    public bool IncludeFeedProperties = false;
    public Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

    public string PayProduct = "";

    /// <summary>
    /// Sent by CallFBAPI and also read by Callback: while it contains "/picture", successful
    /// results are taken as a texture.
    /// </summary>
    public string ApiQuery = "";
    /// <summary>
    /// Sent as the value of each level event and then incremented, so the first event logs 1, the
    /// next 2.
    /// </summary>
    public float PlayerLevel = 1;

    /// <summary>
    /// Text inputs for CallCanvasSetResolution. Values that fail to parse fall back to 800, 600, 0
    /// and 0.
    /// </summary>
    public string Width = "800";
    public string Height = "600";
    public bool CenterHorizontal = true;
    public bool CenterVertical = false;
    public string Top = "10";
    public string Left = "10";

    public string status = "Ready";
    public string lastResponse = "";
    public Texture2D lastResponseTexture;

	public GUIStyle textStyle = new GUIStyle();
	public Vector2 scrollPosition = Vector2.zero;
	private int buttonHeight = 60;
	/// <summary>
	/// Counts resends of the friend query in APICallback. It is reset to 0 on each successful
	/// login.
	/// </summary>
	private int friendsRetries = 0;
	/// <summary>
	/// Screen.width is read once, when the component is created, so these widths do not follow
	/// later changes in screen size.
	/// </summary>
	private int mainWindowWidth = Screen.width - 30;
	private int mainWindowFullWidth = Screen.width;
	public void CallFBInit()
	{
		FB.Init(OnInitComplete, OnHideUnity, null);
		
		
	}

    public void OnInitComplete()
    {
		
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		
		// If the player is still logged in from an earlier session, the label changes and the name
		// is fetched without a login dialog.
		if(FB.IsLoggedIn)
		{
			conntLabel.text = "Invite Friends";
			FB.API("me?fields=name", HttpMethod.GET, UserCallBack);
		}
    }
	
    public void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    public void CallFBLogin()
    {
        // The outcome is handled in LoginCallback.
        FB.Login("email,publish_actions", LoginCallback);
	

		Debug.Log("Login called");

    }

    void LoginCallback(FBResult result)
    {
        // There are three outcomes: an SDK error; no error but still not logged in, which counts
        // as a cancel; or success.
        if (result.Error != null)
            lastResponse = "Error Response:\n" + result.Error;
        else if (!FB.IsLoggedIn)
        {
            lastResponse = "Login cancelled by Player";
            isInit = false;
        }
        else
        {
            Util.Log("Logged in. ID: " + FB.UserId);
            // Resets the retry count so APICallback can resend the friend query up to three times
            // for this login.
            friendsRetries = 0;
            FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)", HttpMethod.GET, APICallback);

            lastResponse = "Login was successful!";
			Debug.Log("Login successful");
			conntLabel.text = "Invite Friends";
			FB.API("me?fields=name", HttpMethod.GET, UserCallBack);
			isInit = true;
            
        }
    }


	/// <summary>
	/// An error response holds no name and is left unparsed. The name is saved in PlayerPrefs
	/// under "fbname".
	/// </summary>
	void UserCallBack (FBResult result)
	{
		if (result.Error != null)
            return;
	    else
            get_data = result.Text ;
		
		// Parses the response text as a JSON object and reads its "name" field.
		var dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		fbname = dict["name"].ToString();
		PlayerName.text = fbname;
		
		PlayerPrefs.SetString("fbname", fbname);
		

		
	}
	
    void APICallback(FBResult result)
    {
        Util.Log("APICallback");
        // Retries the same query after an error, up to 3 times a login; a success needs nothing
        // more here.
        if (result.Error != null)
        {
            Util.LogError(result.Error);
            // Let's just try again
            if (friendsRetries++ < 3)
                FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)", HttpMethod.GET, APICallback);
            return;
        }
    }
	
	
    public void CallFBLogout()
    {
        FB.Logout();
    }

    public void CallFBPublishInstall()
    {
        FB.PublishInstall(PublishComplete);
    }

    public void PublishComplete(FBResult result)
    {
        Debug.Log("publish response: " + result.Text);
    }

    public void CallAppRequestAsFriendSelector()
    {
        Debug.Log("Friend Selector Called");
        // Stays null unless FriendSelectorMax holds an integer.
        int? maxRecipients = null;
        if (FriendSelectorMax != "")
        {
            try
            {
                maxRecipients = Int32.Parse(FriendSelectorMax);
            }
            catch (Exception e)
            {
                // A parse failure does not stop the request; it is still sent, with no maximum.
                status = e.Message;
            }
        }
        // Example: "12,34" becomes {"12", "34"}, and an empty string gives null.
        string[] excludeIds = FriendSelectorExcludeIds == "" ? null : FriendSelectorExcludeIds.Split(',');

        FB.AppRequest(
            message: FriendSelectorMessage,
            filters: FriendSelectorFilters,
            excludeIds: excludeIds,
            maxRecipients: maxRecipients,
            data: FriendSelectorData,
            title: FriendSelectorTitle,
            callback: Callback
            );
    }

    public void CallAppRequestAsDirectRequest()
    {
        if (DirectRequestTo == "")
        {
            // Thrown before any SDK call, so no request goes out without recipients.
            throw new ArgumentException("\"To Comma Ids\" must be specificed", "to");
        }
        FB.AppRequest(
            message: DirectRequestMessage,
            to: DirectRequestTo.Split(','),
            title: DirectRequestTitle,
            callback: Callback
            );
    }

    public void CallFBFeed()
    {
		Dictionary<string,string[]> feedProperties = null;
        if (IncludeFeedProperties)
        {
            feedProperties = FeedProperties;
        }
		// The description is built from the current score, so FeedLinkDescription is not sent.
		FB.Feed(
            toId: FeedToId,
            link: FeedLink,
            linkName: FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: "My Chhota Fenrania current Score    :" + TelriFen.Client.MainGameX.Instance.GetScore(),
            picture: FeedPicture,
            mediaSource: FeedMediaSource,
            actionName: FeedActionName,
            actionLink: FeedActionLink,
            reference: FeedReference,
            properties: feedProperties,
            callback: Callback
        );
		
		 
		// Runs right after FB.Feed is called and sends the ApiQuery request and the install
		// publish.
		CallFBAPI();
    }

    public void CallFBPay()
    {
        FB.Canvas.Pay(PayProduct,"purchaseitem");
        
    }

    public void CallFBAPI()
    {
        FB.API(ApiQuery, HttpMethod.GET, Callback);
        
        // Each API query is followed by an install publish.
        CallFBPublishInstall();
        
    }

    public void CallFBGetDeepLink()
    {
        FB.GetDeepLink (Callback);
    }

    public void CallAppEventLogEvent()
    {
        // The parameter value is fixed text, not the level number.
        Dictionary<string, object> param = new Dictionary<string, object>(){
            {"fb_level", "Player Level"}
        };
        FB.AppEvents.LogEvent("fb_mobile_level_achieved", PlayerLevel, parameters: param);
        PlayerLevel++;
    }

    public void CallCanvasSetResolution()
    {
        int width;
        if (!Int32.TryParse(this.Width, out width))
        {
            width = 800;
        }
        int height;
        if (!Int32.TryParse(this.Height, out height))
        {
            height = 600;
        }
        float top;
        if (!float.TryParse(this.Top, out top))
        {
            top = 0;
        }
        float left;
        if (!float.TryParse(this.Left, out left))
        {
            left = 0;
        }
        FBScreen.Layout[] layout;
        // Both centred: top and left are ignored. Only one axis centred: the offset for the other
        // axis is used. Neither: both offsets are used. Example with the defaults
        // (CenterHorizontal true, CenterVertical false, Top "10") gives Top(10) and
        // CenterHorizontal().
        if (CenterHorizontal && CenterVertical)
        {
            layout = new FBScreen.Layout[] { FBScreen.CenterVertical(), FBScreen.CenterHorizontal() };
        }
        else if (CenterHorizontal)
        {
            layout = new FBScreen.Layout[] { FBScreen.Top(top), FBScreen.CenterHorizontal() };
        }
        else if (CenterVertical)
        {
            layout = new FBScreen.Layout[] { FBScreen.CenterVertical(), FBScreen.Left(left) };
        }
        else
        {
            layout = new FBScreen.Layout[] { FBScreen.Top(top), FBScreen.Left(left) };
        }
        FB.Canvas.SetResolution(width, height, false, 0, layout);
    }

    public int TextWindowHeight
    {
        get
        {
            // Full screen height in landscape, otherwise a fixed 85.
            return (IsHorizontalLayout() ? Screen.height : 85);
        }
    }

	void Awake()
	{
	  	this.textStyle.alignment = TextAnchor.UpperLeft;
        this.textStyle.wordWrap = true;
        this.textStyle.padding = new RectOffset(10, 10, 10, 10);
        this.textStyle.stretchHeight = true;
        this.textStyle.stretchWidth = false;

        // Sample properties, sent with a feed post only when IncludeFeedProperties is true.
        FeedProperties.Add("key1", new[] { "valueString1" });
        FeedProperties.Add("key2", new[] { "valueString2", "http://www.facebook.com" });
	}
	
    void OnGUI()
    {
    }

    void Callback( FBResult result )
    {
        // Cleared first, so a texture from an earlier picture query does not outlast a later
        // response.
        lastResponseTexture = null;
        // Some platforms return the empty string instead of null.  
        if (!String.IsNullOrEmpty(result.Error))
        {
            lastResponse = "Error Response:\n" + result.Error;
        }
        else if (ApiQuery.Contains("/picture"))
        {
            lastResponseTexture = result.Texture;
            lastResponse = "Success Response:\n";
        }
        else
        {
            lastResponse = "Success Response:\n" + result.Text;
        }
		
    }

    /// <summary>
    /// Must run as a coroutine. Waiting for the end of the frame lets the frame finish rendering
    /// before ReadPixels copies it.
    /// </summary>
    public IEnumerator TakeScreenshot()
    {
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        // The texture can be destroyed once the PNG bytes exist, because the upload uses only the
        // byte array.
        Destroy(tex);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");

        // Uploads the PNG and message as form data to the player's photos; the result goes to
        // Callback.
        FB.API("me/photos", HttpMethod.POST, Callback, wwwForm);
    }
    

    

    public bool Button(string label)
    {
        // Returns true on the frame the button is clicked. Like every GUILayout call, it must run
        // during OnGUI.
        return GUILayout.Button(label, GUILayout.MinHeight(buttonHeight), GUILayout.MaxWidth(mainWindowWidth));
    }

    /// <summary>
    /// Writes the edited text back through ref each time the field is drawn.
    /// </summary>
    public void LabelAndTextField(string label, ref string text)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(label, GUILayout.MaxWidth(150));
        text = GUILayout.TextField(text);
        GUILayout.EndHorizontal();
    }

    public bool IsHorizontalLayout()
    {
        // Only ScreenOrientation.Landscape counts; LandscapeRight and the portrait orientations
        // return false.
        return Screen.orientation == ScreenOrientation.Landscape;
    }
}
