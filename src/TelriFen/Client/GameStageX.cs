/*
 * Client-side holder of the game stage that keeps it in step over the network and ends the session
 * when the game is over. A local change made through SetOver passes through the Stage setter,
 * which sends SetGameStage when the object has a network id. A received change arrives in
 * OnSetGameStage, which stores it without sending. Either path, on reaching Over, runs
 * OnStageOver, which raises OnOverEvent, destroys the world and loads scene 0.
 */
using System;
using UnityEngine;

namespace TelriFen.Client
{
    public class GameStageX :NetObjX
    {
        GameStages stage;
        public Action OnOverEvent;
		
        public GameStageX()
        {
            AssignNetworkId();
        }
            
        public GameStageX Instance
        {
            get { return BaseObjX.GameStage; }
        }

        public GameStages Stage
        {
            get
            {
                return stage;
            }
            private set
            {
                if (stage != value)
                {
                    stage = value;
                    if (IdNetwork != 0)
                        Send(Msgs.SetGameStage, stage);
                    // The other side does not echo it back, so a local Over is handled here.
                    if (stage == GameStages.Over)
                        OnStageOver();
                }
            }
        }
        
        
        public bool IsOver
        {
            get { return Stage == GameStages.Over; }
        }
        
        public void SetOver()
        {
            Stage = GameStages.Over;
        }
        
        [MsgReceiver(Msgs.SetGameStage)]
        public void OnSetGameStage(GameStages s)
        {
            // Writing the field instead of Stage keeps a received stage from being sent back out.
            if (stage != s)
            {
                stage = s;
                if (stage == GameStages.Over)
                {
                    OnStageOver();
                }
            }
        }

        private void OnStageOver()
        {
            if (OnOverEvent != null) 
                OnOverEvent ();

			BaseObjX.World.Destroy();
			Application.LoadLevel (0);
        }
    }
}
