/*
 * Declares the in-game menu button definition and its parameters. InGameMenuParams.CreateComponent
 * builds the server-side InGameMenu, which keeps the definition and does nothing at init.
 */
using UnityEngine;

namespace TelriFen
{
    #region Definition
    [System.Serializable]
    [NetSerialize]
    public class InGameMenuDef : GameComponentDef
    {
        /// <summary>
        /// The client's OnClick switches on these values; BtnFBConnet has no case there and reaches
        /// the default branch.
        /// </summary>
        public enum ButtonTypes
        {
            BtnResume,
            BtnRestart,
            BtnMainMenu,
            BtnRunAgain,
            BtnPosttoFacebook,
            BtnReviveSkip,
            BtnContinue,
            BtnFBConnet,
            BtnMusic,
            BtnSfx
        }

        /// <summary>
        /// Chooses which action the button takes when clicked.
        /// </summary>
        public InGameMenuDef.ButtonTypes ButtonType;
    }
    #endregion Definition

    #region Parameters
    [NetSerialize]
    public class InGameMenuParams : GameComponentParams
    {
        public InGameMenuParams()
        {

        }

        public override Server.GameComponent CreateComponent()
        {
            return new Server.InGameMenu(this);
        }

    }
    #endregion Parameters
}

namespace TelriFen.Server
{
    public class InGameMenu : GameComponent
    {
        public InGameMenu(InGameMenuParams p)
            : base(p)
        {
            // Def is null if p.Def is not an InGameMenuDef.
            Def = p.Def as InGameMenuDef;
        }

        public InGameMenuDef Def { get; private set; }

        public override void OnInitEnd(GameComponentParams p)
        {
        }

    }
}
