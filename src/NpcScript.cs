/*
 * Binds an NPC component to Unity. NpcDef is its definition, CreateGameComponent stores a new NpcX
 * in Npc, and collisions are forwarded to it.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class NpcScript : TelriFen.Client.GameComponentScriptBase {
		
		public NpcDef NpcDef;
		public Client.NpcX Npc;
		
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.NpcDef;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.Npc = new Client.NpcX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<NpcParams>(parentParams);
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return Npc; }
		}
		
		void OnCollisionEnter(Collision collision)
		{
			// Holds the lock on the shared BaseObjX.GameClient while forwarding. It skips an Npc
			// that has not been created yet or has already been destroyed.
			lock(Client.BaseObjX.GameClient)
			{
			
				if(Npc !=null && !Npc.IsDestroyed)	
				{
					Npc.OnCollisionEnter(collision);
				}
			}
		}
	}
