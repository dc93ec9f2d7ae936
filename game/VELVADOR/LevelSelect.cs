/*
 * Shows the level currently chosen in LevelManager. On Start it shows or hides the mode and
 * direction panels, then UpdateInformation reads the level name, the optional mode and direction,
 * and the unlocked state, and sets the labels, the lock icon and the play button.
 * UpdateInformation is public and is the only refresh, so it must run after each change of
 * selection.
 */
namespace VELVADOR
{
    using UnityEngine;
    using UnityEngine.UI;
    using RacingGameKit;

    public class LevelSelect : MonoBehaviour
    {
        public bool GameModeEnabled;
        public bool DirectionEnabled;

        public LevelManager LevelManager;

        string GameMode;
        string Direction;
        string CurLevel;

        bool levelUnlocked;
        public Text LevelNameText;
        public Text GameModeText;
        public Text DirectionText;

        public GameObject GameModeGO;
        public GameObject DirectionGO;
        public GameObject Lock;
        public GameObject PlayBtn;
        Button playBtn;

        // Use this for initialization
        void Start()
        {
            // playBtn must be fetched before UpdateInformation uses it.
            playBtn = PlayBtn.GetComponent<Button>();
            SwitchEnabledStates();
            UpdateInformation();
        }

        void SwitchEnabledStates()
        {
            GameModeGO.SetActive( GameModeEnabled );
            DirectionGO.SetActive( DirectionEnabled );
        }

        public void UpdateInformation()
        {
            ReceiveInformation();
            LevelNameText.text = CurLevel;

            if( GameModeEnabled )
                GameModeText.text = GameMode;

            if( DirectionEnabled )
                DirectionText.text = Direction;


            // A locked level shows the lock and hides Play; an unlocked level does the reverse.
            if( levelUnlocked )
            {
                SwitchLockState( false );
                SwitchPlayBtnState( true );
            }
            else
            {
                SwitchLockState( true );
                SwitchPlayBtnState( false );
            }

        }

        void ReceiveInformation()
        {
            CurLevel = LevelManager.GetCurrentLevel().LevelName;

            // Mode and direction are read only when their panels are enabled, so a disabled panel
            // keeps its earlier text.
            if( DirectionEnabled )
                Direction = LevelManager.GetRaceDirection().ToString();

            if( GameModeEnabled )
                GameMode = LevelManager.GetRaceMode().ToString();

            levelUnlocked = LevelManager.GetCurrentLevelUnlockedState();
        }

        void SwitchLockState(bool b)
        {
            Lock.SetActive( b );
        }

        void SwitchPlayBtnState(bool b)
        {
            // Switches both the Button component and its object.
            playBtn.enabled = b;
            PlayBtn.SetActive( b );
        }
    }

}
