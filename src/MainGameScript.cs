using TelriFen;
using TelriFen.Client;
using UnityEngine;
using Client = TelriFen.Client;

	/// <summary>
	/// This binds MainGameDef to the MainGameX that holds the run state and the loaded player data.
	/// The object must be active when the scene loads, so MainGameX exists before any Start.
	/// </summary>
	public class MainGameScript : TelriFen.Client.GameComponentScriptBase
	{
		public MainGameDef MainGameDef;
		public Client.MainGameX MainGame;

		/// <summary>
		/// The camera rig: it carries the CameraScript, and the Camera itself is on a child.
		/// </summary>
		public GameObject MainCamera;

		/// <summary>
		/// Looped from the first main menu on.
		/// </summary>
		public AudioClip ClipBackgroundMusic;

		/// <summary>
		/// The track pieces in running order, each MainGameDef.TrackLength long and holding a
		/// "TrackStart" trigger near its start.
		/// </summary>
		public Transform[] Track;

		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.MainGameDef;
			}
		}

		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			// The created instance is stored so that GameComponent returns it.
			return this.MainGame = new Client.MainGameX(this);
		}

		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<MainGameParams>(parentParams);
		}

		override public Client.GameComponentX GameComponent
		{
			get { return MainGame; }
		}
	}
