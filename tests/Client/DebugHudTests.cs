#define DEBUG_HUD
#define DEBUG_LINES
using System;
using Core;
using Core.Net;
using Core.Server;
using Example;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    [Collection("Client")]
    public class DebugHudTests
    {
        /// <summary>
        /// Nothing on the server calls Dev's watch or line yet, so the test makes the calls on the
        /// server thread, once; the defines above keep them compiled in, as ClientAndServer.cs does.
        /// </summary>
        [Fact]
        public void ServerWatchesErrorsAndLinesReachTheHudAndExpire()
        {
            ClientBoot.FreshScene();
            int updates = 0;
            Action<float> probe = seconds =>
            {
                if (updates++ > 0)
                    return;
                ServerObj.Dev.Watch("Probe", 7, 1f);
                ServerObj.Dev.Error(null, "probe error");
                ServerObj.Dev.Line(new Pos(1, 2), new Pos(3, 4), DevColor.Red, 1f, 10f);
            };
            ServerMain.Instance.OnUpdate += probe;
            Program.Execute("wait 0.5");
            ServerMain.Instance.OnUpdate -= probe;

            string[] hud = ClientBoot.HudLines();
            Assert.Contains("Probe = 7", hud);
            Assert.Contains("probe error", hud);
            Assert.Contains(hud, l => l.StartsWith("FPS = "));
            Assert.Single(Scene.Active<LineRenderer>());

            Program.Execute("wait 1.5");
            Assert.DoesNotContain("Probe = 7", ClientBoot.HudLines());
            Assert.Empty(Scene.Active<LineRenderer>());
        }
    }
}
