/*
 * Builds in code the menu scene, the prefabs that Resources.Load returns, and the contact messages
 * the game's scripts expect. BuildMenu wires every reference the controllers need while the root
 * is inactive. It then activates the root, so the Awake of scripts on active objects runs in
 * hierarchy order with those references already set. The car, camera and photo camera prefabs are
 * registered as builders, so each Load of their paths makes a new object. Helpers create named
 * children and components, and Frames advances the engine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

/// <summary>
/// The host's part that the Unity editor would hold: the menu scene, the prefabs that Resources
/// loads, and what physics would report (contacts).
/// </summary>
public static class SceneBuilder
{
    /// <summary>The track's ground, that wheels touch and the head may hit.</summary>
    public static Collider2D Ground;

    /// <summary>The menu scene, awake, as a loaded scene is; Engine.Clear() first for a fresh one.</summary>
    public static void BuildMenu()
    {
        RegisterPrefabs();
        var scene = new GameObject("MenuScene");
        // The root stays inactive while it is built, so AddComponent awakens nothing yet, and
        // every Awake waits until all the references below are set.
        scene.SetActive(false);

        // Because it is added first, GameController awakens first on activation, setting
        // GameController.instance and loading GameData before the other scripts' Awake.
        var game = Add<GameController>(scene, "GameController");
        game.startPosition = Child(scene, "TrackStart").transform;
        // Distance is counted from here, so a car at x = 130 has gone 30 m.
        game.startPosition.position = new Vector3(100, 0, 0);
        Ground = Add<Collider2D>(scene, "Ground");
        // Head checks this tag to kill the driver.
        Ground.gameObject.tag = "Ground";

        var audio = Add<AudioController>(scene, "Audio");
        audio.sfx_audioSource = new[] { audio.gameObject.AddComponent<AudioSource>(),
            audio.gameObject.AddComponent<AudioSource>(), audio.gameObject.AddComponent<AudioSource>() };
        audio.music_audioSource = audio.gameObject.AddComponent<AudioSource>();
        // Lengths are in seconds; an AudioSource reports isPlaying until its clip's length has
        // passed since Play.
        audio.button = Clip("button", 0.2f);
        audio.coin = Clip("coin", 0.5f);
        audio.start = Clip("start", 1.5f);
        audio.menu = Clip("menu", 60);
        audio.game = Clip("game", 60);
        game.AudioControl = audio;

        var menu = Add<MenuController>(scene, "MenuController");
        game.menuController = menu;
        menu.carInitializer = Add<MenuCarInitializer>(scene, "CarInitializer");
        menu.carInitializer.InitPosition = Child(scene, "Garage").transform;
        menu.carInitializer.InitPosition.position = new Vector3(-50, 0, 0);

        menu.menuUI = Child(scene, "MenuUI");
        menu.TopPanel = Child(menu.menuUI, "TopPanel");
        menu.MoneyCounter = Add<Counter>(menu.TopPanel, "Money");
        menu.MoneyCounter.text = menu.MoneyCounter.gameObject.AddComponent<Text>();
        menu.ButtonsPanel = Child(menu.menuUI, "ButtonsPanel");
        menu.Tracks = Child(menu.menuUI, "Tracks");
        menu.TrackButtons = new[] { Child(menu.Tracks, "Hills") };
        menu.Vehicles = Child(menu.menuUI, "Vehicles");
        menu.VehiclesButtons = new[] { Child(menu.Vehicles, "Car") };
        var vehiclePanel = Add<VehiclePanel>(menu.Vehicles, "VehiclePanel");
        // There are four panels, one for each of the vehicle's four feature slots, and Upgrade
        // finds its slot by its index in this array.
        vehiclePanel.features = new FeaturePanel[4];
        for (int i = 0; i < 4; i++)
        {
            var feature = vehiclePanel.features[i] = Add<FeaturePanel>(vehiclePanel.gameObject, "Feature" + (i + 1));
            feature.nameText = Add<Text>(feature.gameObject, "Name");
            feature.levelText = Add<Text>(feature.gameObject, "Level");
        }

        menu.Market = Child(menu.menuUI, "Market");
        game.marketController = Add<MarketController>(menu.Market, "MarketController");
        menu.MarkeyButtons = new[] { MarketButton(game.marketController, "gold_small", 100),
            MarketButton(game.marketController, "gold_big", 500) };

        menu.pause = Child(scene, "Pause");
        menu.FinishScreen = Child(scene, "FinishScreen");
        menu.StatsWindow = Add<StatsWindow>(scene, "StatsWindow");
        menu.StatsWindow.text = menu.StatsWindow.gameObject.AddComponent<Text>();
        menu.gameUI = Add<GameUIController>(scene, "GameUI");
        menu.gameUI.text = menu.gameUI.gameObject.AddComponent<Text>();
        // These objects are hidden before activation, so their scripts stay unawakened until
        // something activates them.
        foreach (var hidden in new[] { menu.pause, menu.FinishScreen, menu.StatsWindow.gameObject, menu.gameUI.gameObject })
            hidden.SetActive(false);

        Add<SceneController>(scene, "SceneController");
        // Activation awakens the root's components, then each active child's, depth first in the
        // order they were added.
        scene.SetActive(true);
    }

    /// <summary>A fuel pickup on the track.</summary>
    public static Fuel AddFuel(Vector3 position)
    {
        // The pickup is created active and has no parent, so Fuel awakens as soon as it is added
        // and runs from the next frame.
        var fuel = new GameObject("Fuel").AddComponent<Fuel>();
        fuel.gameObject.AddComponent<Collider2D>();
        fuel.transform.position = position;
        return fuel;
    }

    /// <summary>Both wheels touch (OnCollisionEnter2D) or leave (OnCollisionExit2D) the ground.</summary>
    public static void Wheels(CarControl2D car, string message)
    {
        // Finds BackWheel and FrontWheel and calls the named method on every script of each wheel
        // object.
        foreach (var wheel in car.GetComponentsInChildren<Wheel2D>())
            wheel.gameObject.SendMessage(message, new Collision2D());
    }

    public static void Frames(int count)
    {
        // Each frame advances Time.time by 0.02 s.
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static void RegisterPrefabs()
    {
        // The builder runs on a new inactive object at every Load of this path, so each Load gives
        // a separate car.
        Resources.Register("Vehicles/Car", chassis =>
        {
            chassis.tag = "Player";
            chassis.AddComponent<Collider2D>();
            chassis.AddComponent<Rigidbody2D>();
            var car = chassis.AddComponent<Car2D>();
            car.engine = new CarEngine2D();
            // The torque factor falls linearly from 1 at 0 RPM to 0.3 at 3000 RPM; at 1500 RPM,
            // applyMotorTorque gets hp times 0.65.
            car.RPM_Curve = AnimationCurve.Linear(0, 1, 3000, 0.3f);
            foreach (var name in new[] { "BackWheel", "FrontWheel" })
            {
                var wheel = Add<Wheel2D>(chassis, name);
                // With radius 0.4 and scale 1, updateCurrentRPM turns 15 units/s into 15 /
                // (2π·0.4) · 60 ≈ 358 RPM.
                wheel.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
                // Each wheel's joint sits on the chassis with the wheel's body as connectedBody;
                // SuspensionFeature updates every WheelJoint2D added here.
                var joint = chassis.AddComponent<WheelJoint2D>();
                joint.connectedBody = wheel.gameObject.AddComponent<Rigidbody2D>();
                joint.motor = new JointMotor2D { motorSpeed = -1500, maxMotorTorque = 100 };
            }
            var control = chassis.AddComponent<CarControl2D>();
            control.head = Add<Head>(chassis, "Head");
            control.head.gameObject.AddComponent<Collider2D>();

            var vehicle = chassis.AddComponent<CarVehicle>();
            vehicle.feature_1 = chassis.AddComponent<EngineFeature>();
            vehicle.feature_2 = chassis.AddComponent<SuspensionFeature>();
            vehicle.feature_3 = chassis.AddComponent<CarWheelsFeature>();
            vehicle.feature_4 = chassis.AddComponent<SpinFeature>();
            vehicle.feature_1_id = "engine";
            vehicle.feature_2_id = "suspension";
            vehicle.feature_3_id = "wheels";
            vehicle.feature_4_id = "spin";

            var sound = chassis.AddComponent<CarAudio2D>();
            sound.engineSource = chassis.AddComponent<AudioSource>();
            // CarAudio2D replays this 1 s clip whenever it has ended.
            sound.engineSource.clip = Clip("engine", 1);
        });
        Resources.Register("Camera", camera =>
        {
            camera.AddComponent<Camera>();
            camera.AddComponent<Camera2DFollow>();
            var size = camera.AddComponent<CamSizeController>();
            size.MinSize = 5;
            size.MaxSize = 10;
            size.MaxSpeed = 120;
        });
        Resources.Register("Cameras/FotoCamera", camera => camera.AddComponent<Camera>());
    }

    static GameObject MarketButton(MarketController market, string id, int reward)
    {
        // The MarketButton goes on last, after its Reward and Button/Price children exist, and
        // under the inactive scene it awakens only with the scene.
        var go = Child(market.gameObject, id);
        Add<Text>(go, "Reward");
        Add<Text>(Child(go, "Button"), "Price");
        var button = go.AddComponent<MarketButton>();
        button.id = id;
        button.reward = reward;
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// The component goes on a new child with the given name, so GetComponentsInChildren on the
    /// parent finds it.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }
}
