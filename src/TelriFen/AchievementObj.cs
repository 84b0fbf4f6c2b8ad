using System;

using Core.Server.Net;
using TelriFen;

namespace TelriFen
{
	[Serializable] [NetSerialize]
	public class AchievementObj
	{
		/// <summary>
		/// Achievement achievement objct constructor.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="state">State.</param>
		public AchievementObj( AchievementID id, AchievementStates state = AchievementStates.Locked )
		{
			this.Id = id;
			this.State = state;
		}

		
		public delegate void AchievementObjEvent(AchievementObj achievement);
		// define an event to trigger when the achievement has been completed
		public event AchievementObjEvent OnAchievementComplete;

		
		public AchievementID			Id;
		public AchievementStates		State;
		
		public void SetState( AchievementStates state )
		{
			// Setting the same state again is a no-op, so the completion event fires once per
			// change into Completed.
			if ( this.State == state)
			{
				return;
			}
			this.State = state;
			if ( this.State == AchievementStates.Completed && this.OnAchievementComplete != null )
			{
				this.OnAchievementComplete( this );
			}
		}
		/// <summary>
		/// Parameterless constructor needed by XmlSerializer when loading the saved list.
		/// </summary>
		public AchievementObj() {}
	}
}
