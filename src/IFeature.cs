/*
 * Base component that holds a level. ApplyFeature does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class IFeature : MonoBehaviour
{
    public int level { get; set; }

    public virtual void ApplyFeature(string id)
    {
        
    }

}
