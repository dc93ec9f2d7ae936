// The game's scenes, built in code from the game's own classes and wired as a scene file would wire them.
namespace Example
{
    using System.Collections.Generic;
    using RacingGameKit;
    using RacingGameKit.TouchDrive;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using VELVADOR;
    using VELVADOR.Test;

    /// <summary>
    /// Each builder runs inside Engine.LoadScene while loading is set, so no Awake or OnEnable
    /// fires until the whole scene is built, and fields can be wired in any order before any script
    /// runs.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene names of the races; both are built by Race, and the MainMenu levels load them by
        /// these names.
        /// </summary>
        public static readonly string[] Races = { "Race1", "Race2" };

        public static void Register()
        {
            Engine.RegisterScene("Splash", Splash);
            Engine.RegisterScene("MainMenu", MainMenu);
            foreach (var race in Races) Engine.RegisterScene(race, Race);
        }

        /// <summary>
        /// An object with no parent is a root, and LoadScene destroys roots and, through them,
        /// their children, so every object built here goes away on the next load.
        /// </summary>
        static GameObject NewObject(string name, Component parent = null, Vector3 position = default(Vector3))
        {
            var o = new GameObject(name);
            o.transform.parent = parent == null ? null : parent.transform;
            o.transform.position = position;
            return o;
        }

        static T Add<T>(string name, Component parent = null, Vector3 position = default(Vector3)) where T : Component, new()
        {
            return NewObject(name, parent, position).AddComponent<T>();
        }

