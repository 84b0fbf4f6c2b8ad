/*
 * Drives the main menu with typed clicks, taps, slides, keys and waits passed to Program.Execute,
 * then checks scene objects, PlayerPrefs values and the profile held by MainGameX.Instance. Most
 * tests begin with ClientBoot.FreshScene, and several write values and call FreshScene again so
 * that the second scene reads them back the way a reload would. SetBalance and SaveUpgrades
 * prepare saved laddoos and upgrade levels, while Text and Icon read a label or a sprite name.
 * ClientBoot.Logged captures what a block prints, so a test can check login, billing or link calls
 * that change nothing in the scene. QuitEndsTheProgram instead starts the program as a child
 * process and feeds it commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using com.shephertz.app42.paas.sdk.csharp;
using Example;
using TelriFen;
using TelriFen.Client;
using UnityEngine;
using Xunit;
using UpgradeLevel = TelriFen.UpgradeBase.UpgradeLevel;
using UpgradeType = TelriFen.UpgradeBase.UpgradeType;

namespace Client.Tests
{
    /// <summary>
    /// The main menu's tabs (jobs B2 to B9), typed as the example types them.
    /// </summary>
    [Collection("Client")]
    public class MenuTabsTests
    {
        [Fact]
        public void TheCharacterTabSelectsARunnerThatItShowsAgainAfterAReload()
        {
            ClientBoot.FreshScene();
            // Bheem is stored both as the saved name and as runner 0, so the browse starts from a
            // known runner.
            PlayerPrefs.SetString("SelectedChar", "Bheem");
            MainGameX.Instance.ProfileInfo.ChangeRunner(0);
            // Kept to show that selecting a runner does not count as a played game.
            int gamesPlayed = MainGameX.Instance.ProfileInfo.GetTotalGamesPlayed();

            Program.Execute("click BtnCharacter");
            // One step right shows Kalia and the next shows Raju; by then Kalia's achievements
            // button must be gone.
            Program.Execute("click BtnCharacterRight");
            Assert.NotNull(GameObject.Find("Kalia3D"));
            Program.Execute("click BtnCharacterNextRight");
            Assert.NotNull(GameObject.Find("Raju3D"));
            Assert.Null(GameObject.Find("BtnAchievementsKalia"));
            // Selecting must write the saved name and the profile's runner index 2 together,
            // leaving the games-played count as it was.
            Program.Execute("click BtnRajuSelect");
            Assert.Equal("Raju", PlayerPrefs.GetString("SelectedChar"));
            Assert.Equal(2, MainGameX.Instance.ProfileInfo.CurrentRunner());
            Assert.Equal(gamesPlayed, MainGameX.Instance.ProfileInfo.GetTotalGamesPlayed());

            // The new scene reads the saved choice back, so the tab opens on Raju alone.
            ClientBoot.FreshScene();
            Program.Execute("click BtnCharacter");
            Assert.NotNull(GameObject.Find("Raju3D"));
            Assert.Null(GameObject.Find("Kalia3D"));
            Assert.Null(GameObject.Find("Bheem3D"));
        }

        [Fact]
        public void TheCharacterTabShowsOnlyTheSelectedRunnerAfterABrowse()
        {
            ClientBoot.FreshScene();
            // Raju is selected in both places first, so after the browse and the tap on
            // SpotPointer, reopening the tab must show Raju and not a runner that was only
            // browsed.
            PlayerPrefs.SetString("SelectedChar", "Raju");
            MainGameX.Instance.ProfileInfo.ChangeRunner(2);
            Program.Execute("click BtnCharacter");
            Program.Execute("click BtnCharacterLeft");
            Program.Execute("click BtnCharacterRight");
            Program.Execute("tap SpotPointer");
            Program.Execute("wait 1.5");
            Program.Execute("click BtnCharacter");
            Assert.NotNull(GameObject.Find("Raju3D"));
            Assert.Null(GameObject.Find("Kalia3D"));
        }

        [Fact]
        public void UpgradesChargeTheirCostAndSaversTwoHundredAndAReloadReadsThemBack()
        {
            ClientBoot.FreshScene();
            // The first scene only writes the save and the second reads it, so the buys start from
            // 2500 laddoos, blaster level Zero and no savers.
            SaveUpgrades(2500, UpgradeLevel.Zero);
            ClientBoot.FreshScene();
            // The blaster's first-level cost is read from the same table the buy uses, so the
            // arithmetic below holds whatever that table says.
            int cost = MainGameX.Instance.UpgradesInfo.UpgradeEntries[(int)UpgradeType.LaddooBlaster, 0].Cost;

            Program.Execute("click BtnUpgrades");
            Program.Execute("click BuyLaddooBlaster");
            Program.Execute("click BuyLifeSaver");
            Program.Execute("click BuyLaddooSaver");
            // Each saver costs a flat 200; with a level-zero cost of 500, for example, the label
            // would read 2500 - 500 - 200 - 200 = 1600.
            int left = 2500 - cost - 200 - 200;
            Assert.Equal(left.ToString(), Text("Upgrades/TotalLaddoos"));

            // After the reload, the balance, level One, the next level's cost and one of each
            // saver must all come back from what was saved.
            ClientBoot.FreshScene();
            Assert.Equal(left, MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal(UpgradeLevel.One, MainGameX.Instance.UpgradesInfo.GetUpgradeLevel(UpgradeType.LaddooBlaster));
            Assert.Equal(left.ToString(), Text("Upgrades/TotalLaddoos"));
            Assert.Equal(MainGameX.Instance.UpgradesInfo.UpgradeEntries[(int)UpgradeType.LaddooBlaster, 1].Cost.ToString(), Text("UpgradeBlaster/Cost"));
            Assert.Equal("1", Text("TotalLifeSaver"));
            Assert.Equal("1", Text("TotalLaddooSaver"));
        }

        [Fact]
        public void UpgradesAndSaversChargeNothingPastTheirGates()
        {
            ClientBoot.FreshScene();
            // 150 laddoos is below a saver's 200, and the blaster stays at level Zero below, so
            // both buys are refused and leave the balance at 150.
            SaveUpgrades(150, UpgradeLevel.Zero);
            ClientBoot.FreshScene();
            Program.Execute("click BtnUpgrades");
            Program.Execute("click BuyLaddooBlaster");
            Program.Execute("click BuyLifeSaver");
            Program.Execute("wait 1.5");
            // A refused buy is expected to bring up the store panel within 1.5 s.
            Assert.True(Scene.OnScreen(GameObject.Find("StorePanel").transform));
            Assert.Equal(150, MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal(UpgradeLevel.Zero, MainGameX.Instance.UpgradesInfo.GetUpgradeLevel(UpgradeType.LaddooBlaster));
            Assert.Equal(0, PlayerPrefs.GetInt("LifeSaver"));

            // Laddoos won after the tab was built (a run's end adds them) are not lost to a buy.
            MainGameX.Instance.ProfileInfo.SetLaddooCount(1850, true);
            // With 150 saved and 1850 added after the tab was built, the buy must charge the live
            // total, 2000 minus the cost, rather than the 150 the tab showed.
            int cost = MainGameX.Instance.UpgradesInfo.UpgradeEntries[(int)UpgradeType.LaddooBlaster, 0].Cost;
            Program.Execute("click BuyLaddooBlaster");
            Assert.Equal(2000 - cost, MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall());

            // At level Five the buy is refused with the already-purchased message and all 5000
            // laddoos stay; BtnOK closes the message box.
            SaveUpgrades(5000, UpgradeLevel.Five);
            ClientBoot.FreshScene();
            Program.Execute("click BtnUpgrades");
            Program.Execute("click BuyLaddooBlaster");
            Assert.Equal("You Have Already\nPurchased This Item!", Text("MessageBox(Clone)/Message"));
            Assert.Equal(5000, MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall());
            Program.Execute("click BtnOK");
        }

        [Fact]
        public void TheSaverButtonsOfARunFollowTheSavedCounts()
        {
            ClientBoot.FreshScene();
            // SaveTutorials 1 skips the tutorial run; with no life saver and two laddoo savers
            // stored, only the laddoo saver button may appear.
            PlayerPrefs.SetInt("SaveTutorials", 1);
            PlayerPrefs.SetInt("LifeSaver", 0);
            PlayerPrefs.SetInt("LaddooSaver", 2);
            Program.Execute("click BtnPlay");
            Program.Execute("wait 3");
            Assert.NotNull(GameObject.Find("LaddooBooster"));
            Assert.Null(GameObject.Find("LifeBooster"));
            // The tutorial flag is set back to 0 once the check is done.
            PlayerPrefs.SetInt("SaveTutorials", 0);
        }

        [Fact]
        public void AStorePackGoesToBillingWhichGrantsNothing()
        {
            ClientBoot.FreshScene();
            // The pack click only logs the billing request; half a second later the balance and
            // its label must still be 300.
            SetBalance(300);
            Program.Execute("click BtnStore");
            string log = ClientBoot.Logged(() => Program.Execute("click BtnLaddooJar"));
            Assert.Contains("ANDROID - PurchaseItem", log);
            Program.Execute("wait 0.5");
            Assert.Equal(300, MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal("300", Text("StoreTotalLaddoos"));
        }

        [Fact]
        public void BackFromTheStoreHidesIt()
        {
            ClientBoot.FreshScene();
            Program.Execute("click BtnStore");
            Program.Execute("wait 1.5");
            // The tap on SpotPointer acts as Back. GameObject.Find skips inactive objects, so the
            // null check holds whether the panel was deactivated or destroyed.
            Program.Execute("tap SpotPointer");
            Program.Execute("wait 1.5");
            Assert.Null(GameObject.Find("StorePanel"));
        }

        [Fact]
        public void OptionsSaveMusicAndSoundAndOpenCreditsRateUsAndFacebook()
        {
            ClientBoot.FreshScene();
            // Both volumes are saved at 1 and then read by a fresh scene, so each button click
            // turns its setting from a known on state to 0.
            PlayerPrefs.SetFloat("Music", 1);
            PlayerPrefs.SetFloat("Sound", 1);
            ClientBoot.FreshScene();
            Program.Execute("click BtnOptions");
            Program.Execute("click BtnMusic");
            Program.Execute("click BtnSound");
            Assert.Equal(0, PlayerPrefs.GetFloat("Music"));
            Assert.Equal(0, PlayerPrefs.GetFloat("Sound"));
            // The background music source is picked out by its clip's name, and its volume follows
            // the Music setting.
            Assert.Equal(0, Scene.Active<AudioSource>().Single(a => a.clip != null && a.clip.name == "BackgroundMusic").volume);
            // Without its sbPlus child the music button shows the off state.
            Assert.Null(GameObject.Find("BtnMusic/sbPlus"));
            // A slide sets the level directly: 0.25 goes to the saved Music and the music source,
            // and 0.5 to the saved Sound and the AudioListener's global volume.
            Program.Execute("slide BtnMusic 0.25");
            Program.Execute("slide BtnSound 0.5");
            Assert.Equal(0.25f, PlayerPrefs.GetFloat("Music"));
            Assert.Equal(0.25f, Scene.Active<AudioSource>().Single(a => a.clip != null && a.clip.name == "BackgroundMusic").volume);
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sound"));
            Assert.Equal(0.5f, AudioListener.volume);

            // Help prints the rate-us popup and the FB button only logs a login, so FB.IsLoggedIn
            // stays false.
            string log = ClientBoot.Logged(() =>
            {
                Program.Execute("click BtnHelp");
                Program.Execute("click BtnFBConnet");
            });
            Assert.Contains("Rate-us popup: Like our game ! Please Rate US", log);
            Assert.Contains("FB.Login", log);
            Assert.False(FB.IsLoggedIn);
            Program.Execute("click BtnCredits");
            Program.Execute("wait 1.5");
            Assert.True(Scene.OnScreen(GameObject.Find("CreditsCenterPanel").transform));
        }

        [Fact]
        public void OptionTicksShowTheSavedSettingsAfterAReload()
        {
            ClientBoot.FreshScene();
            // Music 0 and Sound 1 are saved before the reload, and they decide which of the two
            // ticks the options tab shows.
            PlayerPrefs.SetFloat("Music", 0);
            PlayerPrefs.SetFloat("Sound", 1);
            ClientBoot.FreshScene();
            Program.Execute("click BtnOptions");
            Assert.Null(GameObject.Find("BtnMusic/sbPlus"));
            Assert.NotNull(GameObject.Find("BtnSound/sbPlus"));
            // Music goes back to 1 after the check.
            PlayerPrefs.SetFloat("Music", 1);
        }

        [Fact]
        public void TheSensitivityIsSavedAndLoadedBack()
        {
            // Runs without a scene: the value written to PlayerPrefs must reach a new UserSettings
            // through ReadDatafromPlayerPrefs alone.
            MainGameX.Instance.UserSettingsInfo.Sensitivity = 0.5f;
            MainGameX.Instance.UserSettingsInfo.WriteDatatoPlayerPrefs();
            var loaded = new UserSettings();
            loaded.ReadDatafromPlayerPrefs();
            Assert.Equal(0.5f, loaded.Sensitivity);
        }

        [Fact]
        public void AchievementsListTheirStatesAndBackReturnsToTheMenu()
        {
            ClientBoot.FreshScene();
            // A run's end adds its laddoos to the total; 1000 in all completes "Laddoo Vault".
            SetBalance(1000);
            // The 1000 balance that SetBalance saved above completes Laddoo Vault before the tab
            // is built.
            Program.Execute("click BtnAchievements");
            Program.Execute("wait 1");
            // Only active direct children of the table count as rows; after a second, 17 of them
            // must be listed.
            var rows = GameObject.Find("Achievements/Table").transform.Cast<Transform>().Select(t => t.gameObject).Where(o => o.activeInHierarchy).ToList();
            Assert.Equal(17, rows.Count);
            // A goal not yet reached shows the Disabled icon, and a completed one shows any other
            // sprite.
            Assert.Contains(rows, r => Text(r, "Title") == "Score Seeker" && Text(r, "Description") == "Get a score of 1,000,000." && Icon(r) == "Disabled");
            Assert.Contains(rows, r => Text(r, "Title") == "Laddoo Vault" && Icon(r) != "Disabled");

            // The back button removes the achievements screen and brings back the menu's Play
            // button.
            Program.Execute("click Achievements/BtnMainMenu");
            Assert.Null(GameObject.Find("Achievements"));
            Assert.NotNull(GameObject.Find("BtnPlay"));
        }

        [Fact]
        public void AchievementsOpenedOverAnotherTabSlideThatTabAway()
        {
            ClientBoot.FreshScene();
            // With options already shown, opening achievements must slide the options panel off
            // screen and turn its UIBouncer off.
            Program.Execute("click BtnOptions");
            Program.Execute("wait 1.5");
            Program.Execute("click BtnAchievements");
            Program.Execute("wait 1.5");
            GameObject options = GameObject.Find("OptionsPanel");
            Assert.False(Scene.OnScreen(options.transform));
            Assert.False(options.GetComponent<UIBouncer>().enabled);
            Assert.True(Scene.OnScreen(GameObject.Find("Achievements").transform));
        }

        [Fact]
        public void CompletedAchievementsAreSavedAndLoadedBack()
        {
            ClientBoot.FreshScene();
            // SetBalance writes the profile, and a new AchievementsData loaded from the save must
            // find Laddoo Vault completed and the score goal still in progress.
            SetBalance(1000);
            var loaded = new AchievementsData();
            loaded.LoadAchievements();
            Assert.Equal(AchievementStates.Completed, loaded.AchievementObjsMap[AchievementID.TotalGameCollect1000Laddoos].State);
            Assert.Equal(AchievementStates.InProgress, loaded.AchievementObjsMap[AchievementID.SingleGameGet1000000Score].State);
        }

        [Fact]
        public void TheLeaderboardGetsTheTopScoresBestFirstAndBackSlidesItsButtonsAway()
        {
            ClientBoot.FreshScene();
            // Two scores go in through the score board service; the fresh scene prints the top
            // scores, and Ravi's 5400 must come before Asha's 1200, with the whole log shown if
            // that check fails.
            var board = App42API.BuildScoreBoardService();
            board.SaveUserScore(new Constants().gameName, "Asha", 1200, null);
            board.SaveUserScore(new Constants().gameName, "Ravi", 5400, null);
            string log = ClientBoot.Logged(() => ClientBoot.FreshScene());
            int ravi = log.IndexOf(". Ravi 5400");
            int asha = log.IndexOf(". Asha 1200");
            Assert.True(ravi >= 0 && ravi < asha, log);

            // The button name is kept exactly as the scene spells it.
            Program.Execute("click BtnLeadeboards");
            log = ClientBoot.Logged(() =>
            {
                // Both buttons only log their calls: a login and an app request.
                Program.Execute("click BtnConnecttoFacebook");
                Program.Execute("click BtnFriends");
            });
            Assert.Contains("FB.Login", log);
            Assert.Contains("FB.AppRequest", log);
            // Back first slides BtnGlobal down below a local y of 100 within 0.5 s, and a second
            // later the leaderboard is gone and MainMenu is found again.
            Program.Execute("click LeaderBoard/BtnMainMenu");
            Program.Execute("wait 0.5");
            Assert.True(GameObject.Find("BtnGlobal").transform.localPosition.y < 100);
            Program.Execute("wait 1");
            Assert.Null(GameObject.Find("Main Menu/LeaderBoard"));
            Assert.NotNull(GameObject.Find("MainMenu"));
        }

        [Fact]
        public void CreditsScrollAndBackReturnsToTheOptions()
        {
            ClientBoot.FreshScene();
            Program.Execute("click BtnOptions");
            Program.Execute("click BtnCredits");
            // The credits scroll on their own, so the local y of the text must grow within a
            // second.
            Transform credits = GameObject.Find("CreditsCenterPanel/Credits").transform;
            float start = credits.localPosition.y;
            Program.Execute("wait 1");
            Assert.True(credits.localPosition.y > start);

            // Back from the credits slides them off screen and returns to the options panel, not
            // the main menu.
            Program.Execute("click CreditsCenterPanel/BtnMainMenu");
            Program.Execute("wait 1.5");
            Assert.False(Scene.OnScreen(credits));
            Assert.True(Scene.OnScreen(GameObject.Find("OptionsPanel").transform));
        }

        [Fact]
        public void CrossPromosOpenTheirLinksAndTutorialStartsATutorialRun()
        {
            ClientBoot.FreshScene();
            // Each promo button only logs OpenURL with its store link.
            string log = ClientBoot.Logged(() =>
            {
                Program.Execute("click BtnDiwaliBlast");
                Program.Execute("click BtnBangBang");
            });
            Assert.Contains("OpenURL: https://store.example/apps/developer?id=Sample+Studio", log);
            Assert.Contains("OpenURL: https://store.example/apps/details?id=com.samplestudio.SampleGame", log);

            // The tutorial button in options starts a run with the Tutorials setting on and the
            // game HUD present.
            Program.Execute("click BtnOptions");
            Program.Execute("click BtnTutorial");
            Program.Execute("wait 0.5");
            Assert.True(MainGameX.Instance.IsGameRunning);
            Assert.True(MainGameX.Instance.UserSettingsInfo.Tutorials);
            Assert.NotNull(GameObject.Find("GameScreen/HUD"));
        }

        [Theory]
        [InlineData("click BtnQuit")]
        [InlineData("key Escape\nwait 1.2\nclick BtnQuitYes")]
        public void QuitEndsTheProgram(string commands)
        {
            // Quitting ends the process, so the program runs as a child process, and a new temp
            // folder passed as PERSISTENT_DATA_PATH gives each run its own empty data folder.
            var start = new ProcessStartInfo("dotnet", "Example.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["PERSISTENT_DATA_PATH"] = Path.Combine(Path.GetTempPath(), "quit-test-" + Guid.NewGuid().ToString("N"));
            var output = new StringBuilder();
            using (Process example = Process.Start(start))
            {
                // Output lines arrive on a pool thread, so appends take a lock; stderr is read and
                // dropped so that a full pipe cannot stall the child.
                example.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                example.ErrorDataReceived += (sender, e) => { };
                example.BeginOutputReadLine();
                example.BeginErrorReadLine();
                // Input stays open: its end would quit the program too.
                example.StandardInput.WriteLine("wait 2\n" + commands + "\nwait 60");
                example.StandardInput.Flush();
                // The script waits 2 s for the menu, runs the commands and then waits 60 s, so
                // only the quit can end the program within the 40 s allowed; past that limit the
                // child is killed and ended is false.
                bool ended = example.WaitForExit(40000);
                if (!ended)
                    example.Kill();
                // WaitForExit without a timeout also waits for the redirected output readers to
                // finish, so the output is complete before it is checked.
                example.WaitForExit();
                Assert.True(ended);
            }
            // The exit event line shows the quit went through the game's own exit path.
            Assert.Contains("Flurry: event Game Exit", output.ToString());
        }

        /// <summary>
        /// SetLaddooCount with true adds the amount given, so passing the difference lands on the
        /// target: from 300, SetBalance(1000) adds 700. The profile is then written so that a
        /// reload or a new reader sees the balance.
        /// </summary>
        static void SetBalance(int laddoos)
        {
            ProfileInfo profile = MainGameX.Instance.ProfileInfo;
            profile.SetLaddooCount(laddoos - profile.GetTotalLaddoosOverall(), true);
            profile.WriteProfileInfo();
        }

        /// <summary>
        /// Saves the balance, the blaster's level and no savers, for the next reload to read.
        /// </summary>
        static void SaveUpgrades(int laddoos, UpgradeLevel blaster)
        {
            SetBalance(laddoos);
            // The blaster's level is set and written to the upgrade file, while the two saver
            // counts live in PlayerPrefs.
            MainGameX.Instance.UpgradesInfo.OnUpgradeLeveledUp(UpgradeType.LaddooBlaster, blaster);
            MainGameX.Instance.UpgradesInfo.WriteUpgradeStatusToFile();
            PlayerPrefs.SetInt("LifeSaver", 0);
            PlayerPrefs.SetInt("LaddooSaver", 0);
        }

        static string Text(string path)
        {
            // A missing object or label throws here, which stops the test at that step.
            return GameObject.Find(path).GetComponent<UILabel>().text;
        }

        static string Text(GameObject row, string name)
        {
            return row.transform.Find(name).GetComponent<UILabel>().text;
        }

        static string Icon(GameObject row)
        {
            // The sprite name of the row's Icon child, which shows "Disabled" for a goal not yet
            // reached.
            return row.transform.Find("Icon").GetComponent<UISprite>().spriteName;
        }
    }
}
