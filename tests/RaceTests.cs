/*
 * Plays the Race1 scene and checks the HUD, pause, checkpoints, nitro button, chase camera and the
 * effects chosen by shader level. Most tests use Load, which runs one second after loading. The
 * HUD and camera tests call Engine.LoadScene directly, so the elapsed time comes only from their
 * own Engine.Run calls. Values are read from scene objects found by name and from the captured
 * log.
 */
namespace Tests
{
    using RacingGameKit;
    using RacingGameKit.TouchDrive;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using VELVADOR;
    using Xunit;

    public class RaceTests : SceneTest
    {
        [Fact]
        public void Hud_shows_speed_time_and_standing_and_the_score_follows_race_time()
        {
            Engine.LoadScene("Race1");
            // 2.5 seconds gives the whole-second time 00:02; speed and placement are read at that
            // moment.
            Engine.Run(2.5f);
            Assert.Equal("72 KMH", TextOf("SpeedText"));
            Assert.Equal("00:02", TextOf("TimeText"));
            Assert.Equal("1/3", TextOf("PlacementText"));
            var manager = Find<GameManager>("GameManager");
            // Score is expected to be race time in milliseconds, to one decimal place, e.g. 2.5 s
            // gives about 2500.
            Assert.Equal(Find<Race_Manager>("Race_Manager").TimeCurrent * 1000, manager.Score, 1);
            // Register must hold the same GameManager instance that the scene has.
            Assert.Same(manager, Find<Register>("Register").GameManager);
        }

        [Fact]
        public void Format_time_shows_minutes_and_seconds_with_or_without_the_fraction()
        {
            Load("Race1");
            var hud = Find<HUD>("HUD");
            // 65.25 s is 1 minute 5 seconds, shown as 01:05, with .25 appended when the fraction
            // flag is true.
            Assert.Equal("01:05.25", hud.FormatTime(65.25f, true, 2f));
            Assert.Equal("01:05", hud.FormatTime(65.25f, false, 2f));
            // For zero, the form with the fraction is 00:00:00, with a colon before the fraction.
            Assert.Equal("00:00:00", hud.FormatTime(0, true, 2f));
            Assert.Equal("00:00", hud.FormatTime(0, false, 2f));
        }

        [Fact]
        public void The_back_key_pauses_and_resumes_the_race()
        {
            Load("Race1");
            Back();
            // Pausing sets timeScale to 0, so two seconds of frames leave TimeTotal unchanged.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal("Paused", TextOf("PausePanel"));
            float time = Find<Race_Manager>("Race_Manager").TimeTotal;
            Engine.Run(2);
            Assert.Equal(time, Find<Race_Manager>("Race_Manager").TimeTotal);
            Back();
            Assert.Equal(1, Time.timeScale);
            Assert.Null(GameObject.Find("PausePanel"));
            // After resuming, the second of frames that Back runs moves TimeTotal on.
            Assert.True(Find<Race_Manager>("Race_Manager").TimeTotal > time);
        }

        [Fact]
        public void Checkpoints_count_only_a_collider_under_the_player()
        {
            Load("Race1");
            // Half a second is enough for the player to pass CheckPoint1.
            Engine.Run(0.5f);
            Assert.Contains("Checkpoint: CheckPoint1 entered!", Log.ToString());
            Assert.Equal(1, CheckPointManager.GetInstance().LastPassedCheckpoint);

            // Builds a rigidbody with a collider two levels below it and no player involved, then
            // moves it onto CheckPoint3.
            var stranger = new GameObject("Stranger");
            stranger.AddComponent<Rigidbody>();
            var body = new GameObject("StrangerBody");
            body.transform.parent = stranger.transform;
            var collider = new GameObject("StrangerCollider");
            collider.transform.parent = body.transform;
            collider.AddComponent<Collider>();
            stranger.transform.position = GameObject.Find("CheckPoint3").transform.position;
            Engine.Frame();
            Assert.Contains("Checkpoint: CheckPoint3 entered!", Log.ToString());
            // The entry is logged, but LastPassedCheckpoint stays 1 because the collider is not
            // under the player.
            Assert.Equal(1, CheckPointManager.GetInstance().LastPassedCheckpoint);
        }

        [Fact]
        public void Nitro_button_fills_by_nitro_left_and_presses_the_throttle_while_nitro_lasts()
        {
            Load("Race1");
            var button = Find<CustomButton>("NitroBtn");
            var trigger = button.GetComponent<EventTrigger>();
            // The fill shows the nitro left, three quarters at load.
            Assert.Equal(0.75f, button.FillImage.fillAmount);
            // Pointer down presses both the throttle and the nitro, and pointer up releases both.
            trigger.PointerDown.Invoke();
            Assert.True(button.ThrottleBtn.IsPressed && button.CarNitro.pressed);
            trigger.PointerUp.Invoke();
            Assert.False(button.ThrottleBtn.IsPressed || button.CarNitro.pressed);

            // With no nitro left, pointer down leaves the throttle up.
            button.CarNitro.NitroLeft = 0;
            trigger.PointerDown.Invoke();
            Assert.False(button.ThrottleBtn.IsPressed);
        }

        [Fact]
        public void The_camera_circles_the_car_at_thirty_degrees_a_second_and_looks_at_the_ground()
        {
            Engine.LoadScene("Race1");
            var car = GameObject.Find("PlayerCar");
            // The car is held still so that the camera's orbit can be checked on its own.
            car.GetComponent<Rigidbody>().velocity = Vector3.zero;
            // Twelve seconds at 30 degrees a second is 360 degrees, so the expected yaw is 720 -
            // 45 - 360 = 315, with 3 degrees allowed above it.
            Engine.Run(12);
            var camera = GameObject.Find("MainCamera").transform;
            // The camera trails the point that it eases towards by a few degrees.
            Assert.InRange(camera.eulerAngles.y, 720 - 45 - 30 * 12, 720 - 45 - 30 * 12 + 3);
            Assert.InRange(camera.position.y, 1.25f, 1.3f);
            var toCar = car.transform.position - camera.position;
            // Pitch must be the angle whose tangent is the camera height over the horizontal
            // distance to the car, which aims at ground level under the car and not at the car
            // itself.
            Assert.Equal(Mathf.Rad2Deg * System.Math.Atan2(camera.position.y, new Vector3(toCar.x, 0, toCar.z).magnitude), camera.eulerAngles.x, 1);
        }

        [Theory]
        [InlineData(30, true)]
        [InlineData(20, false)]
        public void Bloom_and_hdr_switch_on_from_shader_level_thirty(int shaderLevel, bool on)
        {
            // Set before loading, overriding the 30 that SceneTest sets; 30 turns HDR and bloom on
            // and 20 leaves both off.
            SystemInfo.graphicsShaderLevel = shaderLevel;
            Load("Race1");
            var camera = GameObject.Find("MainCamera");
            Assert.Equal(on, camera.camera.hdr);
            Assert.Equal(on, camera.GetComponent<FastBloom>().enabled);
        }
    }
}
