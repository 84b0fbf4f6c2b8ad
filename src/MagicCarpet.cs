/*
 * On click, activates the carpet and sets the counter's boolladdu flag.
 */
using UnityEngine;

public class MagicCarpet : MonoBehaviour {
    public LadooMoveTextures counter;
	void OnClick()
	{
		TelriFen.Client.MainGameX.Instance.ActivateCarpet ();
		counter.boolladdu=true;
	}
}
