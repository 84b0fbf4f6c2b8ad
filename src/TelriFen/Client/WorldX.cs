/*
 * Client-side world that owns a registry of network objects keyed by id, a timeline, its scenes,
 * and game-stage and achievements objects created on first activation. Activate makes this world
 * the static Instance and deactivates the previous one, hooks the per-frame update into
 * ClientObj.ClientMain.OnUpdate, and sends creation messages to the server; Deactivate removes the
 * hook again. Network ids come from one static counter that starts at 1 and is shared by every
 * WorldX. Pause and restart are sent as messages and applied through Time.timeScale when they come
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.Client;
using System.Linq;
using System;

namespace TelriFen.Client
{
    public class WorldX : NetObjX
    {
        public static WorldX Instance;
        public AchievementsX Achievements { get; private set; }
        public TimelineX Timeline;
        public GameStageX GameStage;
        public Action<float> OnNewFrame_PreWorldUpdate;
        public static Action<WorldX, bool> OnWorldActivationChange;

        public List<SceneX> Scenes = new List<SceneX>(1);
        public Dictionary<uint, NetObjX> NetObjs = new Dictionary<uint, NetObjX>(512);
        /// <summary>
        /// Static, so ids keep increasing across every world created in the process rather than
        /// restarting per world.
        /// </summary>
        public static uint idNetworkCounter = 1;

        public WorldX(WorldParams worldParams)
        {
            // The world takes its id first, so it is the first entry in its own registry.
            IdNetwork = ConsumeNetworkId();
            // world id is a network object, so register it.
            NetObjs.Add(IdNetwork, this);

            GameClient.OnCreateWorld(this, worldParams);
            Timeline = new TimelineX();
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
            Timeline.Destroy();

            foreach (var scene in Scenes)
            {
                scene.Destroy();
            }

            // Runs last and only has an effect if this world is still the active one, in which
            // case it removes the update hook and clears Instance.
            Deactivate();
        }

        public void Activate()
        {
            // Activating the already active world does nothing, so the OnUpdate handler is never
            // added twice.
            if (Instance != this)
            {
                if (Instance != null)
                    Instance.Deactivate();

                Instance = this;
                ClientObj.ClientMain.OnUpdate += OnNewFrame_UpdateWorld;
                OnWorldActivate(this, true);

                // Created only on the first activation, so later activations reuse the same object
                // and send no second create message.
                if (GameStage == null)
                {
                    // Add game.
                    GameStage = new GameStageX();
                    // The server's World.OnCreateGameStage assigns this id to its own GameStage,
                    // so both sides refer to it by the same id.
                    Send(Msgs.CreateGameStage, GameStage.IdNetwork);
                }

                if (Achievements == null)
                {
                    Achievements = new AchievementsX();
                    Send(Msgs.CreateAchievements, Achievements.IdNetwork);
                }

                if (OnWorldActivationChange != null)
                    OnWorldActivationChange(this, true);
            }

        }
        public void Deactivate()
        {
            if (this == Instance)
            {
                // Instance is cleared only after listeners run, so during the callback this world
                // still reports IsActive.
                ClientObj.ClientMain.OnUpdate -= OnNewFrame_UpdateWorld;
                OnWorldActivate(null, false);

                if (OnWorldActivationChange != null)
                    OnWorldActivationChange(this, false);
                Instance = null;
            }
        }

        public void PauseGame(bool bPause)
        {
            Send(Msgs.PauseGame, bPause);
        }

        public void RestartGame()
        {
            Send(Msgs.RestartGame);
        }

        public bool IsActive
        {
            get { return Instance == this; }
        }

        /// <summary>
        /// Each frame runs the pre-update callback, then the timeline, then GameClient's
        /// post-update step.
        /// </summary>
        public virtual void OnNewFrame_UpdateWorld(float secondsElapsedOfGameTime)
        {
            if (OnNewFrame_PreWorldUpdate != null)
                OnNewFrame_PreWorldUpdate(secondsElapsedOfGameTime);
            Timeline.Update(secondsElapsedOfGameTime);
            GameClient.OnNewFrame_PostUpdateWorld();
        }

        public SceneX CreateScene(SceneParams p)
        {
            // The server's OnCreateScene builds and activates its own Scene from the same params.
            Send(Msgs.CreateScene, p);
            var scene = new SceneX(p);
            Scenes.Add(scene);

            return scene;
        }

        public uint ConsumeNetworkId()
        {
            // Post-increment: with the counter at 1 this returns 1 and leaves the counter at 2.
            var Id = idNetworkCounter;
            idNetworkCounter++;
            return Id;
        }

        [MsgReceiver(Msgs.PauseGame)]
        public void OnPauseGame(bool bPause)
        {
            Trace("WorldX.OnPauseGame{0}", bPause);
            // A time scale of 0 freezes scaled game time, and IsGamePaused reads that same value.
            if (bPause)
                Time.timeScale = 0;
            else
                Time.timeScale = 1;

        }

        public bool IsGamePaused
        {
            get { return Time.timeScale == 0; }
        }


        [MsgReceiver(Msgs.RestartGame)]
        public void OnRestartGame()
        {
            Trace("WorldX.OnRestartGame");
            UnityEngine.Application.LoadLevel(Application.loadedLevel);
            // Reset after the reload so a game that was paused does not stay frozen in the new
            // level.
            Time.timeScale = 1;
        }
    }
}
