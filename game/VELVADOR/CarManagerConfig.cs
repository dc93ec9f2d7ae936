/*
 * Asset holding the car list, the car used for quick races, the current selection and a default
 * used-car bonus score.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class CarManagerConfig : ScriptableObject
    {
        public CarDetailConfig[] Cars;
        public CarDetailConfig CarForQuickRace;
        public CarDetailConfig CurrentSelectedCar;
        public int UsedCarBonusScore = 1000;
    }
}
