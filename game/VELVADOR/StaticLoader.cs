/*
 * Holds a requested level name and a restart flag in static fields, so they outlive scene changes.
 */
using UnityEngine;

namespace VELVADOR {
	public static class StaticLoader 
	{
		public static bool RestartLevel = false;

		public static void RequestLoading(string level)
		{
			if(levelToLoad != string.Empty)	
			{
				levelToLoad = string.Empty;
			}
			
			levelToLoad = level;
		}
		
		public static string RetrieveLoadingLevel()
		{
			return levelToLoad;
		}
		
		static string levelToLoad = string.Empty;
	}
}
