using UnityEngine;

public class InGamePhysicsMeterial : MonoBehaviour {

    [SerializeField]
    protected float _elastic = 1.0f;

    /// <summary>
    /// Vector3.one has length √3, not 1, so subclasses are expected to override this.
    /// </summary>
    public virtual Vector3 GetNormal(Transform other)
    {
        return Vector3.one;
    }
    public virtual float GetElastic()
    {
        return _elastic;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
