/*
 * Builds every object of the scene as inactive roots with children. It attaches game scripts and
 * sets their inspector fields through Add's callbacks, which run at once, so a builder can use
 * only the objects and static fields that earlier builders have set. BuildObjects fixes that
 * order: service objects first, then the ring menu, the UI tree with its menu panels and in-game
 * screen, the scene and game scripts, camera, hero and track, and last WireMenu, which fills
 * references that cross between these areas. ButtonMessage lets a button call a named method on
 * another script.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using KiiCorp.Cloud.Unity;
using TelriFen;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The objects of the game's one scene. Roots are switched on in the order they are made here;
    /// the UI root comes last because its init looks up the world, the game, the hero, the camera
    /// and the ring menu. Hidden panels wait at y 1600, as the game hides them.
    /// </summary>
    public static partial class Scene
    {
        /// <summary>
        /// Scene.OnScreen treats y 1600 or more, on an object or any parent, as out of view, so
        /// panels built at this height count as hidden.
        /// </summary>
        const float Hidden = 1600;

        /// <summary>
        /// These statics carry objects from the builder that makes them to the builders and
        /// WireMenu that read them later in the same Build.
        /// </summary>
        static GameObject sceneRoot, mainGame, cameraRig, hero, ring, gameUI;
        static GameObject mainMenuRoot, menuPanel, anchorCenter, anchorTopLeft, anchorTutorial, tapToPlay;
        static GameObject storePanel, achievementsPanel, optionsPanel, gameResult, gameResultPanel, revive, revivePanel;
        static GameObject leaderBoard, characterPanel, upgradesPanel, creditsPanel, quitPanel, classmateScreen;
        static GameObject lifeBooster, laddooBooster, reloadPanel, tutorialHint;
        /// <summary>
        /// Kept so WireMenu can hand it to each revive button.
        /// </summary>
        static GoogleMobileAdsDemoScript adScript;
        /// <summary>
        /// Made in BuildHome and passed to every InteractiveConsole, SceneScript and pause button,
        /// so BuildUi must run before any of those.
        /// </summary>
        static UILabel playerName, connectLabel;
        static InGameMenuScript pauseMainMenu;
        static CharacterScript characterScript;
        /// <summary>
        /// Taken from the leaderboard back button and given to the revive panel in WireMenu.
        /// </summary>
        static UnityLeaderboard leaderboardService;
        static MainMenuCenterPoint centerPoint;
        /// <summary>
        /// MenuHome appends to this list and Tab appends to the tab list; WireMenu then fills their
        /// panel fields in one pass.
        /// </summary>
        static readonly List<MenuHomeScript> menuHomeButtons = new List<MenuHomeScript>();
        static readonly List<MainMenuNew> tabs = new List<MainMenuNew>();

        static void BuildObjects()
        {
            // Build may run again on each level load, so the lists are emptied first; otherwise
            // the second build would also wire objects from the first.
            menuHomeButtons.Clear();
            tabs.Clear();

            // Roots in the order they are switched on.
            sceneRoot = Obj("SceneScript");
            mainGame = Obj("MainGame");
            GameObject pause = Obj("MainPauseGame");
            GameObject curves = Obj("_CurveChangeManager");
            GameObject plugins = Obj("PluginManager");
            GameObject ads = Obj("GoogleMobileAds");
            GameObject gpgs = Obj("GPGS");
            GameObject billing = Obj("InAppBilling");
            GameObject push = Obj("KiiPushPlugin");
            cameraRig = Obj("Main Camera");
            hero = Obj("ChotaBheem");
            // The ring root sits at x 1000, far from the track at x 0, the effects at x 100 and
            // the NPCs at x -100.
            ring = Obj("ChotaBheemMainMenuTests01", null, 1000, 0, 0);
            GameObject track = Obj("Track");
            gameUI = Obj("GameUI");

            // MainPauseGame, and services found by Instance; CurveChanger finds its manager by name.
            Add<MainPauseGame>(pause);
            Add<CurveChangerManager>(curves);
            Add<FlurryScript>(plugins);
            Add<PluginManager>(plugins);
            adScript = Add<GoogleMobileAdsDemoScript>(ads);
            // A blank prefab fills the login field.
            Add<GPGSScript>(gpgs, g => g.prefabGPLogin = Prefab("GPLogin"));
            Add<Demo_IAB>(billing);
            Add<KiiPushPlugin>(push);

            // Order matters because each Add callback runs immediately. BuildUi sets playerName,
            // connectLabel, the menu panels and the boosters before BuildSceneScript and WireMenu
            // read them. BuildCamera runs after BuildMainGame, but MainCamera is only the root
            // object and needs no children yet. WireMenu and BuildMenuTabs come after every panel
            // and tab exists.
            BuildRing();
            BuildUi();
            BuildSceneScript();
            BuildMainGame();
            BuildCamera();
            BuildHero();
            BuildTrack(track);
            BuildNpcs();
            BuildEffects();
            WireMenu();
            BuildMenuTabs();
            BuildRun();
        }

        // SceneScript: the world is made in its OnEnable; DevX looks for "DebugHud" at that moment.
        static void BuildSceneScript()
        {
            // A UITextList, so Show prints the lines written to it.
            Add<UITextList>(Obj("DebugHud", sceneRoot));
            // The same console is passed to SceneScript as fbint, and both get the two labels made
            // in BuildHome.
            InteractiveConsole fb = Add<InteractiveConsole>(sceneRoot, c => { c.PlayerName = playerName; c.conntLabel = connectLabel; });
            Add<SceneScript>(sceneRoot, s => { s.fbint = fb; s.PlayerName = playerName; s.conntLabel = connectLabel; });
        }

        // MainGameScript: the run state and saved data, on an object of its own.
        static void BuildMainGame()
        {
            // Lane numbers agree with the width: 3 lanes of 2.5 make the 7.5 track width, which
            // the track triggers also span.
            Add<MainGameScript>(mainGame, m =>
            {
                // The rig root, not the child that carries the Camera.
                m.MainCamera = cameraRig;
                m.ClipBackgroundMusic = Clip("BackgroundMusic");
                MainGameDef d = m.MainGameDef;
                d.TrackLength = 300;
                d.TrackWidth = 7.5f;
                d.NumberOfLanes = 3;
                d.LaneWidth = 2.5f;
                d.EnableHurdles = d.EnableVehicles = d.EnableLaddoos = d.EnablePickUps = true;
                d.MinLaddoos = 3;
                d.MaxLaddoos = 10;
                d.NoOfLaddoosForCarpet = 4;
                d.MultiplierMax = 10;
                d.DistanceForLevelUp = 500;
                d.ScoreFactor = 1;
            });
        }

        // CameraScript on the rig, the tagged Camera on its child (MainGameX, unitHUD, Camera.main).
        static void BuildCamera()
        {
            GameObject lens = Obj("Camera", cameraRig);
            // The tag puts this camera first in Scene.Cameras, so Tap tries it before the ring and
            // UI cameras.
            lens.tag = "MainCamera";
            Add<Camera>(lens);
            Add<CameraScript>(cameraRig, c =>
            {
                // The camera rests 3 units above and 6 behind the rig, tilted 15 degrees about x.
                c.CameraPos = new Vector3(0, 3, -6);
                c.CameraDir = new Vector3(15, 0, 0);
                c.innerCameraTransform = lens.transform;
            });
        }

        // The runner: ControllerX needs the capsule, the rigid body and the Animator on a child;
        // HumanX needs LadooMec, 4 prefabs and 7 clips.
        static void BuildHero()
        {
            // Tagged so scripts that look for the hero by tag find it.
            hero.tag = "Hero";
            Add<Animator>(Obj("ChotaBheem_Rig", hero));
            Add<Rigidbody>(hero);
            // Centre 1, height 2 and radius 0.5 make the capsule span y 0 to 2 from the hero's
            // origin.
            Add<CapsuleCollider>(hero, c => { c.center = new Vector3(0, 1, 0); c.height = 2; c.radius = 0.5f; });
            Add<LadooMec>(hero);
            Add<HumanScript>(hero, h =>
            {
                HumanDef d = h.HumanDef;
                d.CheckUpdateJump = 0.1f;
                d.DurationDoubleBonus = 10;
                d.DurationMagnet = 10;
                d.DurationShield = 10;
                d.DurationShieldSpeedBoost = 5;
                d.MaxHp = 100;
                d.HealRegenAmount = 1;
                // Each prefab is built inactive and switched on after Engine.MakePrefab, so its
                // scripts stay asleep until a copy is made.
                h.ShieldFxPrefab = Prefab("ShieldFx", p => Add<FxScript>(p, f => f.multiplier = 1));
                h.PrefabMagnetCube = Prefab("MagnetCube", p =>
                {
                    p.tag = "Magnet";
                    // 7.5 wide matches the track width, so the magnet zone covers all three lanes,
                    // 4 high and 20 deep.
                    Add<BoxCollider>(p, c => { c.isTrigger = true; c.size = new Vector3(7.5f, 4, 20); });
                    Add<MagnetCubeScript>(p);
                });
                h.PrefabCarpet = Prefab("Carpet", p => Add<SkinnedMeshRenderer>(Obj("CarpetMesh", p)));
                h.PrefabBlasterCube = Prefab("BlasterCube", p =>
                {
                    p.tag = "BlasterCollider";
                    // The same 7.5 by 4 by 20 box as the magnet cube, but tagged BlasterCollider.
                    Add<BoxCollider>(p, c => { c.isTrigger = true; c.size = new Vector3(7.5f, 4, 20); });
                    Add<BlastersScript>(p, b =>
                    {
                        // Each colour gets its own particle prefab from Effect.
                        b.blasterefforange = Effect("BlastOrange");
                        b.blastereffwhite = Effect("BlastWhite");
                        b.blastereffyellow = Effect("BlastYellow");
                    });
                });
                h.ClipLaddooEating = Clip("LaddooEating");
                h.ClipPickup = Clip("Pickup");
                h.ClipPickupOver = Clip("PickupOver");
                h.ClipActivateCarpet = Clip("ActivateCarpet");
                h.ClipHitObstacle = Clip("HitObstacle");
                h.ClipHitHaystack = Clip("HitHaystack");
                h.ClipComboBreak = Clip("ComboBreak");
            });
            Add<ControllerScript>(hero, c =>
            {
                c.ControllerDef.MaxXVelocity = 15;
                c.ControllerDef.MaxYVelocity = 6;
                c.ControllerDef.MaxLevel = 5;
                c.ControllerDef.LevelUpTime = 20;
                // Five entries, one per level up to MaxLevel 5. The boosted speed is 5 higher at
                // each level: level 1 goes 10 to 15, level 5 goes 18 to 23.
                c.MaxVelocity = new float[] { 10, 12, 14, 16, 18 };
                c.MaxVelocityWithBoost = new float[] { 15, 17, 19, 21, 23 };
            });
        }

        /// <summary>
        /// A particle effect that removes itself when done.
        /// </summary>
        static GameObject Effect(string name)
        {
            // Each call makes a separate prefab: a one-second particle system that does not loop,
            // with AutoDestructParticleSystem beside it.
            return Prefab(name, p =>
            {
                Add<ParticleSystem>(p, s => { s.loop = false; s.duration = 1; });
                Add<AutoDestructParticleSystem>(p);
            });
        }

        // A short stretch of track: the start and tutorial triggers (ControllerX), laddoos
        // (LaddooScript, LadooMec), two pickups (HumanX, PickUpScript), an obstacle (HumanX) and
        // the ground, bent by CurveChanger.
        static void BuildTrack(GameObject track)
        {
            // The ground sits half a unit below the track's origin, with its surface at y 0 where
            // the hero's capsule starts.
            Add<MeshRenderer>(Obj("Ground", track, 0, -0.5f, 100));
            Add<CurveChanger>(track);
            // Default triggers are 7.5 by 4 by 1, the whole track width, so the runner crosses
            // each one in any lane. Their z positions run 5, 20, 40, 60, 80, 100 and 130.
            Trigger("TrackStart", track, 5, "TrackStart");
            Trigger("TuteLeft", track, 20, "TuteLeft");
            Trigger("TuteRight", track, 40, "TuteRight");
            Trigger("TuteJump", track, 60, "TuteJump");
            Trigger("TuteSlide", track, 80, "TuteSlide");
            Trigger("Tute3Laddoos", track, 100, "Tute3Laddoos");
            Trigger("TuteAppreciation", track, 130, "TuteAppreciation");
            GameObject sparkle = Effect("LaddooEffect");
            string[] colours = { "YellowLaddoo", "OrangeLaddoo", "WhiteLaddoo" };
            for (int c = 0; c < colours.Length; c++)
                for (int i = 0; i < 3; i++)
                {
                    // z = 25 + 20 c + 2 i puts yellow at 25, 27 and 29, orange at 45, 47 and 49,
                    // and white at 65, 67 and 69. Each is a 0.5 cube tagged with its colour and
                    // named, for example, YellowLaddoo1.
                    GameObject laddoo = Trigger(colours[c] + (i + 1), track, 25 + 20 * c + 2 * i, colours[c], 0.5f);
                    // All nine laddoos share one sparkle prefab.
                    Add<LaddooScript>(laddoo, l => l.ladooeffects = sparkle);
                }
            // Pickups are 1-unit cubes at z 110 and 120; their tags choose the pickup kind and
            // each gets its own destruction effect.
            Add<PickUpScript>(Trigger("Blaster", track, 110, "blaster", 1), p => p.PfDestructionFx = Effect("TntExplose_Y"));
            Add<PickUpScript>(Trigger("DoubleBonus", track, 120, "DoubleBonus", 1), p => p.PfDestructionFx = Effect("DoublebonusExplose_Y"));
            // 2.5 wide is one lane, so centred at x 0 the wall blocks only the middle lane. Its 3
            // height at y 1.5 spans 0 to 3.
            GameObject wall = Obj("Obstacle", track, 0, 1.5f, 200);
            wall.tag = "Death";
            Add<BoxCollider>(wall, c => c.size = new Vector3(2.5f, 3, 1));
        }

        /// <summary>
        /// Every trigger sits at x 0, y 1. A size of 0 chooses the full-width gate; any positive
        /// size makes a cube of that edge.
        /// </summary>
        static GameObject Trigger(string name, GameObject parent, float z, string tag, float size = 0)
        {
            GameObject o = Obj(name, parent, 0, 1, z);
            o.tag = tag;
            Add<BoxCollider>(o, c => { c.isTrigger = true; c.size = size > 0 ? new Vector3(size, size, size) : new Vector3(7.5f, 4, 1); });
            return o;
        }

        // The ring menu (MainMenuCenterPoint): its own camera, whose ray must hit the named
        // colliders; the tab groups and icons (MenuHomeX, found by name, kept active during runs
        // since the ring is); the player profiles (MainmenuWidgetTests).
        static void BuildRing()
        {
            // Ten units back from the ring's colliders, which sit at the four corners (±2, ±1.5)
            // with SpotPointer in the middle.
            Add<Camera>(Obj("RingCamera", ring, 0, 0, -10));
            Add<BoxCollider>(Obj("SpotPointer", ring));
            Add<BoxCollider>(Obj("Settings", ring, -2, 1.5f));
            Add<BoxCollider>(Obj("Player", ring, 2, 1.5f));
            Add<BoxCollider>(Obj("Store", ring, -2, -1.5f));
            Add<BoxCollider>(Obj("LeaderBoard", ring, 2, -1.5f));
            Add<Animation>(ring);
            Add<MainmenuWidgetTests>(ring);
            // The three profile objects are empty children found by name.
            GameObject profiles = Obj("Character", ring, 0, -3);
            Obj("ChhotaBheem_PlayerProfiles", profiles);
            Obj("Kalia_PlayerProfiles", profiles);
            Obj("Raju_PlayerProfiles", profiles);
            GameObject icons = Obj("TabIcons", ring, 0, 3);
            // Six group sprites, named group1 to group6.
            for (int i = 1; i <= 6; i++)
                Sprite("group" + i, icons);
            // Selected icons start disabled.
            foreach (string tab in new[] { "Character", "Upgrades", "Store", "Leaderboard", "CAchivements", "Options" })
                Sprite("Selected" + tab + "Icon", icons).enabled = false;
            foreach (string tab in new[] { "Character", "Upgrades", "Store", "Leaderboard", "Achivements", "Options" })
            {
                UISprite rotated = Sprite("Rotated" + tab + "Icon", icons);
                rotated.enabled = false;
                // Rotated icons start disabled, each with a full-turn rotation tween that is also
                // disabled.
                Add<TweenRotation>(rotated.gameObject, t => { t.to = new Vector3(0, 0, -360); t.enabled = false; });
            }
        }

        // PaneManagerScript on the UI root (named "GameUI" for unitHUD, with its camera): it looks
        // up the "GameScreen" and "Main Menu" panels below it.
        static void BuildUi()
        {
            // 720 UI units map to 2 world units, so a label at y 320 sits about 0.89 world units
            // above the root.
            gameUI.transform.localScale = new Vector3(2f / 720, 2f / 720, 2f / 720);
            // Orthographic, so UI positions do not shrink with depth.
            Add<Camera>(Obj("Camera - GameUI", gameUI), c => c.orthographic = true);
            GameObject gameScreen = Panel("GameScreen", gameUI).gameObject;
            mainMenuRoot = Panel("Main Menu", gameUI).gameObject;
            // Both panels are built just above, so their components exist when the callback runs.
            Add<PaneManagerScript>(gameUI, p =>
            {
                p.PanelGameScreen = gameScreen.GetComponent<UIPanel>();
                p.PanelMainMenu = mainMenuRoot.GetComponent<UIPanel>();
                // The message box prefab is a panel with a message label and an OK button whose
                // script answers clicks.
                p.PrefabMessageBox = Prefab("MessageBox", b =>
                {
                    Add<UIPanel>(b);
                    Label("Message", b);
                    Add<MessageBoxOKScript>(Button("BtnOK", b, "OK"));
                });
                p.ClipButtonClick = Clip("ButtonClick");
                p.ClipPanelBouncing = Clip("PanelBouncing");
                p.ClipOpenMenu = Clip("OpenMenu");
                p.ClipCloseMenu = Clip("CloseMenu");
            });
            BuildMainMenuPanels();
            BuildGameScreen(gameScreen);
        }

        /// <summary>
        /// A button with its caption; scripts that answer OnClick are added by the caller.
        /// </summary>
        static GameObject Button(string name, GameObject parent, string caption, float x = 0, float y = 0)
        {
            // The caption label sits on the same object as the UIButton, so Show lists it by the
            // button's path.
            GameObject o = Obj(name, parent, x, y);
            Add<UIButton>(o);
            Add<UILabel>(o, l => l.text = caption);
            return o;
        }

        static MenuHomeScript MenuHome(string name, GameObject parent, MenuHomeDef.ButtonTypes type, string caption, float x = 0, float y = 0)
        {
            // Registered for WireMenu, which later gives every home button the same menu panel
            // references.
            MenuHomeScript script = Add<MenuHomeScript>(Button(name, parent, caption, x, y), s => s.MenuHomeDef.ButtonType = type);
            menuHomeButtons.Add(script);
            return script;
        }

        // GameScreenScript (GameScreenX): the pause menu and button, wait screen, HUD, boosters,
        // tutorial hints and reload screen. Reload and PullBackIngameMenu ride on the screen.
        static void BuildGameScreen(GameObject screen)
        {
            // Fields set after Add still come before Awake, because the UI root stays inactive
            // until Build switches roots on.
            GameScreenScript s = Add<GameScreenScript>(screen);
            // Top right: 560 across and 320 up in UI units.
            Add<MenuButtonScript>(Button("BtnPause", screen, "Pause", 560, 320));

            // The pause menu waits hidden at y 1600 with a UIBouncer to bring it in.
            GameObject pause = Panel("InGameMenu", screen, 0, Hidden).gameObject;
            Add<UIBouncer>(pause);
            s.InGameMenu = pause.GetComponent<UIPanel>();
            // Kept so PullBackIngameMenu below can reach the main-menu pause button.
            pauseMainMenu = PauseButton("BtnMainMenu", pause, InGameMenuDef.ButtonTypes.BtnMainMenu, "Main menu", 100);
            PauseButton("BtnResume", pause, InGameMenuDef.ButtonTypes.BtnResume, "Resume", 150);
            PauseButton("BtnRestart", pause, InGameMenuDef.ButtonTypes.BtnRestart, "Restart", 50);
            PauseButton("BtnPosttoFacebook", pause, InGameMenuDef.ButtonTypes.BtnPosttoFacebook, "Share", 0);
            // Each sbPlus tick is a child of its button.
            Sprite("sbPlus", PauseButton("BtnMusic", pause, InGameMenuDef.ButtonTypes.BtnMusic, "Music", -50).gameObject);
            Sprite("sbPlus", PauseButton("BtnSfx", pause, InGameMenuDef.ButtonTypes.BtnSfx, "Sound", -100).gameObject);

            GameObject wait = Panel("WaitScreen", screen).gameObject;
            Label("Ready", wait, "Get ready!");
            s.InGameWaitScreen = wait.GetComponent<UIPanel>();

            GameObject hud = Panel("HUD", screen).gameObject;
            s.LblScore = Label("LblScore", hud, "0");
            s.LblLaddoos = Label("LblLaddoos", hud, "0");
            s.LblScore.transform.localPosition = new Vector3(-500, 320, 0);
            s.LblLaddoos.transform.localPosition = new Vector3(-500, 280, 0);
            s.ComboScoreHud = Obj("ComboScore", hud, 0, -100);
            Add<unitHUDforScore>(s.ComboScoreHud, u => u.Score2Move = Label("Score2Move", s.ComboScoreHud));
            s.BonusScoreHud = Obj("BonusScore", hud, 0, -100);
            Add<unitHUDforMainScore>(s.BonusScoreHud, u =>
            {
                u.bScore = Label("BonusLabel", s.BonusScoreHud);
                u.CurrentLaddos = Label("CurrentLaddos", s.BonusScoreHud);
            });
            GameObject combo = Obj("LadooCombo", hud, 25, 5);
            s.LadooCombo = Add<LadooMoveTextures>(combo, m =>
            {
                m.ladooTexOrange = Sprite("ComboOrange", combo).gameObject;
                m.ladooTexWhite = Sprite("ComboWhite", combo).gameObject;
                m.ladooTexYellow = Sprite("ComboYellow", combo).gameObject;
                m.labCount = Label("ComboCount", combo);
            });
            // The combo textures are switched off after the callback has stored them, so the
            // script still holds them.
            s.LadooCombo.ladooTexOrange.SetActive(false);
            s.LadooCombo.ladooTexWhite.SetActive(false);
            s.LadooCombo.ladooTexYellow.SetActive(false);
            // The three eating sprites are in the order yellow, orange, white, and start inactive.
            s.LadooEating = new[] { Eating("EatingYellow", hud), Eating("EatingOrange", hud), Eating("EatingWhite", hud) };
            // Every booster slider starts inactive.
            s.LifeSaverSlider = Slider("LifeSaverSlider", hud);
            s.LaddooSaverSlider = Slider("LaddooSaverSlider", hud);
            s.BlasterSlider = Slider("BlasterSlider", hud);
            s.LadooSlider = Slider("LadooSlider", hud);
            GameObject carpet = Button("BtnCarpet", hud, "Carpet", 500, -250);
            // The carpet counter is the combo script made just above.
            Add<MagicCarpet>(carpet, m => m.counter = s.LadooCombo);
            s.Carpet = carpet.GetComponent<UIButton>();
            // Switched off after GameScreenScript stores it in Carpet.
            carpet.SetActive(false);
            GameObject icons = Obj("LaddooIcons", hud);
            Add<LadduCollectionTests>(icons, l =>
            {
                l.orange = Sprite("IconOrange", icons).transform;
                l.yellow = Sprite("IconYellow", icons).transform;
                l.white = Sprite("IconWhite", icons).transform;
            });
            // Both boosters sit at the bottom left, each with its own Count label; WireMenu also
            // hands them to the ring menu and result panels.
            lifeBooster = Button("LifeBooster", hud, "Life saver", -560, -250);
            Add<LifeSaver>(lifeBooster, l => l.ingameLifeSaver = Label("Count", lifeBooster));
            laddooBooster = Button("LaddooBooster", hud, "Laddoo saver", -560, -300);
            Add<LaddoSaver>(laddooBooster, l => l.ingameLaddooSaver = Label("Count", laddooBooster));
            s.LifeBooster = lifeBooster;
            s.LaddooBooster = laddooBooster;
            s.LaddooBlastsMess = Label("BlastsMessage", hud, "Laddoo blast!").gameObject;
            s.LaddooBlastsMess.SetActive(false);
            GameObject tooltip = Obj("Tooltip", hud, 0, -200);
            Add<TooltipScript>(tooltip, t =>
            {
                t.tooltipLable = Label("TooltipLabel", tooltip, "Collect 3 laddoos of one colour");
                t.tooltipSprite = Sprite("TooltipSprite", tooltip).gameObject;
            });
            GameObject hints = Obj("Tutorial", hud, 0, 150);
            // All seven hints start inactive through Hint.
            s.TutorialMessages = new[]
            {
                Hint("TuteLeft", hints, "Swipe left"), Hint("TuteRight", hints, "Swipe right"),
                Hint("TuteSlide", hints, "Swipe down to slide"), Hint("TuteJump", hints, "Swipe up to jump"),
                Hint("Tute3Laddoos", hints, "Collect 3 laddoos of one colour"), Hint("TuteInfo", hints, "Well done!"),
                Hint("TuteEnd", hints, "Tutorial over"),
            };

            reloadPanel = Panel("ReloadPanel", screen).gameObject;
            s.ReloadPanel = reloadPanel;
            // The reload buttons are home buttons, so WireMenu wires them too.
            s.ReloadDiwali = MenuHome("BtnDiwaliBlast", reloadPanel, MenuHomeDef.ButtonTypes.DiwaliBlast, "Diwali Blast", -200).gameObject;
            s.ReloadBangBang = MenuHome("BtnBangBang", reloadPanel, MenuHomeDef.ButtonTypes.BangBang, "Bang Bang", 200).gameObject;
            s.ReloadLoading = Label("Loading", reloadPanel, "Loading...").gameObject;
            s.ReloadPlay = MenuHome("BtnReload", reloadPanel, MenuHomeDef.ButtonTypes.Reload, "Play", 0, -200).gameObject;
            // The reload panel is switched off after its children are made and stored.
            reloadPanel.SetActive(false);

            // quitPanel and menuPanel are already set, because BuildMainMenuPanels runs before
            // BuildGameScreen in BuildUi.
            Add<Reload>(screen, r => r.Quitplanel = quitPanel);
            Add<PullBackIngameMenu>(screen, p =>
            {
                p.ingmemenuscript = pauseMainMenu;
                p.quitpanel = quitPanel;
                p.mainmenupanel = menuPanel;
                p.laddoosaver = laddooBooster;
                p.lifesaver = lifeBooster;
            });
            // revive and gameResult also come from BuildMainMenuPanels.
            s.InGameRevive = revive.GetComponent<UIPanel>();
            s.InGameResult = gameResult.GetComponent<UIPanel>();
        }

        /// <summary>
        /// Each pause button gets its own InteractiveConsole sharing the two profile labels, at x 0
        /// and the given y.
        /// </summary>
        static InGameMenuScript PauseButton(string name, GameObject parent, InGameMenuDef.ButtonTypes type, string caption, float y)
        {
            GameObject o = Button(name, parent, caption, 0, y);
            Add<InteractiveConsole>(o, c => { c.PlayerName = playerName; c.conntLabel = connectLabel; });
            return Add<InGameMenuScript>(o, s => s.InGameMenuDef.ButtonType = type);
        }

        /// <summary>
        /// An inactive sprite with LadduEatingCode, returned as its object.
        /// </summary>
        static GameObject Eating(string name, GameObject parent)
        {
            UISprite sprite = Sprite(name, parent);
            Add<LadduEatingCode>(sprite.gameObject);
            sprite.gameObject.SetActive(false);
            return sprite.gameObject;
        }

        /// <summary>
        /// Sliders start inactive.
        /// </summary>
        static UISlider Slider(string name, GameObject parent)
        {
            UISlider slider = Add<UISlider>(Obj(name, parent));
            slider.gameObject.SetActive(false);
            return slider;
        }

        /// <summary>
        /// A label that starts inactive.
        /// </summary>
        static GameObject Hint(string name, GameObject parent, string text)
        {
            GameObject o = Label(name, parent, text).gameObject;
            o.SetActive(false);
            return o;
        }

        // MainMenuScript (MainMenuX): every panel it looks up by name must be active at load; the
        // tab panels wait at y 1600 and bounce in (UIBouncer) when opened.
        static void BuildMainMenuPanels()
        {
            // MainMenuScript goes on the root, and every panel it looks up is made below it as an
            // active object.
            Add<MainMenuScript>(mainMenuRoot);
            menuPanel = Panel("MainMenu", mainMenuRoot).gameObject;
            storePanel = TabPanel("StorePanel");
            achievementsPanel = TabPanel("Achievements");
            optionsPanel = TabPanel("OptionsPanel");
            gameResult = Panel("GameResult", mainMenuRoot).gameObject;
            // An active GameResult holds an anchor, which holds the panel hidden at y 1600; Show
            // lists GameResult but not the panel until it moves. The revive panel is built the
            // same way.
            gameResultPanel = Panel("GameResultPanel", Add<UIAnchor>(Obj("Anchor - Center", gameResult)).gameObject, 0, Hidden).gameObject;
            Add<UIBouncer>(gameResultPanel);
            revive = Panel("Revive", mainMenuRoot).gameObject;
            revivePanel = Panel("RevivePanel", Add<UIAnchor>(Obj("Anchor - Center", revive)).gameObject, 0, Hidden).gameObject;
            Add<UIBouncer>(revivePanel);
            leaderBoard = TabPanel("LeaderBoard");
            characterPanel = TabPanel("Character");
            upgradesPanel = TabPanel("Upgrades");
            creditsPanel = TabPanel("CreditsCenterPanel");
            // The quit panel is hidden like the tabs but has no bouncer.
            quitPanel = Panel("QuitPanel", mainMenuRoot, 0, Hidden).gameObject;
            classmateScreen = Panel("ClassmateScreen", mainMenuRoot).gameObject;
            Label("Classmates", classmateScreen, "Bheem's friends are getting ready...");
            Add<ClassmateScreen>(classmateScreen);
            // The classmate screen is switched off after its label and script are added; BtnPlay
            // holds it.
            classmateScreen.SetActive(false);

            // BuildHome runs first because it sets playerName, connectLabel, tapToPlay and
            // tutorialHint, which Options, Revive, Quit and the pause buttons read. BuildQuit runs
            // last because it needs the revive and result panels.
            BuildHome();
            BuildStore();
            BuildAchievements();
            BuildOptions();
            BuildGameResult();
            BuildRevive();
            BuildLeaderboard();
            BuildCharacter();
            BuildUpgrades();
            BuildCredits();
            BuildQuit();
        }

        static GameObject TabPanel(string name)
        {
            // Each tab panel starts hidden at y 1600 with a UIBouncer.
            GameObject o = Panel(name, mainMenuRoot, 0, Hidden).gameObject;
            Add<UIBouncer>(o);
            return o;
        }

        // The home screen: play, the tab buttons (MenuHomeScript with a MainMenuNew on the same
        // object), quit, cross-promos, the Facebook labels (SceneScript) and push URLs.
        static void BuildHome()
        {
            anchorCenter = Add<UIAnchor>(Obj("Anchor - Center", menuPanel)).gameObject;
            GameObject home = Panel("MenuPanel", anchorCenter).gameObject;
            MenuHome("BtnPlay", home, MenuHomeDef.ButtonTypes.BtnPlay, "Play").scrClassmate = classmateScreen;
            playerName = Label("PlayerName", home, "Player");
            playerName.transform.localPosition = new Vector3(0, 100, 0);
            connectLabel = Label("ConnectLabel", home, "Connect");
            connectLabel.transform.localPosition = new Vector3(0, 60, 0);

            // The top-left anchor is placed at (-600, 330) in UI units.
            anchorTopLeft = Add<UIAnchor>(Obj("Anchor - TopLeft", menuPanel, -600, 330)).gameObject;
            MenuHome("BtnQuit", anchorTopLeft, MenuHomeDef.ButtonTypes.BtnQuit, "Quit");
            MenuHome("BtnDiwaliBlast", anchorTopLeft, MenuHomeDef.ButtonTypes.DiwaliBlast, "Diwali Blast", 0, -50);
            MenuHome("BtnBangBang", anchorTopLeft, MenuHomeDef.ButtonTypes.BangBang, "Bang Bang", 0, -100);
            GameObject notes = Obj("Notifications", anchorTopLeft, 0, -150);
            // Two empty labels hold the offline and online notification URLs.
            Add<PushNotification>(notes, p => { p.Offline_Notification = Label("OfflineUrl", notes); p.Online_Notification = Label("OnlineUrl", notes); });

            GameObject centerRevive = Add<UIAnchor>(Obj("Anchor - CenterRevive", menuPanel)).gameObject;
            tapToPlay = Panel("TapToPlay", centerRevive, 0, -150).gameObject;
            Label("TapLabel", tapToPlay, "Tap Play to run");
            anchorTutorial = Add<UIAnchor>(Obj("Anchor - Tutorial", menuPanel, 0, -250)).gameObject;
            tutorialHint = Panel("TutorialHint", anchorTutorial).gameObject;
            Label("HintLabel", tutorialHint, "Tap the centre of the ring to open the menu");

            // Six tabs spaced 200 apart, from x -500 to 500.
            GameObject bottom = Add<UIAnchor>(Obj("Anchor - Bottom", menuPanel, 0, -320)).gameObject;
            Tab("BtnCharacter", bottom, MenuHomeDef.ButtonTypes.BtnCharacter, "Character", -500);
            Tab("BtnOptions", bottom, MenuHomeDef.ButtonTypes.BtnOptions, "Options", -300);
            Tab("BtnUpgrades", bottom, MenuHomeDef.ButtonTypes.BtnUpgrades, "Upgrades", -100);
            Tab("BtnStore", bottom, MenuHomeDef.ButtonTypes.BtnStore, "Store", 100);
            Tab("BtnLeadeboards", bottom, MenuHomeDef.ButtonTypes.BtnLeadeboards, "Leaderboards", 300);
            Tab("BtnAchievements", bottom, MenuHomeDef.ButtonTypes.BtnAchievements, "Achievements", 500);
        }

        static void Tab(string name, GameObject parent, MenuHomeDef.ButtonTypes type, string caption, float x)
        {
            // A home button with MainMenuNew on the same object. The tab list's order becomes the
            // ring menu's button order in WireMenu.
            tabs.Add(Add<MainMenuNew>(MenuHome(name, parent, type, caption, x).gameObject));
        }

        // StoreScript: the laddoo packs, each refreshing the balance label.
        static void BuildStore()
        {
            // One total label is shared by all three packs.
            UILabel total = Label("StoreTotalLaddoos", storePanel, "0");
            total.transform.localPosition = new Vector3(0, 250, 0);
            foreach (string pack in new[] { "BtnLaddooJar", "BtnLaddooBasket", "BtnLaddooBucket" })
                Add<StoreScript>(Button(pack, storePanel, pack.Substring(3)), s => s.lblTotalLaddoos = total);
        }

        // AchievementsScript (AchievementsX builds "Achievement" rows from the prefab into the
        // table) on the panel's back button; the tab button (MenuHomeX) opens the list.
        static void BuildAchievements()
        {
            // The table and grid share one object.
            UITable table = Add<UITable>(Obj("Table", achievementsPanel, 0, 200));
            UIGrid grid = Add<UIGrid>(table.gameObject);
            // Prefab rows carry Title, Description, an Icon sprite and a Completed child with a
            // scale tween. BuildMenuTabs later finds Icon by name to set its sprite.
            GameObject row = Prefab("Achievement", p =>
            {
                Label("Title", p);
                Label("Description", p);
                Sprite("Icon", p);
                Add<TweenScale>(Obj("Completed", p));
            });
            foreach (GameObject button in new[] { Button("BtnMainMenu", achievementsPanel, "Back", -500, 300) })
                Add<AchievementsScript>(button, a =>
                {
                    a.AchievementsDef.ButtonType = AchievementsDef.ButtonTypes.BtnMainMenu;
                    a.AchievementsDef.Table = table;
                    a.AchievementsDef.Grid = grid;
                    a.AchievementsDef.prefabAchievement = row;
                });
        }

        // OptionsScript (OptionsX needs an InteractiveConsole beside it): BtnMusic and BtnSound
        // with their "sbPlus" ticks under MusicPanel and SoundPanel, and the tutorial button.
        static void BuildOptions()
        {
            // Music, sound and tutorial panels stack at y 150, 75 and 0.
            GameObject music = Panel("MusicPanel", optionsPanel, 0, 150).gameObject;
            GameObject sound = Panel("SoundPanel", optionsPanel, 0, 75).gameObject;
            GameObject tutorial = Panel("TutorialPanel", optionsPanel, 0, 0).gameObject;
            Sprite("sbPlus", Option("BtnMusic", music, OptionsDef.OptionsType.OptMusic, "Music", 0));
            Sprite("sbPlus", Option("BtnSound", sound, OptionsDef.OptionsType.OptSound, "Sound", 0));
            MenuHome("BtnTutorial", tutorial, MenuHomeDef.ButtonTypes.BtnTutorial, "Tutorial");
            // The remaining options run down from y -75 to -300 in steps of 75.
            Option("BtnCredits", optionsPanel, OptionsDef.OptionsType.BtnCredits, "Credits", -75);
            Option("BtnFBConnet", optionsPanel, OptionsDef.OptionsType.BtnFBConnet, "Connect to Facebook", -150);
            Option("BtnHelp", optionsPanel, OptionsDef.OptionsType.BtnHelp, "Rate us", -225);
            Option("BtnMainMenu", optionsPanel, OptionsDef.OptionsType.BtnMainMenu, "Back", -300);
        }

        static GameObject Option(string name, GameObject parent, OptionsDef.OptionsType type, string caption, float y)
        {
            GameObject o = Button(name, parent, caption, 0, y);
            // Only music and sound get a UISlider; BuildMenuTabs then points each slider's
            // eventReceiver at its own object.
            if (type == OptionsDef.OptionsType.OptMusic || type == OptionsDef.OptionsType.OptSound)
                Add<UISlider>(o);
            Add<InteractiveConsole>(o, c => { c.PlayerName = playerName; c.conntLabel = connectLabel; });
            Add<OptionsScript>(o, s => s.OptionsDef.OptionType = type);
            return o;
        }

        // The result screen: GameResultPanelScript's labels, play again (reload screen), back to
        // the menu, and GameResultScript's submit button.
        static void BuildGameResult()
        {
            // Kept so the result panel script can reach the play-again button.
            MenuHomeScript playAgain = MenuHome("BtnPlayAgain", gameResultPanel, MenuHomeDef.ButtonTypes.BtnPlayAgain, "Play again", -150, -200);
            MenuHome("BtnGameResultMainMenu", gameResultPanel, MenuHomeDef.ButtonTypes.BtnGameResultMainMenu, "Main menu", 150, -200);
            Add<GameResultScript>(Button("BtnSubmitScore", gameResultPanel, "Submit score", 0, -280), g => g.GameResultDef.ButtonType = GameResultDef.ButtonTypes.BtnSubmitScore);
            Add<GameResultPanelScript>(gameResultPanel, g =>
            {
                g.lblCurrentScore = Label("CurrentScore", gameResultPanel);
                g.lblHighScore = Label("HighScore", gameResultPanel);
                g.lblTotalLaddoos = Label("TotalLaddoos", gameResultPanel);
                g.lblNewScore = Label("NewScore", gameResultPanel);
                g.menuhomecript = playAgain;
                g.Menupanel = menuPanel.GetComponent<UIPanel>();
                g.quitpanel = quitPanel;
            });
        }

        // The revive offer: ReviveScript buttons, CaneclRevive, and RevivePanelScript's labels.
        static void BuildRevive()
        {
            // One cost label, showing 200, is shared by both revive buttons.
            UILabel cost = Label("ReviveCost", revivePanel, "200");
            GameObject cancel = Button("BtnCancelRevive", revivePanel, "No thanks", 0, -280);
            // mainMenuRoot already has its MainMenuScript, added first in BuildMainMenuPanels.
            Add<CaneclRevive>(cancel, c => c.menu = mainMenuRoot.GetComponent<MainMenuScript>());
            ReviveScript byLaddoo = ReviveButton("BtnReviveByLaddoo", ReviveDef.ButtonTypes.BtnReviveByLaddoo, "Revive for laddoos", -100, cost, cancel);
            ReviveButton("BtnReviveSkip", ReviveDef.ButtonTypes.BtnReviveSkip, "Skip", -200, cost, cancel);
            Add<RevivePanelScript>(revivePanel, r =>
            {
                r.lblCurrentScore = Label("CurrentScore", revivePanel);
                r.lblHighScore = Label("HighScore", revivePanel);
                r.lblTotalLaddoos = Label("TotalLaddoos", revivePanel);
                // The revive panel holds the laddoo revive button, not the skip button.
                r.revscript = byLaddoo;
                r.Menupanel = menuPanel.GetComponent<UIPanel>();
                r.taptoplaypanel = tapToPlay.GetComponent<UIPanel>();
                r.Leaderboard = leaderBoard;
                r.MainmenuObject = ring;
                r.quitpanel = quitPanel;
            });
        }

        static ReviveScript ReviveButton(string name, ReviveDef.ButtonTypes type, string caption, float y, UILabel cost, GameObject cancel)
        {
            // Every revive button sits on the revive panel at x 0.
            return Add<ReviveScript>(Button(name, revivePanel, caption, 0, y), r =>
            {
                r.ReviveDef.ButtonType = type;
                r.Revivecost = cost;
                r.Cancel = cancel.GetComponent<UIButton>();
                r.ChracterPanel = characterPanel;
                r.LeaderBoardPanel = leaderBoard;
            });
        }

        // Leaderboardscript (LeaderboardX needs InteractiveConsole and UnityLeaderboard beside it);
        // leaderBoardAnimations slides the three buttons.
        static void BuildLeaderboard()
        {
            // Back is made first; its UnityLeaderboard becomes the shared service that WireMenu
            // gives the revive panel.
            Leaderboardscript back = LeaderboardButton("BtnMainMenu", LeaderboardDef.ButtonTypes.BtnMainMenu, "Back", -500, 300);
            Leaderboardscript facebook = LeaderboardButton("BtnConnecttoFacebook", LeaderboardDef.ButtonTypes.BtnConnecttoFacebook, "Connect to Facebook", 0, 200);
            Leaderboardscript global = LeaderboardButton("BtnGlobal", LeaderboardDef.ButtonTypes.BtnGlobal, "Global", -150, 100);
            Leaderboardscript friends = LeaderboardButton("BtnFriends", LeaderboardDef.ButtonTypes.BtnFriends, "Friends", 150, 100);
            leaderboardService = back.GetComponent<UnityLeaderboard>();
            Add<leaderBoardAnimations>(back.gameObject, a =>
            {
                a.btn_connectFB = facebook.GetComponent<UIButton>();
                a.btn_global = global.GetComponent<UIButton>();
                a.btn_friends = friends.GetComponent<UIButton>();
            });
        }

        static Leaderboardscript LeaderboardButton(string name, LeaderboardDef.ButtonTypes type, string caption, float x, float y)
        {
            GameObject o = Button(name, leaderBoard, caption, x, y);
            Add<InteractiveConsole>(o, c => { c.PlayerName = playerName; c.conntLabel = connectLabel; });
            Add<UnityLeaderboard>(o);
            // Each button tweens from 600 units below its place up to it, starting disabled.
            Add<TweenPosition>(o, t => { t.from = new Vector3(x, y - 600, 0); t.to = new Vector3(x, y, 0); t.enabled = false; });
            return Add<Leaderboardscript>(o, l => l.LeaderDef.ButtonType = type);
        }

        // CharacterScript and its 15 objects; each button has a CharacterButtonScript.
        static void BuildCharacter()
        {
            // Stored before the buttons are made, because CharacterButton's callback reads
            // characterScript.
            characterScript = Add<CharacterScript>(characterPanel);
            CharacterScript c = characterScript;
            c.chotaChar = Obj("Bheem3D", characterPanel);
            c.kaliChar = Obj("Kalia3D", characterPanel);
            c.rajuChar = Obj("Raju3D", characterPanel);
            // Only the first character's model starts active.
            c.kaliChar.SetActive(false);
            c.rajuChar.SetActive(false);
            c.BtnLeft = CharacterButton(CharacterScript.ButtonTypes.BtnCharacterLeft, "<", -400, 0);
            c.BtnRight = CharacterButton(CharacterScript.ButtonTypes.BtnCharacterRight, ">", 400, 0);
            // Right and NextRight share the spot (400, 0).
            c.BtnNextRight = CharacterButton(CharacterScript.ButtonTypes.BtnCharacterNextRight, ">", 400, 0);
            c.BtnSelect = CharacterButton(CharacterScript.ButtonTypes.BtnSelect, "Select Bheem", 0, -200);
            c.BtnKSelect = CharacterButton(CharacterScript.ButtonTypes.BtnKSelect, "Select Kalia", 0, -200);
            c.BtnRajuSelect = CharacterButton(CharacterScript.ButtonTypes.BtnRajuSelect, "Select Raju", 0, -200);
            c.BtnAchievements = CharacterButton(CharacterScript.ButtonTypes.BtnAchievements, "Achievements", -200, -280);
            c.BtnUpgrades = CharacterButton(CharacterScript.ButtonTypes.BtnUpgrades, "Upgrades", 200, -280);
            c.BtnAchievementsKalia = CharacterButton(CharacterScript.ButtonTypes.BtnAchievementsKalia, "Achievements", -200, -280);
            c.BtnUpgradesKalia = CharacterButton(CharacterScript.ButtonTypes.BtnUpgradesKalia, "Upgrades", 200, -280);
            c.BtnAchievementsRaju = CharacterButton(CharacterScript.ButtonTypes.BtnAchievementsRaju, "Achievements", -200, -280);
            c.BtnUpgradesRaju = CharacterButton(CharacterScript.ButtonTypes.BtnUpgradesRaju, "Upgrades", 200, -280);
            // The 3 models and 12 stored buttons make 15 objects; this back button is not stored.
            CharacterButton(CharacterScript.ButtonTypes.BtnMainMenu, "Back", -500, 300);
            // At start the select buttons and the other characters' buttons are off, leaving
            // Right, NextRight, Achievements, Upgrades and Back visible.
            c.BtnLeft.SetActive(false);
            c.BtnSelect.SetActive(false);
            c.BtnKSelect.SetActive(false);
            c.BtnRajuSelect.SetActive(false);
            c.BtnAchievementsKalia.SetActive(false);
            c.BtnUpgradesKalia.SetActive(false);
            c.BtnAchievementsRaju.SetActive(false);
            c.BtnUpgradesRaju.SetActive(false);
            // An empty characters array.
            Add<CharacterSelectionScript>(characterPanel, s => s.characters = new GameObject[0]);
        }

        static GameObject CharacterButton(CharacterScript.ButtonTypes type, string caption, float x, float y)
        {
            // Each button is named after its type, for example BtnCharacterLeft.
            GameObject o = Button(type.ToString(), characterPanel, caption, x, y);
            Add<CharacterButtonScript>(o, b => { b.characterSelection = characterScript; b.button = type; });
            return o;
        }

        // UpgradesScript (UpgradesX reads the "TotalLaddoos", "TotalLifeSaver" and
        // "TotalLaddooSaver" labels and the two upgrade rows); UpgradeBuyScript on each buy button.
        static void BuildUpgrades()
        {
            // Added first, because UpgradeRow's callback finds it with GetComponent on the panel.
            UpgradesScript u = Add<UpgradesScript>(upgradesPanel);
            Label("TotalLaddoos", upgradesPanel, "0").transform.localPosition = new Vector3(0, 300, 0);
            u.UpgradeBlaster = UpgradeRow("UpgradeBlaster", "BuyLaddooBlaster", UpgradeBase.UpgradeType.LaddooBlaster, 150, true);
            u.UpgradeDoublet = UpgradeRow("UpgradeDoublet", "BuyDoubleBonus", UpgradeBase.UpgradeType.DoubleBonus, 50, true);
            u.LifeSaver = UpgradeRow("LifeSaver", "BuyLifeSaver", UpgradeBase.UpgradeType.LaddooSaver, -50, false);
            // The total labels go under their rows, which have no levels and so no cost or ticks.
            Label("TotalLifeSaver", u.LifeSaver, "0");
            u.LaddooSaver = UpgradeRow("LaddooSaver", "BuyLaddooSaver", UpgradeBase.UpgradeType.X10Multiplier, -150, false);
            Label("TotalLaddooSaver", u.LaddooSaver, "0");
            Add<UpgradeBuyScript>(Button("UpgradesBack", upgradesPanel, "Back", -500, 300), b =>
            {
                b.upgradesScript = u;
                b.profilepanel = characterPanel;
                // Unknown marks the back button, which buys nothing.
                b.ItemId = UpgradeBase.UpgradeType.Unknown;
            });
        }

        static GameObject UpgradeRow(string name, string buy, UpgradeBase.UpgradeType item, float y, bool levels)
        {
            GameObject row = Obj(name, upgradesPanel, 0, y);
            Label("Description", row);
            if (levels)
            {
                Label("Cost", row);
                for (int i = 1; i <= 5; i++)
                    Sprite("tick" + i, row);
            }
            // The buy button sits at x 400 on its row.
            Add<UpgradeBuyScript>(Button(buy, row, "Buy", 400), b =>
            {
                b.upgradesScript = upgradesPanel.GetComponent<UpgradesScript>();
                b.profilepanel = characterPanel;
                b.ItemId = item;
            });
            return row;
        }

        // CreditsScript's back button; CreditsLogicScript (MainMenuNew switches it) scrolls the grid.
        static void BuildCredits()
        {
            // Two lines in a grid, which CreditsLogicScript receives as Credits.
            UIGrid grid = Add<UIGrid>(Obj("Credits", creditsPanel));
            Label("Line1", grid.gameObject, "Credits");
            Label("Line2", grid.gameObject, "Thanks for playing");
            Add<CreditsLogicScript>(creditsPanel, c => c.Credits = grid);
            Add<CreditsScript>(Button("BtnMainMenu", creditsPanel, "Back", -500, 300), c => c.CreditsDef.ButtonType = CreditsDef.ButtonTypes.BtnMainMenu);
        }

        // The quit prompt (Quit); its buttons call Quit's methods as NGUI's UIButtonMessage did.
        static void BuildQuit()
        {
            Label("QuitQuestion", quitPanel, "Quit the game?");
            Quit quit = Add<Quit>(quitPanel, q =>
            {
                q.panelmenu = menuPanel.GetComponent<UIPanel>();
                q.panelAnmation = tapToPlay.GetComponent<UIPanel>();
                q.panelTutoral = tutorialHint.GetComponent<UIPanel>();
                q.panelRevive = revivePanel.GetComponent<UIPanel>();
                q.panelResult = gameResultPanel.GetComponent<UIPanel>();
            });
            // Each button calls Quit by method name: Yes calls quit and No calls No.
            Add<ButtonMessage>(Button("BtnQuitYes", quitPanel, "Yes", -100, -100), m => { m.target = quit; m.functionName = "quit"; });
            Add<ButtonMessage>(Button("BtnQuitNo", quitPanel, "No", 100, -100), m => { m.target = quit; m.functionName = "No"; });
        }

        /// <summary>
        /// Fills the fields that point across areas: the ring menu's panels and buttons, and the
        /// panels of every MenuHomeScript and MainMenuNew. Nothing is awake yet.
        /// </summary>
        static void WireMenu()
        {
            centerPoint = Add<MainMenuCenterPoint>(ring, c =>
            {
                // Ring buttons follow the tab build order: Character, Options, Upgrades, Store,
                // Leaderboards, Achievements.
                c.buttons = tabs.ConvertAll(t => t.gameObject).ToArray();
                // Found by the name given in BuildRing.
                c.camera = ring.transform.Find("RingCamera").GetComponent<Camera>();
                c.leaderboard = leaderBoard.GetComponent<UIPanel>();
                c.store = storePanel.GetComponent<UIPanel>();
                c.optionsCentralPanel = optionsPanel.GetComponent<UIPanel>();
                c.characterCentralPanel = characterPanel.GetComponent<UIPanel>();
                c.creditsCentralPanel = creditsPanel.GetComponent<UIPanel>();
                c.UpgradesCentralPanel = upgradesPanel.GetComponent<UIPanel>();
                c.achievementsCentralPanel = achievementsPanel.GetComponent<UIPanel>();
                c.reviveCentralPanel = revivePanel.GetComponent<UIPanel>();
                c.gameResultCentralPanel = gameResultPanel.GetComponent<UIPanel>();
                c.TutorialButton = anchorTutorial.GetComponent<UIAnchor>();
                c.quitpanl = quitPanel.GetComponent<Quit>();
                c.objLifeSaver = lifeBooster;
                c.objLaddooSaver = laddooBooster;
            });
            // The revive panel is wired here because it needs centerPoint, which exists only from
            // the call above.
            RevivePanelScript revivePanelScript = revivePanel.GetComponent<RevivePanelScript>();
            revivePanelScript.scr_testCode = centerPoint;
            revivePanelScript.fbleader = leaderboardService;
            revivePanelScript.lifesaver = lifeBooster;
            revivePanelScript.laddoosaver = laddooBooster;
            GameResultPanelScript result = gameResultPanel.GetComponent<GameResultPanelScript>();
            result.lifesaver = lifeBooster;
            result.laddoosaver = laddooBooster;
            // true includes inactive children, so every revive button gets the ad script.
            foreach (ReviveScript r in revivePanel.GetComponentsInChildren<ReviveScript>(true))
                r.objAdmob = adScript;
            UpgradesScript upgrades = upgradesPanel.GetComponent<UpgradesScript>();
            // The store tab, found by its object name.
            upgrades.menu = tabs.Find(t => t.name == "BtnStore");
            upgrades.state = centerPoint;
            // This covers every home button, including those on the reload, result and options
            // panels as well as the tabs.
            foreach (MenuHomeScript m in menuHomeButtons)
            {
                m.Menupanel = menuPanel.GetComponent<UIPanel>();
                m.Taptoplaypanel = tapToPlay.GetComponent<UIPanel>();
                m.Resultpanel = gameResultPanel.GetComponent<UIPanel>();
                m.Revivepanel = revivePanel.GetComponent<UIPanel>();
                m.CharacterPanel = characterPanel.GetComponent<UIPanel>();
                m.LeaderBoardPanel = leaderBoard.GetComponent<UIPanel>();
                m.Storepanel = storePanel.GetComponent<UIPanel>();
                m.Upgradespanel = upgradesPanel.GetComponent<UIPanel>();
                m.Centralpanal = anchorCenter;
            }
            foreach (MainMenuNew t in tabs)
            {
                t.panelStore = storePanel.GetComponent<UIPanel>();
                t.panelOptions = optionsPanel.GetComponent<UIPanel>();
                t.panelCharacter = characterPanel.GetComponent<UIPanel>();
                t.panelAchievements = achievementsPanel.GetComponent<UIPanel>();
                t.panelLeaderboards = leaderBoard.GetComponent<UIPanel>();
                t.panelMainmenu_old = menuPanel.GetComponent<UIPanel>();
                t.panelCredits = creditsPanel.GetComponent<UIPanel>();
                t.panelUpgrades = upgradesPanel.GetComponent<UIPanel>();
                t.MainmenuObject = ring;
                t.scr_testCode = centerPoint;
                t.charscript = characterScript;
                t.anchorCenter = anchorCenter.GetComponent<UIAnchor>();
                t.anchorTopLeft = anchorTopLeft.GetComponent<UIAnchor>();
            }
        }
    }

    /// <summary>
    /// The host's stand-in for NGUI's UIButtonMessage: a click calls the named method of the
    /// target script.
    /// </summary>
    public class ButtonMessage : MonoBehaviour
    {
        /// <summary>
        /// Filled in the inspector callback: the script to call and the name of its method.
        /// </summary>
        public MonoBehaviour target;
        public string functionName;

        void OnClick()
        {
            // Looks up a parameterless instance method, public or not, by exact name on the
            // target's runtime type, then calls it with no arguments. For example, functionName
            // "quit" calls Quit.quit().
            MethodInfo method = target.GetType().GetMethod(functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method.Invoke(target, null);
        }
    }
}
