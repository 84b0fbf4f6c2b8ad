/*
 * NPC settings, plus the params factory that builds the server Npc.
 */
using System;

namespace TelriFen
{
    [Serializable]
    [NetSerialize]
    public class NpcDef : GameComponentDef
    {
        /// <summary>
        /// At zero or less, the server Npc creates no contact damager.
        /// </summary>
        public float DamageToCharacterOnContact;
    }

    [NetSerialize]
    public class NpcParams : GameComponentParams
    {
        public override Server.GameComponent CreateComponent()
        {
            return new Server.Npc(this);
        }
    }
}
