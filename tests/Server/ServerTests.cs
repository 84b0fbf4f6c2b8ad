/*
 * Tests the game server through ServerHarness. Most tests start a world, send client messages to
 * network ids with Send, and advance simulated time with Step. They then check the objects
 * returned by NetObj.LookupNetObj, the messages the server sent back (ReceivedOf) and the
 * developer log lines (DevLines). The tests pick each entity's id, and each component is expected
 * to take the next id in the order its params are passed. So entity 10 has components 11 and 12.
 * The last tests bypass the harness and drive MsgProcessor, Inbox with OutboxLocker, and
 * NetSerializer directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core;
using Core.Net;
using TelriFen;
using TelriFen.Server;
using Xunit;

namespace Game.Tests
{
    public class ServerTests
    {
        [Fact]
        public void CreateWorldAndSceneTakeTheClientsIds()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // Id 1 is the world's network id; the client chooses ids 2 and 3 for the stage and
                // achievements objects, and the server must register them under exactly those ids.
                h.Send(1, Msgs.CreateGameStage, 2u);
                h.Send(1, Msgs.CreateAchievements, 3u);
                // Step(0) lets the server handle the queued messages without advancing simulated
                // time.
                h.Step(0);

                Assert.Equal(1u, World.Instance.IdNetwork);
                Assert.Equal(new Pos(1000, 50), Scene.Instance.Size);
                Assert.Same(World.Instance.GameStage, NetObj.LookupNetObj(2));
                Assert.Same(World.Instance.Achievements, NetObj.LookupNetObj(3));
                // No developer lines means no server error was reported while creating these
                // objects.
                Assert.Empty(h.DevLines);
            });
        }

        [Fact]
        public void CreateEntityBuildsItsComponentsAndDestroyRemovesThem()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // Entity 10 sits at x 4; its attackee is expected at id 11 and its rigid body at
                // id 12, following the order of the params.
                h.CreateEntity(10, 4,
                    new AttackeeParams { Def = new AttackeeDef { HitPoints = 30 } },
                    new RigbodyParams { Def = new RigbodyDef() });

                var entity = NetObj.LookupNetObj<Entity>(10);
                Assert.Equal(new Pos(4, 0), entity.Pos);
                Assert.Same(entity.Attackee, NetObj.LookupNetObj(11));
                Assert.Same(entity.Body, NetObj.LookupNetObj(12));
                Assert.Equal(30, entity.Attackee.HitPoints);

                // The destroy comes from the client, so the server must not send a DestroyNetObj
                // back; removing the entity must also unregister its components.
                h.Send(10, Msgs.DestroyNetObj);
                h.Step(0);
                Assert.Null(NetObj.LookupNetObj(10));
                Assert.Null(NetObj.LookupNetObj(11));
                Assert.Empty(h.ReceivedOf(Msgs.DestroyNetObj));
            });
        }

        [Fact]
        public void JumperJumpsEveryJumpRateSeconds()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // JumpRate 2 gives jumps at 2 s and 4 s, so after 1.5 s none, after 2.5 s one from
                // the jumper component 11, after 4.5 s two.
                h.CreateEntity(10, 0, new JumperParams { Def = new JumperDef { JumpHeight = 3, JumpRate = 2 } });

                h.Step(1.5f);
                Assert.Empty(h.ReceivedOf(Msgs.Jump));
                h.Step(1);
                Assert.Equal(new[] { 11u }, h.ReceivedOf(Msgs.Jump).Select(r => r.Id));
                h.Step(2);
                Assert.Equal(2, h.ReceivedOf(Msgs.Jump).Count());
            });
        }

        [Fact]
        public void JumperWithoutHeightNeverJumps()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // With a rate of 1 this would be five jumps in 5 s, so the zero height alone must
                // suppress them.
                h.CreateEntity(10, 0, new JumperParams { Def = new JumperDef { JumpHeight = 0, JumpRate = 1 } });
                h.Step(5);
                Assert.Empty(h.ReceivedOf(Msgs.Jump));
            });
        }

        [Fact]
        public void PatrollerTurnsTheMoverAtTheEdgesOfItsRange()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // Patroller at x 5 with range 2; the test moves it just past 5 + 2 and 5 - 2 to
                // force turns.
                h.CreateEntity(10, 5,
                    new MoverParams { Def = new MoverDef() },
                    new PatrollerParams { Def = new PatrollerDef { PatrolRange = 2 } });

                h.Step(1);
                // Inside the range the patrol starts in one direction and keeps it.
                var start = h.ReceivedOf(Msgs.MoveInDirection).ToList();
                Assert.Single(start);
                Assert.Equal(11u, start[0].Id);

                // 7.5 is beyond the right edge 7, so the next move must point left.
                h.Send(10, Msgs.OnUpdatePos, new Pos(7.5f, 0));
                h.Step(1);
                Assert.Equal(TileDir.Left, h.ReceivedOf(Msgs.MoveInDirection).Last().Args[0]);

                // 2.5 is beyond the left edge 3, so the next move must point right.
                h.Send(10, Msgs.OnUpdatePos, new Pos(2.5f, 0));
                h.Step(1);
                var turns = h.ReceivedOf(Msgs.MoveInDirection).Select(r => (TileDir)r.Args[0]).ToList();
                Assert.Equal(TileDir.Right, turns.Last());
                // Each message must differ from the one before: the count equals the number of
                // direction changes plus one, so no direction was sent twice in a row.
                Assert.Equal(turns.Count, turns.Zip(turns.Skip(1)).Count(t => t.First != t.Second) + 1);
            });
        }

        [Fact]
        public void NpcContactDamagesTheAttackeeUntilItIsDestroyed()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // NPC entity 10 has its NPC component at 11; entity 20 has its attackee at 21 and
                // rigid body at 22.
                h.CreateEntity(10, 0, new NpcParams { Def = new NpcDef { DamageToCharacterOnContact = 50 } });
                h.CreateEntity(20, 3,
                    new AttackeeParams { Def = new AttackeeDef { HitPoints = 100 } },
                    new RigbodyParams { Def = new RigbodyDef() });
                var attackee = NetObj.LookupNetObj<Entity>(20).Attackee;

                // Component 11 touching body 22 deals 50: 100 drops to 50, and the second hit
                // drops it to 0, which destroys entity 20 and its attackee and sends DestroyNetObj
                // for 20.
                h.Send(11, Msgs.OnCollision, 22u);
                h.Step(0);
                Assert.Equal(50, attackee.HitPoints);
                Assert.Empty(h.ReceivedOf(Msgs.DestroyNetObj));

                h.Send(11, Msgs.OnCollision, 22u);
                h.Step(0);
                Assert.Equal(new[] { 20u }, h.ReceivedOf(Msgs.DestroyNetObj).Select(r => r.Id));
                Assert.Null(NetObj.LookupNetObj(20));
                Assert.Null(NetObj.LookupNetObj(21));
            });
        }

        [Fact]
        public void ServerErrorsReachTheClientAsDevMessages()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // A patroller needs a mover; building the entity fails on the server.
                h.CreateEntity(10, 0, new PatrollerParams { Def = new PatrollerDef { PatrolRange = 2 } });
                h.Step(0);

                // The specific cause arrives with Error severity, and a second line reports the
                // failed entity creation.
                Assert.Contains(h.DevLines, l => l.Severity == Log.Severity.Error && l.Message.Contains("Patroller must have a Mover script"));
                Assert.Contains(h.DevLines, l => l.Message.StartsWith("Failed to create entity"));
            });
        }

        [Fact]
        public void TimelineRunsTheEventsOfSeveralJumpersInTimeOrder()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                // The rates 3 and 2 over 5.5 s give jumper 20 (component 21) jumps at 2 s and 4 s
                // and jumper 10 (component 11) a jump at 3 s. Ordered by time, that is 21, 11, 21.
                h.CreateEntity(10, 0, new JumperParams { Def = new JumperDef { JumpRate = 3 } });
                h.CreateEntity(20, 0, new JumperParams { Def = new JumperDef { JumpRate = 2 } });

                h.Step(5.5f);
                Assert.Equal(new[] { 21u, 11u, 21u }, h.ReceivedOf(Msgs.Jump).Select(r => r.Id));
            });
        }

        [Fact]
        public void AnAttackeeWithAKillHandlerIsKilledOnceAtZeroHitPoints()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                h.CreateEntity(10, 0, new NpcParams { Def = new NpcDef { DamageToCharacterOnContact = 50 } });
                h.CreateEntity(20, 3,
                    new AttackeeParams { Def = new AttackeeDef { HitPoints = 100 } },
                    new RigbodyParams { Def = new RigbodyDef() });
                var attackee = NetObj.LookupNetObj<Entity>(20).Attackee;
                int kills = 0;
                // The handler is attached after creation and counts calls.
                attackee.OnKilled = p => kills++;

                // Three hits of 50 on 100 hit points would total -50; they are queued together and
                // handled in one step. The test expects hit points to stop at 0 and the handler to
                // run once.
                for (int i = 0; i < 3; i++)
                    h.Send(11, Msgs.OnCollision, 22u);
                h.Step(0);
                Assert.Equal(0, attackee.HitPoints);
                Assert.Equal(1, kills);
            });
        }

        [Fact]
        public void SetOverOnTheServerRaisesTheOverEventOnce()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                h.Send(1, Msgs.CreateGameStage, 2u);
                h.Step(0);
                var stage = World.Instance.GameStage;
                int overs = 0;
                stage.OnOverEvent += () => overs++;

                // The second SetOver must neither raise the event again nor undo IsOver.
                stage.SetOver();
                stage.SetOver();
                Assert.True(stage.IsOver);
                Assert.Equal(1, overs);
            });
        }

        [Fact]
        public void WorkerRunsItsTasksOnceEachAfterAnAbortOrAClear()
        {
            ServerHarness.Run(h =>
            {
                h.StartWorld();
                var worker = new Worker();
                int first = 0, second = 0;
                worker.AddTask(p => { first++; return 1; });
                worker.AddTask(p => { second++; return 1; });
                // After 0.5 s the first task has run once; the abort moves on to the second task.
                // That task runs four times during the next 4 s, and the first is never repeated.
                h.Step(0.5f);
                worker.AbortCurrentTask();
                h.Step(4);
                Assert.Equal(1, first);
                Assert.Equal(4, second);

                // A task that empties the queue and then reports itself done.
                worker.ClearTasks();
                worker.AddTask(p => { worker.ClearTasks(); return -1; });
                h.Step(1);
                // Clearing the queue from inside a running task must still leave the worker idle
                // afterwards.
                Assert.True(worker.IsWorkerIdle);
            });
        }

        /// <summary>
        /// Records each message number it handles and throws on message 7, to test what the inbox
        /// does after a handler fails.
        /// </summary>
        class FailingProcessor : MsgProcessor
        {
            public readonly List<int> Handled = new List<int>();
            protected override bool OnNewMsg(Inbox inbox, int msg, out object target)
            {
                // The out parameter must be assigned before the throw path can leave the method.
                target = null;
                if (msg == 7)
                    throw new InvalidOperationException("handler failed");
                Handled.Add(msg);
                return true;
            }
            public override string GetMsgName(int msg) { return msg.ToString(); }
        }

        [Fact]
        public void ABatchWhoseHandlerThrowsIsNotReadAgain()
        {
            var locker = new OutboxLocker(new NetSerializer());
            var inbox = new Inbox(null, locker.Outbox.NetSerializer);
            var processor = new FailingProcessor();
            // Writes the numbers to the outbox, hands them to the locker as the sender, then pulls
            // them into the inbox as the receiver, all on this one thread.
            void Deliver(params int[] msgs)
            {
                foreach (int msg in msgs)
                    locker.Outbox.Write(msg);
                locker.MoveOutboxToLocker_SenderThread();
                inbox.GetMsgs_ReceiverThread(locker);
            }

            Deliver(5, 7);
            // In the batch 5, 7, message 5 is handled and 7 throws out of ProcessMsgs.
            Assert.Throws<InvalidOperationException>(() => inbox.ProcessMsgs(processor));
            Deliver(6);
            inbox.ProcessMsgs(processor);
            // Only 5 and 6 are recorded: the failed batch is neither retried nor handled a second
            // time with the new one.
            Assert.Equal(new[] { 5, 6 }, processor.Handled);
        }

        /// <summary>
        /// Holds a const and a static field beside the list, which the serializer must leave out of
        /// the written data.
        /// </summary>
        public class SerializedProbe
        {
            public const int Version = 2;
            public static SerializedProbe Shared = new SerializedProbe();
            public List<int> Values = new List<int>();
        }

        [Fact]
        public void SerializerRoundTripsALongListBesideConstAndStaticFields()
        {
            var serializer = new NetSerializer();
            // Registers the probe and the types of its list field so the serializer can write
            // them.
            serializer.RegisterAutoTypesList(new List<Type> { typeof(SerializedProbe), typeof(List<int>), typeof(int) });
            var probe = new SerializedProbe();
            probe.Values.AddRange(Enumerable.Range(0, 150));

            var stream = new MemoryStream();
            serializer.WriteObject(probe, typeof(SerializedProbe), new BinaryWriter(stream));
            // Rewinds the stream so the read starts at the first written byte.
            stream.Position = 0;
            var read = (SerializedProbe)serializer.ReadObject(typeof(SerializedProbe), new BinaryReader(stream));
            Assert.Equal(probe.Values, read.Values);
        }
    }
}
