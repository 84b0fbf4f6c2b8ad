/*
 * Client timeline that drops events whose target BaseObjX has been destroyed.
 */
using Core.Client;


namespace TelriFen.Client
{
	public class TimelineX : TimelineBase
	{
		public TimelineX() { }

		protected override bool IsDestroyed(object target)
		{
			BaseObjX obj = target as BaseObjX;
			Core.Client.ClientObj.Assert(obj != null);
			return obj.IsDestroyed;
		}

	}
}
