/*
 * Links an AttackerDef asset to the client AttackerX component through the proxy overrides used
 * when an entity is built.
 */
using UnityEngine;
using TelriFen;
using TelriFen.Client;

public class AttackerScript : GameComponentScriptBase {

	public AttackerDef AttackerDef;
	public TelriFen.Client.AttackerX Attacker;
	
	#region GameComponentProxy
	
	public override GameComponentDef GameComponentDef { get { return AttackerDef; } }
	public override GameComponentX CreateGameComponent(EntityX entity)
	{
		return Attacker = new TelriFen.Client.AttackerX(this);
	}
	/// <summary>
	/// Uses the base generic helper with AttackerParams as the concrete type under the parent
	/// entity's params.
	/// </summary>
	public override GameComponentParams CreateComponentParams(EntityParams parentParams)
	{
		return CreateComponentParams<AttackerParams>(parentParams);
	}
	public override GameComponentX GameComponent {get { return Attacker; }}
	#endregion // GameComponentProxy
}
