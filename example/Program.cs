/*
 * Plays one scripted session: it builds the menu scene, then goes through a garage upgrade, a
 * market purchase, a race and the return to the menu, printing what the UI shows at each stage.
 * Scripts react only inside frames, so each step sets inputs or contacts by hand, then advances
 * time with SceneBuilder.Frames before reading results. Engine.Clear is never called, so gold,
 * races and owned levels carry from one stage to the next.
 */
using System;
using CnControls;
using UnityEngine;

/// <summary>
/// The start: plays a short session as a player would, the host giving the frames, what physics
/// would (the chassis' velocity, contacts) and the touch buttons, and prints what the game shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // BuildMenu leaves the scripts awake, but Start and Update run only inside a frame, so
        // this one frame runs them before the controllers and the car are read.
        SceneBuilder.BuildMenu();
        SceneBuilder.Frames(1);
        GameController game = GameController.instance;
        MenuController menu = game.menuController;
        CarControl2D car = menu.carInitializer.GetCarControl();
        // Wheel2D.OnCollisionEnter2D sets isWheelGrounded on both wheels, because nothing else
        // reports contacts.
        SceneBuilder.Wheels(car, "OnCollisionEnter2D");

        Console.WriteLine("== Garage");
        FeaturePanel[] features = menu.Vehicles.GetComponentsInChildren<FeaturePanel>();
        ShowFeatures(features);
        // features[0] is Feature1, because children are walked in the order they were added and
        // the Car button before the panel has no FeaturePanel. Upgrade changes nothing when the
        // next level reaches the table's count or UpgradeCurrentOwnedVehicle refuses.
        features[0].Upgrade();
        Console.WriteLine("Upgraded the engine: " + features[0].levelText.text + ", horse power " + car.car.hp);

        Console.WriteLine("== Market");
        menu.ShowMarket();
        SceneBuilder.Frames(1);
        foreach (MarketButton button in menu.Market.GetComponentsInChildren<MarketButton>())
            Console.WriteLine(button.rewardText.text + " gold: " + button.priceText.text);
        // No SetPaidForTest call comes first, so Store.Purchase answers unpaid and BuyProductID,
        // if reached, adds no gold.
        menu.Market.GetComponentsInChildren<MarketButton>()[0].Buy();
        Console.WriteLine("Gold after buying: " + game.player.gold.Value);

        Console.WriteLine("== Race");
        menu.ShowTracks();
        game.StartGame("Hills");
        SceneBuilder.Frames(10);
        Console.WriteLine("At the start, hand brake " + car.handBreak + ", wheel motors on " + car.car.wheels[0].wheelJoint.useMotor
            + " at speed " + car.car.wheels[0].wheelJoint.motor.motorSpeed);

        CnInputManager.Press("Accel");
        // The chassis moves only by this velocity: Engine.Frame adds velocity times 0.02 s to its
        // position each frame, so 15 units/s over 100 frames is 30 units, unless a script changes
        // it.
        car.m_Rigidbody.velocity = new Vector2(15, 0);
        SceneBuilder.Frames(100);
        Console.WriteLine("Accel held: " + car.speedInKmH + " km/h, " + menu.gameUI.text.text
            + ", camera size " + menu.carInitializer.camera.GetComponent<Camera>().orthographicSize.ToString("0.00"));

        CnInputManager.Release("Accel");
        CnInputManager.Press("Break");
        SceneBuilder.Frames(5);
        Console.WriteLine("Break: wheel motors on " + car.car.wheels[0].wheelJoint.useMotor + " at speed " + car.car.wheels[0].wheelJoint.motor.motorSpeed);
        CnInputManager.Release("Break");
        SceneBuilder.Frames(5);
        Console.WriteLine("Coasting: wheel motors on " + car.car.wheels[0].wheelJoint.useMotor);
        CnInputManager.Press("Accel");

        Fuel fuel = SceneBuilder.AddFuel(car.transform.position + new Vector3(2, 0, 0));
        SceneBuilder.Frames(1);
        fuel.gameObject.SendMessage("OnTriggerEnter2D", car.GetComponent<Collider2D>());
        SceneBuilder.Frames(20);
        Console.WriteLine("Fuel picked up: " + menu.gameUI.text.text + ", pickup shown: " + fuel.gameObject.activeSelf);

        SceneBuilder.Wheels(car, "OnCollisionExit2D");
        car.m_Rigidbody.velocity = new Vector2(12, 0);
        SceneBuilder.Frames(75);
        SceneBuilder.Wheels(car, "OnCollisionEnter2D");
        car.m_Rigidbody.angularVelocity = 0;
        SceneBuilder.Frames(1);
        GameStats stats = game.player.gameStats;
        Console.WriteLine("Jump: air time " + stats.airTime.Value.ToString("0.00") + " s, frontflips " + stats.frontflips.Value);

        CnInputManager.Release("Accel");
        car.head.gameObject.SendMessage("OnTriggerEnter2D", SceneBuilder.Ground);
        car.m_Rigidbody.velocity = new Vector2(0, 0);
        Console.WriteLine("The head hits the ground");
        // Time.time grows by 0.02 s per frame, so the 600 s bound ends the loop after at most
        // 30000 frames if the finish screen never appears.
        while (!menu.FinishScreen.activeSelf && Time.time < 600)
            SceneBuilder.Frames(1);
        // StatsWindow updates only while it is active, so one more frame lets it write the run's
        // stats once it is shown.
        SceneBuilder.Frames(1);
        Console.WriteLine("End screen after " + Time.time.ToString("0.00") + " s: " + menu.StatsWindow.text.text);
        Console.WriteLine("Races " + game.player.races + ", best distance " + game.player.bestDistance.Value.ToString("0.0") + " m");

        Console.WriteLine("== Back to the menu");
        game.ToMenu();
        SceneBuilder.Frames(1);
        Console.WriteLine("Menu shown: " + menu.menuUI.activeSelf + ", money " + menu.MoneyCounter.text.text
            + ", follow camera on: " + menu.carInitializer.camera.activeSelf);
        ShowFeatures(features);
    }

    static void ShowFeatures(FeaturePanel[] features)
    {
        foreach (FeaturePanel feature in features)
            Console.WriteLine(feature.nameText.text + " " + feature.levelText.text);
    }
}
