/*
 * Shows and spends the laddoo-saver count stored under the PlayerPrefs key "LaddooSaver". A click
 * with a positive count decrements and saves it. If LaddooPicked is Orange, White or Yellow, the
 * click enables collection of just that color on the human's LadooMec, then calls
 * OnHitLaddooSavePickup. Start and every Update reread the key, so the label follows changes made
 * elsewhere.
 */
using UnityEngine;

public class LaddoSaver : MonoBehaviour {

	public UILabel ingameLaddooSaver;
	int countLaddooSaver;
	// Use this for initialization
	void Start () {
		countLaddooSaver = PlayerPrefs.GetInt ("LaddooSaver");
		ingameLaddooSaver.text=countLaddooSaver.ToString ();
	}
	
	void OnClick()
	{
		countLaddooSaver = PlayerPrefs.GetInt ("LaddooSaver");
		// At zero nothing is spent or enabled, and only the label is refreshed.
		if (countLaddooSaver > 0) {
						countLaddooSaver--;
						PlayerPrefs.SetInt ("LaddooSaver", countLaddooSaver);
			if (TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddooPicked == LadooMec.LaddooType.Orange) {
								TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectOrange = true;
								TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectWhite = false;
								TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectYellow = false;
						} //end if
			if (TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddooPicked == LadooMec.LaddooType.White) {
								TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectOrange = false;
								TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectWhite = true;
								TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectYellow = false;
						} //end if
			// LaddooType.Start equals Yellow, so this branch handles a yellow pick and enables
			// yellow collection.
			if (TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddooPicked == LadooMec.LaddooType.Start) {
				TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectOrange = false;
				TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectWhite = false;
				TelriFen.Client.MainGameX.Instance.Human.LaddooMec.LaddoCollectYellow = true;
			} //end if
			TelriFen.Client.MainGameX.Instance.Human.OnHitLaddooSavePickup();
				}
		ingameLaddooSaver.text=countLaddooSaver.ToString ();
	} // function
	
	// Update is called once per frame
	void Update () {
		countLaddooSaver = PlayerPrefs.GetInt ("LaddooSaver");
		ingameLaddooSaver.text=countLaddooSaver.ToString ();
	}
}
