/*
 * Drives the garage car through races frame by frame and checks the car scripts against worked
 * numbers. Each test starts from GameTest's fresh menu scene and calls StartRace. It then presses
 * and releases inputs through CnInputManager, fakes wheel and head contacts by sending collision
 * and trigger messages, and advances time with SceneBuilder.Frames. The expected values take one
 * frame as 0.02 s, so N frames stand for N × 0.02 seconds of play.
 */
using CnControls;
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
    [Fact]
    public void TheHandBrakeHoldsTheCarUntilAccelThenAccelDrivesBreakBrakesAndCoastingFreesTheWheels()
    {
        AudioSource engineSound = car.GetComponent<CarAudio2D>().engineSource;
        Assert.False(engineSound.isPlaying);
        StartRace();
        WheelJoint2D joint = car.car.wheels[0].wheelJoint;
        // With no input the hand brake holds the wheel with a motor at speed zero, not a free
        // joint.
        SceneBuilder.Frames(5);
        Assert.True(car.handBreak);
        Assert.True(joint.useMotor);
        Assert.Equal(0, joint.motor.motorSpeed);

        CnInputManager.Press("Accel");
        car.m_Rigidbody.velocity = new Vector2(10, 0);
        SceneBuilder.Frames(50);
        Assert.False(car.handBreak);
        Assert.Equal(-1500, joint.motor.motorSpeed);
        // Expected rpm is turns per minute at a radius of 0.4: 10 m/s over 2·π·0.4 ≈ 2.513 m is
        // about 3.98 turns a second, or about 238.7 a minute.
        Assert.Equal(10 / (2 * Mathf.PI * 0.4f) * 60, car.car.engine.currentRPM, 2);
        // The torque limit is 300, the chassis hp, scaled by the rpm curve at that rpm.
        Assert.Equal(300 * car.car.RPM_Curve.Evaluate(car.car.engine.currentRPM), joint.motor.maxMotorTorque, 2);
        Assert.Equal(36, car.speedInKmH, 3);
        // 50 frames × 0.02 s × consumption 5 / 100 burns 0.05 and leaves 0.95, shown as 95%; 50 ×
        // 0.02 s × 10 m/s gives the 10 m.
        Assert.Equal(1 - 50 * 5 / 100f * 0.02f, game.player.fuel.Value, 4);
        Assert.Equal("Distance 10 m, fuel 95%", menu.gameUI.text.text);
        Assert.True(engineSound.isPlaying);
        Assert.True(engineSound.pitch > 1);

        CnInputManager.Release("Accel");
        // Break alone re-engages the motor at speed zero, as the hand brake does.
        CnInputManager.Press("Break");
        SceneBuilder.Frames(1);
        Assert.True(joint.useMotor);
        Assert.Equal(0, joint.motor.motorSpeed);

        // With neither pedal held the motor is off and the wheels roll freely.
        CnInputManager.Release("Break");
        SceneBuilder.Frames(1);
        Assert.False(joint.useMotor);
    }
}

public class AirTests : GameTest
{
    [Fact]
    public void InTheAirAccelAndBreakSpinTheCarAirTimeGrowsAndAFrontflipAndABackflipCount()
    {
        StartRace();
        GameStats stats = game.player.gameStats;
        // Both wheels leave the ground; Accel in the air spins the car clockwise, so angular
        // velocity is negative.
        SceneBuilder.Wheels(car, "OnCollisionExit2D");
        CnInputManager.Press("Accel");
        SceneBuilder.Frames(70);
        Assert.True(car.m_Rigidbody.angularVelocity < 0);
        // 70 frames × 0.02 s = 1.4 s of air time, which is also enough turning for one frontflip.
        Assert.Equal(1.4f, stats.airTime.Value, 3);
        Assert.Equal(1, stats.frontflips.Value);
        Assert.Equal(0, stats.backflips.Value);

        // Landing first makes the backflip run start a new air phase.
        Land();
        CnInputManager.Release("Accel");
        CnInputManager.Press("Break");
        SceneBuilder.Wheels(car, "OnCollisionExit2D");
        SceneBuilder.Frames(75);
        Assert.Equal(1, stats.backflips.Value);
    }

