using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	//The script attached to the InGameMenu
	public class InGameMenuScript : TelriFen.Client.GameComponentScriptBase
	{
		//InGameMenuDef is the master class that maintains the design perspective of the InGameMenu.
		public InGameMenuDef InGameMenuDef;
		
		//InGameMenu class defines the actual behavior for the InGameMenu.
		public Client.InGameMenuX InGameMenu;
	
		
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.InGameMenuDef;
			}
		}
		
		/// <summary>
		/// The created menu is stored so that OnClick and GameComponent reach it.
		/// </summary>
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.InGameMenu = new Client.InGameMenuX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<InGameMenuParams>(parentParams);
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return InGameMenu; }
		}

		/// <summary>
		/// This is called by NGUI on click. The call fails if the component has not been created
		/// yet.
		/// </summary>
		public void OnClick()
		{
			InGameMenu.OnClick ();
		}

	}
