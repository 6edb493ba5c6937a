using System;
using UnityEngine;
using Xunit;

// The scripts share static state (instances, the engine's scene), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh menu scene, one frame run, the garage car on the ground.</summary>
public abstract class GameTest
{
    protected GameController game;
    protected MenuController menu;
    protected CarControl2D car;

    protected GameTest() : this(null) { }

    protected GameTest(Action beforeLoad)
    {
        Engine.Clear();
        if (beforeLoad != null) beforeLoad();
        SceneBuilder.BuildMenu();
        SceneBuilder.Frames(1);
        game = GameController.instance;
        menu = game.menuController;
        car = menu.carInitializer.GetCarControl();
        SceneBuilder.Wheels(car, "OnCollisionEnter2D");
    }

    protected void StartRace()
    {
        game.StartGame("Hills");
        SceneBuilder.Frames(1);
    }
}
