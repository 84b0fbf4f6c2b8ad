/*
 * Weapon that reports its attacker, and that attacker's entity, as the damage source.
 */
namespace TelriFen.Server
{
    public class SimpleWeapon : Weapon, IDamager
    {
        public SimpleWeapon(WeaponDef def, Attacker attacker) : base(def, attacker)
        {
        }

        /// <summary>
        /// Explicit, so reachable only through an IDamager reference.
        /// </summary>
        Entity IDamager.Entity => Attacker.Entity;
        Attacker IDamager.Attacker => Attacker;
    }
}
