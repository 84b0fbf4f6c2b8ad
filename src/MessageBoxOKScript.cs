using UnityEngine;

// Script for Okay button

public class MessageBoxOKScript : MonoBehaviour {

	/// <summary>
	/// Set through parentRef; a tap destroys this object.
	/// </summary>
	private	GameObject		parent;			// ref to MessageBox top level
	
	
	// called when an MessageBox visible object is tapped
	
	void	OnClick()
	{
		Destroy(parent);
	}
	
	/// <summary>
	/// Must be called when the box is built, before any tap reaches OnClick.
	/// </summary>
	public void	parentRef(GameObject Obj)
	{
		parent = Obj;
	}
	
}
