using UnityEngine;

/// <summary>
/// The engine sound: restarted whenever it ends, for as long as this is enabled, its pitch rising
/// with the engine's RPM.
/// </summary>
public class CarAudio2D : MonoBehaviour
{
    public AudioSource engineSource;
    public float maxRPM = 3000;
    private Car2D car;

    void Awake()
    {
        car = GetComponent<Car2D>();
    }

    void Update()
    {
        if (!engineSource.isPlaying)
            engineSource.Play();
        engineSource.pitch = 1 + car.engine.currentRPM / maxRPM;
    }
}
