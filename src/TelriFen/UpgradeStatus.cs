/*
 * Tracks the level of each of the four upgrade types and the duration that level grants. Init
 * first loads a fixed table from the upgradedescription resource, six level rows per type. It then
 * loads saved levels from upgradesdata.xml and builds one DurationUpgrade per type with its
 * level's duration, so Init must succeed before the getters are used. A level-up updates level and
 * duration and marks the status dirty, and only a dirty status is written back.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace TelriFen
{
	
public class UpgradeStatus
	{
	/// <summary>
	/// Cost, description and duration for one level of one type.
	/// </summary>
	public class UpgradeEntry
	{
		public float	 Duration;
		public int       Cost;
		public string    Description;
		
		public UpgradeEntry(string description, int cost, float duration)
		{
			Description    = description;
			Cost           = cost;
			Duration       = duration;
		}
	}
	
	public UpgradeBase[]  UpgradeList = new UpgradeBase[4];
	/// <summary>
	/// Indexed by type, then by level from Zero to Five.
	/// </summary>
	public UpgradeEntry[,]  UpgradeEntries = new UpgradeEntry[4, 6];
	
	public static Dictionary<UpgradeBase.UpgradeType, string> MapNameByType;
	
	bool isDirty;
	
	public UpgradeStatus()
	{
		isDirty = false;
	}
	
	static UpgradeStatus()
	{
		Dictionary<UpgradeBase.UpgradeType, string> map = new Dictionary<UpgradeBase.UpgradeType, string>();
		
		// Start, X5Multiplier and LaddooSaver share the value 0, so this one key serves all three;
		// adding another of them would throw as a duplicate.
		map.Add(UpgradeBase.UpgradeType.Start,			"X5Multiplier");
		map.Add(UpgradeBase.UpgradeType.X10Multiplier,	"X10Multiplier");
		map.Add(UpgradeBase.UpgradeType.LaddooBlaster,	"LaddooBlaster");
		map.Add(UpgradeBase.UpgradeType.DoubleBonus,	"DoubleBonus");
		
		MapNameByType = map;
		
	}
	
	public bool Init()
	{
		if (false == ReadUpgradeEntry())
		{
			return false;
		}
		ReadUpgradeStatusFromFile();
		return true;
	}

	// Reading the XML file
	bool ReadUpgradeEntry()
	{
		TextAsset text = (TextAsset)Resources.Load("upgradedescription", typeof(TextAsset));
		if(text == null)
		{
			return false;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(text.text);
		
		// Casting 0 to 3 walks from X5Multiplier through DoubleBonus.
		for( int i = 0; i < 4; ++i)
		{
			string name;
			
			if(false == MapNameByType.TryGetValue((UpgradeBase.UpgradeType)i, out name))
			{
				return false;
			}
			
			int j = 0;
			int cost = 0;
			float duration = 0;
			string description = string.Empty;
			
			// Matches the element name anywhere in the document, in document order, and that order
			// sets the level index j.
			XmlNodeList nodes = doc.SelectNodes("//" + name);
			
			// Exactly one row per level is required; any other count fails Init.
			if(nodes.Count != 6)
			{
				return false;
			}
			
			foreach (XmlNode node in nodes)
			{
				// Cost is required, while Text and Duration fall back to empty and 0.
				if ( node.Attributes["Cost"] != null)
				{
					cost = Core.Convert.ToInt(node.Attributes["Cost"].Value, 0);
				}
				else
				{
					return false;
				}
				
				if (node.Attributes["Text"] != null)
				{
					description = node.Attributes["Text"].Value;
				}
				else
				{
					description = string.Empty;
				}	
				
				if (node.Attributes["Duration"] != null)
				{
					duration = Core.Convert.ToFloat(node.Attributes["Duration"].Value, 0);
				}
				else
				{
					duration = 0;
				}	
				
				UpgradeEntries[i, j] = new UpgradeEntry(description, cost, duration);
				
				j++;
				
			}
		}
		
		return true;
	}
	
	void ReadUpgradeStatusFromFile()
	{
		string path = Application.persistentDataPath;
		string persistent = path + "/upgradesdata.xml";
		if( File.Exists(persistent) )
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(persistent);
			
			for(int i=0; i<4; i++)
			{
				string name;
				
				if ( false == MapNameByType.TryGetValue( (UpgradeBase.UpgradeType)i, out name))
				{
					continue;
				}
				
				int level = 0;
				XmlNodeList elemList = doc.SelectNodes("//" + name);
				foreach (XmlNode node in elemList)
				{
					
					// Only the first matching element counts; without a Level attribute, the type
					// stays at level 0.
					if (node.Attributes["Level"] != null)
					{
						level = Core.Convert.ToInt(node.Attributes["Level"].Value, 0);
					}
					break;
					
				}
				UpgradeList[i] = new DurationUpgrade((UpgradeBase.UpgradeType)i, (UpgradeBase.UpgradeLevel) level, UpgradeEntries[i,level].Duration); 
			}
		}
		else
		{
			// With no saved file, every type starts at level Zero.
			for (int i = 0; i < 4; i++)
			{
				int level = 0;
				UpgradeList[i] = new DurationUpgrade((UpgradeBase.UpgradeType)i, (UpgradeBase.UpgradeLevel) level, UpgradeEntries[i,level].Duration); 
			}
		}
	}
	
	// Writing the XML file
	public void WriteUpgradeStatusToFile()
	{
		// A status that never leveled up writes nothing, so on a first run the file may not exist
		// yet.
		if(false == isDirty)
		{
			return;
		}
		
		string path = Application.persistentDataPath;
		string persistent = path + "/upgradesdata.xml";
		
		XmlDocument xmlDoc = new XmlDocument(); 
		XmlTextWriter xmlTW = new XmlTextWriter(persistent, null);
		
		xmlTW.Formatting = Formatting.None;
		xmlTW.WriteStartElement("root");
		
		for (int i=0; i<4; i++)
		{
			string name = MapNameByType[(UpgradeBase.UpgradeType)i];
			xmlTW.WriteStartElement(name);
			
			// Stored as the level's integer value, which the Level attribute parse above reads
			// back.
			xmlTW.WriteAttributeString("Level", string.Format("{0}", (int)UpgradeList[i].GetLevel()));
			
			xmlTW.WriteEndElement();
		}
		
		xmlTW.WriteEndElement();
		xmlDoc.Save(xmlTW);
		xmlTW.Close();
	}
	
	public void OnUpgradeLeveledUp(UpgradeBase.UpgradeType type, UpgradeBase.UpgradeLevel level)
	{
		UpgradeList[(int)type].SetLevel(level);
		// The duration comes from the loaded table row for the new level.
		UpgradeList[(int)type].SetDuration(UpgradeEntries[(int)type, (int)level].Duration);
		isDirty = true;
	}
	
	public UpgradeBase.UpgradeLevel GetUpgradeLevel(UpgradeBase.UpgradeType type)
	{
		return UpgradeList[(int)type].GetLevel();
	}
	public virtual float GetDuration(UpgradeBase.UpgradeType type)
	{
		return UpgradeList[(int)type].GetDuration();
	}
	
}
}
