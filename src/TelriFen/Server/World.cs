/*
 * Server-side world that mirrors the client one: it owns the network-object registry, timeline,
 * scenes, game stage and achievements, and handles messages sent by the client. Its id comes from
 * WorldParams rather than a counter. Every sub-object and the ServerMain update hook are set up in
 * the constructor, so the timeline advances whether or not the world is active. Activation only
 * switches achievements and notifies listeners, and the CreateGameStage and CreateAchievements
 * messages give the server objects the ids the client chose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Server;

namespace TelriFen.Server
{
    public class World : NetObj
    {
        /// <summary>
        /// Thread-static, so each thread sees its own active world, which is null until that thread
        /// activates one.
        /// </summary>
        [ThreadStaticAttribute]
        public static World Instance;
        public Timeline Timeline;
        public GameStage GameStage;
        public Action<float> OnNewFrame_PreWorldUpdate;
        public static Action<World, bool> OnWorldActivationChange;

        public Achievements Achievements { get; private set; }

        public List<Scene> Scenes = new List<Scene>(1);
        public Dictionary<uint, NetObj> NetObjs = new Dictionary<uint, NetObj>(512);

        public World(WorldParams worldParams)
        {
            // Uses the id supplied in the params, so it matches the id the other side uses for
            // this world.
            IdNetwork = worldParams.IdNetwork;
            // world id is a network object, so register it.
            NetObjs.Add(IdNetwork, this);

            Timeline = new Timeline();
            GameStage = new GameStage();
            Achievements = new Achievements();
            // Hooked at construction and removed only in OnDestroy, independent of Activate and
            // Deactivate.
            ServerMain.Instance.OnUpdate += OnNewFrame_UpdateWorld;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Note: using ToList() to avoid [System.InvalidOperationException] Collection was modified; enumeration operation may not execute.
            // Destroy entities and all object in it.
            foreach (var netObj in NetObjs.Values.ToList())
            {
                netObj.DestroyWithoutNetworkMsg();
            }
            ServerMain.Instance.OnUpdate -= OnNewFrame_UpdateWorld;
            Timeline.Destroy();
            foreach (var scene in Scenes)
            {
                scene.Destroy();
            }

            Deactivate();
        }

        void PauseGame(bool bPause)
        {
            // Only sends the message on; the server does not change Time.timeScale itself.
            Send(Msgs.PauseGame, bPause);
        }

        void RestartGame()
        {
            Send(Msgs.RestartGame);
        }

        public void Activate()
        {
            if (Instance != this)
            {
                if (Instance != null)
                    Instance.Deactivate();
                Instance = this;

                // Achievements are switched on and off together with the world's active state.
                Achievements.Activate();
                OnWorldActivate(this, true);

                if (OnWorldActivationChange != null)
                    OnWorldActivationChange(this, true);
            }
        }
        public void Deactivate()
        {
            if (this == Instance)
            {
                OnWorldActivate(null, false);
                Achievements.Deactivate();
                if (OnWorldActivationChange != null)
                    OnWorldActivationChange(this, false);
                // Instance is cleared only after listeners run, so during the callback this world
                // is still active.
                Instance = null;
            }
        }

        public bool IsActive
        {
            get { return Instance == this; }
        }

        [MsgReceiver(Msgs.CreateEntity)]
        public void OnCreateEntity(EntityParams entityParams)
        {
            EntityFactory.Create(entityParams);
        }

        [MsgReceiver(Msgs.CreateScene)]
        public void OnCreateScene(SceneParams p)
        {
            var scene = new Scene(p);
            Scenes.Add(scene);

            // A scene is activated as soon as the client's create message arrives.
            scene.Activate();
        }

        [MsgReceiver(Msgs.PauseGame)]
        public void OnPauseGame(bool bPause)
        {
            PauseGame(bPause);
        }

        [MsgReceiver(Msgs.RestartGame)]
        public void OnRestartGame()
        {
            Trace("World.OnRestartGame");
            RestartGame();
        }

        [MsgReceiver(Msgs.CreateGameStage)]
        public void OnCreateGameStage(uint idNetwork)
        {
            // Gives the GameStage built in the constructor the id the client picked when it sent
            // CreateGameStage.
            GameStage.AssignNetworkId(idNetwork);
        }

        [MsgReceiver(Msgs.CreateAchievements)]
        public void OnCreateAchievements(uint idNetwork)
        {
            Achievements.AssignNetworkId(idNetwork);
        }
        /// <summary>
        /// Each frame runs the pre-update callback and then the timeline.
        /// </summary>
        public virtual void OnNewFrame_UpdateWorld(float secondsElapsedOfGameTime)
        {
            if (OnNewFrame_PreWorldUpdate != null)
                OnNewFrame_PreWorldUpdate(secondsElapsedOfGameTime);
            Timeline.Update(secondsElapsedOfGameTime);
        }
    }
}
