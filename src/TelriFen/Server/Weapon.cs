/*
 * Weapon base keeping its definition and the object paired with it, plus a tagged task type and an
 * abort variant.
 */
using Core;

namespace TelriFen.Server
{
	public abstract class Weapon
	{
		public WeaponDef Def;
		public Attacker Attacker;

		public Weapon(WeaponDef def, Attacker attacker)
		{
			Def = def;
			Attacker = attacker;
		}
	}

	public class Task
	{
		public object Tag;
	}

	public class TaskAbort : Task
	{
	}
}
