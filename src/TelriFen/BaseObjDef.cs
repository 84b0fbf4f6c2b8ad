/*
 * Declares an empty class marked both Serializable and NetSerialize.
 */
using System;

using Core;

namespace TelriFen
{
    [Serializable]
	[NetSerialize]
	public class BaseObjDef
	{
	}
}
