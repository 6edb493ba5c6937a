/*
 * Sets the car's spin torque from the Spins table row for id at the current level.
 */
using UnityEngine;

public class SpinFeature : IFeature
{
    public override void ApplyFeature(string id)
    {
        GetComponent<Car2D>().spinTorque = GameController.instance.gameStatic.Spins[id][level].SpinForce;
    }
}
