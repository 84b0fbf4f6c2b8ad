using System.Collections.Generic;
using Core;

namespace TelriFen
{
    /// <summary>
    /// Creation parameters for an entity and its components
    /// </summary>
    [NetSerialize]
    public class EntityParams
    {
        public EntityDef Def;
        public uint IdNetwork;
        public Pos Pos;
        /// <summary>
        /// One entry per component, in the same order as the entity's components.
        /// </summary>
        public List<GameComponentParams> Components;
    }
}
