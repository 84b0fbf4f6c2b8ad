/*
 * Damage source that hurts entities on contact. When a colliding body's entity matches the
 * configured type and has an attackee, it builds DamageParams from the fixed damage and that
 * entity's position and applies them through Attackee.Damage. DamageParams carries the damage
 * details to the attackee.
 */
using Core;
using Core.Server;

namespace TelriFen.Server
{
    public class ContactDamager : BaseObj, IDamager
    {
        private Entity entity;
        private System.Type typeTarget;
        private float damage;

        public ContactDamager(float damage, Entity entity, System.Type type)
        {
            this.damage = damage;
            this.entity = entity;
            typeTarget = type;
        }

        Entity IDamager.Entity { get { return entity; } }
        Attacker IDamager.Attacker { get { return null; } }

        public void OnCollision(Rigbody body)
        {
            Entity entity = body.Entity;

            // The entity's runtime type must equal typeTarget; Damager, DamageType and
            // AreaOfEffect are left at their defaults in the params.
            if (entity.GetType().Equals(typeTarget) && entity.Attackee != null)
            {
                DamageParams param = new DamageParams
                {
                    Attackee = entity.Attackee,
                    HitPoints = damage,
                    Pos = entity.Pos,
                };
                entity.Attackee.Damage(param);
            }
        }
    }

    public class DamageParams
    {
        public IDamager Damager;
        public Attackee Attackee;
        public DamageType DamageType;
        public Pos Pos;
        public float HitPoints;
        public float AreaOfEffect;
    }
}
