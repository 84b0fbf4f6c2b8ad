/*
 * Server leaderboard component that only keeps its definition; the as cast leaves Def null for any
 * other definition type.
 */
namespace TelriFen.Server
{
	public class Leaderboard : GameComponent
	{
		public Leaderboard(LeaderboardParams p) : base(p)
		{
			Def = p.Def	 as LeaderboardDef;
		}

		public LeaderboardDef Def { get; private set; }

		public override void OnInitEnd(GameComponentParams p)
		{

		}
	}
}
