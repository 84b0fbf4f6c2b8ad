/*
 * Server-side networked object that holds an UpgradesDef; the setter is private and the
 * constructor leaves it null.
 */
#define LOG_TRACE
#define ASSERT_ON

using Core;
using Core.Server;
using KiiGameServices;
using Network;

namespace TelriFen.Server
{
	public class Upgrades : NetObj
	{
		public Upgrades()
		{
		}

		#region Properties
		
		public UpgradesDef Def { get; private set; }
		#endregion
	}
}
