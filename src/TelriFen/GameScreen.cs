/*
 * Defines the network-serialized definition and parameter types for the game screen, and the
 * server component that CreateComponent builds from them.
 */
using UnityEngine;

namespace TelriFen
{
    #region Definition
    [System.Serializable]
    [NetSerialize]
    public class GameScreenDef : GameComponentDef
    {

    }
    #endregion Definition

    #region Parameters
    [NetSerialize]
    public class GameScreenParams : GameComponentParams
    {
        public GameScreenParams()
        {

        }

        public override Server.GameComponent CreateComponent()
        {
            return new Server.GameScreen(this);
        }

    }
    #endregion Parameters
}

namespace TelriFen.Server
{
    public class GameScreen : GameComponent
    {
        public GameScreen(GameScreenParams p)
            : base(p)
        {
            // The as cast leaves Def null if p.Def is not a GameScreenDef.
            Def = p.Def as GameScreenDef;
        }

        public GameScreenDef Def { get; private set; }

        public override void OnInitEnd(GameComponentParams p)
        {
        }

    }
}
