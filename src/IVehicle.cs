using UnityEngine;

public abstract class IVehicle : MonoBehaviour
{
    public string id;
    /// <summary>
    /// The data table ids of the vehicle's four upgrade slots, set on the prefab.
    /// </summary>
    public string feature_1_id;
    public string feature_2_id;
    public string feature_3_id;
    public string feature_4_id;

    public abstract void InitVehicle(VehicleInfo vehicle);
}
