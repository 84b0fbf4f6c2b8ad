using System;
using System.Collections.Generic;
using UnityEngine;

namespace TelriFen
{
    /// <summary>
    /// Definition of an entity and the definitions of its components
    /// </summary>
    [Serializable]
    [NetSerialize]
    public sealed class EntityDef : BaseObjDef
    {
        public string Name;

        /// <summary>
        /// Hidden in the inspector because EntityFactoryX rebuilds it at runtime from the component
        /// scripts.
        /// </summary>
        [HideInInspector]
        public List<GameComponentDef> Components;
    }
}
