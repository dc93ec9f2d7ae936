/*
 * Updates the race HUD each frame until the race is finished: speed from the race UI, elapsed time
 * from the race manager, and the player's standing over the number of racers. Placement shows only
 * after SetPlayerDetail and SetRacerList have supplied the player and the list. Escape calls the
 * pause menu's SwitchPauseState.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;
    using UnityEngine.UI;
    using RacingGameKit;
    using System.Collections.Generic;
    using System;

    #endregion

    public class HUD : MonoBehaviour
    {
        public Race_Manager RaceManager;
        public RaceUIMobileSample UI;
        public PauzeMenu PauzeMenu;

        public Text SpeedText;
        public Text TimeText;
        public Text PlacementText;

        Racer_Detail playerDetail;
        string playerDetailStr;
        List<Racer_Detail> racerList;
        string totalPlayers;

        void Update()
        {
            if ( RaceManager == null )
                return;

            if( !RaceManager.IsRaceFinished )
            {
                UpdateSpeedText();
                UpdateTimeText();
                UpdatePlacementText();
            }
        }

        void LateUpdate()
        {
            if(Input.GetKeyUp (KeyCode.Escape))
                BackButton();
        }

        void BackButton()
        {
            PauzeMenu.SwitchPauseState();
        }

        void UpdateSpeedText()
        {
            if ( SpeedText == null || UI == null )
                return;

            // Speed is rounded to a whole number: 87.6 shows as "88 KMH".
            SpeedText.text = string.Format( "{0:0}{1}", UI.PlayerSpeed, " KMH" );


        }

        void UpdateTimeText()
        {
            if( TimeText == null || UI == null || RaceManager == null )
                return;

            // Time shows as minutes and seconds with no fraction.
            TimeText.text = FormatTime( RaceManager.TimeTotal, false, 2f );
        }
        
        void UpdatePlacementText()
        {
            if( PlacementText == null || UI == null || playerDetail == null )
                return;

            playerDetailStr = playerDetail.RacerStanding.ToString();
            // Example: a standing of 3 among 8 racers shows "3/8".
            PlacementText.text = playerDetailStr + "/" + totalPlayers;
        }

        public void SetPlayerDetail(Racer_Detail detail)
        {
            Debug.Log( "@HUD - SetPlayerDetail: "+detail );

            playerDetail =  detail;
        }

        public void SetRacerList(List<Racer_Detail> list)
        {
            racerList = list;
            // The count is saved as text at this moment, so later changes to the list do not
            // change the total shown.
            totalPlayers = racerList.Count.ToString();
        }

        public string FormatTime( float TimeValue, bool ShowFraction, float FractionDecimals )
        {
            // Zero or negative time returns the zero pattern that matches ShowFraction.
            String TheResult = "00:00:00";
            if( ShowFraction == false ) TheResult = "00:00";

            if( TimeValue > 0 )
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds( TimeValue );
                // Only the minutes part is used, so hours wrap around: 3725 seconds shows as
                // 02:05.
                float theMin = timeSpan.Minutes;
                float theSec = timeSpan.Seconds;
                // Hundredths come from the float: 125.37 gives about 37, shown as "02:05.37" when
                // the fraction is on.
                float theFrac = ( ( TimeValue * 100 ) % 100 );

                // Values of 99 or more become 0 instead of rolling into the next second.
                if( theFrac >= 99 ) theFrac = 0;

                if( ShowFraction )
                {
                    // Any FractionDecimals other than exactly 2 uses the one-digit pattern, which
                    // still prints the whole hundredths value.
                    if( FractionDecimals == 2f )
                    {
                        TheResult = string.Format( "{0:00}:{1:00}.{2:00}", theMin, theSec, theFrac );
                    }
                    else
                    {
                        TheResult = string.Format( "{0:00}:{1:00}.{2:0}", theMin, theSec, theFrac );
                    }
                }
                else
                {
                    TheResult = string.Format( "{0:00}:{1:00}", theMin, theSec );
                }
            }

            return TheResult;
        }
    }
}
