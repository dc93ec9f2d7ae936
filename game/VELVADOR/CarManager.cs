/*
 * Tracks the selected car's index and copies that car into Config.CurrentSelectedCar on every
 * change, so anything holding the config sees the selection. Awake picks index 0, NextCar and
 * PrevCar step through Config.Cars wrapping at both ends, and GetInstance returns the last
 * instance to awaken.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class CarManager : MonoBehaviour
    {
        static CarManager instance;

        public CarManagerConfig Config;

        int selectedCar;

        public CarDetailConfig[] Cars
        {
            get
            {
                return Config.Cars;
            }
        }

        public CarDetailConfig CurrentSelectedCar
        {
            get
            {
                return Config.CurrentSelectedCar;
            }
        }

        public int SelectedCar
        {
            get
            {
                return selectedCar;
            }
        }

        void Awake()
        {
            instance = this;
            SelectCar( 0 );
        }

        public void NextCar()
        {
            SelectCar( ( selectedCar + 1 ) % Cars.Length );
        }

        public void PrevCar()
        {
            // Adding Length keeps the left side non-negative: with 3 cars, index 0 gives (0 + 2) %
            // 3 = 2, the last car.
            SelectCar( ( selectedCar + Cars.Length - 1 ) % Cars.Length );
        }

        void SelectCar(int i)
        {
            selectedCar = i;
            Config.CurrentSelectedCar = Cars[i];
        }

        static public CarManager GetInstance()
        {
            return instance;
        }
    }
}
