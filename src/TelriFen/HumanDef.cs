using System;
using Core;
using UnityEngine;

namespace TelriFen
{
    [Serializable]
    [NetSerialize]
    public class HumanDef : GameComponentDef
    {
        /// <summary>
        /// Seconds between jump update checks.
        /// </summary>
        public float CheckUpdateJump;           // Interval at which we verify if should update jump or not.
        public float DurationDoubleBonus;       // Duration of the double bonus powerup.
        public float DurationMagnet;            // Duration of the magnet powerup.
        public float DurationShield;            // Duration of the shield powerup.
        public float DurationShieldSpeedBoost;  // Duration of the shield speed boost powerup.
        public float MaxHp;                     // Human max hp in hp units.
        /// <summary>
        /// Added on each OnPassiveHealthRegen call, clamped to MaxHp.
        /// </summary>
        public float HealRegenAmount;           // Amount of health units regenerated while regen is active.
    }

    [NetSerialize]
    public class HumanParams : GameComponentParams
    {
        public override Server.GameComponent CreateComponent()
        {
            return new Server.Human(this);
        }
    }
}
