using UnityEngine;

/// <summary>
/// Inherits IFeature, so it is a MonoBehaviour carrying a level; the Unity callbacks below are
/// still empty. The level's wheel scale is applied to each wheel.
/// </summary>
public class WheelsFeature : IFeature
{
    public override void ApplyFeature(string id)
    {
        WheelData data = GameController.instance.gameStatic.Wheels[id][level];
        foreach (Wheel2D wheel in GetComponentsInChildren<Wheel2D>())
        {
            wheel.transform.localScale = new Vector3(data.Scale, data.Scale, 1);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
