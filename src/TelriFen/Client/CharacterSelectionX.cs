/*
 * Client-side character selection screen. OnPostInit stores the panel, the menu and the profile
 * taken from MainGameX. OnEnable takes the script and its definition and subscribes to movement
 * input; OnDisable unsubscribes. Show toggles the panel and the script's character browser, and
 * the runner accessors delegate to the stored profile.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.Client;
using TelriFen.Server;

namespace TelriFen.Client
{
	public class CharacterSelectionX : GameComponentX
	{
		public CharacterSelectionScript Script { get; private set; }
        public CharacterSelectionDef Def { get; private set; }
        public MainMenuX MainMenu;
        private UIPanel panelCharacterSelection;
        public ProfileInfo ProfileInfo;
        public float timeLastSwipe;
		private List<GameObject> characters;
		//======================================================================
		public CharacterSelectionX()
		{
			characters = new List<GameObject>(10);
		}
		public override void OnInitEnd()
		{
			base.OnInitEnd();

		}

        /// <summary>
        /// Must run before Show, CurrentRunner or changeRunner, which dereference the panel or the
        /// profile set here.
        /// </summary>
        public void OnPostInit(UIPanel parent, MainMenuX mainmenu)
        {
            panelCharacterSelection = parent;
			InitData();

            MainMenu = mainmenu;
            ProfileInfo = MainGameX.Instance.ProfileInfo;
        }
        /// <summary>
        /// Each call adds the handler again, so two OnEnable calls without an OnDisable between
        /// them subscribe it twice.
        /// </summary>
        public void OnEnable(CharacterSelectionScript script)
		{
			Script = script;
			Def = Script.CharacterSelectionDef;

			ClientMain.InputSystem.OnPressMovementEvent += OnPressMovementEvent;
		}
		public void OnDisable()
		{
			ClientMain.InputSystem.OnPressMovementEvent -= OnPressMovementEvent;
		}
		private void InitData()
		{
		}
		public void OnClick()
		{

		}

		private void OnPressMovementEvent( InputMoveEvent e )
		{
		}
		public void Show(bool show )
		{
			panelCharacterSelection.gameObject.SetActive( show );
            // Script is set only by OnEnable, so Show needs OnEnable to have run first.
            Script.characterBrowser(show);
        }
        public int CurrentRunner()
        {
            return ProfileInfo.CurrentRunner();
        }
        public void changeRunner(int runnerid)
        {
            ProfileInfo.ChangeRunner(runnerid);
        }
    }
}
