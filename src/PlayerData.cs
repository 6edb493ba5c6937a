/*
 * Keeps the player's state as UniRx reactive properties whose changes can be observed.
 * PlayerStaticData holds flags and an energy recharge time, GameStats counts one run's results,
 * and PlayerData owns vehicles with per-feature upgrade levels. Lookups and upgrades find the
 * owned vehicle whose Name matches the current vehicle's Name and use its levels array.
 */
using System.Collections.Generic;
using UniRx;
using System.Linq;

[System.Serializable]
public class PlayerStaticData
{
    public bool firstTime;
    public bool adsRemoved;
    public System.DateTime energyRechargeTime;

    public PlayerStaticData()
    {
        firstTime = true;
        adsRemoved = false;
        // Set one minute before construction, so it already lies in the past when first compared
        // with the current time.
        energyRechargeTime = System.DateTime.Now.AddMinutes(-1.0);
    }
}

[System.Serializable]
public class GameStats
{
    public float startTime;
    public float lastGrindDist;
    public ReactiveProperty<int> distance;
    public ReactiveProperty<int> gold;
    public ReactiveProperty<int> trickScore;
    public ReactiveProperty<float> airTime;
    public ReactiveProperty<float> grindDistance;
    public ReactiveProperty<int> grindCount;
    public ReactiveProperty<int> boxCount;
    public ReactiveProperty<int> spikesCount;
    public ReactiveProperty<int> frontflips;
    public ReactiveProperty<int> backflips;
    public ReactiveProperty<int> combo;
    public ReactiveProperty<int> continues;
    /// <summary>
    /// Every counter starts at zero; startTime and lastGrindDist keep the float default of 0.
    /// </summary>
    public GameStats()
    {
        trickScore = new ReactiveProperty<int>(0);
        distance = new ReactiveProperty<int>(0);
        gold = new ReactiveProperty<int>(0);
        airTime = new ReactiveProperty<float>(0);
        grindDistance = new ReactiveProperty<float>(0);
        grindCount = new ReactiveProperty<int>(0);
        boxCount = new ReactiveProperty<int>(0);
        spikesCount = new ReactiveProperty<int>(0);
        frontflips = new ReactiveProperty<int>(0);
        backflips = new ReactiveProperty<int>(0);
        combo = new ReactiveProperty<int>(0);
        continues = new ReactiveProperty<int>(0);
    }
}

[System.Serializable]
public class VehicleInfo
{
    public string Name = "Car";
    /// <summary>
    /// One level slot per feature number, all starting at 0; a feature number outside 0 to 3 throws
    /// when indexed.
    /// </summary>
    public int[] levels = new int[4];
}

[System.Serializable]
public class PlayerData
{
    public PlayerStaticData persistent;
    public ReactiveProperty<bool> sound;
    public ReactiveProperty<bool> music;
    public ReactiveProperty<float> distance = new FloatReactiveProperty(0);
    public ReactiveProperty<float> bestDistance;
    public ReactiveProperty<int> gold;
    public ReactiveProperty<int> stars;
    public ReactiveProperty<int> bestScore;
    /// <summary>
    /// Fuel starts at 1.
    /// </summary>
    public ReactiveProperty<float> fuel = new FloatReactiveProperty(1);
    public GameStats gameStats = new GameStats();
    public List<VehicleInfo> vehiclesOwned = new List<VehicleInfo>{ };
    public List<string> unicyclesOwned;
    public List<string> itemsOwned = new List<string> { "KedLeft", "KedRight" };
    /// <summary>
    /// The default worn items are the two items owned by default.
    /// </summary>
    public Dictionary<ItemPlace, string> itemsWeared = new Dictionary<ItemPlace, string>
    {
        { ItemPlace.leftfoot, "KedLeft" },
        { ItemPlace.rightfoot, "KedRight" }
    };
    public ReactiveProperty<VehicleInfo> currentVehicle = new ReactiveProperty<VehicleInfo>();
    public int races;

    /// <summary>
    /// Replaces the field-initialized currentVehicle and adds it to vehiclesOwned, so a new player
    /// owns exactly one vehicle, named "Car".
    /// </summary>
    public PlayerData()
    {
        bestDistance = new ReactiveProperty<float>(0);
        bestScore = new ReactiveProperty<int>(0);
        gold = new ReactiveProperty<int>(0);
        stars = new ReactiveProperty<int>(0);
        // The current vehicle is the owned entry itself, so an upgrade written there is the one read.
        currentVehicle = new ReactiveProperty<VehicleInfo>(new VehicleInfo());
        vehiclesOwned.Add(currentVehicle.Value);

        persistent = new PlayerStaticData();
        sound = new ReactiveProperty<bool>();
        sound.Value = true;
        music = new ReactiveProperty<bool>();
        music.Value = true;
    }

    /// <summary>
    /// With duplicate names the earliest owned match wins. Returns 0 when nothing matches;
    /// otherwise the stored level, e.g. levels {2,0,1,0} and feature 2 give 1.
    /// </summary>
    public int GetMaxOwnedLevel(int feature_num)
    {
        var car = vehiclesOwned.Where(v => v.Name == currentVehicle.Value.Name)
                               .FirstOrDefault();
        if (car != null)
            return car.levels[feature_num];
        return 0;
    }

    /// <summary>
    /// The level is written as given, with no check against the feature's tier count. Returns false
    /// and changes nothing when no owned vehicle has the current name.
    /// </summary>
    public bool UpgradeCurrentOwnedVehicle(int featureNum, int level)
    {
        var car = vehiclesOwned.Where(v => v.Name == currentVehicle.Value.Name)
                               .FirstOrDefault();
        if (car != null)
        {
            car.levels[featureNum] = level;
            return true;
        }
        return false;
    }
}
