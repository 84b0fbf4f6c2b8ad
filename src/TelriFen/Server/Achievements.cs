/*
 * Server-side achievements network object: completion messages are echoed back with the same id,
 * and the other handlers have empty bodies.
 */
using UnityEngine;
using Core.Server.Net;
using TelriFen;

namespace TelriFen.Server
{
	public class Achievements : NetObj
	{
		public Achievements() {}
		
		public AchievementsDef 	Def { get; private set; }
		
		#region MS_STATE

		public void Activate()
		{
		}
		
		public void Deactivate()
		{
		}
		
		#endregion

		private void OnAchievementComplete( AchievementObj achievement )
		{
			// A zero network id means no message is sent.
			if (this.IdNetwork != 0)
			{
				Send( Msgs.AchievementComplete, achievement.Id );	
			}
		}
		
		#region MSG_RECEIVER

		[MsgReceiver( Msgs.AchievementComplete )]
		public void OnAchievementCompleted( AchievementID id )
		{
			// Replies with the received id, so the client's matching receiver marks it complete.
			Send( Msgs.AchievementComplete, id );	
		}
		#endregion

		#region MsgReceiver
		[MsgReceiver( Msgs.AchievementInfo )]
		public void OnAchievementInfoRequest ( AchievementID id)
		{
		}

		#endregion

	}
}
