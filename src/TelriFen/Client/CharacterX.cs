/*
 * Client-side character screen that browses three runners and lets the player pick one: index 0 is
 * shown by chotaChar, 1 by kaliChar and 2 by rajuChar. OnClick dispatches buttons. Left, Right and
 * NextRight each show one character with its own achievement and upgrade buttons. They offer its
 * select button only when it is not already the profile's current runner. The select methods
 * change the runner, store a name in PlayerPrefs and save the profile. Update re-checks runner 0's
 * select button on each call.
 */
using Core;
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
	public class CharacterX : GameComponentX
	{
		public CharacterDef Def { get; private set; }
		public CharacterScript Script;
		
		GameObject browseCharacters;
		private UIPanel panelParent;
		UnityEngine.Camera browseCam;
		
		/// <summary>
		/// Compared with 2 in CurrentCharacter to pick between the two slots of characters.
		/// </summary>
		Vector3 newCamPosition;
        public MainMenuX MainMenu;
		//======================================================================
		public CharacterX()
		{
		}

		GameObject[] characters = new GameObject[2];
        public void OnPostInit(UIPanel parent, MainMenuX mainmenu)
        {
            panelParent = parent;
            MainMenu = mainmenu;


        }
        /// <summary>
        /// Def and Script come from the first script passed in only; later calls keep them, because
        /// Def is then non-null.
        /// </summary>
        public void OnEnable(CharacterScript script)
        {
            if (Def == null)
            {
                Def = script.CharacterDef;
                Script = script;
            }

            // Subscribes on every call, and OnDisable removes one subscription, so enable and
            // disable must alternate to keep a single handler attached.
            ClientMain.InputSystem.OnPressMovementEvent += OnPressMovementEvent;
            // The next-right arrow starts hidden; Right shows it.
            Script.BtnNextRight.gameObject.SetActive(false);
        }
        public void OnDisable()
		{
			ClientMain.InputSystem.OnPressMovementEvent -= OnPressMovementEvent;
		}
        /// <summary>
        /// Most achievement and upgrade buttons open a MainMenu screen and hide all three select
        /// buttons. The exceptions are the Kalia and Raju upgrade buttons, which open nothing and
        /// hide only their own select button. Arrow and select buttons go to the private methods
        /// below.
        /// </summary>
        public void OnClick(CharacterScript.ButtonTypes button)
        {
            switch ( button )
            {
                case CharacterScript.ButtonTypes.BtnAchievements:
                    MainMenu.EnableAchievementsScreen(true);
                    Script.BtnKSelect.SetActive(false);
                    Script.BtnSelect.SetActive(false);
                    Script.BtnRajuSelect.SetActive(false);
                    break;
                case CharacterScript.ButtonTypes.BtnUpgrades:
                    MainMenu.EnableUpgradesScreen(true);
                    Script.BtnKSelect.SetActive(false);
                    Script.BtnSelect.SetActive(false);
                    Script.BtnRajuSelect.SetActive(false);
                    break;
                case CharacterScript.ButtonTypes.BtnAchievementsKalia:
                    MainMenu.EnableAchievementsScreenKalia(true);
                    Script.BtnSelect.SetActive(false);
                    Script.BtnKSelect.SetActive(false);
                    Script.BtnRajuSelect.SetActive(false);
                    break;
                case CharacterScript.ButtonTypes.BtnUpgradesKalia:
                    Script.BtnKSelect.SetActive(false);
                    break;
                case CharacterScript.ButtonTypes.BtnAchievementsRaju:
                    MainMenu.EnableAchievementsScreenRaju(true);
                    Script.BtnSelect.SetActive(false);
                    Script.BtnKSelect.SetActive(false);
                    Script.BtnRajuSelect.SetActive(false);
                    break;
                case CharacterScript.ButtonTypes.BtnUpgradesRaju:
                    Script.BtnRajuSelect.SetActive(false);
                    break;
                case CharacterScript.ButtonTypes.BtnCharacterLeft:
                    Left();
                     break;
				case CharacterScript.ButtonTypes.BtnCharacterRight:
                    Right();
                    break;
                case CharacterScript.ButtonTypes.BtnCharacterNextRight:
                    NextRight();
                    break;
                case CharacterScript.ButtonTypes.BtnBuy:
                    Buy();
                    break;
                case CharacterScript.ButtonTypes.BtnSelect:
                    Select();
                    break;
                case CharacterScript.ButtonTypes.BtnKSelect:
                    KSelect();
                    break;
                case CharacterScript.ButtonTypes.BtnRajuSelect:
                    RajuSelect();
                    break;
                case CharacterScript.ButtonTypes.BtnMainMenu:
                    MainMenu.DisableCharacterScreen();
                    break;
                // Button types not listed above are reported through Error instead of being
                // ignored.
                default:
                    Error("Unknown Widget");
                    break;
            }
		}

		private void OnPressMovementEvent( InputMoveEvent e )
		{
		}
		/// <summary>
		/// panelParent is set by OnPostInit, so that must run before Show.
		/// </summary>
		public void Show(bool show )
		{
			panelParent.gameObject.SetActive( show );
			CharacterBrowser(show);
		}
		
		/// <summary>
		/// Shows runner 0 with its achievement and upgrade buttons and leaves only the right arrow.
		/// Example: with runner 1 current, BtnSelect is shown; with runner 0 current it is hidden,
		/// since that runner is already selected.
		/// </summary>
		private void Left()
		{
            Script.BtnLeft.gameObject.SetActive(false);
            Script.BtnRight.gameObject.SetActive(true);
            Script.BtnNextRight.gameObject.SetActive(false);

            Script.rajuChar.SetActive(false);
            Script.chotaChar.SetActive(true);
            Script.kaliChar.SetActive(false);

            Script.BtnAchievements.gameObject.SetActive(true);
            Script.BtnUpgrades.gameObject.SetActive(true);

            Script.BtnAchievementsKalia.gameObject.SetActive(false);
            Script.BtnUpgradesKalia.gameObject.SetActive(false);
            Script.BtnAchievementsRaju.gameObject.SetActive(false);
            Script.BtnUpgradesRaju.gameObject.SetActive(false);

            if (MainGameX.Instance.ProfileInfo.CurrentRunner() == 0)
            {
                Debug.Log("if condition Left");
                Script.BtnSelect.gameObject.SetActive(false);
            }
            else
            {
                Debug.Log("else condition left");
                Script.BtnSelect.gameObject.SetActive(true);
            }
            // The other runners' select buttons are hidden, so only the visible runner's can show.
            Script.BtnKSelect.gameObject.SetActive(false);
            Script.BtnRajuSelect.gameObject.SetActive(false);

        }

		/// <summary>
		/// Shows runner 1 with its Kalia buttons, the left arrow and the next-right arrow.
		/// BtnKSelect shows unless runner 1 is already current.
		/// </summary>
		private void Right()
		{
            Script.BtnLeft.gameObject.SetActive(true);
            Script.BtnNextRight.gameObject.SetActive(true);
            Script.BtnRight.gameObject.SetActive(false);

            Script.rajuChar.SetActive(false);
            Script.chotaChar.SetActive(false);
            Script.kaliChar.SetActive(true);

            Script.BtnAchievements.gameObject.SetActive(false);
            Script.BtnUpgrades.gameObject.SetActive(false);

            Script.BtnAchievementsKalia.gameObject.SetActive(true);
            Script.BtnUpgradesKalia.gameObject.SetActive(true);
            
            if (MainGameX.Instance.ProfileInfo.CurrentRunner() == 1)
            {
                Script.BtnKSelect.gameObject.SetActive(false);
            }
            else
            {
                Script.BtnKSelect.gameObject.SetActive(true);
            }
            Script.BtnSelect.gameObject.SetActive(false);
            Script.BtnRajuSelect.gameObject.SetActive(false);


        }
        /// <summary>
        /// Shows runner 2 with only its Raju buttons and the left arrow. BtnRajuSelect shows unless
        /// runner 2 is already current.
        /// </summary>
        private void NextRight()
        {
            Script.BtnLeft.gameObject.SetActive(true);
            Script.BtnRight.gameObject.SetActive(false);
            Script.BtnNextRight.gameObject.SetActive(false);

            Script.chotaChar.SetActive(false);
            Script.kaliChar.SetActive(false);
            Script.rajuChar.SetActive(true);

            Script.BtnAchievements.gameObject.SetActive(false);
            Script.BtnUpgrades.gameObject.SetActive(false);
            Script.BtnAchievementsKalia.gameObject.SetActive(false);
            Script.BtnUpgradesKalia.gameObject.SetActive(false);
            Script.BtnAchievementsRaju.gameObject.SetActive(true);
            Script.BtnUpgradesRaju.gameObject.SetActive(true);
            if (MainGameX.Instance.ProfileInfo.CurrentRunner() == 2)
            {
                Script.BtnRajuSelect.gameObject.SetActive(false);
            }
            else
            {
                Script.BtnRajuSelect.gameObject.SetActive(true);
            }
            Script.BtnKSelect.gameObject.SetActive(false);
            Script.BtnSelect.gameObject.SetActive(false);

        }

		private void Buy()
		{
		}

        private void RajuSelect()
        {
            Script.BtnRajuSelect.SetActive(false);
            // PlayerPrefs gets a name while the profile gets an index. The three select methods
            // keep the pairs Bheem 0, Kalia 1 and Raju 2, and both must change together.
            PlayerPrefs.SetString("SelectedChar", "Raju");
            MainGameX.Instance.ProfileInfo.ChangeRunner(2);
            // The profile is changed first and then saved, so the saved file carries the new
            // runner.
            MainGameX.Instance.ProfileInfo.WriteProfileInfo();
        }
        /// <summary>
        /// Same steps as RajuSelect for runner 1.
        /// </summary>
        private void KSelect()
        {
            Script.BtnKSelect.SetActive(false);
            PlayerPrefs.SetString("SelectedChar", "Kalia");
            MainGameX.Instance.ProfileInfo.ChangeRunner(1);
            MainGameX.Instance.ProfileInfo.WriteProfileInfo();
        }
        /// <summary>
        /// Same steps for runner 0. Afterwards displayButtons keeps BtnSelect hidden while
        /// chotaChar is shown.
        /// </summary>
        private void Select()
		{
            Script.BtnSelect.SetActive(false);
            PlayerPrefs.SetString("SelectedChar", "Bheem");
            MainGameX.Instance.ProfileInfo.ChangeRunner(0);
            MainGameX.Instance.ProfileInfo.WriteProfileInfo();
        }
		private void Rotate(float degrees)
		{
		}
		/// <summary>
		/// A newCamPosition.x of exactly 2 selects the second slot; any other value selects the
		/// first.
		/// </summary>
		private Transform CurrentCharacter()
		{
			if (newCamPosition.x == 2)
				return characters[1].transform;
			return characters[0].transform;
		}
		public void CharacterBrowser( bool isActive )
		{
		
		}
		/// <summary>
		/// Only runner 0's select button is re-checked here. The other select buttons change only
		/// on arrow, select or sub-screen clicks.
		/// </summary>
		public void Update()
		{
			displayButtons();	
		}
		/// <summary>
		/// Both runner methods go through MainGameX.Instance.ProfileInfo on each call instead of a
		/// stored reference.
		/// </summary>
		public int CurrentRunner()
		{
			return MainGameX.Instance.ProfileInfo.CurrentRunner();
		}
		public void ChangeRunner(int runnerid)
		{
			MainGameX.Instance.ProfileInfo.ChangeRunner(runnerid);
		}
        void SelectKButton(bool State)
        {
            if (Script.BtnKSelect.activeSelf != State)
                Script.BtnKSelect.SetActive(State);
        }
        void SelectRajuButton(bool State)
        {
            if (Script.BtnRajuSelect.activeSelf != State)
                Script.BtnRajuSelect.SetActive(State);
        }

        /// <summary>
        /// SetActive is called only when the state differs, so repeated checks leave a matching
        /// button untouched.
        /// </summary>
        void SelectButton(bool state)
		{
			if( Script.BtnSelect.activeSelf != state )
				Script.BtnSelect.SetActive(state);
		}
		void displayButtons()
		{
			// BtnSelect is runner 0's: it shows while runner 0 is on view and another runner is
			// current.
			int currentRunnerIndex = MainGameX.Instance.ProfileInfo.CurrentRunner();
			// Example: with runner 2 current and chotaChar visible, BtnSelect shows; with runner 0
			// current, or chotaChar hidden, it is hidden.
			if(Script.chotaChar.activeSelf && currentRunnerIndex != 0)
				SelectButton(true);
			else
				SelectButton(false);
		} 
	}
}
