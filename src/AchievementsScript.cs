using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class AchievementsScript : MonoBehaviour {
	
		//instance of achievements definition class
		public AchievementsDef AchievementsDef;

		//instance of achievements client controller class
		public Client.AchievementsX Achievements;
		
		/// <summary>
		/// The shared achievements controller is taken from WorldX, so WorldX.Instance must exist
		/// before this object awakes.
		/// </summary>
		private void Awake()
		{
			Achievements = Client.WorldX.Instance.Achievements;	 
		}
		
		//OnEnable method
		void OnEnable()
		{
			if (AchievementsDef == null)
			{
				AchievementsDef = new AchievementsDef();
			}

			// The controller is fetched again in case Awake ran before WorldX was ready.
			if (Achievements == null)
			{
				Achievements = Client.WorldX.Instance.Achievements;
			}

			Achievements.OnEnable(this);
		}

		//OnClick listner
		public void OnClick()
		{
			Achievements.OnClick ();
		}
	
	}
