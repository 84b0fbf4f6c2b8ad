/*
 * Binds the mover, a kind of rigid body, to Unity. MoverDef serves as both the component
 * definition and the RigbodyDef. The single MoverX made by CreateGameComponent is returned as both
 * GameComponent and Rigbody.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class MoverScript : RigbodyScriptBase {
	
		public MoverDef MoverDef;
		public Client.MoverX Mover;
		
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return MoverDef;
			}
		}
		
		override public Client.GameComponentX GameComponent
		{
			get
			{
				return Mover;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return Mover = new Client.MoverX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<MoverParams>(parentParams);
		}
		
		/// <summary>
		/// For this to compile, MoverDef must be a RigbodyDef.
		/// </summary>
		override public RigbodyDef RigbodyDef
		{
			get
			{
				return MoverDef;
			}
		}
		
		override public Client.RigbodyX Rigbody
		{
			get
			{
				return Mover;
			}
		}
	}
