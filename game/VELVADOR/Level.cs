/*
 * Holds per-level data whose unlock state and star flags live in PlayerPrefs under keys built from
 * LevelName. Instantiation must set the star count before UnlockStar is used. Star indices from 0
 * to maxStars inclusive are accepted, and CheckForUnlockStar reads the stored key, not the
 * in-memory array.
 */
namespace VELVADOR
{
    using UnityEngine;

    [System.Serializable]
    public class Level
    {
        private int maxStars;
        private bool[] starsUnlocked;
        public float BestRaceTime;

        public bool LevelUnlocked
        {
            get
            {
                return PlayerPrefs.GetInt( LevelName + "UnlockedState", 0 ) == 1 ? true : false;
            }

            set
            {
                PlayerPrefs.SetInt( LevelName + "UnlockedState", value ? 1 : 0 );
            }
        }

        public string LevelName;
        public string LevelLoadName;

        public void Instantiation(int maxStars)
        {
            this.maxStars = maxStars;
            // One extra slot makes index maxStars valid.
            starsUnlocked = new bool[maxStars + 1];
        }

        public void UnlockStar(int i)
        {
            if( i > maxStars || i < 0 )
                return;

            starsUnlocked[i] = true;

            // Example: LevelName "Canyon" with i = 2 writes the key "Canyon_Star_2".
            PlayerPrefs.SetInt( LevelName + "_Star_" + i, starsUnlocked[i] ? 1 : 0 );
        }

        public bool CheckForUnlockStar(int i)
        {
            if( i > maxStars || i < 0 )
                return false;

            return PlayerPrefs.GetInt( LevelName + "_Star_" + i, 0 ) > 0 ? true : false;
        }
    }
}
