using Core;
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
    /// <summary>
    /// Base class for corresponding server side component scripts
    /// </summary>
	public abstract class GameComponentScriptBase : MonoBehaviour
    {
		#region Properties
		public abstract GameComponentDef GameComponentDef { get; }

		// Create the GameCOmponentX instance.  Required.
		public abstract GameComponentX CreateGameComponent(EntityX entity);

		// Create the params for the component.  Required.
		public abstract GameComponentParams CreateComponentParams(EntityParams parentParams);

		public abstract GameComponentX GameComponent { get; }
		#endregion


		#region Custom APIs

		/// <summary>
		/// Client can call this to have safe param creation
		/// </summary>
		public ParamsType CreateComponentParams<ParamsType>(EntityParams parentParams) where ParamsType : GameComponentParams, new()
		{
			ParamsType creation = new ParamsType();
			creation.ParentParams = parentParams;
			creation.Def = GameComponentDef;

			return creation;
		} 
		#endregion

		#region Unity Hooks
		public void OnEnable()
		{
			// If there is no GameComponentX and no entity script, add an entity script
			if (GameComponent == null && GetComponent<EntityScript>() == null)
			{
				gameObject.AddComponent<EntityScript>();
			}
		}

		public void OnDestroy()
		{
			// Destroying the script destroys the whole entity, not just this component. A script
			// with a null def never got one.
			if (GameComponent != null)
				GameComponent.DestroyFromUnity();
		} 
		#endregion
	}
}
