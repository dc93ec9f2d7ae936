/*
 * Prepares every level in Config with MaxStars on Awake and unlocks the first, then answers for
 * the level at Config.CurrentLevel and for the race direction and mode held in RaceInformation.
 * LoadCurrentLevel hands that level's load name to Application.LoadLevel, and GetInstance returns
 * the last instance to awaken.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;
    using RacingGameKit;

    #endregion

    public class LevelManager : MonoBehaviour
    {
        static LevelManager instance;

        public LevelManagerConfig Config;
        public RaceInformationConfig RaceInformation;
        public int MaxStars = 3;

        void Awake()
        {
            instance = this;

            for( int i = 0; i < Config.Levels.Length; i++ )
                Config.Levels[i].Instantiation( MaxStars );

            // Set after the loop, so the first level is unlocked whatever Instantiation did; an
            // empty Levels array throws here.
            Config.Levels[0].LevelUnlocked = true;
        }

        public Level GetCurrentLevel()
        {
            return Config.Levels[Config.CurrentLevel];
        }

        public RaceDirection GetRaceDirection()
        {
            return RaceInformation.Direction;
        }

        public GameMode GetRaceMode()
        {
            return RaceInformation.Mode;
        }

        public bool GetCurrentLevelUnlockedState()
        {
            return GetCurrentLevel().LevelUnlocked;
        }

        public void LoadCurrentLevel()
        {
            Application.LoadLevel( GetCurrentLevel().LevelLoadName );
        }

        static public LevelManager GetInstance()
        {
            return instance;
        }
    }
}
