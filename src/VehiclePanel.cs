/*
 * Menu panel that builds a vehicle on Start and binds four feature panels to its feature ids,
 * showing levels from the player's current vehicle; ReinitVehicle reapplies those levels to the
 * vehicle object.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehiclePanel : MonoBehaviour
{
    public IVehicle _vehicle;
    public FeaturePanel[] features;

    public void InitVehicle(IVehicle vehicle)
    {
        _vehicle = vehicle;
        
        features[0].Init(_vehicle.feature_1_id,this);
        // Levels are read from the player's current vehicle rather than from the vehicle argument.
        features[0].SetLevel(GameController.instance.player.currentVehicle.Value.levels[0]);

        features[1].Init(_vehicle.feature_2_id,this);
        features[1].SetLevel(GameController.instance.player.currentVehicle.Value.levels[1]);

        features[2].Init(_vehicle.feature_3_id,this);
        features[2].SetLevel(GameController.instance.player.currentVehicle.Value.levels[2]);

        features[3].Init(_vehicle.feature_4_id,this);
        features[3].SetLevel(GameController.instance.player.currentVehicle.Value.levels[3]);
    }

    void Start()
    {
        // A new VehicleInfo is passed here, while the panels then show the player's saved levels.
        var veh = GameController.instance.menuController.carInitializer.InitVehicle(new VehicleInfo());
        Debug.Log("Veh init");
        InitVehicle(veh);
    }

    public void ReinitVehicle()
    {
        GameController.instance.menuController.carInitializer._vehicle.InitVehicle(
            GameController.instance.player.currentVehicle.Value);
    }

}
