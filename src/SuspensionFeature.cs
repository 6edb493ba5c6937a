/*
 * Copies the Suspensions row for id at the current level into the car's clearance and damping, and
 * into every wheel joint's suspension.
 */
using UnityEngine;

public class SuspensionFeature : IFeature
{
    public override void ApplyFeature(string id)
    {
        SuspensionData data = GameController.instance.gameStatic.Suspensions[id][level];
        Car2D car = GetComponent<Car2D>();
        car.Clearence = data.Height;
        car.Damping = data.Damping;

        foreach (WheelJoint2D joint in GetComponents<WheelJoint2D>())
        {
            // JointSuspension2D is a struct, so the copy is changed and then written back whole.
            JointSuspension2D suspension = joint.suspension;
            suspension.dampingRatio = data.Damping;
            suspension.frequency = data.Frequency;
            joint.suspension = suspension;
        }
    }
}
