/*
 * Plays the home menu intro. While the menu's isClickedMenu flag is set, Update grows the orange
 * background fill by 0.0025 each frame. When the fill is exactly 1, it clears the flag and enables
 * the position tweens of the four buttons.
 */
using UnityEngine;

public class UiAnimations : MonoBehaviour {
	public UISprite orangeBackground;
	MenuHomeScript scr_menuHome;
	public UIButton btn_store, btn_options, btn_character, btn_achievements;
	// Use this for initialization
	void Start () {
		scr_menuHome = this.gameObject.GetComponent<MenuHomeScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(scr_menuHome.MenuHome.isClickedMenu)
		{
			if(orangeBackground.GetComponent<UISprite>().fillAmount < 1)
			{
				orangeBackground.GetComponent<UISprite>().fillAmount += 0.0025f;
			}
			else if(orangeBackground.GetComponent<UISprite>().fillAmount == 1)
			{
				scr_menuHome.MenuHome.isClickedMenu = false;
				btn_store.GetComponent<TweenPosition>().enabled = true;
				btn_options.GetComponent<TweenPosition>().enabled = true;
				btn_character.GetComponent<TweenPosition>().enabled = true;
				btn_achievements.GetComponent<TweenPosition>().enabled = true;
			}
		}
	}
}
