// Stand-in for the Racing Game Kit (outside code that is not here): the race's manager, UI, racers, nitro and
// touch buttons, with only the members that the game calls.
namespace RacingGameKit
{
    using UnityEngine;

    public enum RaceDirection { Forward, Reverse }

    public enum GameMode { Race, TimeAttack }

    // Counts race time while the race is not finished.
    public class Race_Manager : MonoBehaviour
    {
        public GameObject CheckPoints;
        public float TimeCurrent, TimeTotal;
        public bool IsRaceFinished;

        void Update()
        {
            if (IsRaceFinished) return;
            TimeCurrent += Time.deltaTime;
            TimeTotal += Time.deltaTime;
        }
    }

    public class RaceUIMobileSample : MonoBehaviour
    {
        public float PlayerSpeed;
    }

    public class Racer_Detail : MonoBehaviour
    {
        public int RacerStanding;
    }

    public class RGKCar_Nitro : MonoBehaviour
    {
        public float NitroLeft, NitroLevel;
        public bool pressed;
    }
}

namespace RacingGameKit.TouchDrive
{
    using UnityEngine;

    public class TouchButton : MonoBehaviour
    {
        public bool IsPressed;
    }
}
