/*
 * Keeps the player's long-term progress, counters and on/off flags, and stores it as
 * profiledata.xml under the persistent data path, one element per saved field. ReadProfileInfo
 * loads whatever the file has over the current values, and WriteProfileInfo rewrites the whole
 * file. After a game, UpdateProfileInfo folds its score, multiplier, laddoos and villager hits
 * into the totals, counts the game and saves. Laddoo and villager totals are passed to the world's
 * achievements whenever they change.
 */
using System;
using System.Xml;
using UnityEngine;
using Core;
using TelriFen.Client;



//***** game file ********//
namespace TelriFen
{
	public class ProfileInfo
{
	
	//Achievement track variables
	public bool firstLaunch;
	/// <summary>
	/// Flag returned by showAds and cleared by deactivateAds.
	/// </summary>
	public bool mopubActive;
	private bool kalia;
	private bool raju;
	private bool gameRated;
	
	
	private int currentRunner;
	private int goldCountOverall;
	private int gemCount;
	private float distanceCoveredOverall;
	private int gamesPlayedCount;
	private int highScore;
	private int laddoosCount;
	private int highestMultiplier;
	private int hitVillagersCount;
	//------------------------//
	
	
	public ProfileInfo()
	{
		highScore = 0;
		laddoosCount = 0;
		highestMultiplier = 0;
		hitVillagersCount = 0;
		
		firstLaunch = true;
		goldCountOverall = 0;
		gemCount = 0;
		distanceCoveredOverall = 0;
		gamesPlayedCount = 0;
		mopubActive = true;
		kalia = false;
		raju = false;
		currentRunner = 0;
		gameRated = false;
	}
	
	// Reading the XML file
	public void ReadProfileInfo()
	{
		String path = Application.persistentDataPath;
		String persistent = path + "/profiledata.xml";
		
		// With no file, the other fields keep their current values, which are the constructor's
		// defaults on a fresh object.
		if (!System.IO.File.Exists(persistent))
		{
			firstLaunch = true;
			
			return;
		}
		
		XmlDocument doc = new XmlDocument();
		// No external resources are fetched while the file is parsed.
		doc.XmlResolver = null;
		doc.Load(persistent);
		
		XmlNodeList elemList = doc.GetElementsByTagName("FirstLaunch");
		// An absent element leaves its field unchanged; if an element repeats, the last one wins.
		foreach (XmlNode node in elemList)
		{
			// Any value other than 1 reads as false.
			firstLaunch = Core.Convert.ToInt(node.InnerText, 0) == 1 ? true : false;
		}
		
		elemList = doc.GetElementsByTagName("Laddoos");
		foreach (XmlNode node in elemList)
		{
			laddoosCount = Core.Convert.ToInt(node.InnerText, 0);
		}
		
		elemList = doc.GetElementsByTagName("HighScore");
		foreach (XmlNode node in elemList)
		{
			highScore = Core.Convert.ToInt(node.InnerText, 0);
		}
		
		elemList = doc.GetElementsByTagName("HighestMultiplier");
		foreach (XmlNode node in elemList)
		{
			highestMultiplier = Core.Convert.ToInt(node.InnerText, 0);
		}
		
		elemList = doc.GetElementsByTagName("HitVillagersCount");
		foreach (XmlNode node in elemList)
		{
			hitVillagersCount = Core.Convert.ToInt(node.InnerText, 0);
		}
		
		elemList = doc.GetElementsByTagName("GamesPlayed");
		foreach (XmlNode node in elemList)
		{
			gamesPlayedCount = Core.Convert.ToInt(node.InnerText, 0);
		}
		
		elemList = doc.GetElementsByTagName("MoPubActive");
		foreach (XmlNode node in elemList)
		{
			mopubActive = Core.Convert.ToInt(node.InnerText, 0) == 1 ? true : false;
		}
		
		elemList = doc.GetElementsByTagName("Kalia");
		foreach (XmlNode node in elemList)
		{
			kalia = Core.Convert.ToInt(node.InnerText, 0) == 1 ? true : false;;
		}
		elemList = doc.GetElementsByTagName("Raju");
		foreach (XmlNode node in elemList)
		{
			raju = Core.Convert.ToInt(node.InnerText, 0) == 1 ? true : false;;
		}
		elemList = doc.GetElementsByTagName("CurrentRunner");
		foreach (XmlNode node in elemList)
		{
			currentRunner = Core.Convert.ToInt(node.InnerText, 0);;
		}
		elemList = doc.GetElementsByTagName("GameRated");
		foreach (XmlNode node in elemList)
		{
			gameRated = Core.Convert.ToInt(node.InnerText, 0) == 1 ? true : false;;
		}

	}
	
