/*
 * Asset listing the levels and the quick-race level. The current level index is stored in
 * PlayerPrefs under one fixed key, so it survives restarts and defaults to 0.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;
    using RacingGameKit;

    #endregion

    public class LevelManagerConfig : ScriptableObject
    {
        public Level[] Levels;
        public Level QuickRaceLevel;

        private readonly string CURRENTLEVELCONFIG = "CURRENTLEVELPREFIX";

        public int CurrentLevel
        {
            get
            {
                return PlayerPrefs.GetInt( CURRENTLEVELCONFIG, 0 );
            }

            set
            {
                PlayerPrefs.SetInt( CURRENTLEVELCONFIG, value );
            }
        }

    }
}
