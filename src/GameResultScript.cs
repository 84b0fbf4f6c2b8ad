/*
 * Binds the game result component to Unity. GameResultDef is its definition, and
 * CreateGameComponent makes a GameResultX for this script and stores it in GameResult. UI clicks
 * are passed on to that GameResultX.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class GameResultScript : TelriFen.Client.GameComponentScriptBase {
	
		public GameResultDef GameResultDef;
		public Client.GameResultX GameResult;
		
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.GameResultDef;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.GameResult = new Client.GameResultX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<GameResultParams>(parentParams);
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return this.GameResult; }
		}

		/// <summary>
		/// GameResult is null until CreateGameComponent has run.
		/// </summary>
		public void OnClick()
		{
			GameResult.OnClick ();
		}
	}
