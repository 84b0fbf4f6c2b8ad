/*
 * Shows and spends the life-saver count stored under the PlayerPrefs key "LifeSaver", and Start
 * hides the button when the count is zero. A click with a positive count decrements and saves it,
 * sets blifesaverstart, marks the human's life saver as attached and unfinished, and calls
 * OnHitLifeSavePickup. Update rereads the key every frame.
 */
using UnityEngine;

public class LifeSaver : MonoBehaviour {

	public UILabel ingameLifeSaver;
	public bool blifesaverstart;
	int countLLifeSaver;
	// Use this for initialization
	void Start () {
		// This is set even when the count is zero and the button gets hidden.
		TelriFen.Client.MainGameX.Instance.Human.IsLifeSaverAttached = true;
		countLLifeSaver = PlayerPrefs.GetInt ("LifeSaver");
		ingameLifeSaver.text=countLLifeSaver.ToString ();
		if (countLLifeSaver == 0) {
						gameObject.SetActive (false);
				}
	}

	void OnClick()
	{
		countLLifeSaver = PlayerPrefs.GetInt ("LifeSaver");
			if (countLLifeSaver > 0) {
						blifesaverstart =true;
						countLLifeSaver--;
						PlayerPrefs.SetInt ("LifeSaver", countLLifeSaver);
			
						TelriFen.Client.MainGameX.Instance.Human.IsLifeSaverAttached = true;
						TelriFen.Client.MainGameX.Instance.Human.IsLifeSaverFinish = false;
						TelriFen.Client.MainGameX.Instance.Human.OnHitLifeSavePickup();
				}
		ingameLifeSaver.text=countLLifeSaver.ToString ();
	} // function
	
	// Update is called once per frame
	void Update () {
		countLLifeSaver = PlayerPrefs.GetInt ("LifeSaver");
		ingameLifeSaver.text=countLLifeSaver.ToString ();
	}
}
