using UnityEngine;

/// <summary>
/// Inherits IFeature, so it is a MonoBehaviour carrying a level; the Unity callbacks below are
/// still empty.
/// </summary>
public class WheelsFeature : IFeature
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
