/*
 * On Start, gives every car in Cars the shared waypoint route and the speed and lane settings,
 * then calls each car's Instantiation so it begins at its nearest waypoint. If either array is
 * null or empty, the manager disables itself and configures nothing.
 */
using UnityEngine;

namespace VELVADOR.Test
{
    public class TrafficManager : MonoBehaviour
    {
        //Public variable declarations
        public Transform[] Waypoints;
        public GameObject[] Cars;

        public float NormalDriveSpeed;
        public float DriveLineOffset;
        public float DriveSpeedOffset;

        //Private variable declarations
        private TrafficCarBehaviour[] cars;

        void Start()
        {
            this.GetAllCars();
        }

        private void GetAllCars()
        {
            if (this.Cars == null || this.Cars.Length <= 0 || this.Waypoints == null || this.Waypoints.Length <= 0)
            {
                this.enabled = false;
                return;
            }

            this.cars = new TrafficCarBehaviour[this.Cars.Length];
             
            for (int i = 0; i < this.Cars.Length; i++)
            {
                // Each Cars entry must carry a TrafficCarBehaviour. All cars receive the same
                // waypoint array.
                this.cars[i] = this.Cars[i].GetComponent<TrafficCarBehaviour>();
                this.cars[i].SetWaypoints(this.Waypoints);
                this.cars[i].DriveSpeedOffset(this.DriveSpeedOffset, this.NormalDriveSpeed);
                this.cars[i].DriveLaneOffset(this.DriveLineOffset);

                // This runs last because Instantiation reads the waypoints set above.
                this.cars[i].Instantiation();
            }
        }   
    }
}
