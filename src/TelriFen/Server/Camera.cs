/*
 * Server-side camera component that takes its definition from the params it is built with.
 */
using Core;
using UnityEngine;

namespace TelriFen.Server
{
	public class Camera : GameComponent
	{
		public CameraDef Def { get; private set; }
		//======================================================================
		public Camera(CameraParams p)
		:base(p)
		{
			Def = p.Def as CameraDef;
		}
	}
}
