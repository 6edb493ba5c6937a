using System;
using UnityEngine;
using CnControls;


/// <summary>
/// All you need to setup your car are the wheel radius and motor torque curve, as well as the mass for your vehicle
/// to define the wheels add 2 child objects, each with a circle collider and Wheel2D.cs for each wheel.
/// chassis should have a rigidBody2D attached and a Car2D.cs script attached. This class
/// relies upon all this setup and coverts it into a functional car.
/// </summary>
[System.Serializable]
public class Car2D : MonoBehaviour
{
    public CarEngine2D engine;
    public Wheel2D[] wheels = new Wheel2D[2];
    /// <summary>
    /// CarControl2D divides this by 100 for the Rigidbody2D, so 1700 gives a body mass of 17.
    /// </summary>
    public float mass = 1700;
    public float drag = 0.01f;
    public float spinTorque;
    [HideInInspector]
    public Vector3 centerOfMass;
    public float hp;

    [HideInInspector]
    public float Damping = 1;
    [HideInInspector]
    public float Clearence = 1;

    public AnimationCurve RPM_Curve;

    [SerializeField]
    public float FuelTank = 100; 

    void Awake()
    {
        setupWheels();
    }


    /// <summary>
    /// Queries child gameObjects for the required components needed to run a functional car
    /// </summary>
    public void setupWheels()
    {

        //find the wheel child game objects, in this implementation each gets Wheel2D scripting component,
        //circle2DCollider and rigidBody2D are applied
        wheels = GetComponentsInChildren<Wheel2D>();


        //cache the wheelJoint2Ds so we can read what their jointMotor2D are set to
        WheelJoint2D[] wheelJoints = GetComponents<WheelJoint2D>();

        // A wheel is bound to the joint whose connectedBody is its own Rigidbody2D; a wheel with
        // no matching joint gets no joint, motor, car or collider reference.
        foreach (WheelJoint2D wheelJoint2D in wheelJoints)
        {
            foreach (Wheel2D wheel in wheels)
            {
                //connect the wheel2D to it's respective wheelJoint2D
                if (wheelJoint2D.connectedBody == wheel.GetComponent<Rigidbody2D>())
                {
                    wheel.wheelJoint = wheelJoint2D;
                    // JointMotor2D is a struct, so the wheel keeps a copy of the joint's motor
                    // settings.
                    wheel.motor = wheelJoint2D.motor;

                    //place a reference to the car inside each wheel script
                    wheel.car = this;
                    wheel.wheelCollider = wheel.GetComponent<CircleCollider2D>();
                }
            }
        }
    }
}
