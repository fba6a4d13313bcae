// Stand-in for the Mad Level Manager asset (namespace MadLevelManager): the level configuration that
// the asset keeps, the current level and group, queries over a group's levels, and the player's
// profile, kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Other, Level }

		/// <summary>
		/// One level of the configuration, and the scene that it loads.
		/// </summary>
		public class Entry
		{
			public string name, group, scene;
			public Type type;
		}

		/// <summary>
		/// The configuration that the asset holds; the host fills it.
		/// </summary>
		public static readonly List<Entry> configuration = new List<Entry>();

		public static string currentLevelName { get; set; }

		/// <summary>
		/// The group of the loaded scene's level.
		/// </summary>
		public static string currentGroupName
		{
			get
			{
				Entry level = configuration.Find(l => l.scene == Application.loadedLevelName);
				return level == null ? null : level.group;
			}
		}
	}

	public class MadLevelQuery
	{
		string group;
		MadLevel.Type type;
		string[] properties = new string[0];

		public MadLevelQuery ForGroup(string groupName) { group = groupName; return this; }
		public MadLevelQuery OfLevelType(MadLevel.Type levelType) { type = levelType; return this; }
		public MadLevelQuery SelectProperty(params string[] names) { properties = names; return this; }

		/// <summary>
		/// The selected properties over the chosen levels.
		/// </summary>
		public int CountProperties() { return Levels().Count * properties.Length; }

		/// <summary>
		/// Those of the selected properties that the profile has set true.
		/// </summary>
		public int CountEnabled()
		{
			int count = 0;
			foreach (MadLevel.Entry level in Levels())
				foreach (string property in properties)
					if (MadLevelProfile.GetLevelBoolean(level.name, property)) count++;
			return count;
		}

		List<MadLevel.Entry> Levels()
		{
			return MadLevel.configuration.FindAll(l => l.group == group && l.type == type);
		}
	}

	public static class MadLevelProfile
	{
		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			PlayerPrefs.SetInt(levelName + "/" + property, value ? 1 : 0);
		}

		public static bool GetLevelBoolean(string levelName, string property)
		{
			return PlayerPrefs.GetInt(levelName + "/" + property) == 1;
		}

		public static void SetCompleted(string levelName, bool completed) { SetLevelBoolean(levelName, "completed", completed); }
	}
}
