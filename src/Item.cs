using UnityEngine;

/// <summary>
/// Marks which body slot this object occupies, matching keys of PlayerData.itemsWeared.
/// </summary>
public class Item : MonoBehaviour
{
    public ItemPlace place;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
