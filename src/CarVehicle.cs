/*
 * Sets up a car from a VehicleInfo record: the name becomes id, and each of four feature
 * components takes a level and then applies it by its feature id.
 */
using UnityEngine;

public class CarVehicle : IVehicle
{
    public EngineFeature feature_1;
    public SuspensionFeature feature_2;
    public CarWheelsFeature feature_3;
    public SpinFeature feature_4;
    

    public override void InitVehicle(VehicleInfo vehicle)
    {
        id = vehicle.Name;
        
        // The levels slot order fixes which feature gets which level.
        feature_1.level = vehicle.levels[0];
        feature_1.ApplyFeature(feature_1_id);
        
        feature_2.level = vehicle.levels[1];
        feature_2.ApplyFeature(feature_2_id);
        
        feature_3.level = vehicle.levels[2];
        feature_3.ApplyFeature(feature_3_id);
        
        feature_4.level = vehicle.levels[3];
        feature_4.ApplyFeature(feature_4_id);
    }

}
