/*
 * Handles the revive/result panel. It fills the score labels, keeps session and day-streak tallies
 * in PlayerPrefs, saves the run to a Kii Cloud bucket and sends an analytics event. Start records
 * the session by date through SetStartDate and GetDaysPassed, then runs KiiPush2 after ten
 * seconds. KiiPush2 sets user1 only once the push install succeeds, so OnEnable's cloud save and
 * Analytics run only on enables after that. Analytics reads the week and month counters that
 * GetDaysPassed keeps, and resets them once they reach their thresholds.
 */
using UnityEngine;
using System.Collections;
using System;
using TelriFen.Client;
using KiiCorp.Cloud.Storage;
using KiiCorp.Cloud.Unity;
using KiiCorp.Cloud.Analytics;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using System.Text;
using Facebook.MiniJSON;
using JsonOrg;

public class RevivePanelScript : MonoBehaviour {
	/// <summary>
	/// Sessions on the current calendar day, loaded and stored as SessionCount by GetDaysPassed and
	/// sent as session_count.
	/// </summary>
	int session_count = 1;
	int id;
	public UILabel lblTotalLaddoos;
	public UILabel lblHighScore;
	public UILabel lblCurrentScore;
	public ReviveScript revscript;
	public UIPanel Menupanel,taptoplaypanel;
	public GameObject Leaderboard;
	public static GameObject bheem;
	public static Animator Bheemrig;
	public MainMenuCenterPoint scr_testCode;
	public GameObject MainmenuObject;
	/// <summary>
	/// Assigned only in the KiiPush2 subscription step; while it is null, OnEnable skips the cloud
	/// save and analytics.
	/// </summary>
	KiiUser user1;
	string user;
	string Device_Id;
	KiiObject kiiObj;
	private string  score = string.Empty;
	KiiQuery query;
	/// <summary>
	/// Static start of the current session day, persisted as Today_Date through DateTime.ToString
	/// and Convert.ToDateTime.
	/// </summary>
	static DateTime startDate;
	static DateTime today;
	int count,count1,count2,day_count,week_count,month_count,week_session_count,month_session_count,
	week_session_count1,month_session_count1;
	public UnityLeaderboard fbleader;
	string fbname;
	public GameObject quitpanel,lifesaver,laddoosaver;
	/// <summary>
	/// Push URLs: url comes from the last message at Start or from a direct push, and url1 from a
	/// push to the user.
	/// </summary>
	public static string url;
	public static string url1;
	int localSessionCount;
	void Start()
	{
		scr_testCode = MainmenuObject.GetComponent<MainMenuCenterPoint>();
		SetStartDate();
		StartCoroutine(KiiPush2(10f));		
		// If a last push message exists, its url field is read; when it has none, url holds the
		// fallback error text.
		string lastMessage = KiiPushPlugin.GetLastMessage();
		if(!string.IsNullOrEmpty(lastMessage)) {
			JsonObject jsonObj = new JsonObject(lastMessage);
			url = jsonObj.OptString("url", "error: failed to get url.");
			
		}
	}
	
	/// <summary>
	/// Each call looks up the rig's Animator on the static bheem object, so bheem must be set
	/// first. This method disables the Animator and Resumeanimaiton enables it.
	/// </summary>
	public static void Pauseanimation()
	{
		Bheemrig = bheem.transform.FindChild("ChotaBheem_Rig").GetComponent<Animator>();
		Bheemrig.enabled = false;
	}
	
	public static void Resumeanimaiton()
	{
		Bheemrig = bheem.transform.FindChild("ChotaBheem_Rig").GetComponent<Animator>();
		Bheemrig.enabled = true;
	}
	
