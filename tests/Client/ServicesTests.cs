/*
 * Each test drives the client the way a player would, through Program.Execute commands such as
 * click, tap and wait. It then checks the outcome in three places: log output captured by
 * ClientBoot.Logged, PlayerPrefs and scene labels, and JSON files under
 * Application.persistentDataPath, which DataFile and Records read. Most tests begin with
 * ClientBoot.FreshScene. The session-record test instead writes PlayerPrefs first, because those
 * values are read and rewritten when the scene starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Example;
using KiiCorp.Cloud.Storage;
using TelriFen.Client;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The services on their stand-ins (D1-D5) and the session records (C10), typed as a player
    /// would; the stand-ins' answers are read from the log lines and the files they keep.
    /// </summary>
    [Collection("Client")]
    public class ServicesTests
    {
        [Fact]
        public void FacebookLoginAndAppRequestEndInTheirCallbacksAndKeepTheName()
        {
            ClientBoot.FreshScene();
            // The name is stored before the login so the test can check that the failed Facebook
            // calls leave it in PlayerPrefs and keep the on-screen name at "Player".
            PlayerPrefs.SetString("fbname", "Bheem");
            Program.Execute("click BtnLeadeboards");
            // The scene runs 1.5 seconds between opening the leaderboard and clicking its buttons.
            Program.Execute("wait 1.5");
            Program.Execute("click LeaderBoard/BtnConnecttoFacebook");
            Program.Execute("click LeaderBoard/BtnFriends");

            // Each button's InteractiveConsole keeps the last callback response, so a value
            // starting with "Error Response" shows that both the login and the app request reached
            // their callbacks.
            Assert.StartsWith("Error Response", GameObject.Find("LeaderBoard/BtnConnecttoFacebook").GetComponent<InteractiveConsole>().lastResponse);
            Assert.StartsWith("Error Response", GameObject.Find("LeaderBoard/BtnFriends").GetComponent<InteractiveConsole>().lastResponse);
            Assert.Equal("Player", GameObject.Find("SceneScript").GetComponent<SceneScript>().PlayerName.text);
            Assert.Equal("Bheem", PlayerPrefs.GetString("fbname"));
        }

        [Fact]
        public void TheDeviceUserIsRegisteredOnceAndItsPushShowsTheUrls()
        {
            // Logged returns the log text written while FreshScene runs, so the start's messages
            // can be searched.
            string start = ClientBoot.Logged(ClientBoot.FreshScene);
            string device = SystemInfo.deviceUniqueIdentifier;
            Assert.Equal(device, PlayerPrefs.GetString("MainDeviceID"));
            // Neither registration message appears on this start.
            Assert.DoesNotContain("Kii: registered user", start);
            Assert.DoesNotContain("already registered", start);
            // The password kept for the user is not the device id, which analytics also carries.
            string deviceHash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(device)));
            // Assert.Single fails if zero or several records match, so this also proves the user
            // was registered once.
            Assert.Single(Records("kii_users.json"), u => u.GetProperty("name").GetString() == device && u.GetProperty("passwordHash").GetString() != deviceHash);
            Assert.Equal("YOUR_KII_APP_ID", KiiAutoInitialize.Instance.GetAppId(null));
            Assert.Equal(Kii.Site.JP, KiiAutoInitialize.Instance.GetAppSiteValue());

            // Two pushes are queued in the inbox file. The DIRECT_PUSH url must end up in
            // OfflineUrl and the PUSH_TO_USER url in OnlineUrl.
            File.WriteAllText(DataFile("kii_push_inbox.json"), "[{\"type\":\"DIRECT_PUSH\",\"url\":\"https://push.example/direct\"},{\"type\":\"PUSH_TO_USER\",\"url\":\"https://push.example/user\"}]");
            // Eleven seconds of scene time let the client read the inbox written above.
            string push = ClientBoot.Logged(() => Program.Execute("wait 11"));

            Assert.Contains("Kii: push installed for KiiUser " + device, push);
            Assert.Contains("Kii: user \"" + device + "\" subscribed to topic Bheem_Push", push);
            Assert.Equal("https://push.example/direct", GameObject.Find("OfflineUrl").GetComponent<UILabel>().text);
            Assert.Equal("https://push.example/user", GameObject.Find("OnlineUrl").GetComponent<UILabel>().text);
        }

        [Fact]
        public void ADeathShowsTheAdsAndAPaidReviveHidesTheBanner()
        {
            ClientBoot.FreshScene();
            MainGameX.Instance.ProfileInfo.SetLaddooCount(200, true);
            Program.Execute("click BtnPlay");
            // With no input for 25 seconds, the run ends in the death whose ad output is captured
            // here.
            string death = ClientBoot.Logged(() => Program.Execute("wait 25"));
            string revive = ClientBoot.Logged(() => Program.Execute("click BtnReviveByLaddoo"));

            Assert.Contains("Ads: banner YOUR_ADMOB_BANNER_AD_UNIT_ID (Banner, Bottom) shown, visible True", death);
            Assert.Contains("Ads: interstitial YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID shown", death);
            Assert.Contains("Ads: banner YOUR_ADMOB_BANNER_AD_UNIT_ID (Banner, Bottom) hidden, visible False", revive);
        }

        [Fact]
        public void PurchasesAreLoadedFromTheirFileAndAPackGrantsNothing()
        {
            string start = ClientBoot.Logged(ClientBoot.FreshScene);
            // The logged load path must equal the file path computed by DataFile.
            Assert.Contains("Loading Purchases from: " + DataFile("AndroidPurchases.PUR"), start);
            Assert.DoesNotContain("RestoreTransactions", start);
            Assert.Empty(AndroidPurchases.Instance.PurchaseInfos);

            // The total taken before the purchase must match both the profile total and the store
            // label afterwards.
            int laddoos = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall();
            Program.Execute("click BtnStore");
            Program.Execute("wait 1.5");
            string purchase = ClientBoot.Logged(() => Program.Execute("click StorePanel/BtnLaddooJar"));

            Assert.Contains("ANDROID - PurchaseItem", purchase);
            Assert.Equal(laddoos, MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal(laddoos.ToString(), GameObject.Find("StoreTotalLaddoos").GetComponent<UILabel>().text);
        }

        [Fact]
        public void BillingStartedForARestoreIsSavedAndStoppedAtQuit()
        {
            ClientBoot.FreshScene();
            // Deleting the purchases file makes Load take the restore path, which logs
            // RestoreTransactions and writes the file again.
            File.Delete(DataFile("AndroidPurchases.PUR"));
            string log = ClientBoot.Logged(() =>
            {
                AndroidPurchases.Load();
                AndroidPurchases.StopInAppBilling();
            });

            Assert.Contains("ANDROID - RestoreTransactions", log);
            Assert.Contains("StopInAppBilling", log);
            Assert.True(File.Exists(DataFile("AndroidPurchases.PUR")));
        }

        [Fact]
        public void PlayGamesLoginFailedIsHandled()
        {
            string start = ClientBoot.Logged(ClientBoot.FreshScene);

            Assert.Contains("GPGS: StartConnections: no Play Games service here; LoginFailed", start);
            // The plugin's response field holds a single NUL character after the failed login.
            Assert.Equal("\0", GPGSUnityPlugin.response);
            Assert.False(GPGSScript.login);
        }

        [Fact]
        public void ARunsEndGoesToFlurryAndASecondDeathToKiiButNotToApp42()
        {
            ClientBoot.FreshScene();
            string log = ClientBoot.Logged(() =>
            {
                // The commands play until a death, skip the revive, play again, reload, and then
                // wait 30 seconds so that a further death is recorded.
                foreach (string command in new[] { "click BtnPlay", "wait 25", "click BtnReviveSkip", "wait 2", "click BtnPlayAgain", "wait 4", "click BtnReload", "wait 30" })
                    Program.Execute(command);
            });

            // The regex requires integer values for all three fields in this order.
            Assert.Matches(@"Flurry: event Stats \{Score=\d+, Laddoos=\d+, SessionTime=\d+\}", log);
            // Only the last object saved is checked, through its fields element.
            JsonElement saved = Records("kii_objects.json").Last().GetProperty("fields");
            Assert.Equal(PlayerPrefs.GetString("user"), saved.GetProperty("user").GetString());
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, saved.GetProperty("Device ID").GetString());
            Assert.Equal("PlayerScore", Records("kii_analytics.json").Last().GetProperty("type").GetString());
            // No App42 score file may exist after the run.
            Assert.False(File.Exists(DataFile("app42_scores.json")));
        }

        [Fact]
        public void ANewDayMovesTheDaysSessionsIntoTheWeekAndMonthAndAGapOfDaysResetsTheStreaks()
        {
            // Today_Date is set to yesterday with the counters below, before the scene starts.
            PlayerPrefs.SetString("Today_Date", DateTime.Now.AddDays(-1).ToString());
            PlayerPrefs.SetInt("SessionCount", 3);
            PlayerPrefs.SetInt("WeekSessionCount", 4);
            PlayerPrefs.SetInt("MonthSessionCount", 10);
            PlayerPrefs.SetInt("week_count", 2);
            ClientBoot.FreshScene();

            // Starting on a new day gives these values: yesterday's 3 sessions go into the week (4
            // + 3 = 7) and the month (10 + 3 = 13), week_count rises from 2 to 3, and today's
            // count restarts at 1.
            Assert.Equal(1, PlayerPrefs.GetInt("SessionCount"));
            Assert.Equal(7, PlayerPrefs.GetInt("WeekSessionCount"));
            Assert.Equal(13, PlayerPrefs.GetInt("MonthSessionCount"));
            Assert.Equal(3, PlayerPrefs.GetInt("week_count"));
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Convert.ToDateTime(PlayerPrefs.GetString("Today_Date")).ToString("yyyy-MM-dd"));

            // A ten-day gap resets both streak counters to 0.
            PlayerPrefs.SetString("Today_Date", DateTime.Now.AddDays(-10).ToString());
            PlayerPrefs.SetInt("month_count", 5);
            ClientBoot.FreshScene();
            Assert.Equal(0, PlayerPrefs.GetInt("week_count"));
            Assert.Equal(0, PlayerPrefs.GetInt("month_count"));
        }

        /// <summary>
        /// Every file the services keep lives under Application.persistentDataPath.
        /// </summary>
        static string DataFile(string name)
        {
            return Path.Combine(Application.persistentDataPath, name);
        }

        /// <summary>
        /// The file's root must be a JSON array. A missing file or a non-array root throws, which
        /// fails the test.
        /// </summary>
        static JsonElement[] Records(string file)
        {
            return JsonDocument.Parse(File.ReadAllText(DataFile(file))).RootElement.EnumerateArray().ToArray();
        }
    }
}
