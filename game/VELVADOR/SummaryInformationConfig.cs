/*
 * Holds the results of one race as plain values behind properties that read and write their
 * backing fields with no checks and no derived values. Nothing here computes a score, so callers
 * must fill in every value. Reset puts every number back to zero and drops the achievement array,
 * so values from the previous race stay until Reset runs.
 */
namespace VELVADOR
{
    using UnityEngine;
    using RacingGameKit;

    public class SummaryInformationConfig : ScriptableObject
    {
        private float playerStanding = 0;
        public float PlayerStanding
        {
            get
            {
                return playerStanding;
            }
            set
            {
                playerStanding = value;
            }
        }
        private float playerHighestSpeed = 0;
        private float playerBestTime = 0;
        private int finalScore = 0;
        private int scorePickupsAmount = 0;
        private int usedCarBonus = 0;
        private int averageSpeed = 0;
        private int scoreForPickups = 0;

        public float PlayerHighestSpeed
        {
            get
            {
                return playerHighestSpeed;
            }
            set
            {
                playerHighestSpeed = value;
            }
        }

        public float PlayerBestTime
        {
            get
            {
                return playerBestTime;
            }
            set
            {
                playerBestTime = value;
            }
        }

        public int FinalScore
        {
            get
            {
                return finalScore;
            }
            set
            {
                finalScore = value;
            }
        }

        public int ScorePickupsAmount
        {
            get
            {
                return scorePickupsAmount;
            }
            set
            {
                scorePickupsAmount = value;
            }
        }

        public int UsedCarBonus
        {
            get
            {
                return usedCarBonus;
            }
            set
            {
                usedCarBonus = value;
            }
        }

        public int AverageSpeed
        {
            get
            {
                return averageSpeed;
            }
            set
            {
                averageSpeed = value;
            }
        }

        public int ScoreForPickups
        {
            get
            {
                return scoreForPickups;
            }
            set
            {
                scoreForPickups = value;
            }
        }

        /// <summary>
        /// The array is stored by reference, so later changes to its elements show up here too.
        /// </summary>
        AchievementConfig[] achievements;
        public AchievementConfig[] Achievements
        {
            get
            {
                return achievements;
            }
            set
            {
                achievements = value;
            }
        }

        /// <summary>
        /// Clears every result before a new race is recorded.
        /// </summary>
        public void Reset()
        {
            playerStanding = 0;
            playerHighestSpeed = 0;
            playerBestTime = 0;
            // FinalScore is cleared through its property while the others go straight to their
            // fields; the property only writes the field, so the result is the same.
            FinalScore = 0;
            scorePickupsAmount = 0;
            usedCarBonus = 0;
            averageSpeed = 0;
            scoreForPickups = 0;
            achievements = null;
        }
    }
}