    [Fact]
    public void OneWheelUpIsInTheAirAndLandingClearsAPartialTurn()
    {
        StartRace();
        CnInputManager.Press("Accel");
        // Only the second wheel loses contact, yet the air time below shows the car counted as
        // airborne.
        car.car.wheels[1].gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
        SceneBuilder.Frames(50);
        Land();
        Assert.Equal(1f, game.player.gameStats.airTime.Value, 3);

        // 50 + 50 frames would pass the 70 that made a full turn above, so zero frontflips shows
        // the landing dropped the first partial turn.
        SceneBuilder.Wheels(car, "OnCollisionExit2D");
        SceneBuilder.Frames(50);
        Assert.Equal(0, game.player.gameStats.frontflips.Value);
    }

    /// <summary>
    /// Touches both wheels down and stops the spin, then runs a frame so the landing is seen.
    /// </summary>
    void Land()
    {
        SceneBuilder.Wheels(car, "OnCollisionEnter2D");
        car.m_Rigidbody.angularVelocity = 0;
        SceneBuilder.Frames(1);
    }
}

public class CrashTests : GameTest
{
    [Fact]
    public void TheHeadOnTheGroundThenOnceStoppedTheCarFreezesAndTheEndScreenComesAndResetClearsIt()
    {
        StartRace();
        car.m_Rigidbody.velocity = new Vector2(5, 0);
        // 100 frames at 5 m/s covers the 10 m that the stats text shows.
        SceneBuilder.Frames(100);
        car.head.gameObject.SendMessage("OnTriggerEnter2D", SceneBuilder.Ground);
        // The car is dead but still moving, so the finish screen waits.
        SceneBuilder.Frames(50);
        Assert.True(car.isDead);
        Assert.False(menu.FinishScreen.activeSelf);

        car.m_Rigidbody.velocity = new Vector2(0, 0);
        // Once stopped, every body turns kinematic and the finish screen appears within 80 frames;
        // the race is counted and the best distance is set.
        SceneBuilder.Frames(80);
        Assert.True(menu.FinishScreen.activeSelf);
        Assert.All(car.GetComponentsInChildren<Rigidbody2D>(), body => Assert.True(body.isKinematic));
        Assert.Equal("Distance 10 m, air time 0.00 s, frontflips 0, backflips 0", menu.StatsWindow.text.text);
        Assert.Equal(1, game.player.races);
        Assert.Equal(game.player.distance.Value, game.player.bestDistance.Value);

        // Reset undoes the freeze and puts the hand brake back on.
        car.Reset();
        Assert.False(car.isDead);
        Assert.True(car.handBreak);
        Assert.All(car.GetComponentsInChildren<Rigidbody2D>(), body => Assert.False(body.isKinematic));
    }

    [Fact]
    public void OnlyTheGroundKillsAndACarThatNeverStopsFinishesAfterTheTimeOut()
    {
        StartRace();
        car.m_Rigidbody.velocity = new Vector2(5, 0);
        // The car's own collider on the head does not kill; only the ground does.
        car.head.gameObject.SendMessage("OnTriggerEnter2D", car.GetComponent<Collider2D>());
        Assert.False(car.isDead);

        car.head.gameObject.SendMessage("OnTriggerEnter2D", SceneBuilder.Ground);
        // The car is never stopped, so the finish comes from a time-out: it has not come at 340
        // frames (6.8 s) but has by 400 (8 s).
        SceneBuilder.Frames(340);
        Assert.False(menu.FinishScreen.activeSelf);
        SceneBuilder.Frames(60);
        Assert.True(menu.FinishScreen.activeSelf);
    }

