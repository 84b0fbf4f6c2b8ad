/*
 * Holds a leaderboard definition for the entity system and creates the client LeaderboardX from
 * it; the created component is stored in Leaderboard, which GameComponent returns and OnClick
 * forwards to.
 */
using TelriFen;
using TelriFen.Client;

public class Leaderboardscript : GameComponentScriptBase
{
	public TelriFen.LeaderboardDef LeaderDef;
	
	public LeaderboardX Leaderboard;

	public override TelriFen.GameComponentDef GameComponentDef 
	{
		get { return LeaderDef; }
	}

	public override GameComponentX CreateGameComponent(EntityX entity)
	{
		// The assignment caches the new component, so GameComponent and OnClick refer to this same
		// instance.
		return Leaderboard = new LeaderboardX(this);
	}
	
	public override GameComponentParams CreateComponentParams(TelriFen.EntityParams parentParams)
	{
		return CreateComponentParams<TelriFen.LeaderboardParams>(parentParams);
	}

	public override GameComponentX GameComponent
	{
		get { return Leaderboard; }
	}

	public void OnClick()
	{
		Leaderboard.OnClick();
	}
}
