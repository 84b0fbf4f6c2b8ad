/*
 * Plays runs on the example's track through typed commands and checks the runner, the laddoo
 * combo, power-ups, the revive offer and the saved profile. Play stores the tutorial flag, the
 * saver counts and a revive cost of 200, loads a fresh scene, sets the balance if one is given,
 * presses Play and waits out the screen before the run. From there SkipTo moves the runner forward
 * in its lane, RunInto places it just before an obstacle and runs into it, and Wait turns seconds
 * into a wait command. Saved and SaveProfile read and write profiledata.xml in the persistent data
 * folder, Output captures what commands print, and LaddoosAhead copies a tagged laddoo into the
 * lane ahead.
 */
using System;
using System.IO;
using Example;
using TelriFen;
using TelriFen.Client;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The run, typed into the example: play, controls, laddoos, power-ups, obstacles, savers,
    /// pause, revive and result. The track is the example's: piece one (0-300) has the tutorial
    /// triggers, 3 yellow, 3 orange and 3 white laddoos from z 25, a blaster at 110, a double bonus
    /// at 120 and a wall in the middle lane at 200; piece two (300-600) has a shield at 310, a
    /// speed boost at 320, a double bonus at 330, 60 yellow laddoos from 340, 5 orange from 470, a
    /// farmer at 500 and a haystack in the left lane at 520. SkipTo puts the runner further on
    /// along its lane, so a test does not wait for the stretch before.
    /// </summary>
    [Collection("Client")]
    public class RunTests
    {
        static MainGameX Game { get { return MainGameX.Instance; } }

        static HumanX Hero { get { return MainGameX.Instance.Human; } }

        /// <summary>
        /// Read again on each use, so it gives the runner's position after every wait.
        /// </summary>
        static Vector3 At { get { return Hero.GameObject.transform.position; } }

        /// <summary>
        /// A new scene with these saved values (balance -1 keeps the saved one), then Play and the
        /// classmate screen's 3 s: the run is on at z 0.
        /// </summary>
        static void Play(bool tutorial, int balance = -1, int lifeSavers = 0, int laddooSavers = 0)
        {
            // SaveTutorials 0 asks for the tutorial run and 1 skips it; ResetCost 200 puts back
            // the starting revive cost, which each revive doubles.
            PlayerPrefs.SetInt("SaveTutorials", tutorial ? 0 : 1);
            PlayerPrefs.SetInt("LifeSaver", lifeSavers);
            PlayerPrefs.SetInt("LaddooSaver", laddooSavers);
            PlayerPrefs.SetInt("ResetCost", 200);
            ClientBoot.FreshScene();
            if (balance >= 0)
                Game.ProfileInfo.SetLaddooCount(Game.ProfileInfo.GetTotalLaddoosOverall() - balance, false);
            Program.Execute("click BtnPlay");
            // 3.2 s covers the 3 s screen shown before the run starts.
            Program.Execute("wait 3.2");
        }

        static void SkipTo(float z)
        {
            // Only z changes, so the runner keeps its lane and height.
            Hero.GameObject.transform.position = new Vector3(At.x, At.y, z);
        }

        static void Wait(float seconds)
        {
            // The invariant culture writes the decimal point as a dot, so 1.5 is typed as "1.5" on
            // any machine.
            Program.Execute("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Puts the runner 10 before the obstacle at z in its lane and runs 1.5 s: into it, and on
        /// to the revive offer unless something saves the runner.
        /// </summary>
        static void RunInto(float z)
        {
            // At the forward speed of 10 asserted at the start of a run, 10 units take about a
            // second, and the other half second lets the hit end the run.
            SkipTo(z - 10);
            Wait(1.5f);
        }

        static bool Shown(string path)
        {
            // GameObject.Find skips inactive objects, so a hidden or missing object counts as not
            // shown.
            GameObject o = GameObject.Find(path);
            return o != null && Scene.OnScreen(o.transform);
        }

        static string Text(string path)
        {
            return GameObject.Find(path).GetComponent<UILabel>().text;
        }

        static string ProfileFile { get { return Path.Combine(Application.persistentDataPath, "profiledata.xml"); } }

        /// <summary>
        /// A value of profiledata.xml, as the next start of the program reads it; 0 without one.
        /// </summary>
        static int Saved(string element)
        {
            // With no file, or no such element, the result is 0; the // XPath finds the element at
            // any depth, and its text is parsed as an int.
            if (!File.Exists(ProfileFile))
                return 0;
            var doc = new System.Xml.XmlDocument();
            doc.Load(ProfileFile);
            System.Xml.XmlNode node = doc.SelectSingleNode("//" + element);
            return node == null ? 0 : int.Parse(node.InnerText);
        }

        /// <summary>
        /// Saved data that the next scene reads: the profile's laddoos, high score and games played.
        /// </summary>
        static void SaveProfile(int laddoos, int highScore, int gamesPlayed)
        {
            // Replaces the whole file with these three elements only.
            File.WriteAllText(ProfileFile, string.Format("<root><Laddoos>{0}</Laddoos><HighScore>{1}</HighScore><GamesPlayed>{2}</GamesPlayed></root>", laddoos, highScore, gamesPlayed));
        }

        /// <summary>
        /// What the commands print (Debug.Log lines among it).
        /// </summary>
        static string Output(params string[] commands)
        {
            return ClientBoot.Logged(() =>
            {
                foreach (string command in commands)
                    Program.Execute(command);
            });
        }

        /// <summary>
        /// Copies of a laddoo of that tag, in the runner's lane from 3 ahead, 2 apart.
        /// </summary>
        static void LaddoosAhead(string tag, int count)
        {
            // The first object found with the tag is the template; copies go at height 1 from z +
            // 3, 2 apart, so 3 copies with the runner at z 50 land at 53, 55 and 57.
            GameObject laddoo = GameObject.FindGameObjectWithTag(tag);
            for (int i = 0; i < count; i++)
                UnityEngine.Object.Instantiate(laddoo, new Vector3(At.x, 1, At.z + 3 + 2 * i), Quaternion.identity);
        }

        [Fact]
        public void PlayStartsATutorialRunThatShowsItsHintsEndsTheTutorialAndSpeedsUpOnceALevel()
        {
            // Balance 200 and one stored life saver, yet the tutorial run's HUD has no
            // LifeBooster.
            Play(tutorial: true, balance: 200, lifeSavers: 1);
            Assert.True(GameObject.Find("GameScreen").activeInHierarchy);
            Assert.Null(GameObject.Find("Main Menu/MainMenu"));
            Assert.Null(GameObject.Find("HUD/LifeBooster"));
            // After 2.2 s the first hint is up and the run moves at 10 along z.
            Wait(2.2f);
            Assert.True(Shown("Tutorial/TuteLeft"));
            Assert.Equal(10, Hero.GameObject.rigidbody.velocity.z);

            // At 125, past the double bonus, the closing hint shows and the tutorial is saved as
            // done.
            SkipTo(125);
            Wait(1);
            Assert.True(Shown("Tutorial/TuteInfo"));
            Assert.Equal(1, PlayerPrefs.GetInt("SaveTutorials"));

            // The level-up falls due while the revive offer shows, and comes when the run goes on.
            Program.Execute("swipe left");
            // The left lane lines the runner up with the haystack at 520, and after 14 s the run
            // is still at level 1.
            Wait(14);
            Assert.Equal(1, Hero.CurrentLevel);
            RunInto(520);
            Wait(1.5f);
            // The revive lets the run go on, and within 0.3 s level 2 raises the forward speed
            // from 10 to 12.
            Program.Execute("click BtnReviveByLaddoo");
            Wait(0.3f);
            Assert.Equal(2, Hero.CurrentLevel);
            Assert.Equal(12, Hero.GameObject.rigidbody.velocity.z);
        }

        [Fact]
        public void SwipesChangeLaneJumpAndSlide()
        {
            Play(tutorial: false);
            // Lanes are 2.5 apart: one left from the middle gives -2.5, and two rights from there
            // give 2.5.
            Program.Execute("swipe left");
            Wait(0.3f);
            Assert.Equal(-2.5f, At.x);
            Program.Execute("swipe right");
            Wait(0.3f);
            Assert.Equal(0, At.x);
            Program.Execute("swipe right");
            Wait(0.3f);
            Assert.Equal(2.5f, At.x);

            // A jump is under way and above 0.3 after 0.2 s, and over, back at y 0, after another
            // second; a slide is over within a second.
            Program.Execute("swipe up");
            Wait(0.2f);
            Assert.True(Game.Controller.IsJumping() && At.y > 0.3f);
            Wait(1);
            Assert.False(Game.Controller.IsJumping());
            Assert.Equal(0, At.y);

            Program.Execute("swipe down");
            Assert.True(Game.Controller.IsSliding());
            Wait(1);
            Assert.False(Game.Controller.IsSliding());
        }

        [Fact]
        public void ALaneShiftEndsASlideAndAJumpOrSlideAskedForDuringTheOtherWaitsItsTurn()
        {
            Play(tutorial: false);
            CapsuleCollider body = Hero.GameObject.GetComponent<CapsuleCollider>();
            // A lane change in mid-slide ends the slide and gives the collider its full height of
            // 2 again.
            Program.Execute("swipe down");
            Program.Execute("swipe left");
            Wait(0.3f);
            Assert.False(Game.Controller.IsSliding());
            Assert.Equal(2, body.height);

            // A slide asked for in mid-jump waits for the jump, which keeps its 0.02 height; 0.5 s
            // later the slide runs at height 0.7.
            Program.Execute("swipe up");
            Program.Execute("swipe down");
            Assert.True(Game.Controller.IsJumping() && !Game.Controller.IsSliding());
            Assert.Equal(0.02f, body.height);
            Wait(0.5f);
            Assert.True(!Game.Controller.IsJumping() && Game.Controller.IsSliding());
            Assert.Equal(0.7f, body.height);

            Wait(1);
            // The other way round, a jump asked for in mid-slide takes over within 0.1 s.
            Program.Execute("swipe down");
            Program.Execute("swipe up");
            Wait(0.1f);
            Assert.True(Game.Controller.IsJumping() && !Game.Controller.IsSliding());
            Assert.Equal(0.02f, body.height);
        }

        [Fact]
        public void LaddoosCountOnTheHudAColourChangeBreaksTheComboAndAHundredInOneRunIsAnAchievement()
        {
            Play(tutorial: false);
            var collect100 = BaseObjX.World.Achievements.AchievementData[AchievementID.SingleGameCollect100Laddoos];
            // The collect-100 achievement is set back to InProgress, so only this run can complete
            // it.
            collect100.state = AchievementStates.InProgress;
            // From 325 the runner picks the 60 yellow laddoos from 340 and then the 5 orange from
            // 470; the change to orange leaves an orange combo of 5.
            SkipTo(325);
            Wait(15.5f);
            Assert.Equal(LadooMec.LaddooType.Orange, Hero.LaddooMec.LaddooPicked);
            Assert.Equal(5, LadooMec.LaddoosCombo);
            Assert.True(Game.GetLadooScore() >= 100);
            // The HUD labels must show the same laddoo count and score the game holds.
            Assert.Equal(Game.GetLadooScore().ToString(), Text("HUD/LblLaddoos"));
            Assert.Equal(Game.GetScore().ToString(), Text("HUD/LblScore"));
            Assert.True(Shown("LadooCombo/ComboOrange"));
            Assert.Equal(AchievementStates.Completed, collect100.state);
        }

        [Fact]
        public void PlayingWithKaliaCompletesItsAchievement()
        {
            // Called directly, with no run.
            BaseObjX.World.Achievements.OnPlayedWithCharacter("Kalia");
            Assert.Equal(AchievementStates.Completed, Game.AchievementsInfo.AchievementObjsMap[AchievementID.TotalGamePlayKalia].State);
        }

        [Fact]
        public void PowerUpsLastTheirDurationsAndTheCarpetNeedsAComboOfFour()
        {
            Play(tutorial: false);
            // With no combo yet, the carpet does not start a flight.
            Game.ActivateCarpet();
            Wait(0.3f);
            Assert.False(Game.Controller.IsFlying());
            // From 105 the runner picks the blaster at 110; it is still on a second before its
            // upgrade duration ends and gone half a second after.
            SkipTo(105);
            Wait(0.6f);
            float blaster = Game.UpgradesInfo.GetDuration(UpgradeBase.UpgradeType.LaddooBlaster);
            Assert.True(Hero.IsBlasterAttached);
            Wait(blaster - 1);
            Assert.True(Hero.IsBlasterAttached);
            Wait(1.5f);
            Assert.False(Hero.IsBlasterAttached);

            SkipTo(305);
            // From 305 the runner takes the shield, the speed boost and the double bonus at 310 to
            // 330, and until the combo is built the carpet button stays hidden.
            Wait(2.8f);
            Assert.Equal(600, GameObject.Find("Track").transform.position.z);
            Assert.True(Hero.IsShieldAttached && Hero.IsShieldSpeedBoostAttached && Hero.IsDoubleBonusAttached);
            Assert.False(Shown("HUD/BtnCarpet"));
            Wait(1.3f);
            // 1.3 s later, the yellow laddoos from 340 have made a combo of at least four.
            Assert.True(LadooMec.LaddoosCombo >= 4);
            // The carpet spends the whole combo, attaches the magnet and lifts the runner above
            // 0.5; when the magnet's time ends the speed boost goes with it but the shield stays.
            Program.Execute("click BtnCarpet");
            Assert.True(Hero.IsMagnetAttached);
            Assert.Equal(0, LadooMec.LaddoosCombo);
            Wait(0.5f);
            Assert.True(At.y > 0.5f);
            Wait(Hero.magnetduration);
            Assert.False(Hero.IsMagnetAttached);
            Assert.False(Hero.IsShieldSpeedBoostAttached);
            Assert.True(Hero.IsShieldAttached);

            // Once the carpet is over, a blaster counts again.
            SkipTo(GameObject.Find("Track").transform.position.z + 105);
            // 105 past the track's current z puts the runner just before the blaster of the piece
            // at that position.
            Wait(0.6f);
            Assert.True(Hero.IsBlasterAttached);
        }

        [Fact]
        public void ObstaclesEndTheRunAndAFarmerHitCountsASlideKnocksTheHaystackAside()
        {
            // 2000 covers all three revives, whose costs double from 200: 200 + 400 + 800 = 1400.
            Play(tutorial: false, balance: 2000);
            RunInto(200);
            Assert.False(Game.IsGameRunning);
            Assert.True(Shown("Revive/Anchor - Center/RevivePanel"));

            Program.Execute("click BtnReviveByLaddoo");
            // Running into the farmer also ends the run, and the hit counts one villager.
            RunInto(500);
            Assert.False(Game.IsGameRunning);
            Assert.Equal(1, Hero.HitVillagersCount);

            Program.Execute("click BtnReviveByLaddoo");
            // The left lane leads into the haystack at 520.
            Program.Execute("swipe left");
            RunInto(520);
            Assert.False(Game.IsGameRunning);

            Program.Execute("click BtnReviveByLaddoo");
            // After this revive, a slide from 515 under the haystack knocks it out of the left
            // lane at -2.5 and the run goes on.
            GameObject haystack = GameObject.Find("Track2/Haystack");
            SkipTo(515);
            Program.Execute("swipe down");
            Wait(0.8f);
            Assert.True(Game.IsGameRunning);
            Assert.NotEqual(-2.5f, haystack.transform.position.x);

            // Leaving through the pause menu must add exactly this run's one farmer hit to the
            // saved count.
            int villagers = Saved("HitVillagersCount");
            Program.Execute("click BtnPause");
            Program.Execute("click InGameMenu/BtnMainMenu");
            Assert.Equal(villagers + 1, Saved("HitVillagersCount"));
        }

        [Fact]
        public void TheSaverButtonsSpendAStoredSaverAndNoLaddoos()
        {
            // With one saver of each kind stored, both buttons show; each click spends its stored
            // saver and leaves the 500 laddoos, and the life saver then carries the runner through
            // the wall at 200.
            Play(tutorial: false, balance: 500, lifeSavers: 1, laddooSavers: 1);
            Assert.True(Shown("HUD/LifeBooster"));
            Assert.True(Shown("HUD/LaddooBooster"));
            Program.Execute("click HUD/LifeBooster");
            Program.Execute("click HUD/LaddooBooster");
            Assert.Equal(0, PlayerPrefs.GetInt("LifeSaver"));
            Assert.Equal(0, PlayerPrefs.GetInt("LaddooSaver"));
            Assert.Equal(500, Game.ProfileInfo.GetTotalLaddoosOverall());
            RunInto(200);
            Assert.True(Game.IsGameRunning);
        }

        [Fact]
        public void ThePauseMenuPausesResumesRestartsTogglesSoundSharesAndLeadsToTheMenuEscapeToTheQuitPrompt()
        {
            // Both settings start at 1 so the pause menu's buttons turn each off.
            PlayerPrefs.SetFloat("Music", 1);
            PlayerPrefs.SetFloat("Sound", 1);
            Play(tutorial: false);
            Program.Execute("click BtnPause");
            // After 1.2 s the pause has stopped time and its menu is on screen.
            Wait(1.2f);
            Assert.Equal(0, Time.timeScale);
            Assert.True(Shown("GameScreen/InGameMenu"));
            float z = At.z;

            Program.Execute("click InGameMenu/BtnMusic");
            Program.Execute("click InGameMenu/BtnSfx");
            Assert.Equal(0, PlayerPrefs.GetFloat("Music"));
            Assert.Equal(0, PlayerPrefs.GetFloat("Sound"));
            Assert.Null(GameObject.Find("InGameMenu/BtnMusic/sbPlus"));
            Assert.Contains("FB.Login", Output("click InGameMenu/BtnPosttoFacebook"));

            // Resume restores time scale 1, so the runner moves more than 5 in a second.
            Program.Execute("click InGameMenu/BtnResume");
            Wait(1);
            Assert.Equal(1, Time.timeScale);
            Assert.True(At.z > z + 5);
            Assert.True(RevivePanelScript.Bheemrig.enabled);

            // Restart runs time again and puts the runner back near z 0.
            Program.Execute("click BtnPause");
            Program.Execute("click InGameMenu/BtnRestart");
            Wait(0.5f);
            Assert.Equal(1, Time.timeScale);
            Assert.True(Game.IsGameRunning && At.z < 10);

            // Escape during a run brings up the quit prompt and ends the game.
            Program.Execute("key Escape");
            Wait(1.1f);
            Assert.True(Shown("Main Menu/QuitPanel"));
            Assert.True(Game.IsGameOver);
        }

        [Fact]
        public void ARevivePaysItsCostAndTheRunGoesOnWithTooFewLaddoosTheStoreOpens()
        {
            // With 500 and a first revive cost of 200, the balance and the saved Laddoos become
            // 300, and the run goes on past the wall.
            Play(tutorial: false, balance: 500);
            RunInto(200);
            Assert.Equal("200", Text("RevivePanel/ReviveCost"));
            Program.Execute("click BtnReviveByLaddoo");
            Wait(1);
            Assert.True(Game.IsGameRunning && At.z > 205);
            Assert.Equal(300, Game.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal(300, Saved("Laddoos"));

            RunInto(500);
            // The second offer costs 400, more than the 300 left, so the click prints the
            // not-enough message, opens the store and charges nothing.
            Assert.Equal("400", Text("RevivePanel/ReviveCost"));
            Assert.Contains("not enough ladoos", Output("click BtnReviveByLaddoo", "wait 1.2"));
            Assert.True(Shown("Main Menu/StorePanel"));
            Assert.False(Game.IsGameRunning);
            Assert.Equal(300, Game.ProfileInfo.GetTotalLaddoosOverall());
        }

        [Fact]
        public void TheResultShowsTheRunSavesItAndPlayAgainOrTheMenuFollow()
        {
            // With LocalSessionCount at 9, skipping the revive is expected to print the rate-us
            // popup.
            PlayerPrefs.SetInt("LocalSessionCount", 9);
            // Saved profile: 100 laddoos, high score 10 and 3 games played.
            SaveProfile(100, 10, 3);
            Play(tutorial: false, balance: 100);
            // From 20 the runner picks the 9 laddoos from 25 and ends at the wall with score 75,
            // which beats 10 and shows as New; 100 + 9 = 109 laddoos and 3 + 1 = 4 games are
            // saved.
            SkipTo(20);
            Wait(5.2f);
            RunInto(200);
            string skip = Output("click BtnReviveSkip", "wait 1");
            Assert.Contains("Rate-us popup", skip);
            Assert.Equal("75", Text("GameResultPanel/CurrentScore"));
            Assert.Equal("75", Text("GameResultPanel/HighScore"));
            Assert.Equal("New", Text("GameResultPanel/NewScore"));
            Assert.Equal("109", Text("GameResultPanel/TotalLaddoos"));
            Assert.Equal(75, Saved("HighScore"));
            Assert.Equal(4, Saved("GamesPlayed"));
            Assert.Equal(109, Saved("Laddoos"));

            // Play again shows the loading state and exactly one of the two promo buttons.
            Program.Execute("click BtnPlayAgain");
            Assert.True(Shown("ReloadPanel/Loading"));
            Assert.True(Shown("ReloadPanel/BtnDiwaliBlast") != Shown("ReloadPanel/BtnBangBang"));
            Wait(3.2f);
            // A later reload, as BtnPlayAgain starts it, keeps its loading state for its own 3 s.
            Reload.ref_reload.ReloadtimeTrue();
            // A second into the later reload its loading state still shows, so it keeps the full 3
            // s.
            Wait(1);
            Assert.True(Shown("ReloadPanel/Loading"));
            Wait(2.3f);
            // The reload button starts a new run near z 0 with score 0; 2.5 s on, the 3 yellow
            // laddoos from 25 are counted.
            Program.Execute("click ReloadPanel/BtnReload");
            Wait(0.5f);
            Assert.True(Game.IsGameRunning && At.z < 10);
            Assert.Equal(0, Game.GetScore());
            Wait(2.5f);
            Assert.Equal(3, Game.GetLadooScore());

            // After skipping this revive, the result's menu button prints the interstitial and
            // returns to the main menu's Play button.
            RunInto(200);
            Program.Execute("click BtnReviveSkip");
            Assert.Contains("Ads: interstitial", Output("click BtnGameResultMainMenu"));
            Assert.True(Shown("Main Menu/MainMenu/Anchor - Center/MenuPanel/BtnPlay"));
        }

        [Fact]
        public void CombosBuildFromThreeBreakOnAColourChangeDecayEveryTenSecondsAndTheCarpetAddsNoneAgain()
        {
            Play(tutorial: false);
            // Two yellow make a combo of 2 but leave the total at 0: laddoos go into the total
            // only once a combo reaches three, and then all of them, so three more make 5.
            Program.Execute("swipe left");
            Wait(0.3f);
            LaddoosAhead("YellowLaddoo", 2);
            Wait(0.8f);
            Assert.Equal(2, LadooMec.LaddoosCombo);
            Assert.Equal(0, LadooMec.TotalLaddoos);
            LaddoosAhead("YellowLaddoo", 3);
            Wait(1);
            Assert.Equal(5, LadooMec.LaddoosCombo);
            Assert.Equal(5, LadooMec.TotalLaddoos);
            // Score 70 is 5 and 5 for the first two, then 15, 20 and 25 as the combo reaches 3, 4
            // and 5.
            Assert.Equal(5 + 5 + 15 + 20 + 25, Game.GetScore());

            // One orange breaks the yellow combo back to 1 and the total stays 5; four more orange
            // make a combo of 5 and a total of 10.
            LaddoosAhead("OrangeLaddoo", 1);
            Wait(0.6f);
            Assert.Equal(LadooMec.LaddooType.Orange, Hero.LaddooMec.LaddooPicked);
            Assert.Equal(1, LadooMec.LaddoosCombo);
            Assert.Equal(5, LadooMec.TotalLaddoos);
            LaddoosAhead("OrangeLaddoo", 4);
            Wait(1);
            Assert.Equal(5, LadooMec.LaddoosCombo);
            Assert.Equal(10, LadooMec.TotalLaddoos);

            // Ten seconds with no pickup take the combo down by one to 4, and MainScore follows
            // it.
            Wait(10);
            Assert.Equal(4, LadooMec.LaddoosCombo);
            Assert.Equal(4, LadooMec.MainScore);
            Assert.Equal(10, LadooMec.TotalLaddoos);

            // The combo's laddoos are in the total already when the carpet takes the combo.
            Program.Execute("click BtnCarpet");
            // The carpet leaves the total of 10 as it was.
            Assert.True(Hero.IsMagnetAttached);
            Assert.Equal(10, LadooMec.TotalLaddoos);
        }

        [Fact]
        public void APickupWithoutAnEffectIsCollectedWithoutAnError()
        {
            Play(tutorial: false);
            // With the double bonus's destruction effect removed, picking it up from 115 must
            // still attach it and write nothing naming PickUpScript to stderr.
            GameObject.Find("Track/DoubleBonus").GetComponent<PickUpScript>().PfDestructionFx = null;
            var errors = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(errors);
            try
            {
                SkipTo(115);
                Wait(1);
            }
            finally
            {
                // The finally block puts the original stderr back even if the wait throws.
                Console.SetError(stderr);
            }
            Assert.True(Hero.IsDoubleBonusAttached);
            Assert.DoesNotContain("PickUpScript", errors.ToString());
        }

        [Fact]
        public void TheReviveCostDoublesAndTheGateTakesExactlyTheCostButNotLess()
        {
            // 600 pays 200 and then 400 exactly, leaving 0, and the saved cost doubles after each
            // revive.
            Play(tutorial: false, balance: 600);
            RunInto(200);
            Program.Execute("click BtnReviveByLaddoo");
            Assert.Equal(400, Game.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal(400, PlayerPrefs.GetInt("ResetCost"));

            RunInto(500);
            Program.Execute("click BtnReviveByLaddoo");
            Assert.True(Game.IsGameRunning);
            Assert.Equal(0, Game.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal(800, PlayerPrefs.GetInt("ResetCost"));

            Program.Execute("swipe left");
            // At 800 with 0 laddoos the revive is refused, the run stays over, and the saved cost
            // goes back to 200.
            RunInto(520);
            Program.Execute("click BtnReviveByLaddoo");
            Assert.False(Game.IsGameRunning);
            Assert.Equal(0, Game.ProfileInfo.GetTotalLaddoosOverall());
            Assert.Equal(200, PlayerPrefs.GetInt("ResetCost"));
        }

        [Fact]
        public void ALaddooSaverKeepsTheStreakThroughOneOtherColourALifeSaverTakesOneHitWhileItLasts()
        {
            Play(tutorial: false, balance: 200, lifeSavers: 2, laddooSavers: 1);
            Program.Execute("swipe left");
            Wait(0.3f);
            LaddoosAhead("YellowLaddoo", 3);
            Wait(1);
            // The laddoo saver is used after three yellow: one orange keeps the yellow combo of 3,
            // and a second orange breaks it to 1.
            Program.Execute("click HUD/LaddooBooster");
            LaddoosAhead("OrangeLaddoo", 1);
            Wait(0.6f);
            Assert.Equal(LadooMec.LaddooType.Yellow, Hero.LaddooMec.LaddooPicked);
            Assert.Equal(3, LadooMec.LaddoosCombo);
            LaddoosAhead("OrangeLaddoo", 1);
            Wait(0.6f);
            Assert.Equal(1, LadooMec.LaddoosCombo);

            // Back in the middle lane, the life saver takes the hit at the wall at 200 but not the
            // farmer at 500.
            Program.Execute("swipe right");
            Program.Execute("click HUD/LifeBooster");
            RunInto(200);
            Assert.True(Game.IsGameRunning);
            RunInto(500);
            Assert.False(Game.IsGameRunning);

            // After the revive a second life saver is used, and once the Start upgrade's duration
            // plus 0.2 s has passed, the haystack ends the run.
            Program.Execute("click BtnReviveByLaddoo");
            Program.Execute("click HUD/LifeBooster");
            Program.Execute("swipe left");
            Wait(Game.UpgradesInfo.GetDuration(UpgradeBase.UpgradeType.Start) + 0.2f);
            RunInto(520);
            Assert.False(Game.IsGameRunning);
        }

        [Fact]
        public void TheEndOfARunIsFoldedIntoTheProfileOnceAndTheBestScoreStays()
        {
            // From 50 laddoos, high score 1000 and 2 games, leaving through the pause menu saves
            // 59 laddoos and 3 games, and the best score stays at 1000.
            SaveProfile(50, 1000, 2);
            Play(tutorial: false);
            SkipTo(20);
            Wait(5.2f);
            Program.Execute("click BtnPause");
            Program.Execute("click InGameMenu/BtnMainMenu");
            Assert.Equal(59, Saved("Laddoos"));
            Assert.Equal(3, Saved("GamesPlayed"));
            Assert.Equal(1000, Saved("HighScore"));

            // A second game-over call leaves the save as it was, and the run's laddoo score stays
            // 9.
            Game.SetGameOver(true);
            Assert.Equal(59, Saved("Laddoos"));
            Assert.Equal(3, Saved("GamesPlayed"));
            Assert.Equal(9, Game.GetLadooScore());
        }
    }
}
