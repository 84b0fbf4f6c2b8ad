/*
 * Each test checks the client scene that ClientBoot starts: the world, the scene, the profile and
 * the main menu all exist, and the HUD shows nothing but FPS lines. Pausing, ending a stage and
 * opening menu panels are driven either by direct calls or by Program.Execute, with ClientBoot.Run
 * advancing scene time between them.
 */
using System;
using System.IO;
using System.Linq;
using Core.Client;
using Example;
using TelriFen.Client;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// Sharing the "Client" collection with the other client tests makes xUnit run them one after
    /// another rather than in parallel.
    /// </summary>
    [Collection("Client")]
    public class StartTests
    {
        [Fact]
        public void SceneScriptStartsTheWorldAndTheMainMenuWithoutErrors()
        {
            Assert.NotNull(ClientObj.ClientMain);
            Assert.NotNull(WorldX.Instance);
            Assert.Same(SceneX.Instance, WorldX.Instance.Scenes.Single());
            Assert.NotNull(MainGameX.Instance.ProfileInfo);
            Assert.NotNull(GameObject.Find("Main Menu"));
            // Any HUD line other than the FPS counter is taken as an error shown at start.
            Assert.DoesNotContain(ClientBoot.HudLines(), l => !l.StartsWith("FPS"));
        }

        [Fact]
        public void PauseAndRestartGoToTheServerAndBack()
        {
            GameObject menu = GameObject.Find("Main Menu");
            ClientBoot.FreshScene();
            // Unity's overloaded == reports a destroyed object as null, so this proves FreshScene
            // destroyed the old menu.
            Assert.True(menu == null);
            Assert.NotNull(GameObject.Find("Main Menu"));
            Assert.DoesNotContain(ClientBoot.HudLines(), l => !l.StartsWith("FPS"));

            WorldX.Instance.PauseGame(true);
            // Half a second of scene time lets the pause take effect before timeScale is read.
            ClientBoot.Run(0.5f);
            Assert.Equal(0, Time.timeScale);
            WorldX.Instance.PauseGame(false);
            ClientBoot.Run(0.5f);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void AComponentScriptWithoutADefIsSkippedAndTheEntityStartsWithoutErrors()
        {
            var noDef = new GameObject("NoDef");
            // The object stays inactive until its def is cleared, so the component only starts,
            // via Awake, with JumperDef already null.
            noDef.SetActive(false);
            noDef.AddComponent<JumperScript>().JumperDef = null;
            TextWriter console = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                noDef.SetActive(true);
                ClientBoot.Run(0.2f);
            }
            finally
            {
                // Restoring Console.Error in finally keeps the redirect from outliving a failure
                // inside Run.
                Console.SetError(console);
            }
            Assert.DoesNotContain("Exception", log.ToString());
        }

        [Fact]
        public void SetOverEndsTheStageHereAndTheGameStartsAgainWithANewWorld()
        {
            WorldX world = WorldX.Instance;
            bool over = false;
            // The handler is attached before SetOver so the event cannot be missed.
            world.GameStage.OnOverEvent += () => over = true;
            world.GameStage.SetOver();
            ClientBoot.Run(2);
            Assert.True(over);
            // After two seconds, WorldX.Instance must refer to a new world, not the one that was
            // ended.
            Assert.NotSame(world, WorldX.Instance);
            Assert.NotNull(GameObject.Find("Main Menu"));
            Assert.DoesNotContain(ClientBoot.HudLines(), l => !l.StartsWith("FPS"));
        }

        [Fact]
        public void TheRingOpensAndClosesAndATabOpensItsPanel()
        {
            var ring = GameObject.Find("ChotaBheemMainMenuTests01").GetComponent<Animation>();
            Program.Execute("tap SpotPointer");
            // The first tap plays MenuOpen and the second plays MenuClose on the same Animation.
            Assert.True(ring["MenuOpen"].enabled);
            Program.Execute("tap SpotPointer");
            Assert.True(ring["MenuClose"].enabled);

            Program.Execute("click BtnStore");
            Program.Execute("wait 2");
            Assert.True(Scene.OnScreen(GameObject.Find("StorePanel").transform));
            Assert.True(GameObject.Find("SelectedStoreIcon").GetComponent<UISprite>().enabled);
            Program.Execute("tap SpotPointer");
        }
    }
}
