using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	public class CharacterScript : MonoBehaviour {
	
		//instance of character definition class
		public CharacterDef CharacterDef;

		//instance of character client controller class
		public Client.CharacterX Character;

		//character selection GameObjects
		public GameObject BtnLeft;
		public GameObject BtnRight;
		public GameObject BtnNextRight;
		public GameObject BtnSelect;
		public GameObject BtnKSelect;
		public GameObject BtnRajuSelect;
		public GameObject kaliChar; //3d model of kali 
		public GameObject chotaChar;//3d model of chota
		public GameObject rajuChar;//3d model of raju

		//For the level complete popup
		public GameObject BtnAchievements;
		public GameObject BtnUpgrades;

		//For the level complete popup for kaili
		public GameObject BtnAchievementsKalia;
		public GameObject BtnUpgradesKalia;

		//For the level complete popup for Raju
		public GameObject BtnAchievementsRaju;
		public GameObject BtnUpgradesRaju;
		
		//OnEnable method
		private void OnEnable()
		{
			// Missing definition and controller objects are created here, so a component added at
			// runtime without Inspector values still works.
			if (CharacterDef == null)
			{
				CharacterDef = new CharacterDef();
			}
			
			if (Character == null)
			{
				Character = new Client.CharacterX();
			}
			
			// This is always true after the block above; the controller receives this script so it
			// can reach the buttons and character models assigned in the Inspector.
			if(Character != null)
			{
				Character.OnEnable(this);
			}
		}
		
		//OnDisable method
		private void OnDisable()
		{
			// The guard keeps teardown from throwing if OnEnable never ran.
			if(Character != null)
			{
				Character.OnDisable();
			}
		}
		
		//Set the element
		public enum ButtonTypes
		{
			BtnAchievements,
			BtnUpgrades,
			BtnAchievementsKalia,
			BtnUpgradesKalia,
			BtnAchievementsRaju,
			BtnUpgradesRaju,
			BtnCharacterLeft,
			BtnCharacterRight,
			BtnCharacterNextRight,
			BtnBuy,
			BtnSelect,
			BtnKSelect,
			BtnRajuSelect,
			BtnMainMenu
		}
	}
