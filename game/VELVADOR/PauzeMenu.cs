/*
 * Toggles pause: each SwitchPauseState call flips the flag, sets Time.timeScale to 0 or 1 and
 * shows or hides PausePanel to match, and GetInstance returns the last instance to awaken.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class PauzeMenu : MonoBehaviour
    {
        static PauzeMenu instance;

        public GameObject PausePanel;

        bool paused;

        void Awake()
        {
            instance = this;
        }

        public void SwitchPauseState()
        {
            paused = !paused;

            Time.timeScale = paused ? 0 : 1;
            PausePanel.SetActive( paused );
        }

        static public PauzeMenu GetInstance()
        {
            return instance;
        }
    }
}
