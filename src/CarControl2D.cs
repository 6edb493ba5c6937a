using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using UniRx;
using UnityEngine.UI;

/// <summary>
/// This class implements a toon car 2d platformer style control of a 2d wheeled vehicle built with wheeljoint2d with JointMotors2D, circle colliders and rigidbody2D to create a car that can be controlled with traditional 2d side scrolling controls.
/// All you need to setup your car are the wheel radius and motor torque curve, as well as the mass for your vehicle
/// to define the wheels add 2 child objects, each with a circle collider and Wheel2D.cs for each wheel.
/// chassis should have a rigidBody2D attached and a Car2D.cs script attached. This class
/// relies upon all this setup and coverts it into a functional car.
/// </summary>
public class CarControl2D : MonoBehaviour
{
    public Car2D car;

    public float accel;

    //Input axis
    public float AccelInput;

    //physic
    public Rigidbody2D m_Rigidbody; 
    public Transform startPoint; 

    public bool handBreak = true;
    private bool isGrounded = true;
    public Head head;

    //stats
    public float speedInKmH;
    private float rotation;
    private float lastRotation;

    public bool isDead;
    private bool isBroken;
    

    void Start()
    {

        //find the rigidbody on the chassis

        car = GetComponent<Car2D>();

        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_Rigidbody.mass = car.mass / 100;
        m_Rigidbody.drag = car.drag;

        //tell the engine who we are and that they belong to us
        car.engine.m_Car = GetComponent<CarControl2D>();
        head.car = this;
    }

    public void Reset(){
        // Stops a pending SetKinematicAfterTimeout so an earlier crash cannot freeze the car or
        // call Finish after the reset.
        StopAllCoroutines ();

        handBreak = true;
        isGrounded = true;
        rotation = 0f;
        lastRotation = 0f;
        isDead = false;
        isBroken = false;

        // Undoes the kinematic freeze that the crash coroutine applies to the chassis and wheels.
        foreach (Rigidbody2D rb in GetComponentsInChildren<Rigidbody2D>()) {
            rb.isKinematic = false;
        }
    }

    public void neutralSpeed()
    {
        for (int i = 0; i < car.wheels.Length; i++)
        {
            car.wheels[i].Neutral();
        }
    }

    public void directWheelsTorque()
    {
        for (int i = 0; i < car.wheels.Length; i++)
        {
            car.wheels[i].applyMotorTorque();
        }
    }

    public void reverseWheelsTorque()
    { 
        for (int i = 0; i < car.wheels.Length; i++)
        {
            car.wheels[i].applyBreak();
        }
    }
        
    public void updateSpeedInKmH()
    {
       // convert the chassis velocity into kilometers per hour (kmh).
        speedInKmH = Mathf.Abs(getCarSpeedVector3().magnitude) * 3.6f;

        if (speedInKmH < 0.0001f)
        {
            speedInKmH = 0.0f;
        }
    }
        
    public void Spin(float force)
    {
        m_Rigidbody.AddTorque(car.spinTorque * -force * m_Rigidbody.mass);
    }
        
    /// <summary>
    /// adds torque to the wheel joint in the forward direction
    /// </summary>
    void FixedUpdate()
    {
        // Once dead, input and scoring stop; BreakCar runs every physics step but acts only once.
        if(isDead){
            BreakCar ();
            return;
        }

        GameController.instance.SetDistance(transform.position);

        // Needs at least two wheels. The car counts as grounded only when both touch, so a single
        // wheel leaving the ground already enables spin and air time.
        isGrounded = car.wheels[0].isWheelGrounded && car.wheels[1].isWheelGrounded;
        if (isGrounded)
        {
            // Clearing on landing means a flip only counts if it completes within one jump.
            rotation = 0;
        }

        // engine stuff
        car.engine.updateCurrentRPM();
        updateSpeedInKmH(); // in case we need it for gameplay issues
        
        

        /**
         *  input controls and braking.
         **/

        if (handBreak)
        {
            // While the hand brake is on, brake torque is applied every step until Accel is
            // pressed.
            reverseWheelsTorque();
        } 

        if (CnInputManager.GetButton ("Accel"))
        {
            handBreak = false;
            AccelInput = 1f;
            // Fuel per step is consumption over tank size times the step; 5 / 100 * 0.02 gives
            // 0.001.
            GameController.instance.UseFuel( car.engine.fuelConsumption / car.FuelTank * Time.fixedDeltaTime);
            directWheelsTorque();
        }
        else if (CnInputManager.GetButton("Break"))
        {
            AccelInput = -1f;
            reverseWheelsTorque();
        }

        // Coasting applies only after the hand brake is released; before that the brake keeps
        // holding the car.
        if (!handBreak && !CnInputManager.GetButton("Break") && !CnInputManager.GetButton("Accel"))
        {
            AccelInput = 0f;
            neutralSpeed();
        }

        if(!isGrounded)
        {
            // In the air the pedals rotate the chassis: accelerate gives negative torque, brake
            // positive, scaled by body mass.
            Spin( AccelInput );
            GameController.instance.player.gameStats.airTime.Value += Time.fixedDeltaTime;
        }


        if(!isGrounded && GameController.instance != null)
        {
            // Sums the angle change since the previous airborne step, so the total turning during
            // a jump is tracked.
            rotation += m_Rigidbody.rotation - lastRotation;
            lastRotation = m_Rigidbody.rotation;

            // Three quarters of a turn counts as a flip; a positive total is a backflip, a
            // negative one a frontflip, and the sum then restarts.
            if( rotation >= 270f || rotation >= 360)
            {
                GameController.instance.player.gameStats.backflips.Value++;
                rotation = 0;
            }

            if( rotation <= -270f || rotation <= -360)
            {
                GameController.instance.player.gameStats.frontflips.Value++;
                rotation = 0;
            }
        }
    }

    /// <returns>car's velocity.</returns>
    public Vector3 getCarSpeedVector3()
    {
        return m_Rigidbody.velocity;
    }

    IEnumerator SetKinematicAfterTimeout(){
        float timeOut = 7f;
        float startTime = Time.time;

        // Waits until horizontal speed is near zero or 7 seconds pass, checking every 1.5 seconds,
        // so Finish can come up to about 7.5 seconds after the crash.
        while ( (Mathf.Abs(m_Rigidbody.velocity.x) > 0.1f) && (Time.time - startTime < timeOut) ){
            yield return new WaitForSeconds(1.5f);
        }

        foreach (Rigidbody2D rb in GetComponentsInChildren<Rigidbody2D>()) {
            rb.isKinematic = true;
        }

        GameController.instance.Finish( );
    }

    public void BreakCar()
    {
        // FixedUpdate calls this every step after death, so this guard keeps the coroutine from
        // starting more than once.
        if(isBroken){
            return;
        }

        isBroken = true;

        AccelInput = 0;
        car.engine.currentRPM = 0;

        StartCoroutine (SetKinematicAfterTimeout ());
    }
}