	// Writing the XML file
	public void WriteProfileInfo()
	{
		String path = Application.persistentDataPath;
		String persistent = path + "/profiledata.xml";
		
		XmlDocument xmlDoc = new XmlDocument(); 
		// Creating the writer overwrites any existing file, and a null encoding writes UTF-8.
		XmlTextWriter xmlTW = new XmlTextWriter(persistent, null);
		xmlTW.Formatting = Formatting.None;
		xmlTW.WriteStartElement("root");
		
		xmlTW.WriteStartElement("FirstLaunch");
		// Flags are stored as 1 or 0, which is what the reader's test for 1 expects.
		xmlTW.WriteValue(firstLaunch ? 1 : 0);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("Laddoos");
		xmlTW.WriteValue(laddoosCount);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("HighScore");
		xmlTW.WriteValue(highScore);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("HighestMultiplier");
		xmlTW.WriteValue(highestMultiplier);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("HitVillagersCount");
		xmlTW.WriteValue(hitVillagersCount);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("GamesPlayed");
		xmlTW.WriteValue(gamesPlayedCount);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("MoPubActive");
		xmlTW.WriteValue(mopubActive ? 1 : 0);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("Kalia");
		xmlTW.WriteValue(kalia ? 1 : 0);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("Raju");
		xmlTW.WriteValue(raju ? 1 : 0);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("CurrentRunner");
		xmlTW.WriteValue(currentRunner);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteStartElement("GameRated");
		xmlTW.WriteValue(gameRated ? 1 : 0);
		xmlTW.WriteEndElement();
		
		xmlTW.WriteEndElement();
		xmlDoc.Save(xmlTW);
		xmlTW.Close();
	}
	
	public void UpdateProfileInfo()
	{
		// The high score and the highest multiplier only ever rise.
		if (TelriFen.Client.MainGameX.Instance.GetScore() > highScore)
		{ 
			highScore = TelriFen.Client.MainGameX.Instance.GetScore();
		}
		
		if (LadooMec.MainScore > highestMultiplier)
		{
			highestMultiplier = LadooMec.MainScore;
		}
		
		// Adds this game's laddoos, then zeroes the source so a second call does not add them
		// again: 120 saved plus 35 gives 155.
		SetLaddooCount(LadooMec.TotalLaddoos, true);
		LadooMec.TotalLaddoos = 0;
		
		// SetHitVillagersCount adds to the total rather than replacing it.
		SetHitVillagersCount(TelriFen.Client.MainGameX.Instance.Human.HitVillagersCount);
		
		UpdateGamesPlayed();
		
		// Saves at once, so this game's totals reach the file.
		WriteProfileInfo();
		
	}
	
	public bool IsFirstLaunch()
	{
		return firstLaunch;
	}
	
	public int GetTotalLaddoosOverall()
	{
		return laddoosCount;
	}
	
	public int GetHighScore()
	{
		return highScore;
	}
	
	public int GetTotalGamesPlayed()
	{
		return gamesPlayedCount;
	}
	
	public void UpdateGamesPlayed()
	{
		gamesPlayedCount++;
	}
	
	public void SetHitVillagersCount(int count)
	{
		hitVillagersCount += count;
		
		WorldX.Instance.Achievements.OnSetHitVillagersCount(hitVillagersCount);
	}
	
	/// <summary>
	/// When bAdd is false the amount is subtracted instead; either way, achievements get the new
	/// total.
	/// </summary>
	public void SetLaddooCount(int amount, bool bAdd)
	{
		if (bAdd)
		{
			laddoosCount += amount;
		}
		else
		{
			laddoosCount -= amount;
		}
		
		WorldX.Instance.Achievements.OnSetTotalLaddoos(laddoosCount);
	}
	
	public bool showAds()
	{
		return mopubActive;
	}
	
	public void deactivateAds()
	{
		// Changes only the value in memory; the file keeps the old value until the next
		// WriteProfileInfo.
		mopubActive = false;
	}
	
	public int CurrentRunner()
	{
		return currentRunner;
	}
	
	public bool GameRated()
	{
		return gameRated;
	}
	
	public void LinkOpened()
	{
		gameRated=true;
	}
	
	public void ChangeRunner(int runnerid)
	{
		currentRunner = runnerid;
	}
}
}
