/*
 * Binds the patroller component to Unity. The framework reads PatrollerDef as its definition, and
 * CreateGameComponent builds a PatrollerX tied to this script and keeps it in Patroller.
 * GameComponent returns that same instance.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class PatrollerScript : TelriFen.Client.GameComponentScriptBase {
		
		public PatrollerDef PatrollerDef;
		public Client.PatrollerX Patroller;
		
		
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.PatrollerDef;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.Patroller = new Client.PatrollerX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{	
			return CreateComponentParams<PatrollerParams>(parentParams);
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return Patroller; }
		}
	}  
