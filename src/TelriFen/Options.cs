/*
 * OptionsParams creates the server Options component, which stores its def cast to OptionsDef,
 * null for any other def type, and ignores init end.
 */
using UnityEngine;
using MiniJSON;

namespace TelriFen
{
	[NetSerialize]

	public class OptionsParams : GameComponentParams
	{

		public OptionsParams()
		{

		}

		public override TelriFen.Server.GameComponent CreateComponent()
		{
			return new TelriFen.Server.Options(this);
		}
		
	}


}

namespace TelriFen.Server
{

	public class Options : GameComponent
	{

		public Options(OptionsParams p) : base(p)
		{

			Def = p.Def as OptionsDef;

		}

		public OptionsDef Def { get; private set; }		



		override public void OnInitEnd(GameComponentParams p)
		{
			// Any game objects set at this stage



		}
		

	}

}
