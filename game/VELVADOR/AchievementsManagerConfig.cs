/*
 * Holds the configured achievement assets, sets up each one's step array, and looks achievements
 * up by exact Title, returning the first match or null.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class AchievementsManagerConfig : ScriptableObject
    {
        public AchievementConfig[] Achievements;

        public void Instantiation()
        {
            // Must run before any achievement's Unlocked or UnlockStep is used, since both read
            // the step array.
            for( int i = 0; i < Achievements.Length; i++ )
                Achievements[i].Instantiation();
        }

        public AchievementConfig GetAchievement(string title)
        {
            for(int i=0;i<Achievements.Length;i++)
            {
                if( Achievements[i].Title == title )
                    return Achievements[i];
            }

            return null;
        }

        public AchievementConfig[] GetAllAchievements()
        {
            return Achievements;
        }
    }
}
