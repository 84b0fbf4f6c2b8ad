/*
 * Server timeline that drops events whose target BaseObj has been destroyed.
 */
namespace TelriFen.Server
{
	public class Timeline : TimelineBase
	{
		public Timeline() { }

		protected override bool IsDestroyed(object target)
		{
			BaseObj obj = target as BaseObj;
			Core.Server.ServerObj.Assert(obj != null);
			return obj.IsDestroyed;
		}

	}
}
