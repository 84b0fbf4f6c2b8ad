/// <summary>
/// Pairs a status code with the leaderboard and player identifiers of a score result.
/// </summary>
public class SubmitScoreResultInfo {
	public int statusCode;
	public string leaderboardId;
	public string playerId;
}
