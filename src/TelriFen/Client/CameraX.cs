/*
 * Client camera that follows the player's controller object. OnGameReadyToStart captures the
 * controller transform and places the camera at a fixed start position and rotation. RunGame turns
 * it to the script's CameraDir angles. UpdateCamera then positions it on each call from the
 * runner's position plus the script's CameraPos.
 */
using Core;
using UnityEngine;

namespace TelriFen.Client
{
	public class CameraX : GameComponentX
	{
		public CameraDef Def { get; private set; }
		Vector3 offset;
		Transform humanTransform;
		Transform innerCameraTransform;
		float zAdjustment;

		bool isCameraTurning, isCameraTurningLeft, isCameraTurningRight;

		ControllerX.Direction dir;
		float targetRotation;
		float moveX, moveZ;
		CameraScript script;
		//======================================================================
		public CameraX(CameraScript camScript)
		{
			script = camScript;
			Def = script.CameraDef;
			innerCameraTransform = script.innerCameraTransform;
			zAdjustment = 0;
			isCameraTurning = false;
			isCameraTurningLeft = false;
			isCameraTurningRight = false;
			targetRotation = 0;
		}

		public void Init()
		{
		}

		public void OnGameReadyToStart()
		{
			// UpdateCamera dereferences humanTransform, so this must run before the first
			// UpdateCamera call.
			humanTransform = MainGameX.Instance.Controller.GameObject.transform;
			//Offsetting the camera from the runner
			offset = new Vector3(0, 0, 0);
			offset = GameObject.transform.position - humanTransform.position;

			dir = ControllerX.Direction.Forward;
			moveX = 0;
			moveZ = 0;

			offset.z = -2;
			offset.y = -2; //far from ground

			GameObject.transform.position = new Vector3(-0.2f, -3.28f, 32.3f);
			GameObject.transform.rotation = Quaternion.Euler(350, 280, 0);
		}
		public void RunGame()
		{
			GameObject.transform.rotation = Quaternion.Euler(script.CameraDir);
		}

		public override void OnInitEnd()
		{
			Init();
			base.OnInitEnd();
		}
		public void UpdateCamera()
		{
			// Y follows the runner only while the magnet is attached or the controller is not
			// jumping. In a jump without the magnet, y stays at CameraPos.y alone.
			float cameraYPos = script.CameraPos.y;
			if (MainGameX.Instance.Human.IsMagnetAttached)
			{
				cameraYPos = script.CameraPos.y + humanTransform.position.y;
			}
			else if (!MainGameX.Instance.Controller.IsJumping())
			{
				cameraYPos = script.CameraPos.y + humanTransform.position.y;
			}
			// X moves at two thirds of the runner's: runner x 3 gives camera x 2 + CameraPos.x. Z
			// follows runner z one to one plus CameraPos.z.
			GameObject.transform.position = new Vector3(humanTransform.position.x / 1.5f + script.CameraPos.x, cameraYPos, humanTransform.position.z + script.CameraPos.z);
		}
		public void OnCharacterTurnedLeft()
		{
		}
		public void OnCharacterTurnedRight()
		{
		}
		void CameraTurnContinue()
		{
		}
	}
}
