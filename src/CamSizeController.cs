/*
 * Eases an orthographic camera's size each frame toward a target that grows with the car's speed.
 */
using UnityEngine;

public class CamSizeController : MonoBehaviour {

    public float MaxSize;
    public float MinSize;
    public float MaxSpeed;
    public CarControl2D car;
    private Camera cam;
    private float currentSize;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }
	void Update () {
        // Lerp clamps the speed ratio, so speeds past MaxSpeed give MaxSize.
        var target = Mathf.Lerp(MinSize, MaxSize, car.speedInKmH / MaxSpeed);
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, target, Time.deltaTime);
	}
}
