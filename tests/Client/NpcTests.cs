using System;
using Example;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    [Collection("Client")]
    public class NpcTests
    {
        /// <summary>
        /// The scene's server-driven entities over 9 s: the jumper hops every 2 s, the patroller
        /// turns at both ends of its range, and the walker (150 hit points) loses 50 at each pass
        /// through the NPC, so it outlives its first touch and is gone at the end.
        /// </summary>
        [Fact]
        public void JumperHopsPatrollerTurnsAndTheNpcWearsTheWalkerDown()
        {
            ClientBoot.FreshScene();
            Transform jumper = GameObject.Find("Jumper").transform;
            Transform patroller = GameObject.Find("Patroller").transform;
            float range = patroller.GetComponent<PatrollerScript>().PatrollerDef.PatrolRange;
            GameObject walker = GameObject.Find("Walker");
            float npc = GameObject.Find("Npc").transform.position.x;
            float jumperStart = jumper.position.y;
            float left = patroller.position.x;
            float right = left;
            float touched = -1;
            bool aliveAfterTouch = false;
            for (float t = 0; t < 9; t += 0.1f)
            {
                Program.Execute("wait 0.1");
                left = Math.Min(left, patroller.position.x);
                right = Math.Max(right, patroller.position.x);
                if (walker == null)
                    continue;
                if (touched < 0 && Math.Abs(walker.transform.position.x - npc) < 1)
                    touched = t;
                aliveAfterTouch |= touched >= 0 && t - touched > 0.5f;
            }

            Assert.True(jumper.position.y - jumperStart > 2);
            Assert.InRange(right - left, 2 * range - 0.5f, 2 * range + 2);
            Assert.True(aliveAfterTouch);
            Assert.True(walker == null);
        }
    }
}
