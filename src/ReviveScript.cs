/*
 * Binds a ReviveDef to a ReviveX agent through the GameComponentScriptBase overrides, and
 * CreateGameComponent keeps the new agent in Revive for OnClick. Cancel starts disabled and is
 * enabled by OnClick. OnClick also shows the character and leaderboard panels, runs the agent's
 * click and displays its revive cost.
 */
using TelriFen.Client;
using UnityEngine;
using TelriFen;

/// <summary>
/// This script is for Revive prefab in the group.
/// </summary>
public class ReviveScript : GameComponentScriptBase
{
	public ReviveDef ReviveDef;
		/// <summary>
		/// The Revive agent of the script in control.
		/// </summary>
		public ReviveX Revive;

		public UILabel Revivecost;	
		public UIButton Cancel;
	public GoogleMobileAdsDemoScript objAdmob;
	public GameObject ChracterPanel,LeaderBoardPanel;
	public override GameComponentDef GameComponentDef { get { return ReviveDef; } }
		public override GameComponentX CreateGameComponent(EntityX entity) { return Revive = new ReviveX(this); }
		public override GameComponentParams CreateComponentParams(EntityParams parentParams) { return CreateComponentParams<ReviveParams>(parentParams); }
		public override GameComponentX GameComponent { get { return Revive; } }
		
		public void OnClick()
		{
		ChracterPanel.gameObject.SetActive(true);
		LeaderBoardPanel.gameObject.SetActive(true);
			Revive.OnClick();						
			Cancel.enabled = true;
			Revivecost.text = Revive.revivecost.ToString();
		}

	public void Start()
	{
		Cancel.enabled = false;
	}
}
