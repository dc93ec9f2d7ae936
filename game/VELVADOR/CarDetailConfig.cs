/*
 * Describes one selectable car by its prefabs, bonus and star cost. Its unlocked state is stored
 * in PlayerPrefs under "CARUNLOCKED-" plus CarName, so cars that share a name share that state.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class CarDetailConfig : ScriptableObject
    {
        public bool FirstCar = false;
        public string CarName;
        public int UsedCarBonus;
        public int StarsNeedForUnlock;

        public GameObject CarSelectionPrefab;
        public GameObject PlayerPrefab;
        public GameObject AIPrefab;

        public bool CarUnlocked
        {
            get 
            {
				// Only a stored 1 counts as unlocked; a missing key reads as 0.
				return  PlayerPrefs.GetInt("CARUNLOCKED-" + CarName, 0) == 1 ? true : false;
            } 
            set
            {
                PlayerPrefs.SetInt("CARUNLOCKED-" + CarName, value ? 1 : 0);
            }
        }
    }
}
