/*
 * Base for component scripts whose definition and component also expose rigid-body forms.
 */
using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

	abstract public class RigbodyScriptBase : TelriFen.Client.GameComponentScriptBase {
		
		abstract public RigbodyDef RigbodyDef
		{
			get;
		}
		
		abstract public Client.RigbodyX Rigbody
		{
			get;
		}
	}
