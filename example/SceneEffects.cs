/*
 * Adds a row of blank objects at x 100, each carrying one effect script of the game with the
 * colliders, rigid bodies, child objects and inspector values that script reads. This lets every
 * effect run in the scene beside the game. Pickups and world motion sit along y 1, spaced in x; UI
 * motion sits along y 5. The laddoo and blaster scripts all receive one shared blank prefab.
 * Helper methods at the end build the repeated pieces: trigger laddoos, sliding buttons and
 * one-pixel textures.
 */
using TelriFen;
using UnityEngine;

namespace Example
{
    public static partial class Scene
    {
        // The scene-effect scripts, each on a blank object of its own beside the track (x 100),
        // with the fields it reads; effects use a blank placeholder prefab. A moving trigger
        // (ActivateButtons) passes the toggle widget and the coin. The tooltip (HUD) and the
        // panel bouncers (menu tabs) are the scene's own: a second TooltipScript would take over
        // TooltipScript.Instance. The panels that screenResolution scales wait out of view (y 1600).
        // The shadow follows the jumper, so this comes after BuildNpcs.
        static void BuildEffects()
        {
            // A new root, so Build switches it on after the roots made before it.
            GameObject effects = Obj("Effects", null, 100, 0, 0);
            // One blank prefab is shared by every laddoo and blaster effect in this row.
            GameObject burst = Prefab("EffectBurst");

            // E1: pickups and world motion.
            EffectLaddoo("BobLaddoo", effects, 0, burst);
            // The trigger tagged Magnet covers 2 units on each side, and MagnetLaddoo is made at
            // the same local spot (x 4, y 1), so the laddoo starts inside the field.
            GameObject magnet = Obj("MagnetField", effects, 4, 1);
            magnet.tag = "Magnet";
            Add<BoxCollider>(magnet, c => { c.isTrigger = true; c.size = new Vector3(2, 2, 2); });
            Add<Rigidbody>(magnet);
            EffectLaddoo("MagnetLaddoo", effects, 4, burst);

            // The coin, the toggle widget and the sweeper share y 1 and z 10. The sweeper starts
            // at x 0 and moves along x at 1 unit a second, reaching the widget at x 4 and then the
            // coin at x 8.
            GameObject coin = Obj("EffectCoin", effects, 8, 1, 10);
            Add<BoxCollider>(coin, c => c.isTrigger = true);
            Add<GoldCoinScript>(coin);
            GameObject coinMesh = Obj("CoinMesh", coin);
            Add<MeshRenderer>(coinMesh);
            Add<GoldCoinRotateScript>(coinMesh);
            GameObject widget = Obj("ToggleWidget", effects, 4, 1, 10);
            Add<BoxCollider>(widget);
            Add<UISprite>(widget);
            Add<toggleWidget>(widget);
            Label("ToggleLabel", widget, "Toggled on");
            GameObject sweeper = Obj("ToggleSweeper", effects, 0, 1, 10);
            Add<BoxCollider>(sweeper, c => c.isTrigger = true);
            Add<Rigidbody>(sweeper, b => b.velocity = new Vector3(1, 0, 0));
            Add<ActivateButtons>(sweeper);

            // At 90 degrees a second the fan makes a full turn every 4 seconds.
            Add<WindMillFanScript>(Obj("WindMillFan", effects, 12, 3), w => w.AngleRotationPerSecond = 90);
            Add<hurdlemove>(Obj("Hurdle", effects, 16, 0, 40), h => { h.Speed = 0.05f; h.stopPosition = -20; });
            GameObject mover = Obj("MovingObstacle", effects, 20, 1);
            Add<BoxCollider>(mover);
            Add<Rigidbody>(mover);
            Add<ObstacleMoveScript>(mover, m => m.Speed = 2);
            // Tagged Death and placed 6 units ahead in z of the moving obstacle, on the same x and
            // y.
            GameObject stop = Obj("ObstacleStop", effects, 20, 1, 6);
            stop.tag = "Death";
            Add<BoxCollider>(stop);
            Add<ShadowScript>(Obj("JumperShadow", effects), s => s.targetTrans = npcJumper.transform);
            GameObject curved = Obj("CurvedProp", effects, 24, 0);
            Add<CurveChanger>(curved);
            Add<MeshRenderer>(Obj("CurvedMesh", curved));
            Add<FxScript>(Obj("FxTrail", effects, 28, 1), f => f.multiplier = 1);
            GameObject sparks = Obj("Sparks", effects, 32, 1);
            // Plays once for 3 seconds; AutoDestructParticleSystem sits beside it.
            Add<ParticleSystem>(sparks, p => { p.loop = false; p.duration = 3; });
            Add<AutoDestructParticleSystem>(sparks);
            Add<MagnetCubeScript>(Obj("EffectMagnetCube", effects, 36, 1));
            // The chained assignment gives all three blaster colours the same shared prefab.
            Add<BlastersScript>(Obj("EffectBlasterCube", effects, 40, 1), b => b.blasterefforange = b.blastereffwhite = b.blastereffyellow = burst);
            GameObject shaker = Obj("ShakerCube", effects, 44, 1);
            Add<MeshRenderer>(shaker);
            Add<shakercube>(shaker);

            // E2: UI motion.
            GameObject menuButton = Obj("BtnEffectsMenu", effects, 0, 5);
            Add<UIButton>(menuButton);
            // BtnEmpty gives the menu-home script a button type so its Awake finds a value.
            Add<MenuHomeScript>(menuButton, m => m.MenuHomeDef.ButtonType = MenuHomeDef.ButtonTypes.BtnEmpty);
            Add<UiAnimations>(menuButton, u =>
            {
                // The fill starts at 0, fully empty.
                u.orangeBackground = Add<UISprite>(Obj("OrangeBackground", menuButton), s => s.fillAmount = 0);
                // Each sliding button sits one unit further along x, from 1 to 4, under the menu
                // button.
                u.btn_store = SlidingButton("SlideStore", menuButton, 1);
                u.btn_options = SlidingButton("SlideOptions", menuButton, 2);
                u.btn_character = SlidingButton("SlideCharacter", menuButton, 3);
                u.btn_achievements = SlidingButton("SlideAchievements", menuButton, 4);
            });
            GameObject row = Obj("ExpandRow", effects, 8, 5);
            Add<UISprite>(row);
            // The collider is 400 by 100, so a click anywhere on the row reaches it.
            Add<BoxCollider>(row, c => c.size = new Vector3(400, 100, 1));
            GameObject description = Label("RowDescription", row, "Details").gameObject;
            // The description starts inactive and is handed to enableScale, which holds it as
            // descrPanel.
            description.SetActive(false);
            Add<enableScale>(row, e => e.descrPanel = description);
            // Every panel and button below is a child of this object at y 1600, so OnScreen treats
            // all of them as hidden.
            GameObject rescaled = Obj("Rescaled", effects, 16, Hidden);
            Add<screenResolution>(rescaled, r =>
            {
                r.panelPause = Add<UIPanel>(Obj("RescaledPause", rescaled));
                r.panelRevive = Add<UIPanel>(Obj("RescaledRevive", rescaled));
                r.panelGameResult = Add<UIPanel>(Obj("RescaledGameResult", rescaled));
                r.panelStore = Add<UIPanel>(Obj("RescaledStore", rescaled));
                r.panelLeaderboards = Add<UIPanel>(Obj("RescaledLeaderboards", rescaled));
                r.panelCharacterScreen = Add<UIPanel>(Obj("RescaledCharacter", rescaled));
                r.panelOptions = Add<UIPanel>(Obj("RescaledOptions", rescaled));
                r.panelUpgrades = Add<UIPanel>(Obj("RescaledUpgrades", rescaled));
                r.panelAchievements = Add<UIPanel>(Obj("RescaledAchievements", rescaled));
                r.panelCredits = Add<UIPanel>(Obj("RescaledCredits", rescaled));
                r.panelMainMenu = Add<UIPanel>(Obj("RescaledMainMenu", rescaled));
                r.panelScore = Add<UIPanel>(Obj("RescaledScore", rescaled));
                r.panelLadooScore = Add<UIPanel>(Obj("RescaledLadooScore", rescaled));
                r.panelPausebtn = Add<UIButton>(Obj("RescaledPauseButton", rescaled));
                r.panelLadooComboo = Add<UIPanel>(Obj("RescaledLadooCombo", rescaled));
                r.panelCarpetBtn = Add<UIButton>(Obj("RescaledCarpetButton", rescaled));
            });
            GameObject flipBook = Obj("FlipBook", effects, 24, 5);
            Add<MeshRenderer>(flipBook);
            Add<LadduEatingCode>(flipBook, l =>
            {
                // Three one-pixel textures stand in as animation frames, and loop makes the
                // sequence repeat.
                l.ladduFrames = new[] { Frame("Frame1"), Frame("Frame2"), Frame("Frame3") };
                l.loop = true;
            });
            GameObject animCheck = Obj("AnimCheck", effects, 32, 5);
            Add<Animation>(animCheck);
            Add<AnimChecker>(animCheck, a =>
            {
                // Two empty clips with looping wrap mode for AnimChecker to try on the Animation
                // beside it.
                a.testAnims = new[] { new AnimationClip { name = "Wave" }, new AnimationClip { name = "Spin" } };
                a.animWrapMode = WrapMode.Loop;
            });
        }

        /// <summary>
        /// A trigger cube of 0.5 at y 1, at the given x, with the shared effect prefab.
        /// </summary>
        static void EffectLaddoo(string name, GameObject parent, float x, GameObject burst)
        {
            GameObject o = Obj(name, parent, x, 1);
            Add<BoxCollider>(o, c => { c.isTrigger = true; c.size = new Vector3(0.5f, 0.5f, 0.5f); });
            Add<LaddooScript>(o, l => l.ladooeffects = burst);
        }

        static UIButton SlidingButton(string name, GameObject parent, float x)
        {
            UIButton button = Add<UIButton>(Obj(name, parent, x));
            // The tween goes from (x, 0, 0) down to (x, -3, 0) and starts disabled.
            Add<TweenPosition>(button.gameObject, t => { t.from = new Vector3(x, 0, 0); t.to = new Vector3(x, -3, 0); t.enabled = false; });
            return button;
        }

        /// <summary>
        /// A 1 by 1 RGB24 texture with no mipmaps, named so Where can print it.
        /// </summary>
        static Texture2D Frame(string name)
        {
            return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = name };
        }
    }
}
