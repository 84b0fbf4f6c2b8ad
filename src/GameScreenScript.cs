using TelriFen;
using TelriFen.Client;
using UnityEngine;
using System.Collections;
using Client = TelriFen.Client;

	//The script attached to the GameScreen
	public class GameScreenScript : TelriFen.Client.GameComponentScriptBase
	{
		//GameScreenDef is the master class that maintains the design perspective of the game screen.
		public GameScreenDef GameScreenDef;
		
		//GameScreen class defines the actual behavior for the game screen.
		public Client.GameScreenX GameScreen;
			    
		/// <summary>
		/// These panels and the carpet button are assigned in the Inspector for GameScreenX to show
		/// and hide.
		/// </summary>
		public UIPanel InGameMenu;
		public UIPanel InGameResult;
		public UIPanel InGameRevive;
		public UIPanel InGameWaitScreen;
		public UIButton Carpet;
	
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.GameScreenDef;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.GameScreen = new Client.GameScreenX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<GameScreenParams>(parentParams);
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return GameScreen; }
		}

		/// <summary>
		/// The game screen logic runs every frame from here, so GameScreen must exist once this
		/// object updates.
		/// </summary>
		public void Update()
		{
			GameScreen.OnUpdate ();	
		}
		
		/// <summary>
		/// The move is delayed 0.2 seconds in a coroutine started by name, with the laddoo type
		/// passed through.
		/// </summary>
		public void LadooTextureMoveforTwice( LadooMec.LaddooType type )
		{
			StartCoroutine ( "CreateLadoosMove" , type );
		}

		IEnumerator CreateLadoosMove( LadooMec.LaddooType type )
		{
			yield return new WaitForSeconds (0.2f);
			GameScreen.LadooTextureMoveforAll( type );
		}

	}
