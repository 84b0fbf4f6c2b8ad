namespace TelriFen.Server
{
    /// <summary>
    /// A source of damage: the entity it belongs to and its attacker, if any.
    /// </summary>
    public interface IDamager
    {
        Entity Entity { get; }
        Attacker Attacker { get; }
    }

    public enum DamageType
    {
        Contact,
    }
}
