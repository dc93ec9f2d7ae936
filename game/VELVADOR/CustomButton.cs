/*
 * Drives a nitro button in the race UI. Each frame it sets the fill image to the remaining share
 * of nitro, and press and release pass through to the car's nitro and to the touch throttle
 * button. Press and release do nothing while NitroEnabled is false.
 */
namespace VELVADOR
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;
    using RacingGameKit;
    using RacingGameKit.TouchDrive;

    public class CustomButton : MonoBehaviour {
        #region Public instance vars

        public Race_Manager RaceManager;
        public Button btn;
        public TouchButton ThrottleBtn;
        public Image FillImage;
        public RGKCar_Nitro CarNitro;
        public float counter;
        public bool NitroEnabled;

        #endregion

        #region Class methods

        void Awake()
        {
        }

        void Update()
        {
            UpdateNitroButton();
        }

        void UpdateNitroButton()
        {
            if ( CarNitro == null || !NitroEnabled )
                return;

            // Example: NitroLeft 30 of NitroLevel 120 fills a quarter of the image.
            FillImage.fillAmount = CarNitro.NitroLeft / CarNitro.NitroLevel; 
        }

        public void Pressed()
        {
            if( !NitroEnabled ) return;

            // The throttle is held only while nitro remains, but the nitro press flag is set
            // either way.
            if( CarNitro.NitroLeft > 0 )
                ThrottleBtn.IsPressed = true;
            CarNitro.pressed = true;
            
        }

        public void Released()
        {
            if( !NitroEnabled ) return;

            ThrottleBtn.IsPressed = false;
            CarNitro.pressed = false;

        }

        #endregion
    }
}
