/*
 * Asset carrying the chosen race direction, game mode and quick-race flag. ResetInformation
 * returns all three to their defaults, which for the enums is their zero value.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;
    using RacingGameKit;

    #endregion

    public class RaceInformationConfig : ScriptableObject
    {
        public RaceDirection Direction;
        public GameMode Mode;
        public bool QuickRace = false;

        public void ResetInformation()
        {
            Direction = default( RaceDirection );
            Mode = default( GameMode );
            QuickRace = false;
        }
    }
}