        static Text Label(string name, Component parent, string text = "")
        {
            var label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>
        /// Listeners are added in order, so a tap runs them in that order: MusicBtn calls
        /// SwitchMusicState, then PlaySong.
        /// </summary>
        static Button Btn(string name, Component parent, params UnityAction[] clicks)
        {
            var button = Add<Button>(name, parent);
            foreach (var click in clicks) button.onClick.AddListener(click);
            return button;
        }

        static void Splash()
        {
            Add<StartAutomaticly>("StartAutomaticly");
            Label("SplashText", null, "Loading...");
        }

        /// <summary>
        /// Stars 0 marks the starter car; otherwise the number is the stars needed to unlock it, as
        /// in Car("Stingray", 3).
        /// </summary>
        static CarDetailConfig Car(string name, int stars)
        {
            var car = ScriptableObject.CreateInstance<CarDetailConfig>();
            car.CarName = name;
            car.FirstCar = stars == 0;
            car.StarsNeedForUnlock = stars;
            // The selection prefab carries an Animation whose clip names match the garage's
            // DriveInAnimName and DriveOutAnimName, and it is kept inactive so its object stays
            // out of Engine.Active.
            var animation = Add<Animation>(name + " Selection");
            animation.clips["DriveIn"] = 0.75f;
            animation.clips["DriveOut"] = 0.75f;
            animation.gameObject.SetActive(false);
            car.CarSelectionPrefab = animation.gameObject;
            return car;
        }

        static Level Level(string name, string loadName)
        {
            // LevelLoadName is the registered scene that LevelManager.LoadCurrentLevel hands to
            // Application.LoadLevel.
            return new Level { LevelName = name, LevelLoadName = loadName };
        }

        /// <summary>
        /// Item i gets ids[i], so a handler index picks the item at the same position.
        /// </summary>
        static PurchaseItem[] Items(params string[] ids)
        {
            var items = new PurchaseItem[ids.Length];
            for (int i = 0; i < ids.Length; i++) items[i] = new PurchaseItem { ID = ids[i] };
            return items;
        }

        static void MainMenu()
        {
            var cars = ScriptableObject.CreateInstance<CarManagerConfig>();
            // Falcon is free, Stingray needs 3 stars and Thunderbolt needs 10, and
            // CarManager.Awake selects Falcon at index 0.
            cars.Cars = new[] { Car("Falcon", 0), Car("Stingray", 3), Car("Thunderbolt", 10) };
            Add<CarManager>("CarManager").Config = cars;
            // MaxStars of 15 is set on StarManager only; LevelManager keeps its own default of 3.
            Add<StarManager>("StarManager").MaxStars = 15;
            var levels = ScriptableObject.CreateInstance<LevelManagerConfig>();
            // Harbour Sprint loads Race1 and Canyon Loop loads Race2, and LevelManager.Awake
            // unlocks only the first.
            levels.Levels = new[] { Level("Harbour Sprint", Races[0]), Level("Canyon Loop", Races[1]) };
            var levelManager = Add<LevelManager>("LevelManager");
            levelManager.Config = levels;
            levelManager.RaceInformation = ScriptableObject.CreateInstance<RaceInformationConfig>();
            var gameManager = Add<GameManager>("GameManager");
            // A disabled behaviour on an active object still gets Awake from the engine, but no
            // OnEnable or Update while it stays disabled.
            gameManager.enabled = false;
            var billing = Add<UnibillerManager>("UnibillerManager");

            var offer = Add<SpecialOffer>("SpecialOffer");
            offer.Manager = billing;
            offer.DEBUG = true;
            offer.CurrencyAmountToTrigger = 1;
            offer.Items = Items("offer.stars", "offer.car");
            // Both offer buttons call the same handler and start hidden, so Show lists them only
            // once something activates them.
            offer.OfferBtns = new[] { Btn("OfferBtn0", offer, offer.BtnHandler), Btn("OfferBtn1", offer, offer.BtnHandler) };
            foreach (var button in offer.OfferBtns) button.gameObject.SetActive(false);

            var garage = Add<Garage>("Garage");
            garage.GameManager = gameManager;
            garage.DriveInAnimName = "DriveIn";
            garage.DriveOutAnimName = "DriveOut";
            garage.GarageGO = NewObject("GarageGO", garage);
            var screen = garage.GarageGO.transform;
            garage.CarNameText = Label("CarNameText", screen);
            garage.CurrentStarsText = Label("CurrentStarsText", screen);
            garage.NeededStarsText = Label("NeededStarsText", screen);
            // This name is shared with the level screen's PlayBtn, so which one a tap reaches
            // depends on which objects are active.
            garage.PlayBtn = Btn("PlayBtn", screen, () => garage.SwitchScene(2));
            garage.BuyBtn = Btn("BuyBtn", screen, garage.BuyCar);
            garage.BuyBtn.gameObject.SetActive(false);
            garage.NextBtn = Btn("NextBtn", screen, garage.NextCar);
            garage.PrevBtn = Btn("PrevBtn", screen, garage.PrevCar);

            garage.SelectLevelGO = NewObject("SelectLevelGO", garage);
            // SelectLevelGO is deactivated below before the scene finishes, so LevelSelect's Awake
            // waits until the object is first made active.
            var select = garage.SelectLevelGO.AddComponent<LevelSelect>();
            select.LevelManager = levelManager;
            select.GameModeEnabled = select.DirectionEnabled = true;
            select.LevelNameText = Label("LevelNameText", select);
            select.GameModeGO = NewObject("GameModeGO", select);
            select.GameModeText = Label("GameModeText", select.GameModeGO.transform);
            select.DirectionGO = NewObject("DirectionGO", select);
            select.DirectionText = Label("DirectionText", select.DirectionGO.transform);
            select.Lock = Label("Lock", select, "Locked").gameObject;
            // LoadCurrentLevel only records the scene, so the race replaces the menu at the end of
            // the next frame to finish after the tap.
            select.PlayBtn = Btn("PlayBtn", select, levelManager.LoadCurrentLevel).gameObject;
            garage.SelectLevelGO.SetActive(false);

            var store = Add<Store>("Store");
            store.Manager = billing;
            store.DEBUG = true;
            store.AnimationSpeed = 0.2f;
            store.BlurObject = NewObject("Blur");
            store.Items = Items("stars.small", "stars.large");
            Label("StoreTitle", store, "Store");
            // StarsSmallBtn passes index 0 and StarsLargeBtn passes 1, which Items maps to
            // stars.small and stars.large.
            Btn("StarsSmallBtn", store, () => store.BtnHandler(0));
            Btn("StarsLargeBtn", store, () => store.BtnHandler(1));
            Btn("DismissBtn", store, store.Dismiss);
            store.gameObject.SetActive(false);
            // StoreBtn is a root outside the store, so it stays reachable while the store is
            // hidden and can reopen it.
            Btn("StoreBtn", null, () => store.gameObject.SetActive(true));

            var promo = Add<CrossPromo>("CrossPromo");
            promo.gameObject.AddComponent<RawImage>();
            promo.tempmat = new Material();
            Btn("PromoBtn", promo, promo.Click);

            var radio = Add<CarRadio>("CarRadio");
            Btn("MusicBtn", radio, radio.SwitchMusicState, radio.PlaySong);
        }

        static void Race()
        {
            var race = Add<Race_Manager>("Race_Manager");
            race.CheckPoints = NewObject("CheckPoints", race);
            for (int i = 1; i <= 3; i++)
            {
                // Checkpoints 1 to 3 sit at z 30, 60 and 90 under CheckPoints, and each is a
                // trigger for Engine.Physics to test against the car.
                var checkPoint = Add<CheckPointBehaviour>("CheckPoint" + i, race.CheckPoints.transform, new Vector3(0, 0, 30 * i));
                checkPoint.Id = i;
                checkPoint.gameObject.AddComponent<Collider>().isTrigger = true;
            }
            var ui = Add<RaceUIMobileSample>("RaceUIMobileSample");

            var car = NewObject("PlayerCar");
            car.tag = "Player";
            var body = car.AddComponent<Rigidbody>();
            // At 20 units a second the engine moves the car 0.4 along z per 0.02 frame, so with a
            // time scale of 1 it reaches z 30 after 75 frames.
            body.velocity = new Vector3(0, 0, 20);
            // The collider is placed on a child; the engine attributes it to the car's Rigidbody
            // by walking up the parents, and it skips pairs that share a body.
            Add<Collider>("CarCollider", NewObject("CarBody", car.transform).transform);
            var nitro = car.AddComponent<RGKCar_Nitro>();
            nitro.NitroLevel = 4;
            nitro.NitroLeft = 3;
            var racers = new List<Racer_Detail>();
            for (int i = 1; i <= 3; i++)
            {
                // Racer 1 is on the player car itself and racers 2 and 3 are on their own objects;
                // standings follow i, and racers[0] is passed to the HUD as the player.
                var racer = i == 1 ? car.AddComponent<Racer_Detail>() : Add<Racer_Detail>("Racer" + i);
                racer.RacerStanding = i;
                racers.Add(racer);
            }

            var gameManager = Add<GameManager>("GameManager");
            gameManager.RaceManager = race;
            gameManager.RaceUI = ui;
            gameManager.PlayerRigidbody = body;
            Add<Register>("Register");

            var pauze = Add<PauzeMenu>("PauzeMenu");
            pauze.PausePanel = Label("PausePanel", pauze, "Paused").gameObject;
            // Hidden at start; PauzeMenu.SwitchPauseState shows it when it sets the time scale to
            // 0.
            pauze.PausePanel.SetActive(false);
            var hud = Add<HUD>("HUD");
            hud.RaceManager = race;
            hud.UI = ui;
            hud.PauzeMenu = pauze;
            hud.SpeedText = Label("SpeedText", hud);
            hud.TimeText = Label("TimeText", hud);
            hud.PlacementText = Label("PlacementText", hud);
            hud.SetRacerList(racers);
            hud.SetPlayerDetail(racers[0]);
            Add<CheckPointManager>("CheckPointManager");

            // NitroBtn has no click listeners; Pressed and Released reach it through the
            // EventTrigger, which Host.Tap fires around the click.
            var nitroBtn = Btn("NitroBtn", hud);
            var custom = nitroBtn.gameObject.AddComponent<CustomButton>();
            custom.RaceManager = race;
            custom.btn = nitroBtn;
            custom.ThrottleBtn = Add<TouchButton>("ThrottleBtn", hud);
            custom.FillImage = Add<Image>("NitroFill", nitroBtn);
            custom.CarNitro = nitro;
            custom.NitroEnabled = true;
            var trigger = nitroBtn.gameObject.AddComponent<EventTrigger>();
            trigger.PointerDown.AddListener(custom.Pressed);
            trigger.PointerUp.AddListener(custom.Released);

            var camera = Add<Camera>("MainCamera", null, new Vector3(0, 3, -5));
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<CarCamAround>().target = car.transform;
            camera.gameObject.AddComponent<FastBloom>().enabled = false;
            camera.gameObject.AddComponent<BloomEnabler>();

            var traffic = Add<TrafficManager>("TrafficManager");
            traffic.Waypoints = new[] { NewObject("Waypoint1", traffic, new Vector3(20, 0, 0)).transform, NewObject("Waypoint2", traffic, new Vector3(20, 0, 40)).transform, NewObject("Waypoint3", traffic, new Vector3(40, 0, 60)).transform };
            traffic.NormalDriveSpeed = 4;
            traffic.DriveSpeedOffset = 2;
            traffic.Cars = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // The traffic cars start at (20, 0, 0) and (20, 0, 35), on the x line of the first
                // two waypoints.
                var trafficCar = Add<TrafficCarBehaviour>("TrafficCar" + (i + 1), null, new Vector3(20, 0, 35 * i));
                trafficCar.gameObject.AddComponent<Collider>().isTrigger = true;
                var helper = Add<TrafficAgentHelper>("TrafficCar" + (i + 1) + "Body", trafficCar);
                // The Renderer lets the frame loop send OnBecameVisible and OnBecameInvisible to
                // this object as its active state changes.
                helper.gameObject.AddComponent<Renderer>();
                helper.Agent = trafficCar;
                traffic.Cars[i] = trafficCar.gameObject;
            }

            Add<Rotate>("Windmill", null, new Vector3(-30, 0, 50)).speed = new Vector3(0, 90, 0);
            var sky = Add<SetScrollSpeed>("Sky");
            sky.speed = 0.5f;
            sky.gameObject.AddComponent<Renderer>();
            Add<LightMover>("Sun");
            var palm = Add<RandomRotationMovement>("Palm", null, new Vector3(-10, 0, 20));
            palm.gameObject.AddComponent<Renderer>();
            palm.Axis = Vector3.forward;
            palm.LerpBetweenTwoColors = true;
            palm.ColorChangeSpeed = 0.5f;

            // Distances are taken from the player car to both traffic cars and to the palm.
            Add<DistanceChecker>("DistanceChecker").SetDistanceObjects(new[] { traffic.Cars[0].transform, traffic.Cars[1].transform, palm.transform }, car.transform);
        }
    }
}
