/*
 * Server-side copy of the game stage; it works like the client class, except that reaching Over
 * only raises OnOverEvent. SetOver passes through the Stage setter, which sends SetGameStage when
 * the object has a network id and then runs OnStageOver. OnSetGameStage stores a received stage
 * directly, so the stage is not sent again, and also runs OnStageOver when the stage is Over.
 * Setting a stage equal to the current one does nothing.
 */
using System;

namespace TelriFen.Server
{
    public class GameStage : NetObj
    {
        public Action OnOverEvent;
		
#region constructor
		
		public GameStage()
		{
		}
#endregion

        public GameStage Instance
        {
            get { return BaseObj.GameStage; }
        }

#region Game Stages
        GameStages stage;
        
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
            if (stage != s)
            {
                stage = s;
                if (stage == GameStages.Over)
                {
                    OnStageOver();
                }
            }
        }
        
        void OnStageOver()
        {
            if (OnOverEvent != null) 
                OnOverEvent ();
        }
#endregion
    }
}
