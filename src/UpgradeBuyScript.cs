using UnityEngine;
using TelriFen; 

public class UpgradeBuyScript : MonoBehaviour {

	public UpgradesScript upgradesScript;
	public GameObject profilepanel;
	public UpgradeBase.UpgradeType ItemId;

	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	/// <summary>
	/// The upgrade click is skipped when no upgrades script is assigned, but the profile panel is
	/// still shown and must be assigned.
	/// </summary>
	void OnClick()
	{ 
		if(upgradesScript != null)
		{
			upgradesScript.Upgrades.OnClick(ItemId);
		}
		profilepanel.gameObject.SetActive(true);
		
	}
}
