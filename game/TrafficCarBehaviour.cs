/*
 * Drives a car along a waypoint route, turning gradually toward each waypoint and moving at a
 * speed re-randomized every frame. SetWaypoints and the speed setters are called first, then
 * Instantiation, which starts the car at its closest waypoint or disables the component when there
 * are none. The car stops at the end of the route or on any trigger contact.
 */
using UnityEngine;

public class TrafficCarBehaviour : MonoBehaviour
{
    public Transform[] Waypoints;

    private bool canDrive = false;
    private int currentWaypoint = 0;
    private int maxWaypoint;

    float curTime = 0f;
    float driveLineOffset = 0f;
    float driveSpeedOffset = 0f;
    float driveSpeed = 4f;

    public void Instantiation()
    {
        // maxWaypoint is read here only, so replacing Waypoints later needs another Instantiation.
        this.maxWaypoint = this.Waypoints.Length;
        if (this.maxWaypoint == 0)
        {
            this.canDrive = false;
            this.enabled = false;
        }

        else
        {
            this.canDrive = true;
            this.currentWaypoint = this.GetClosestPoint();
        }
    }

    public void DriveSpeedOffset(float offset, float normalSpeed)
    {
        this.driveSpeedOffset = offset;
        this.driveSpeed = normalSpeed;
    }

    public void DriveLaneOffset(float offset)
    {
        this.driveLineOffset = offset;
    }

    public void SetWaypoints(Transform[] waypoints)
    {
        this.Waypoints = waypoints;
    }

    void Update()
    {
        if (this.canDrive)
        {
            //Not yet at at the end of the route
            if (this.currentWaypoint < this.maxWaypoint)
                this.Drive();

            //At the end of the route
            else 
                this.canDrive = false;
        }
    }

    private void Drive()
    {    
        Vector3 target = this.Waypoints[this.currentWaypoint].position;
        // The target is flattened to the car's own height, so the car neither climbs nor dips and
        // the 0.5 check ignores height.
        target.y = this.transform.position.y;

        Vector3 toTarget = target - this.transform.position;
        
        // Within 0.5 units the car advances to the next waypoint without moving that frame.
        if (toTarget.magnitude < 0.5f)
        {
                
            this.currentWaypoint++;      
            
        }

        else
        {  
            Quaternion LookAtRotation = Quaternion.LookRotation(target - this.transform.position);
            // Slerp with deltaTime as its fraction turns only part of the way each frame, so the
            // heading eases toward the target.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, LookAtRotation, Time.deltaTime);

            // Movement is along the world-space direction to the target, not the car's facing.
            // Example: driveSpeed 4 and offset 2 give 4 to 6 units per second.
            this.transform.Translate(toTarget.normalized * Random.Range(this.driveSpeed, this.driveSpeed + this.driveSpeedOffset) * Time.deltaTime, Space.World);
        }
    }

    private int GetClosestPoint()
    {
        int waypoint = 0;

        Transform targetPoint = this.Waypoints[0];
        float distance = Vector3.Distance(this.transform.position, this.Waypoints[0].position);

        // Strict less-than means ties keep the earliest index. At least one waypoint is required.
        for (int i = 0; i < this.Waypoints.Length; i++)
        {
            float newDist = Vector3.Distance(this.transform.position, this.Waypoints[i].position);

            if(newDist < distance)
            {
                distance = newDist;
                targetPoint = this.Waypoints[i];
                waypoint = i;
            }
        }

        return waypoint;
    }

    /// <summary>
    /// Any trigger contact stops the car. Return restarts it.
    /// </summary>
    void OnTriggerEnter()
    {
        this.canDrive = false;
    }

    /// <summary>
    /// Puts a stopped car back on its route, driving on from its closest waypoint.
    /// </summary>
    public void Return()
    {
        this.Instantiation();
    }
}