    [Fact]
    public void ResetBeforeTheFreezeCancelsTheFinish()
    {
        StartRace();
        car.m_Rigidbody.velocity = new Vector2(5, 0);
        car.isDead = true;
        SceneBuilder.Frames(10);
        car.Reset();
        // A Reset 10 frames after death cancels the finish: 500 frames later there is no screen
        // and no race counted.
        SceneBuilder.Frames(500);
        Assert.False(menu.FinishScreen.activeSelf);
        Assert.Equal(0, game.player.races);
    }

    [Fact]
    public void TheBestDistanceIsKeptWhereNotBeaten()
    {
        // Finish is called without a race; the shorter second run keeps the best at 80, while both
        // runs count.
        game.player.distance.Value = 80;
        game.Finish();
        game.player.distance.Value = 30;
        game.Finish();
        Assert.Equal(80, game.player.bestDistance.Value);
        Assert.Equal(2, game.player.races);
    }
}

public class FuelTests : GameTest
{
    [Fact]
    public void APickupRefillsTheTankAndVanishesAndAnEmptyTankEndsTheRun()
    {
        StartRace();
        game.player.fuel.Value = 0.5f;
        Fuel fuel = SceneBuilder.AddFuel(new Vector3(3, 0, 0));
        SceneBuilder.Frames(1);
        // A ground collider leaves the fuel at 0.5; only the car's collider refills it.
        fuel.gameObject.SendMessage("OnTriggerEnter2D", SceneBuilder.Ground);
        Assert.Equal(0.5f, game.player.fuel.Value);

        fuel.gameObject.SendMessage("OnTriggerEnter2D", car.GetComponent<Collider2D>());
        Assert.Equal(1, game.player.fuel.Value);
        // The pickup stays active for 10 frames more and is gone by 20.
        SceneBuilder.Frames(10);
        Assert.True(fuel.gameObject.activeSelf);
        SceneBuilder.Frames(10);
        Assert.False(fuel.gameObject.activeSelf);

        // One Accel frame burns 0.05 × 0.02 = 0.001, more than the 0.0005 left, so fuel stops at 0
        // and the empty tank kills the car.
        game.player.fuel.Value = 0.0005f;
        CnInputManager.Press("Accel");
        SceneBuilder.Frames(1);
        Assert.Equal(0, game.player.fuel.Value);
        Assert.True(car.isDead);
    }
}

public class CameraTests : GameTest
{
    [Fact]
    public void TheFollowCameraZoomsWithSpeedAndBothCamerasAreOffBackInTheMenu()
    {
        GameObject photo = null;
        // The photo camera prefab is registered before the scene loads; the callback keeps the
        // object that CreateFotoCamera creates.
        Resources.Register("Cameras/FotoCamera", camera => { photo = camera; camera.AddComponent<Camera>(); });
        StartRace();
        GameObject follow = menu.carInitializer.camera;
        // 120 km/h is about 33.3 m/s; after 200 frames the camera is on the car's x and zoomed to
        // a size of 9.5 to 10.
        car.m_Rigidbody.velocity = new Vector2(120 / 3.6f, 0);
        SceneBuilder.Frames(200);
        Assert.Equal(car.transform.position.x, follow.transform.position.x);
        Assert.InRange(follow.GetComponent<Camera>().orthographicSize, 9.5f, 10f);

        menu.carInitializer.CreateFotoCamera();
        Assert.Equal(car.transform.position.x, photo.transform.position.x);
        game.ToMenu();
        Assert.False(follow.activeSelf);
        Assert.False(photo.activeSelf);

        // A new race reuses the same follow camera, turns it on again and points its size
        // controller at the current car.
        StartRace();
        Assert.Same(follow, menu.carInitializer.camera);
        Assert.True(follow.activeSelf);
        Assert.Same(menu.carInitializer.GetCarControl(), follow.GetComponent<CamSizeController>().car);
    }
}