	void OnEnable()
	{
		// Each main menu panel is tweened to y 1600, then its bouncer is started and at once
		// disabled; the store gets only the tween.
		TweenPosition.Begin(scr_testCode.leaderboard.gameObject, 1, new Vector3(0, 1600, 0));
		TweenPosition.Begin(scr_testCode.characterCentralPanel.gameObject, 1, new Vector3(0, 1600, 0));
		TweenPosition.Begin(scr_testCode.UpgradesCentralPanel.gameObject, 1, new Vector3(0, 1600, 0));
		TweenPosition.Begin(scr_testCode.optionsCentralPanel.gameObject, 1, new Vector3(0, 1600, 0));
		TweenPosition.Begin(scr_testCode.creditsCentralPanel.gameObject, 1, new Vector3(0, 1600, 0));
		TweenPosition.Begin(scr_testCode.store.gameObject, 1, new Vector3(0, 1600, 0));
		TweenPosition.Begin(scr_testCode.achievementsCentralPanel.gameObject, 1, new Vector3(0, 1600, 0));
		
		scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();
		scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();
		scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();
		scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();
		scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();
		scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();
		
		scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = false;
		scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = false;
		scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = false;
		scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = false;
		scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = false;
		scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = false;
		
		if(MainGameX.Instance != null)
		{
			// The label shows the larger of the stored best and this run, e.g. stored 500 with run
			// 620 shows 620, and with run 300 shows 500.
			var topScore = MainGameX.Instance.ProfileInfo.GetHighScore();
			if(MainGameX.Instance.GetScore() > topScore)
				topScore = MainGameX.Instance.GetScore();
			lblHighScore.text =  topScore.ToString();
			lblCurrentScore.text = MainGameX.Instance.GetScore().ToString();
			lblTotalLaddoos.text = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall().ToString();
			// LocalSessionCount grows on every enable that has a game instance, independently of
			// the date-based SessionCount.
			localSessionCount=  PlayerPrefs.GetInt("LocalSessionCount");
    	    localSessionCount++;
        	PlayerPrefs.SetInt("LocalSessionCount", localSessionCount);
			id = PlayerPrefs.GetInt("StoreID");
			
			// This local shadows the user field and is the PlayerPrefs user id used as the query
			// key and record tag.
			string user = PlayerPrefs.GetString("user");///current user id here
			Device_Id = PlayerPrefs.GetString("MainDeviceID");
			if (user1 != null)
			{
					
					// The query callback runs later, after OnEnable has returned.
					query = new KiiQuery(KiiClause.Equals("user", user.ToString()));
					user1.Bucket("Device_Data").
						Query(query, (result, e) => {
						if (e != null)
						{
							Debug.Log("error handling here. retrieve failed .... "+ user1);
						}
						else
						{
							
							KiiObject  deviceData;
							// The first match is reused so later runs overwrite it. With no match,
							// a new object tagged with the user id is created and filled the same
							// way.
							if(result.Count != 0)
							{
								Debug.Log("found an existing object .... "+ user1);
								deviceData = result[0];
							}
							else
							{
								Debug.Log("no object in the backend, create a new one "+id);
								deviceData = user1.Bucket("Device_Data").NewKiiObject();
								deviceData["user"] = user.ToString();
								
							}
							deviceData["Current Score"] = MainGameX.Instance.GetScore().ToString();
							deviceData["Current Laddoos"] = MainGameX.Instance.GetLadooScore();
							deviceData ["Total Laddoos"] = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall().ToString();
							deviceData["High Score"] = topScore.ToString();
							deviceData["Session Time"] = MainGameX.Instance.TimerSession;
							deviceData["Device ID"] = Device_Id;
							deviceData ["Date"] = DateTime.Now.ToString("MM/dd/yyyy");
							// The save result is only logged; a failure is not retried.
							deviceData.Save((obj,e2)=>{
								Debug.Log(e2 == null ? "Saving score..." : "Saving score failed: " + e2);
								});
						}
					});
			
				// Analytics is started as soon as the query is sent, not after it completes.
				StartCoroutine(Analytics(5f));
			}
		}
	}
	
