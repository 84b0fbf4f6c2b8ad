/*
 * Binds the credits screen's Unity script to its client component. CreateGameComponent builds a
 * CreditsX around this script and keeps it in Credits, which the GameComponent property returns
 * and OnClick forwards to, so neither works before that call.
 */
using UnityEngine;

using Core;
using Core.Client;

using TelriFen;

public class CreditsScript : TelriFen.Client.GameComponentScriptBase
{
	
	public TelriFen.CreditsDef 		CreditsDef;
	
	public TelriFen.Client.CreditsX	Credits;
	
	public override GameComponentDef GameComponentDef { get { return CreditsDef; } }
	
	public CreditsScript() {}
	
	#region CreateXGameComponent( ... )
	public override TelriFen.Client.GameComponentX CreateGameComponent( TelriFen.Client.EntityX entity )
	{
		// Assigning Credits inside the return keeps the new component reachable through both
		// Credits and the GameComponent property.
		return Credits = new TelriFen.Client.CreditsX( this );
	}
	#endregion
	
	#region CreateComponentParams( ... )
	public override TelriFen.GameComponentParams CreateComponentParams( TelriFen.EntityParams parentParams )
	{
		return CreateComponentParams<TelriFen.CreditsParams>( parentParams );
	}
	#endregion
	
	#region GameComponent Properties
	public override TelriFen.Client.GameComponentX GameComponent { get { return Credits; } }
	#endregion
	
	public void OnClick()
	{
		Credits.OnClick();
	}
}
