using UnityEngine;
using TelriFen;
using Client = TelriFen.Client;

/// <summary>
/// Holder of the older character selection screen: it hands itself to its CharacterSelectionX,
/// and shows or hides its character models when the screen is browsed.
/// </summary>
public class CharacterSelectionScript : MonoBehaviour
{
	public CharacterSelectionDef CharacterSelectionDef;
	public Client.CharacterSelectionX CharacterSelection;

	public GameObject[] characters;

	private void OnEnable()
	{
		if (CharacterSelectionDef == null)
		{
			CharacterSelectionDef = new CharacterSelectionDef();
		}
		if (CharacterSelection == null)
		{
			CharacterSelection = new Client.CharacterSelectionX();
		}
		CharacterSelection.OnEnable(this);
	}

	private void OnDisable()
	{
		if (CharacterSelection != null)
		{
			CharacterSelection.OnDisable();
		}
	}

	public void characterBrowser(bool show)
	{
		foreach (GameObject character in characters)
		{
			character.SetActive(show);
		}
	}
}
