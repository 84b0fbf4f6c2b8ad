/// <summary>
/// Pairs a status code with the identifier of an achievement.
/// </summary>
public class AchievementResultInfo {
	public int statusCode;
	public string achievementId;
}
