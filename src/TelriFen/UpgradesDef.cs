using System;

namespace TelriFen
{
    /// <summary>
    /// Defines a UpgradesX
    /// </summary>
    [Serializable]
    [NetSerialize]
    public class UpgradesDef : GameComponentDef
    {
    }
}
