/*
 * The general rigid-body binding. Def serves as both GameComponentDef and RigbodyDef. The RigbodyX
 * built by CreateGameComponent is kept in Body and returned by both GameComponent and Rigbody.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class RigbodyScript : RigbodyScriptBase {
		
		public RigbodyDef Def;
		public Client.RigbodyX Body;
		
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.Def;
			}
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return Body; }
		}
		
		/// <summary>
		/// Body stays null until this has run.
		/// </summary>
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.Body = new Client.RigbodyX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<RigbodyParams>(parentParams);
		}
		
		override public RigbodyDef RigbodyDef
		{
			get
			{
				return Def;
			}
		}
		
		override public Client.RigbodyX Rigbody
		{
			get
			{
				return Body;
			}
		}
	}
