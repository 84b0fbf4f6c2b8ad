/// <summary>
/// Settings of the App42 score board.
/// </summary>
public class Constants
{
	public string gameName = "YOUR_APP42_GAME_NAME";
}
