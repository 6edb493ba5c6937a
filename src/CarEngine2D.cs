using UnityEngine;

[System.Serializable]
public class CarEngine2D
{
    public CarControl2D m_Car;
    public float currentRPM;
    public float fuelConsumption;

    /// <summary>
    /// Revolutions per minute of a wheel of the wheel collider's radius, as scaled, rolling at the
    /// chassis' speed.
    /// </summary>
    public void updateCurrentRPM()
    {
        CircleCollider2D wheel = m_Car.car.wheels[0].wheelCollider;
        float radius = wheel.radius * wheel.transform.localScale.x;
        currentRPM = m_Car.getCarSpeedVector3().magnitude / (2 * Mathf.PI * radius) * 60;
    }
}
