/*
 * Binds the controller component to Unity. The framework reads ControllerDef as its definition.
 * CreateGameComponent builds a ControllerX tied to this script and keeps it in Controller, and
 * trigger entries are forwarded to that ControllerX.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class ControllerScript : Client.GameComponentScriptBase {
		
		public ControllerDef ControllerDef;
		public Client.ControllerX Controller;

		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.ControllerDef;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.Controller = new Client.ControllerX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<ControllerParams>(parentParams);
		}
		
		public float[] MaxVelocity;
		public float[] MaxVelocityWithBoost;
		
		override public Client.GameComponentX GameComponent
		{
			get { return Controller; }
		}
	    
		/// <summary>
		/// Relies on CreateGameComponent having set Controller before any trigger arrives.
		/// </summary>
		void OnTriggerEnter(Collider collider)
		{
			Controller.OnTriggerEnter (collider);
		}
	}
