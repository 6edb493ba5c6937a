using UnityEngine;

/// <summary>
/// The driver's head: touching the ground kills the driver.
/// </summary>
public class Head : MonoBehaviour
{
    public CarControl2D car;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ground")
            car.isDead = true;
    }
}
