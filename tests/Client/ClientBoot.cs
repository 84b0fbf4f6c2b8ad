using System;
using System.IO;
using System.Linq;
using System.Threading;
using Example;
using TelriFen.Client;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    /// <summary>
    /// One start of the game for all client tests, since the client and server singletons allow
    /// one start a process: the example's placeholder scene, started as the example starts it,
    /// with saved data in a folder of its own. The server thread runs on real time, so frames
    /// are paced to it.
    /// </summary>
    public class ClientBoot
    {
        public ClientBoot()
        {
            string folder = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
            Engine.OnLoadLevel = level => Scene.Build();
            Scene.Build();
            Run(2);
        }

        /// <summary>
        /// Reloads the level through the server (WorldX.RestartGame), as the game restarts, so a
        /// test starts from a new scene on the main menu; saved data stays.
        /// </summary>
        public static void FreshScene()
        {
            Time.timeScale = 1;
            WorldX.Instance.RestartGame();
            Run(2);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 1f / 60)
            {
                Engine.Frame(1f / 60);
                Thread.Sleep(16);
            }
        }

        /// <summary>
        /// What the game printed (Debug.Log lines and the typed commands) while the action ran.
        /// </summary>
        public static string Logged(Action action)
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        /// <summary>
        /// The lines of the debug HUD, where client and server errors show.
        /// </summary>
        public static string[] HudLines()
        {
            return GameObject.Find("DebugHud").GetComponent<UITextList>().Lines.ToArray();
        }
    }

    [CollectionDefinition("Client")]
    public class ClientCollection : ICollectionFixture<ClientBoot>
    {
    }
}
