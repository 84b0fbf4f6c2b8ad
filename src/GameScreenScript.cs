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

		/// <summary>
		/// The in-run life saver and laddoo saver buttons, which the menus and the carpet show and
		/// hide through GameScreenX.objLifebooster and objLaddoobooster.
		/// </summary>
		public GameObject LifeBooster;
		public GameObject LaddooBooster;

		/// <summary>
		/// The reload screen shown between "play again" and the next run: the panel, its two house
		/// ads, the loading indicator and the play button.
		/// </summary>
		public GameObject ReloadPanel;
		public GameObject ReloadDiwali;
		public GameObject ReloadBangBang;
		public GameObject ReloadLoading;
		public GameObject ReloadPlay;

		/// <summary>
		/// The message shown for two seconds when a blast or double-bonus pickup goes off.
		/// </summary>
		public GameObject LaddooBlastsMess;

		/// <summary>
		/// HUD bars of the time left on the life saver, laddoo saver, blaster and double bonus.
		/// </summary>
		public UISlider LifeSaverSlider;
		public UISlider LaddooSaverSlider;
		public UISlider BlasterSlider;
		public UISlider LadooSlider;

		/// <summary>
		/// HUD labels of the run's score and laddoos.
		/// </summary>
		public UILabel LblScore;
		public UILabel LblLaddoos;

		/// <summary>
		/// Pop-ups that replay each time they are enabled: the combo count (unitHUDforScore) and
		/// the bonus with the laddoo total (unitHUDforMainScore).
		/// </summary>
		public GameObject ComboScoreHud;
		public GameObject BonusScoreHud;

		/// <summary>
		/// The combo display; its ladooTex objects are the combo icons, and copies of them fly from
		/// the runner to it.
		/// </summary>
		public LadooMoveTextures LadooCombo;

		/// <summary>
		/// The eating animations shown while on the carpet, one per laddoo type in LaddooType order
		/// (Yellow, Orange, White).
		/// </summary>
		public GameObject[] LadooEating;

		/// <summary>
		/// The tutorial hints, one per PaneManagerX.TuteMsgs value in that order.
		/// </summary>
		public GameObject[] TutorialMessages;
	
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
