using System;

namespace TelriFen
{
	public abstract class UpgradeBase
	{
		/// <summary>
		/// Start and X5Multiplier share 0; the values are used as indices 0 to 3 into the upgrade
		/// arrays.
		/// </summary>
		public enum UpgradeType
		{
			Unknown = -1,
			Start = 0,
			
			X5Multiplier = 0,
			X10Multiplier,
			LaddooBlaster,
			DoubleBonus,

			// The life saver item of the upgrades tab; its duration is the X5Multiplier slot's.
			LaddooSaver = X5Multiplier,

			End = DoubleBonus,
		}
		
		/// <summary>
		/// Levels 0 to 5 index the six entries stored for each upgrade.
		/// </summary>
		public enum UpgradeLevel
		{
			Start = 0,
			
			Zero = 0,
			One,
			Two,
			Three,
			Four,
			Five,

			End = Five,
		}
		
		UpgradeType Type;
		UpgradeLevel Level;
		
		
		public UpgradeBase(UpgradeType type, UpgradeLevel level)
		{
			Type = type;
			Level = level;
		}
		
		/// <summary>
		/// Hides object.GetType; with an UpgradeBase reference this returns the upgrade type.
		/// </summary>
		public UpgradeType GetType()
		{
			return Type;
		}
		
		public void SetLevel(UpgradeLevel level)
		{
			Level = level;
		}
		
		public UpgradeLevel GetLevel()
		{
			return Level;
		}
		
		public virtual void SetDuration(float duration) {}	// for derived classes	
		public virtual float GetDuration() { return 0; }	// for derived classes
		
		
	}
}
