/*
 * Holds the controller's serialisable tuning values. Its params build a server-side Controller,
 * which keeps that definition as its Def.
 */
using System;

using UnityEngine;

using Core;
using Core.App;
using Core.Dev;
using Core.FSM;
using Core.Serial;

using TelriFen;
using TelriFen.Client;
using TelriFen.Server;


namespace TelriFen
{
	[System.Serializable]
	[NetSerialize]
	public class ControllerDef
		:
		GameComponentDef
	{
		public float MaxXVelocity;

		public float MaxYVelocity;

		public int MaxLevel;

		public float LevelUpTime;

	}


	[NetSerialize]
	public class ControllerParams
		:
		GameComponentParams
	{

		public ControllerParams()
		{

		}

		/// <summary>
		/// Wraps these params in a new server-side Controller.
		/// </summary>
		public override TelriFen.Server.GameComponent	CreateComponent()
		{
			return new TelriFen.Server.Controller(this);
		}
	}


}


namespace TelriFen.Server
{
	public class Controller
		:
		GameComponent
	{
		public Controller(ControllerParams	p)
			:
			base(p)
		{
			// An as-cast: Def is null if the params carry a definition of another type.
			Def		=	p.Def as ControllerDef;
		}
	
		public	ControllerDef	Def	{get; private set;}

	}





}
