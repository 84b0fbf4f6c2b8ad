using UnityEngine;

	//The script attached to unity GUI regions
	public class CharacterButtonScript : MonoBehaviour {
	
		//Instance of CharacterScript which handles corresponding event
		public CharacterScript characterSelection;
		
		//Identify the particular event
		public CharacterScript.ButtonTypes button;
		
		//OnClick event handler
		private void OnClick()
		{
			//delegate the OnClick event call to the CharacterScript class
			characterSelection.Character.OnClick(button);
		}
		
	}
