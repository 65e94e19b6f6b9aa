/*
 * Uses the unit vector from this object's centre toward the other object as the normal.
 */
using UnityEngine;

public class CirclePhysicsMeterial : InGamePhysicsMeterial {
    
    public override Vector3 GetNormal(Transform other)
    {
        return (other.position - transform.position).normalized;
    }
}
