/*
 * Declining a revive ends the game and swaps the revive and store panels for the result screen.
 */
using UnityEngine;
using TelriFen.Client;

public class CaneclRevive : MonoBehaviour {

	public MainMenuScript menu;
	
	void OnClick() {		
		PluginManager.Instance.OnGameOver ();
		menu.MainMenu.DisableRevive(false);
		menu.MainMenu.EnableStorefromRevive(false);
		menu.MainMenu.ShowGameResultFromRevive(true);
	}
}
