/*
 * Holds the music, sound, sensitivity and tutorial settings in memory, marks them dirty on any
 * change, and loads or stores them through PlayerPrefs.
 */
using UnityEngine;

namespace TelriFen.Client
{
	
public class UserSettings
{
	#region locals and ctors
	private float musicfactor;
	private float soundfactor;	
	private float sensitivityfactor;
	private bool tutEnabled;
	
	public UserSettings()
	{
		musicfactor = 1;
		soundfactor = 1;
		sensitivityfactor = 1;
		tutEnabled = false;
		// Starts clean, since the defaults need no write.
		IsDirty = false;
	}
	#endregion
	
	#region Public Properties
	public bool Tutorials
	{
		get { return tutEnabled; }
		set { tutEnabled = value; IsDirty = true; }
	}
	public float Music
	{
		get { return musicfactor; }
		set { musicfactor = value; IsDirty = true; }
	}
	public float Sound
	{
		get { return soundfactor; }
		set { soundfactor = value; IsDirty = true; }
	}	
	public float Sensitivity
	{
		get { return sensitivityfactor; }
		set { sensitivityfactor = value; IsDirty = true; }
	}
	public bool IsDirty { get; private set; }
	#endregion
	
	#region Public Methods
	/// <summary>
	/// Loaded and written settings match the player prefs, so both leave the settings clean.
	/// </summary>
	public void ReadDatafromPlayerPrefs()
	{
		// These go through the setters, which set IsDirty, so the flag is reset below.
		Sound = ReadSoundFactor();
		Music = ReadMusicFactor();
		Tutorials = ReadTutorial();
		// A missing key falls back to 1, as it does for music and sound.
		Sensitivity = PlayerPrefs.HasKey("Sensitivity") ? PlayerPrefs.GetFloat("Sensitivity") : 1;
		IsDirty = false;
	}
	public void WriteDatatoPlayerPrefs()
	{
		PlayerPrefs.SetFloat("Music", Music);
		PlayerPrefs.SetFloat("Sound", Sound);
		// PlayerPrefs has no bool type, so the flag is stored as 1 or 0.
		PlayerPrefs.SetInt("Tutorial", Tutorials ? 1 : 0);
		PlayerPrefs.SetFloat("Sensitivity", Sensitivity);
		IsDirty = false;
	}
	public float ReadMusicFactor()
	{
		// A missing key (first run) reads as on, the constructor's default, not as GetFloat's 0.
		return PlayerPrefs.HasKey("Music") ? PlayerPrefs.GetFloat("Music") : 1;
	}
	public float ReadSoundFactor()
	{
		return PlayerPrefs.HasKey("Sound") ? PlayerPrefs.GetFloat("Sound") : 1;
	}
	public bool ReadTutorial()
	{
		// A missing key reads as 0 here, so tutorials start off, matching the constructor.
		return PlayerPrefs.GetInt("Tutorial") == 1;
	}
	#endregion
}
}
