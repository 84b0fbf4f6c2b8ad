/*
 * Fills the end-of-run panel each time it is enabled, and skips everything when MainGameX.Instance
 * is null. It reads the stored local session count and opens a rate-us pop-up at set milestones.
 * It then writes the high score, the current score and the overall laddoo total into labels and
 * marks a new high score.
 */
using UnityEngine;
using TelriFen.Client;
using JsonFx.Json;

public class GameResultPanelScript : MonoBehaviour {

	public UILabel lblTotalLaddoos;
	public UILabel lblHighScore;
	public UILabel lblCurrentScore;
	public UILabel lblNewScore;
	public MenuHomeScript menuhomecript;
	public UIPanel Menupanel;
	public GameObject quitpanel;
	public GameObject lifesaver;
	public GameObject laddoosaver;

	int localSessionCount;

	string ratetext; 

	// Use this for initialization
	void Start () {
	
	}


	void OnEnable()
	{
		if (TelriFen.Client.MainGameX.Instance != null) 
		{

			localSessionCount = PlayerPrefs.GetInt("LocalSessionCount");

			// Only the exact counts 10, 20, 40, 100, 200 and 500 open the pop-up. A missing key
			// reads as 0, which opens nothing.
			if((localSessionCount == 10) || (localSessionCount == 20) || (localSessionCount == 40) || (localSessionCount == 100)|| (localSessionCount == 200) || (localSessionCount == 500))
			{
				AndroidRateUsPopUp androidRateUsPopUp = AndroidRateUsPopUp.Create( "Like our game ! Please Rate US", ratetext ,"https://play.google.com/store/apps/details?id=com.example.laddoorunner");
				// OnRatePopUpClose removes this listener again once the pop-up reports complete.
				androidRateUsPopUp.addEventListener( "complete", OnRatePopUpClose );
			}

			lblHighScore.text = TelriFen.Client.MainGameX.Instance.ProfileInfo.GetHighScore().ToString();
			lblCurrentScore.text = TelriFen.Client.MainGameX.Instance.GetScore().ToString();
			lblTotalLaddoos.text = TelriFen.Client.MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall().ToString();

			// Shows New whenever the run's score equals the stored high score, and this includes a
			// tie with an older record.
			if(TelriFen.Client.MainGameX.Instance.GetScore() == TelriFen.Client.MainGameX.Instance.ProfileInfo.GetHighScore())
			{
				lblNewScore.text = "New";
			}
			else
			{
				lblNewScore.text = string.Empty;
			}
		}
	
	}

	/// <summary>
	/// Detaches from the pop-up that raised the event, so the handler runs once per pop-up.
	/// </summary>
	void OnRatePopUpClose( CEvent e )
	{
		( e.dispatcher as AndroidRateUsPopUp ).removeEventListener( "complete", OnRatePopUpClose );
	}

	// Update is called once per frame
	void Update () {
	}
}
