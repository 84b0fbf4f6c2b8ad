/*
 * Keeps one AchievementObj per AchievementID and persists them as an XML list in the app's
 * persistent data folder. LoadAchievements first gives every enum value a fresh entry, then lets
 * saved objects overwrite theirs, so ids missing from the file stay in progress; SaveAchievements
 * writes the non-null values back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Core.Server.Net;
using TelriFen;

namespace TelriFen
{
	public class AchievementsData  
	{
		public Dictionary<AchievementID, AchievementObj> AchievementObjsMap;
		private bool isDirty;
		
		public AchievementsData()
		{
			isDirty = false;
			// Capacity is the number of AchievementID names, one slot per achievement.
			AchievementObjsMap = new Dictionary<AchievementID, AchievementObj>( AchievementID.GetNames( typeof(AchievementID) ).Length );
		}
		
		/// <summary>
		/// Returns the stored PlayerPrefs integer for the key, or 1 when the key has never been
		/// set.
		/// </summary>
		public int ReadAchievements(string id)
		{
			if (PlayerPrefs.HasKey (id))
				return PlayerPrefs.GetInt (id);
			else
				return 1;
		}
		
		/// <summary>
		/// Fills the map with every achievement in progress, then takes the states saved in
		/// achievements.xml by an earlier session.
		/// </summary>
		public void LoadAchievements()
		{
			foreach ( AchievementID id in System.Enum.GetValues( typeof(AchievementID) ) )
			{
				AchievementObjsMap[ id ] = new AchievementObj( id, AchievementStates.InProgress );
			}
			string filename = Application.persistentDataPath + "/achievements.xml";
			if ( !File.Exists( filename ) )
			{
				return;
			}
			using ( StreamReader reader = new StreamReader( filename ) )
			{
				XmlSerializer serializer = new XmlSerializer( typeof( List< AchievementObj > ) );
				foreach ( AchievementObj saved in (List< AchievementObj >)serializer.Deserialize( reader ) )
				{
					// Saved ids overwrite the defaults; if the file lists an id twice, the later
					// object wins.
					AchievementObjsMap[ saved.Id ] = saved;
				}
			}
		}
		
		public void SaveAchievements()
		{
			string filename = Application.persistentDataPath + "/achievements.xml";
			// Any failure while writing or serializing is traced and swallowed, so callers never
			// see an exception from a save.
			try			
			{
				using ( StreamWriter writer = new StreamWriter( filename ) )
				{
					XmlSerializer serializer = new XmlSerializer( typeof( List< AchievementObj > ) );
					
					List< AchievementObj > list = new List< AchievementObj >( AchievementObjsMap.Count );
					foreach( KeyValuePair< AchievementID, AchievementObj > kv in AchievementObjsMap )
					{
						if ( kv.Value != null )
						{
							list.Add( kv.Value );
						}
					}
					serializer.Serialize( writer, list );
				}
			}
			catch ( System.Exception e )
			{
				Core.Server.Dev.Instance.Trace( null, string.Format( "SaveAchievements(), {0}", e.Message ) );
			}
		}
	}
}
