/*
 * Finds which side of a wall another object strikes. It raycasts from the other object along its
 * TestBall's Force direction against the Bumper layer. It then picks whichever of the wall's four
 * rotated side axes has the largest positive dot product with the vector from the wall's centre to
 * the hit point. The last hit and normal stay in fields so the editor gizmos can draw them.
 */
using UnityEngine;

public class WallPhysicsMeterial : InGamePhysicsMeterial
{

    private Vector3 _normal;

    protected Vector3[] _normals = {
                                Vector3.right,
                                Vector3.left,
                                Vector3.up,
                                Vector3.down
                            };
    private Vector3 _hit;

    /// <summary>
    /// Example with an unrotated wall at the origin and a hit at (2, 0.5, 0): the dots are 2, -2,
    /// 0.5 and -0.5, so right is returned. If no axis gives a positive dot, as when the contact
    /// equals the centre, the relative vector itself, possibly zero, is returned.
    /// </summary>
    public override Vector3 GetNormal(Transform other)
    {
        _hit = GetPointOfContact(other);
        Vector3 relativePos = GetPointOfContact(other) - transform.position;
        _normal = relativePos;
        float maxDot = 0;
        foreach (Vector3 axis in _normals)
        {
            Vector3 normal = transform.localRotation * axis;
            float dot = Vector3.Dot(relativePos, normal);
            if (dot >= 0 && dot > maxDot)
            {
                maxDot = dot;
                _normal = normal;
            }
        }
        return _normal;
    }

    /// <summary>
    /// With no TestBall it returns the world origin. When the ray hits nothing it returns the
    /// wall's own position, which makes GetNormal return a zero vector.
    /// </summary>
    private Vector3 GetPointOfContact(Transform other)
    {
        TestBall tb = other.gameObject.GetComponent<TestBall>();
        if (tb == null)
        {
            Debug.Log("NULL");    
            return Vector3.zero;
        }
        Vector3  dir = tb.Force.normalized;
        RaycastHit2D hit = Physics2D.Raycast(other.position, dir,100000,LayerMask.GetMask("Bumper"));
        if (hit.collider != null)
        {
            
            return hit.point;
        }
        Debug.Log("nothing");
        return transform.position;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        foreach(Vector3 axis in _normals)
        {
            Gizmos.DrawLine(transform.position, transform.position + transform.rotation * axis);
        }

        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, _hit);

        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + _normal);

    }

    /// <summary>
    /// Seeds the gizmo fields before the first GetNormal call.
    /// </summary>
    void Awake()
    {
        _normal = transform.position;
        _hit = transform.position;
    }

    // Use this for initialization
    void Start () {
	
	}
}
