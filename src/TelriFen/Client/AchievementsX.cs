/*
 * Tracks achievements on the client and draws them in the achievements panel. OnEnable takes the
 * definition, and OnPostInit must follow before any handler runs, since it builds the entry table
 * and per-run counters they read. Handlers test a threshold and pass an id to
 * OnAchievementCompleted, which marks the local entry and then, through
 * OnAchievementCompleteFromServer, updates the shared AchievementObj, saves the XML and raises
 * OnAchievementCompletedEvent. ShowAchievements rebuilds the rows each time the panel opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using Core.Client;
using Core.Server.Net;
using TelriFen;

namespace TelriFen.Client
{
	public class AchievementsX : NetObjX
	{
		public List<GameObject>		AchievementsUIObjs;

		public MainMenuX			MainMenu;

		private UIPanel				panelParent;
		private int					distance;
		private int					totalLaddoos;
		/// <summary>
		/// True once an ability is picked up; OnLaddooAddedInCombo withholds the 40-combo
		/// achievement while it is set.
		/// </summary>
		private bool				powerUp;
		/// <summary>
		/// When set, resetChecks consumes this flag in place of clearing powerUp.
		/// </summary>
		private bool				powerUpPurchase;
		private int					meteorCount;
		private int					villagerCountTotal;
		private int					magnetCount;
		private int					blasterCount;
		private int					doubletCount;
		private int[]				laddooCombos;

		public AchievementsX()
		{
			AssignNetworkId();
		}

		#region Properties
		public AchievementsDef		Def { get; private set; }
		
		/// <summary>
		/// Id-keyed entries with title, description and state, used for display and to suppress
		/// repeat completions.
		/// </summary>
		public Dictionary<AchievementID,AchievementEntry> AchievementData { get; private set; }
		#endregion

		#region Delegates Declaration
		/// <summary>
		/// A delegate to handle achievement events
		/// </summary>
		public delegate void AchievementXDelegate( AchievementEntry data );
		
		/// <summary>
		/// Event handler for Achievements
		/// </summary>
		public event AchievementXDelegate OnAchievementCompletedEvent;
		#endregion

		#region USCRIPT-API Methods

		public void OnEnable( AchievementsScript script )
		{
			Def = script.AchievementsDef;
		}

		/// <summary>
		/// Must run before ShowAchievements and the event handlers, which use panelParent,
		/// AchievementData and laddooCombos.
		/// </summary>
		public void OnPostInit( UIPanel parent, MainMenuX mainmenu )
		{
			panelParent = parent;
			InitData();
			MainMenu = mainmenu;
		}
		private void InitData()
		{
			// Combo counters are reset on every call, while the entry table below is built only
			// the first time.
			laddooCombos = new int[3];
			
			if ( null == AchievementData )
			{
				// initialize all the achievements with its configuration.
				// specify the achievement id, title and description.
				AchievementData = new Dictionary<AchievementID, AchievementEntry>( AchievementID.GetNames( typeof(AchievementID) ).Length );
				AchievementData.Add( AchievementID.SingleGameGetCombo10LaddoosEachColor, new AchievementEntry( AchievementID.SingleGameGetCombo10LaddoosEachColor, "Streak King", "Achieve a combo of 10 or more laddoos of each color in the same run." ));
				AchievementData.Add( AchievementID.SingleGameCollect100Laddoos, new AchievementEntry( AchievementID.SingleGameCollect100Laddoos, "Laddoo Collector", "Collect 100 laddoos in the same run." ));
				AchievementData.Add( AchievementID.SingleGameActivateMagicalCarpet, new AchievementEntry( AchievementID.SingleGameActivateMagicalCarpet, "Up Up and Away", "Get on the magical carpet." ));
				AchievementData.Add( AchievementID.TotalGameUpgradeAbilities, new AchievementEntry( AchievementID.TotalGameUpgradeAbilities, "Mighty Bheem", "Upgrade all abilities completely." ));
				AchievementData.Add( AchievementID.SingleGameGet1000000Score, new AchievementEntry( AchievementID.SingleGameGet1000000Score, "Score Seeker", "Get a score of 1,000,000." ));
				AchievementData.Add( AchievementID.TotalGameReviveOnce, new AchievementEntry( AchievementID.TotalGameReviveOnce, "Invincible Bheem", "Use the revive option to get Bheem back into the run." ));
				AchievementData.Add( AchievementID.TotalGameRevive9Times, new AchievementEntry( AchievementID.TotalGameRevive9Times, "Bheem's Nine Lives", "Use the revive feature 9 times." ));
				AchievementData.Add( AchievementID.TotalGameCollect1000Laddoos, new AchievementEntry( AchievementID.TotalGameCollect1000Laddoos, "Laddoo Vault", "Collect 1000 laddoos in total." ));
				AchievementData.Add( AchievementID.SingleGameGetCombo100LaddoosAnyColor, new AchievementEntry( AchievementID.SingleGameGetCombo100LaddoosAnyColor, "Combo Champ", "Achieve a combo of 100 laddoos of any color in the same run." ));
				AchievementData.Add( AchievementID.TotalGameHit5Villagers, new AchievementEntry( AchievementID.TotalGameHit5Villagers, "Naughty Bheem", "Collide with 5 villagers." ));
				AchievementData.Add( AchievementID.SingleGameCombo25OrangeLaddoos, new AchievementEntry( AchievementID.SingleGameCombo25OrangeLaddoos, "Moti Chor", "Make a combo of 25 orange laddoos." ));
				AchievementData.Add( AchievementID.SingleGameCombo25WhiteLaddoos, new AchievementEntry( AchievementID.SingleGameCombo25WhiteLaddoos, "Coconut Crush", "Make a combo of 25 white laddoos." ));
				AchievementData.Add( AchievementID.SingleGameCombo25YellowLaddoos, new AchievementEntry( AchievementID.SingleGameCombo25YellowLaddoos, "Boondi Blast", "Make a combo of 25 yellow laddoos." ));
				AchievementData.Add( AchievementID.SingleGameCombo40LaddoosWithoutAbility, new AchievementEntry( AchievementID.SingleGameCombo40LaddoosWithoutAbility, "Young Master", "Make a combo of 15 laddoos of any color without picking up any ability." ));
				AchievementData.Add( AchievementID.SingleGameGet5LaddooBlasters, new AchievementEntry( AchievementID.SingleGameGet5LaddooBlasters, "Booom!", "Collect 5 laddoo blasters in a run." ));
				AchievementData.Add( AchievementID.SingleGameGet5Doublets, new AchievementEntry( AchievementID.SingleGameGet5Doublets, "Doublet Bonanza", "Collect 5 doublets in a run." ));
				AchievementData.Add( AchievementID.TotalGamePlayKalia, new AchievementEntry( AchievementID.TotalGamePlayKalia, "Kalia's Turn", "Play a run with Kalia." ));
				
				// Completions saved by earlier sessions.
				foreach ( var entry in AchievementData.Values )
				{
					// Indexing throws if an id is absent from AchievementObjsMap; LoadAchievements
					// puts every enum value there, so it must have run first.
					entry.state = MainGameX.Instance.AchievementsInfo.AchievementObjsMap[ entry.idAchievement ].State;
				}
				
				AchievementsUIObjs = new List<GameObject>(AchievementID.GetNames(typeof(AchievementID)).Length);
			}
		}
		
		private void CreateAchievements()
		{
			// Each row sits 85 units below the previous one: -10.5, -95.5, -180.5 and so on, in
			// the table's local space.
			float posY 				= -10.5f;
			
			foreach( var achievement in BaseObjX.World.Achievements.AchievementData )
			{
				AchievementEntry achievemententry = achievement.Value;
				
				GameObject achievementObj		= UnityEngine.Object.Instantiate( this.Def.prefabAchievement, Vector3.zero, Quaternion.identity ) as GameObject;
				achievementObj.name 			= "Achievement";
				
				achievementObj.transform.parent			= this.Def.Table.transform ;
				achievementObj.transform.localScale		= new Vector3( 1,1,1);
				achievementObj.transform.localPosition	= new Vector3( 0f, posY, 0f );
				
				
				// Children are matched by object name, so the prefab must name its labels Title
				// and Description for the text to show.
				foreach( UILabel label in achievementObj.GetComponentsInChildren<UILabel> () )
				{
					if (label.name == "Title")
					{
						label.text = achievemententry.title;
					}
					if (label.name == "Description")
					{
						label.text = achievemententry.description;
					}
				}
				
				foreach( UISprite sprite in achievementObj.GetComponentsInChildren<UISprite> () )
				{
					if (sprite.name == "Icon")
					{
						// Completed rows keep the prefab's icon; any other state swaps in the
						// Disabled sprite. The loop stops at the first Icon.
						if ( achievemententry.state == AchievementStates.Completed)
						{
							Debug.Log (achievemententry.state);
						}
						else
						{
							sprite.spriteName = "Disabled"; 
						}
						break;
					}
				}
								
				// The prefab must contain a TweenScale child, since its game object is hidden here
				// without a null check.
				TweenScale ts = achievementObj.GetComponentInChildren<TweenScale> ();
				ts.gameObject.SetActive( false );
				
				AchievementsUIObjs.Add( achievementObj );
				posY += -85f;
			}
		}
		
		private void DestroyAchievements()
		{
			foreach( var achievementObj in AchievementsUIObjs )
			{
				UnityEngine.Object.DestroyObject( achievementObj );
			} 
		}

		/// <summary>
		/// Opening the panel always discards old rows and builds new ones, so state changes since
		/// the last view appear; closing only hides it.
		/// </summary>
		public void ShowAchievements( bool show )
		{
			panelParent.gameObject.SetActive( show );
			
			if( show )
			{
				DestroyAchievements();
				CreateAchievements();
			}
		}
		
		/// <summary>
		/// MainMenu is only set by OnPostInit, so that call must come first.
		/// </summary>
		public void OnClick()
		{
			MainMenu.EnableAchievementsScreen( false );	
		}
		
		/// <summary>
		/// Prepares the per-run counters for a new run. With powerUpPurchase true, the call only
		/// sets it false and powerUp keeps its value; otherwise powerUp becomes false.
		/// </summary>
		public void resetChecks()
		{
			if(powerUpPurchase)
				powerUpPurchase = false;
			else
				PowerUpCollectedStatus(false);
			
			meteorCount = 0;
			villagerCountTotal = 0;
			magnetCount = 0;
			blasterCount = 0;
			doubletCount = 0;
			laddooCombos = new int[3];
		}
		
		public void PowerUpCollectedStatus(bool status)
		{
			powerUp = status;
		}
		
		#endregion
		
		#region Event Handler
		public void OnPlayedWithCharacter(string name)
		{
			if(name == "Kalia")
			{
				OnAchievementCompleted(AchievementID.TotalGamePlayKalia);
			}
		}
		
		
		public void OnScoreCalculated(float score)
		{
			if(score >= 1000000.0f)
			{
				OnAchievementCompleted(AchievementID.SingleGameGet1000000Score);
			}
		}
	
		/// <summary>
		/// Fires only when the count equals 5, so a caller that jumps from 4 to 6 never completes
		/// it.
		/// </summary>
		public void OnSetHitVillagersCount(int villagersCount)
		{
			if(villagersCount == 5)
			{
				OnAchievementCompleted(AchievementID.TotalGameHit5Villagers);
			}
		}
		
		/// <summary>
		/// Threshold checks here and below use &gt;=, so every later call past the mark repeats the
		/// attempt; OnAchievementCompleted ignores the repeats.
		/// </summary>
		public void OnSetTotalLaddoos( int totalLaddoos )
		{
			if ( totalLaddoos >= 1000 )
			{
				OnAchievementCompleted( AchievementID.TotalGameCollect1000Laddoos );
			}
		}
		
		public void OnLaddooCollected(int laddooCount)
		{
			if ( laddooCount >= 100 )
			{
				OnAchievementCompleted( AchievementID.SingleGameCollect100Laddoos );
			}
		}
		
		
		
		/// <summary>
		/// The type's integer value indexes a three-slot array, so it must be 0, 1 or 2 or the
		/// store throws.
		/// </summary>
		public void OnLaddooAddedInCombo( LadooMec.LaddooType type, int laddooCombo )
		{
			// store the laddoo.
			laddooCombos[ (int)type ] = laddooCombo;
			
			// The all-colours goal needs all three stored combos at 10 or more at once: 12, 10, 15
			// completes it while 12, 9, 15 does not.
			bool eachColorTenLaddoos = true;
			for ( int i = 0; i < laddooCombos.Length; i++ )
			{
				if ( laddooCombos[ i ] < 10 )
				{
					eachColorTenLaddoos = false;
				}
			}
			
			if ( eachColorTenLaddoos )
			{
				OnAchievementCompleted( AchievementID.SingleGameGetCombo10LaddoosEachColor );
			}
			
			// combo achievements
			if ( laddooCombo >= 100 )
			{
				// The branches are exclusive, so each call tries at most one combo goal: 100
				// completes only this one, 45 can only reach the no-ability goal, and 30 of orange
				// reaches the orange goal.
				OnAchievementCompleted( AchievementID.SingleGameGetCombo100LaddoosAnyColor );
			}
			else if ( laddooCombo >= 40 )
			{
				// Any pickup recorded in powerUp during the run blocks this goal.
				if ( !powerUp )
				{
					OnAchievementCompleted( AchievementID.SingleGameCombo40LaddoosWithoutAbility );
				}
			}
			else if ( laddooCombo >= 25 )
			{
				switch ( type )
				{
				case LadooMec.LaddooType.Orange:
					OnAchievementCompleted( AchievementID.SingleGameCombo25OrangeLaddoos );
					break;
				case LadooMec.LaddooType.White:
					OnAchievementCompleted( AchievementID.SingleGameCombo25WhiteLaddoos );
					break;
				// The Start type is the one that completes the yellow-combo goal; types not listed
				// complete nothing.
				case LadooMec.LaddooType.Start:
					OnAchievementCompleted( AchievementID.SingleGameCombo25YellowLaddoos );
					break;
				}
			}
		}
		
		public void OnActivateCarpet()
		{
			OnAchievementCompleted(AchievementID.SingleGameActivateMagicalCarpet);
		}
		
		/// <summary>
		/// Matches exact totals only: the first and ninth revive complete a goal, any other count
		/// completes nothing.
		/// </summary>
		public void OnRevive( int totalRevive )
		{
			switch ( totalRevive )
			{
			case 1:
				OnAchievementCompleted( AchievementID.TotalGameReviveOnce );
				break;
			case 9:
				OnAchievementCompleted( AchievementID.TotalGameRevive9Times );
				break;
			}
		}
		
		/// <summary>
		/// Any pickup marks the run as using an ability; the count must hit exactly 5, and
		/// resetChecks zeroes it for the next run.
		/// </summary>
		public void OnBlasterPickup()
		{
			powerUp = true;
			blasterCount++;
			if(blasterCount == 5)
			{
				OnAchievementCompleted(AchievementID.SingleGameGet5LaddooBlasters);
			}
		}
		
		public void OnDoubletPickup()
		{
			powerUp = true;
			doubletCount++;
			if(doubletCount == 5)
			{
				OnAchievementCompleted(AchievementID.SingleGameGet5Doublets);
			}
		}
		
		#endregion
		
		#region Private Methods
		private void OnAchievementCompleted( AchievementID id )
		{
			// ignore notification when the player has already achieved the achievement
			// just record the state now
			if ( AchievementData[ id ].state != AchievementStates.Completed )
			{
				Debug.Log( "Got Achievement " + id );
				// Marking the entry before forwarding keeps later calls for the same id out of
				// this branch.
				AchievementData[ id ].state = AchievementStates.Completed;				
				OnAchievementCompleteFromServer( id );
			}
		}
		#endregion

		#region MsgReceiver

		[MsgReceiver( Msgs.AchievementComplete )]
		public void OnAchievementCompleteFromServer( AchievementID id )
		{
			// A null result means no persisted object for the id, and nothing is updated or
			// raised.
			AchievementObj achievement = MainGameX.Instance.AchievementsInfo.AchievementObjsMap.Find( id );
			if (achievement == null) return;
			
			// Only an in-progress object is completed and saved; SetState raises the object's own
			// completion event, and a Locked or already Completed object is left as is.
			if (achievement.State == AchievementStates.InProgress)
			{
				achievement.SetState( AchievementStates.Completed );
				MainGameX.Instance.AchievementsInfo.SaveAchievements();
			}
			// Listeners are raised on every call that has subscribers, even when the object was
			// already completed.
			if( null != OnAchievementCompletedEvent )
			{
				AchievementData[id].state = AchievementStates.Completed;
				OnAchievementCompletedEvent( AchievementData[ id ] );
			}
		}

		/// <summary>
		/// Overwrites the displayed state; an id without an entry in AchievementData throws.
		/// </summary>
		[MsgReceiver( Msgs.AchievementInfo )]
		public void OnAchievementInfoFromServer ( AchievementID id, AchievementStates state)
		{
			AchievementEntry entry = AchievementData[ id ];
			entry.state = state;
		}

		#endregion

		public class AchievementEntry
		{
			public AchievementID		idAchievement;
			public AchievementStates	state;
			public string				title;
			public string				description;

			public AchievementEntry()
			{
				state = AchievementStates.InProgress;
			}

			public AchievementEntry( AchievementID idAchievement, string title, string description )
			{
				this.idAchievement = idAchievement;
				state = AchievementStates.InProgress;
				this.title = title;
				this.description = description;
			}
		}

	}
	

}
