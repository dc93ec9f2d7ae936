/*
 * Tracks one achievement made of several steps. Instantiation sizes the step flags, the UnlockStep
 * calls set them, and the Unlocked getter latches the overall flag once every step is set. Load
 * and Save store only that overall flag in PlayerPrefs, keyed by title and level, so step progress
 * is not kept between sessions.
 */
namespace VELVADOR
{
    using UnityEngine;

    [System.Serializable]
    public class AchievementConfig : ScriptableObject
    {
        public string Title;
        public string Description;
        public int Steps;

        private int internalCounter;
        private bool[] stepsUnlocked;
        private bool unlocked;

        public bool Unlocked
        {
            // Counts the set steps and latches unlocked once the count reaches Steps. The getter
            // never clears the flag, so a loaded true stays true whatever the steps hold.
            get
            {
                int UnlockedCounter = 0;
                for( int i = 0; i < Steps; i++ )
                {
                    if( stepsUnlocked[i] )
                        UnlockedCounter++;

                    if( UnlockedCounter == Steps )
                        unlocked = true;
                }

                return unlocked;
            }
        }

        public void Instantiation()
        {
            // Clamps Steps to at least 1, so the array always has a slot.
            if( Steps <= 0 )
                Steps = 1;

            stepsUnlocked = new bool[Steps];
        }

        [ContextMenu( "UnlockStep" )]
        public void UnlockStep()
        {
            // The step array must already exist, from Instantiation or Reset. internalCounter
            // moves forward only while the achievement is still incomplete.
            stepsUnlocked[internalCounter] = true;

            if( !Unlocked )
                internalCounter++;
        }

        public void UnlockStep(int step)
        {
            // step is 1-based: step 3 sets index 2.
            if( step <= Steps )
                stepsUnlocked[(step - 1)] = true;
        }

        public void Load(string level)
        {
            // Example key: Title "Drift" with level "2" reads "Drift_2". A missing key counts as
            // locked.
            unlocked = PlayerPrefs.GetInt( Title + "_" + level, 0 ) > 0 ? true : false;
        }

        public void Save(string level)
        {
            PlayerPrefs.SetInt( Title + "_" + level, unlocked ? 1 : 0 );
        }

        public void Reset()
        {
            unlocked = false;
            internalCounter = 0;
            stepsUnlocked = new bool[Steps];
        }
    }
}