	/// <summary>
	/// After the delay, posts the score to the App42 board when Facebook is logged in. It then
	/// builds one PlayerScore event from the game state and the PlayerPrefs counters and uploads
	/// it, logging rather than rethrowing upload exceptions.
	/// </summary>
	IEnumerator Analytics(float wait)
	{
		yield return new WaitForSeconds(wait);
		fbname = PlayerPrefs.GetString("fbname");
		if(FB.IsLoggedIn)
		{
			ScoreBoardService scoreBoardService = null;
			Constants cons = new Constants();
			score =MainGameX.Instance.GetScore().ToString();
			// Every character other than 0-9 is removed before parsing, so for example a minus
			// sign is dropped.
			score = System.Text.RegularExpressions.Regex.Replace(score, "[^0-9]", string.Empty);
			double val = double.Parse(score);
			Debug.Log(val);
			scoreBoardService = App42API.BuildScoreBoardService();
			scoreBoardService.SaveUserScore(cons.gameName,fbname,val,fbleader);
			// fbleader is passed as the callback target, then flagged for saving with its status
			// text cleared.
			fbleader.saveButton = true;
			fbleader.success = string.Empty;
		}
		KiiEvent PS = KiiAnalytics.NewEvent("PlayerScore");
		PS["currentscore"]= MainGameX.Instance.GetScore().ToString();
		PS["currentladdoos"]= MainGameX.Instance.GetLadooScore();
		PS["totalladdoos"]= MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall().ToString();
		PS["highscore"]= MainGameX.Instance.ProfileInfo.GetHighScore().ToString();
		PS["sessiontime"]= MainGameX.Instance.TimerSession;
		count = PlayerPrefs.GetInt("Count");
		week_count = PlayerPrefs.GetInt("week_count");
		month_count = PlayerPrefs.GetInt("month_count");
		// day_count is always 1; the week and month fields are added only on threshold days.
		PS["day_count"] = 1;
		// A stored week_count of 6 is sent as 7. The counter and the accumulated WeekSessionCount
		// are then both reset to 0.
		if(week_count == 6)
		{
			PS["week_count"] = 7;
			week_count = 0;
			PlayerPrefs.SetInt("week_count",week_count);
			week_session_count = PlayerPrefs.GetInt("WeekSessionCount");
			PS["week_session"] = week_session_count;
			week_session_count = 0;
			PlayerPrefs.SetInt("WeekSessionCount",week_session_count);
		}
		// In the same way, a month_count of 29 is sent as 30, and the counter and
		// MonthSessionCount are reset.
		if(month_count == 29)
		{
			PS["month_count"] = 30;
			month_count = 0;
			PlayerPrefs.SetInt("month_count",month_count);
			month_session_count = PlayerPrefs.GetInt("MonthSessionCount");
			PS["month_session"] = month_session_count;
			month_session_count = 0;
			PlayerPrefs.SetInt("MonthSessionCount",month_session_count);
		}
		PS["session_count"]= session_count;
		
		try
		{
			KiiAnalytics.Upload(new KiiEvent[] {PS});
		}
		catch (Exception e)
		{
			Debug.LogError("Unable to upload analytics event to Kii Cloud: "+e.ToString());
		}
	}
	/// <summary>
	/// Loads the saved session day, or on first run saves now as that day, then runs GetDaysPassed,
	/// which compares against startDate.
	/// </summary>
	void SetStartDate()
	{
		if(PlayerPrefs.HasKey("Today_Date"))
		{
			startDate = Convert.ToDateTime(PlayerPrefs.GetString("Today_Date"));
		}
		else
		{
			startDate = System.DateTime.Now;
			PlayerPrefs.SetString("Today_Date",startDate.ToString());
		}
		GetDaysPassed();
	}
	/// <summary>
	/// Compares today with the saved day in two ways: by exact date for the session tally, and by a
	/// month*100+day difference for the streak counters.
	/// </summary>
	void GetDaysPassed()
	{
		today = System.DateTime.Now;
		var startDay = startDate.ToString("yyyy-MM-dd");
		var currentDay = today.ToString("yyyy-MM-dd");
		// For example, saved March 5 and today March 6 give 306 - 305 = 1, which advances the
		// streak.
		var dateone= today.Month*100+today.Day;
		var startonedate  = startDate.Month*100+startDate.Day;
		var dayscount = dateone-startonedate;
		// On the same day, SessionCount grows by one. On a new day, the old SessionCount is added
		// to the week and month totals, today becomes the saved day and SessionCount restarts at
		// 1.
		if(currentDay == startDay)
		{
			session_count = PlayerPrefs.GetInt("SessionCount");
			session_count++;
			PlayerPrefs.SetInt("SessionCount", session_count);
		}
		else
		{
			session_count = PlayerPrefs.GetInt("SessionCount");
			week_session_count1 = PlayerPrefs.GetInt("WeekSessionCount");
			month_session_count1 = PlayerPrefs.GetInt("MonthSessionCount");
			week_session_count = session_count+week_session_count1;
			month_session_count = session_count+month_session_count1;
			PlayerPrefs.SetInt("WeekSessionCount",week_session_count);
			PlayerPrefs.SetInt("MonthSessionCount",month_session_count);
			startDate =System.DateTime.Now;
			PlayerPrefs.SetString("Today_Date",startDate.ToString());
			session_count = 1;
			PlayerPrefs.SetInt("SessionCount", session_count);
			// Count1 is written from the field, which is 0 on a fresh instance; the streak branch
			// below may then store 1.
			PlayerPrefs.SetInt("Count1", count1);
		}
		// A difference of 1, or one of the other listed values, advances Count, week_count and
		// month_count, and stores count1 as Count1.
		if(dayscount == 1 || dayscount == 70|| dayscount == 71|| dayscount == 72|| dayscount == 73|| dayscount == -1130)
		{
			count = PlayerPrefs.GetInt("Count");
			week_count = PlayerPrefs.GetInt("week_count");
			month_count = PlayerPrefs.GetInt("month_count");
			count++;
			week_count++;
			month_count++;
			count1++;
			PlayerPrefs.SetInt("Count",count);
			PlayerPrefs.SetInt("week_count",week_count);
			PlayerPrefs.SetInt("month_count",month_count);
			PlayerPrefs.SetInt("Count1", count1);
			Debug.Log(" Count: "+count+"Count1:"+count1);
		}
		else 
		{
			// Otherwise the counters are zeroed, unless the stored Count1 is exactly 1, in which
			// case they are kept.
			count2 = PlayerPrefs.GetInt("Count1");
			if(count2==1)
			{
				Debug.LogError("Count1: "+count2);
			}
			else
			{
				count = 0;
				week_count = 0;
				month_count = 0;
				PlayerPrefs.SetInt("Count",count);
				PlayerPrefs.SetInt("week_count",week_count);
				PlayerPrefs.SetInt("month_count",month_count);
			}
			
		}
		
	}
	/// <summary>
	/// After the wait, adds a push handler to the KiiPushPlugin object and registers for push. It
	/// installs the token as an Android device and, on success, subscribes the current Kii user to
	/// a topic.
	/// </summary>
	IEnumerator KiiPush2(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		GameObject kiobj = GameObject.Find("KiiPushPlugin");
		KiiPushPlugin kiiPushPlugin = kiobj.GetComponent<KiiPushPlugin>();
		// Every message logs its payload; only push-to-user and direct pushes store a URL.
		kiiPushPlugin.OnPushMessageReceived += (ReceivedMessage message) =>
		{
			switch(message.PushMessageType) {
			case ReceivedMessage.MessageType.PUSH_TO_APP:
				break;

			case ReceivedMessage.MessageType.PUSH_TO_USER:
				//This push message is a message that associated to Object change, user registration, bucket event registration.
				url1 = message.GetString("url");
				break;
				
				case ReceivedMessage.MessageType.DIRECT_PUSH:
				url = message.GetString("url");
				break;	
			}
			Debug.Log("Payload=" + message.GetString("payload"));
		};

		
		KiiPushInstallation.DeviceType deviceType = KiiPushInstallation.DeviceType.ANDROID;
		kiiPushPlugin.RegisterPush((string pushToken, Exception e0) => {
			if (e0 != null) {
				Debug.Log("#####failed to RegisterPush" + e0);
			}
			else {
				try {
					// Install errors, whether reported to the callback or thrown and caught below,
					// are only logged and leave user1 unset.
					KiiUser.PushInstallation().Install(pushToken, deviceType, (Exception e3) => {
						// Installed
						if (e3 != null) {
							Debug.Log("#####failed to Install" + e3);
						}
						else {
							Debug.Log("##### Installed" + e3);
							string topicName = "Bheem_Push";
							KiiTopic topic = Kii.Topic(topicName);
							
							// user1 is set only here, after a successful install; subscription
							// errors are ignored.
							user1 = KiiUser.CurrentUser;
							KiiPushSubscription subscription = user1.PushSubscription;
							subscription.Subscribe(topic, (target, e) => {
								if (e != null)
								{
								}
							});
						}
					});
				}
				catch (Exception e) {
					Debug.Log("In catch #####failed to Install" + e);
				}
			}
		});
	}
	/// <summary>
	/// Refreshes the labels every frame using the same max rule as OnEnable. On Escape, it shows an
	/// ad, hides the reload, tap-to-play, menu and saver panels, and tweens the quit panel to the
	/// origin.
	/// </summary>
	void Update()
	{
		if(MainGameX.Instance != null)
		{
		var topScore = MainGameX.Instance.ProfileInfo.GetHighScore();
		if(MainGameX.Instance.GetScore() > topScore)
				topScore = MainGameX.Instance.GetScore();
		lblHighScore.text =  topScore.ToString();
		lblCurrentScore.text = MainGameX.Instance.GetScore().ToString();
		lblTotalLaddoos.text = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall().ToString();
		}
		if(Input.GetKeyDown(KeyCode.Escape))
	    {
	        GoogleMobileAdsDemoScript.ref_GoogleMobileAd.ShowAdmob();
			Debug.Log("RevivePanelScript KeyCode.Escape");
            GameScreenX.reloadPanel.SetActive(false);
			taptoplaypanel.gameObject.SetActive(false);
			Menupanel.gameObject.SetActive(false);
	        TweenPosition.Begin(quitpanel.gameObject, 1, new Vector3(0, 0, 0));
			laddoosaver.SetActive(false);
			lifesaver.SetActive(false);
	     }
    }	
}
