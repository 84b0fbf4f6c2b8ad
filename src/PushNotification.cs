using UnityEngine;
using TelriFen;
using TelriFen.Help;
using TelriFen.Buildings;
using TelriFen.Utilities;

public class PushNotification : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public UILabel Offline_Notification;
	public UILabel Online_Notification;
	
	// Update is called once per frame
	void Update () {
	
		// Copied every frame, so the labels follow the static strings whenever they change.
		Offline_Notification.text=RevivePanelScript.url;
		Online_Notification.text=RevivePanelScript.url1;
		
	}
}
