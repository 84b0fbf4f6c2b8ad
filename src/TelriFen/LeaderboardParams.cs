/*
 * Network-serialized params that build the server-side Leaderboard component from themselves.
 */
namespace TelriFen
{
	using Server;

	[NetSerialize]
	public class LeaderboardParams : GameComponentParams
	{
		public override GameComponent CreateComponent()
		{
			return new Leaderboard(this);
		}
	}
}
