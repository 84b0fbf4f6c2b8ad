/*
 * Inspector-set data for the achievements screen: its one button type, grid, table, row prefab and
 * icon sprite.
 */
using System;
using Core.Server.Net;
using Core;
using UnityEngine;

namespace TelriFen
{
	[Serializable]
	public class AchievementsDef : GameComponentDef
	{
		public enum ButtonTypes
		{
			BtnMainMenu
		}
		
		public ButtonTypes 		ButtonType;
		
		public UIGrid 			Grid;
		
		public UITable			Table;
		
		public GameObject		prefabAchievement;
		
		public UISprite 		Icon;
	}
}
