/*
 * Server-side NPC that damages what it touches: a ContactDamager is built at init when the def's
 * damage is positive, and collisions forwarded by NpcX are passed to it.
 */
using Core;

namespace TelriFen.Server
{
    public class Npc : GameComponent
    {
        private ContactDamager contactDamager;

        public Npc(NpcParams p)
            : base(p)
        {
            Def = p.Def as NpcDef;
        }
        
        public NpcDef Def
        {
            get;
            private set;
        }

        /// <summary>
        /// The damager is given the damage amount, the owning entity, and TelriFen.Server.Entity as
        /// its type argument.
        /// </summary>
        public override void OnInitEnd(GameComponentParams p)
        {
            if (Def.DamageToCharacterOnContact > 0)
            {
                contactDamager = new ContactDamager(Def.DamageToCharacterOnContact, Entity, typeof(TelriFen.Server.Entity));
            }
        }

        /// <summary>
        /// The collision is ignored when there is no damager (damage of 0 or less) or no rigbody.
        /// </summary>
        [MsgReceiver(Msgs.OnCollision)]
        public void OnCollision(Rigbody rigbody)
        {
            if( contactDamager != null && rigbody != null )
            {
                contactDamager.OnCollision(rigbody);
            }
        }
    }
}
