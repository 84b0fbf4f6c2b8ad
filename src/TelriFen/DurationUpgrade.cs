/*
 * Upgrade that stores a duration, so the base class's duration hooks can be read and changed
 * later.
 */
namespace TelriFen
{
	public class DurationUpgrade : UpgradeBase
	{
		float Duration;
		
		public DurationUpgrade(UpgradeType type, UpgradeLevel level, float duration) : base(type, level)
		{
			Duration = duration;
		}
		
		public override void SetDuration(float duration)
		{
			Duration = duration;
		}
		
		public override float GetDuration()
		{
			return Duration;
		}
	}
	
}
