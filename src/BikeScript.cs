/*
 * Links a BikeDef asset to the client BikeX component through the proxy overrides used when an
 * entity is built.
 */
using UnityEngine;
using TelriFen;
using TelriFen.Client;

public class BikeScript : GameComponentScriptBase {

	public BikeDef BikeDef;
	public TelriFen.Client.BikeX Bike;
	
	#region GameComponentProxy
	
	public override GameComponentDef GameComponentDef { get { return BikeDef; } }
	public override GameComponentX CreateGameComponent(EntityX entity)
	{
		// Stores the created component, so GameComponent returns the same object.
		return Bike = new TelriFen.Client.BikeX(this);
	}
	public override GameComponentParams CreateComponentParams(EntityParams parentParams)
	{
		return CreateComponentParams<BikeParams>(parentParams);
	}
	public override GameComponentX GameComponent {get { return Bike; }}
	#endregion // GameComponentProxy
}
