/*
 * Links an AttackeeDef asset to the client AttackeeX component through the proxy overrides, so the
 * entity system can build the component and its parameters.
 */
using UnityEngine;
using TelriFen;
using TelriFen.Client;

public class AttackeeScript : GameComponentScriptBase {

	public AttackeeDef AttackeeDef;
	public TelriFen.Client.AttackeeX Attackee;
	
	#region GameComponentProxy
	
	public override GameComponentDef GameComponentDef { get { return AttackeeDef; } }
	public override GameComponentX CreateGameComponent(EntityX entity)
	{
		// Keeps the new component in the field, so GameComponent returns this same instance.
		return Attackee = new TelriFen.Client.AttackeeX(this);
	}
	public override GameComponentParams CreateComponentParams(EntityParams parentParams)
	{
		return CreateComponentParams<AttackeeParams>(parentParams);
	}
	public override GameComponentX GameComponent {get { return Attackee; }}
	#endregion // GameComponentProxy
}
