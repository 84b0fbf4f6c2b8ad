/*
 * Links the jumper component to Unity. The framework reads JumperDef, and CreateGameComponent
 * builds a JumperX for this script and keeps it in Jumper, which GameComponent returns.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class JumperScript : TelriFen.Client.GameComponentScriptBase {
		
		public JumperDef JumperDef;
		public Client.JumperX Jumper;
		
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.JumperDef;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.Jumper = new Client.JumperX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<JumperParams>(parentParams);
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return Jumper; }
		}
	}
