/*
 * Checks moving and animated objects in Race1: traffic cars on waypoint routes, scenery that
 * rotates, scrolls, swings and sways, and the distance checker. Traffic cars are stopped and
 * restarted through SendMessage, and visibility is seen in the log lines and in whether a palm
 * moves. DistanceChecker's non-public ObjectsToCheck array is read through reflection and compared
 * with distances to the player car.
 */
namespace Tests
{
    using System.Linq;
    using UnityEngine;
    using VELVADOR;
    using Xunit;

    public class TrafficTests : SceneTest
    {
        [Fact]
        public void Cars_drive_the_route_stop_at_its_end_or_on_a_trigger_and_return()
        {
            Load("Race1");
            var first = GameObject.Find("TrafficCar1").transform;
            var second = GameObject.Find("TrafficCar2").transform;
            // The car body's visibility is read from the log.
            Assert.Contains("OnBecameVisible: TrafficCar1Body", Log.ToString());
            // The second car starts beside the second waypoint, so it heads for it rather than the first.
            Assert.True(second.position.z > 35 && second.position.x > 20);
            // Turned away from its waypoint, a car still drives toward it while it turns.
            first.rotation = Quaternion.Euler(0, 180, 0);
            // One frame must move the car forward in z even though it now faces away.
            float z = first.position.z;
            Engine.Frame();
            Assert.True(first.position.z > z);

            // A trigger entry stops the car, and a second of frames leaves it exactly where it
            // stopped.
            first.SendMessage("OnTriggerEnter");
            var stoppedAt = first.position;
            Engine.Run(1);
            Assert.True(first.position == stoppedAt);
            // Return goes to the body object, not the car root; 20 seconds lets both cars reach
            // the last waypoint, to within half a unit.
            GameObject.Find("TrafficCar1Body").SendMessage("Return");
            Engine.Run(20);
            var end = GameObject.Find("Waypoint3").transform.position;
            Assert.True(Vector3.Distance(first.position, end) < 0.5f);
            Assert.True(Vector3.Distance(second.position, end) < 0.5f);
            var parked = first.position;
            // At the end of its route the car stays parked.
            Engine.Run(1);
            Assert.True(first.position == parked);
        }

        [Fact]
        public void Scenery_spins_scrolls_swings_and_sways_while_visible()
        {
            Load("Race1");
            var windmill = GameObject.Find("Windmill").transform;
            float yaw = windmill.eulerAngles.y;
            Engine.Run(1);
            // The windmill turns 90 degrees a second; Repeat wraps the expected yaw into 0 to 360
            // to match eulerAngles.
            Assert.Equal(Mathf.Repeat(yaw + 90, 360), windmill.eulerAngles.y, 1);

            var sky = Find<SetScrollSpeed>("Sky");
            // The sky timer is half the game time, to two decimals.
            Assert.Equal(0.5f * Time.time, sky.renderer.material.GetFloat("_EnvTimer"), 2);
            float timer = sky.renderer.material.GetFloat("_EnvTimer");
            // Flipped, the timer falls at the same rate, so two seconds take it down by 1.
            sky.flipDirection = true;
            Engine.Run(2);
            Assert.Equal(timer - 1, sky.renderer.material.GetFloat("_EnvTimer"), 2);

            Engine.Run(0.5f);
            // The sun's yaw ping-pongs between 0 and 90 at 50 degrees per second of game time.
            Assert.Equal(Mathf.PingPong(Time.time * 50, 90), GameObject.Find("Sun").transform.eulerAngles.y, 1);

            var palm = GameObject.Find("Palm");
            var colour = palm.GetComponent<Renderer>().material.color;
            Engine.Run(0.5f);
            // While visible, the palm's green channel changes over time.
            Assert.NotEqual(colour.g, palm.GetComponent<Renderer>().material.color.g);
            // Deactivating it and running one frame gives a fixed rotation to compare against.
            palm.SetActive(false);
            Engine.Frame();
            var rotation = palm.transform.eulerAngles;
            // Back in view, it stays still until told that it is visible, at the end of the frame.
            palm.SetActive(true);
            Engine.Frame();
            Assert.True(palm.transform.eulerAngles == rotation);
            // The second frame after reactivation is the first that turns it.
            Engine.Frame();
            Assert.False(palm.transform.eulerAngles == rotation);
        }

        [Fact]
        public void Distances_are_measured_to_the_player_car()
        {
            Load("Race1");
            // ObjectsToCheck is a non-public instance field, so it is read through reflection.
            var objects = (DistanceObject[])typeof(DistanceChecker).GetField("ObjectsToCheck", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find<DistanceChecker>("DistanceChecker"));
            var car = GameObject.Find("PlayerCar").transform.position;
            Assert.Equal(3, objects.Length);
            foreach (var o in objects)
                Assert.Equal(Vector3.Distance(o.ObjectTransform.position, car), o.Distance, 3);
            Assert.True(objects.All(o => o.Distance > 0));
        }
    }
}
