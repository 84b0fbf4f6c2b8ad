/*
 * Network-serialized parameters that give the server world its network id.
 */
namespace TelriFen
{
    [NetSerialize]
    public class WorldParams
    {
        public uint IdNetwork;
    }
}
