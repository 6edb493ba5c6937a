/*
 * Drives the menu side of the game from GameTest's fresh scene: garage upgrades, screen switching,
 * market purchases, sound sources, localisation and scene loading. The tests call the controllers'
 * public methods and read back UI texts, active flags and audio clips, running frames only where a
 * change lands on a later frame. MarketTests changes the store before the scene is built by
 * passing a callback to the GameTest constructor.
 */
using System;
using System.Globalization;
using System.IO;
using Billing;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTests : GameTest
{
    [Fact]
    public void TheCarHasTheTableLevelsAndAnUpgradeStopsAtTheLastLevel()
    {
        Car2D chassis = car.car;
        // At the start the garage car is at x -50 with the first-level values for engine, damping,
        // suspension and spin.
        Assert.Equal(-50, car.transform.position.x);
        Assert.Equal(300, chassis.hp);
        Assert.Equal(5, chassis.engine.fuelConsumption);
        Assert.Equal(0.7f, chassis.Damping);
        Assert.All(car.GetComponents<WheelJoint2D>(), joint => Assert.Equal(2, joint.suspension.frequency));
        Assert.Equal(300, chassis.spinTorque);

        // Panel index 2 is the wheels; the text counts levels from 1 while the player's data
        // counts from 0, so 2/3 is stored as 1.
        FeaturePanel wheels = menu.Vehicles.GetComponentsInChildren<FeaturePanel>()[2];
        Assert.Equal("Wheels", wheels.nameText.text);
        Assert.Equal("1/3", wheels.levelText.text);
        wheels.Upgrade();
        Assert.Equal("2/3", wheels.levelText.text);
        Assert.Equal(1.1f, chassis.wheels[0].transform.localScale.x);
        Assert.Equal(1, game.player.currentVehicle.Value.levels[2]);

        // Two more upgrades stop at the last level, 3/3 (stored as 2), with wheel scale 1.2.
        wheels.Upgrade();
        wheels.Upgrade();
        Assert.Equal("3/3", wheels.levelText.text);
        Assert.Equal(2, game.player.GetMaxOwnedLevel(2));
        Assert.Equal(1.2f, chassis.wheels[1].transform.localScale.x);
    }

    [Fact]
    public void AVehicleThatIsNotOwnedIsNotUpgraded()
    {
        // The player does not own this vehicle, so upgrades are refused and the car keeps its
        // stats.
        game.player.currentVehicle.Value = new VehicleInfo { Name = "Truck" };
        FeaturePanel engine = menu.Vehicles.GetComponentsInChildren<FeaturePanel>()[0];
        engine.Upgrade();
        Assert.Equal(0, game.player.GetMaxOwnedLevel(0));
        Assert.False(game.player.UpgradeCurrentOwnedVehicle(0, 1));
        Assert.Equal("1/3", engine.levelText.text);
        Assert.Equal(300, car.car.hp);
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void ScreensAndBackThenTheGameMenuEndAndPauseScreensAndTheAnalyticsEvents()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // Analytics events go to the console, so it is captured here; finally restores it so a
        // failed assert cannot leave later tests writing into this log.
        Console.SetOut(log);
        try
        {
            menu.ShowMarket();
            menu.ShowTracks();
            Assert.True(menu.Tracks.activeSelf);
            Assert.False(menu.Market.activeSelf);
            Assert.All(menu.MarkeyButtons, button => Assert.False(button.activeSelf));
            // Back returns to the market, and a second Back goes to tracks again, so Back swaps
            // with the last screen instead of walking further back.
            menu.Back();
            Assert.True(menu.Market.activeSelf);
            Assert.Equal(Screens.market, menu.currentScreen.Value);
            menu.Back();
            Assert.Equal(Screens.tracks, menu.currentScreen.Value);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Analytics event: Tracks menu", log.ToString());
        Assert.Contains("Analytics event: Menu back", log.ToString());

        menu.ShowGameUI();
        Assert.False(menu.menuUI.activeSelf);
        Assert.True(menu.gameUI.gameObject.activeSelf);
        // The game UI switches the music to the game clip, and the menu UI switches it back to the
        // menu clip.
        Assert.Same(game.AudioControl.game, game.AudioControl.music_audioSource.clip);
        menu.ShowPauseScreen();
        Assert.True(menu.pause.activeSelf);
        // The end screen replaces the pause screen.
        menu.ShowEndGame();
        Assert.False(menu.pause.activeSelf);
        Assert.True(menu.StatsWindow.gameObject.activeSelf);

        game.player.gold.Value = 250;
        menu.ShowMenuUI();
        // The money counter shows the gold after one frame.
        SceneBuilder.Frames(1);
        Assert.True(menu.menuUI.activeSelf);
        Assert.False(menu.gameUI.gameObject.activeSelf);
        Assert.Equal("250", menu.MoneyCounter.text.text);
        Assert.Same(game.AudioControl.menu, game.AudioControl.music_audioSource.clip);
    }
}

public class MarketTests : GameTest
{
    /// <summary>
    /// The gold_big price is set before the scene is built, so the market buttons find it when they
    /// are created.
    /// </summary>
    public MarketTests() : base(() => Store.SetPriceForTest("gold_big", "$1.99")) { }

    [Fact]
    public void APriceOrNoConnectionAndOnlyAPaidPurchaseGivesTheReward()
    {
        menu.ShowMarket();
        SceneBuilder.Frames(1);
        MarketButton[] buttons = menu.Market.GetComponentsInChildren<MarketButton>();
        // A product with no price shows No connection.
        Assert.Equal("No connection", buttons[0].priceText.text);
        Assert.Equal("$1.99", buttons[1].priceText.text);
        Assert.Equal("500", buttons[1].rewardText.text);

        // An unpaid purchase gives nothing; once paid, it gives 500 gold, the counter follows and
        // the coin sound takes the first source.
        buttons[1].Buy();
        Assert.Equal(0, game.player.gold.Value);

        Store.SetPaidForTest(true);
        buttons[1].Buy();
        Assert.Equal(500, game.player.gold.Value);
        Assert.Equal(500, menu.MoneyCounter.number);
        Assert.Same(game.AudioControl.coin, game.AudioControl.sfx_audioSource[0].clip);
    }
}

public class SoundTests : GameTest
{
    [Fact]
    public void TheFirstFreeSourcePlaysAClipIsDroppedWhenAllAreBusyOrTheFreeOneIsDisabled()
    {
        AudioController audio = game.AudioControl;
        AudioSource[] sfx = audio.sfx_audioSource;
        audio.PlayClick();
        audio.StartRace();
        // Each clip takes the first free source: the click takes sfx[0] and the start takes
        // sfx[1].
        Assert.Same(audio.button, sfx[0].clip);
        Assert.Same(audio.start, sfx[1].clip);
        Assert.True(sfx[0].isPlaying);
        audio.PlayCoin();
        // With click, start and coin still playing, the game clip finds no free source and is
        // dropped.
        audio.PlaySfx(audio.game);
        Assert.DoesNotContain(sfx, source => source.clip == audio.game);

        SceneBuilder.Frames(12);
        Assert.False(sfx[0].isPlaying);
        // After 12 frames the click has ended, but its source is disabled, so the clip is dropped
        // again.
        sfx[0].enabled = false;
        audio.PlaySfx(audio.game);
        Assert.DoesNotContain(sfx, source => source.clip == audio.game);

        audio.PlayMusic(audio.menu);
        Assert.True(audio.music_audioSource.isPlaying);
    }
}

public class LocalisationTests : GameTest
{
    [Fact]
    public void EnglishTextEvenOnARussianSystemAndAMissingKeyShowsItself()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // English text is still shown under a Russian culture, and finally restores the culture;
        // an unknown key returns the key itself.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            Assert.Equal("Suspension", Localizator.s("suspension"));
            Assert.Equal("nitro", Localizator.s("nitro"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}

public class SceneTests : GameTest
{
    [Fact]
    public void LoadLevelCallsBackWhenTheLevelLoadsAndUnloadingIsAnnounced()
    {
        int loads = 0;
        string unloaded = null;
        SceneManager.sceneUnloaded += scene => unloaded = scene.name;
        // The callback runs once, before LoadLevel returns; loading the menu does not call it
        // again, and unloading raises sceneUnloaded with the level's name.
        SceneController.instance.LoadLevel("Hills", () => loads++);
        Assert.Equal(1, loads);
        SceneController.instance.LoadMenuScene();
        Assert.Equal(1, loads);
        SceneController.instance.UnloadLevel("Hills");
        Assert.Equal("Hills", unloaded);
    }
}
