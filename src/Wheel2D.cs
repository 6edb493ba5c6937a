using UnityEngine;

/// <summary>
/// One wheel of the car. Car2D.setupWheels fills car, wheelJoint, a copy of the joint's motor and
/// wheelCollider; the wheel drives, brakes or frees its joint's motor.
/// </summary>
public class Wheel2D : MonoBehaviour
{
    public Car2D car;
    public WheelJoint2D wheelJoint;
    public JointMotor2D motor;
    public CircleCollider2D wheelCollider;
    public bool isWheelGrounded;

    /// <summary>
    /// Drives forward at the copied motor's speed, with the engine's torque at its current RPM.
    /// </summary>
    public void applyMotorTorque()
    {
        JointMotor2D drive = motor;
        drive.maxMotorTorque = car.hp * car.RPM_Curve.Evaluate(car.engine.currentRPM);
        wheelJoint.motor = drive;
        wheelJoint.useMotor = true;
    }

    /// <summary>
    /// A motor at speed 0 holds the wheel.
    /// </summary>
    public void applyBreak()
    {
        JointMotor2D hold = motor;
        hold.motorSpeed = 0;
        wheelJoint.motor = hold;
        wheelJoint.useMotor = true;
    }

    public void Neutral()
    {
        wheelJoint.useMotor = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        isWheelGrounded = true;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        isWheelGrounded = false;
    }
}
