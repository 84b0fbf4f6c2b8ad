/*
 * Unity proxy for the client CameraX component. It holds the camera definition, position and
 * direction vectors, and the transform of the camera in the human's eyes, and it builds the
 * component and its CameraParams.
 */
using UnityEngine;
using TelriFen;
using TelriFen.Client;

public class CameraScript : GameComponentScriptBase {

	public CameraDef CameraDef;
	public TelriFen.Client.CameraX Camera;
	
	public Vector3 CameraPos;
	public Vector3 CameraDir;
	
	public Transform innerCameraTransform; //!< Camera inside Human eyes
	
	#region GameComponentProxy
	
	public override GameComponentDef GameComponentDef { get { return CameraDef; } }
	public override GameComponentX CreateGameComponent(EntityX entity)
	{
		return Camera = new TelriFen.Client.CameraX(this);
	}
	public override GameComponentParams CreateComponentParams(EntityParams parentParams)
	{
		return CreateComponentParams<CameraParams>(parentParams);
	}
	public override GameComponentX GameComponent {get { return Camera; }}
	
	void OnGUI() {
	}
	
	void OnDestroy() {
	}
	#endregion // GameComponentProxy
}
