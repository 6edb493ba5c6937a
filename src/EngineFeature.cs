/*
 * Sets the car's horse power and fuel consumption from the Engines table row for id at the current
 * level.
 */
using UnityEngine;

public class EngineFeature : IFeature
{
    public override void ApplyFeature(string id)
    {
        EngineData data = GameController.instance.gameStatic.Engines[id][level];
        Car2D car = GetComponent<Car2D>();
        car.hp = data.HorsePower;
        car.engine.fuelConsumption = data.FuelConsumption;
    }
}
