/*
 * Net object backed by a Unity GameObject, which is destroyed before the base cleanup runs.
 */
using UnityEngine;


namespace TelriFen.Client
{
	public abstract class UniObjX : NetObjX
	{
		public abstract GameObject GameObject { get; }

		protected UniObjX() : base()
		{
		}

		protected override void OnDestroy()
		{
			GameObject.Destroy(GameObject);
			
			base.OnDestroy();
		}
	}
	

}
