/*
 * Forwards effect requests to the EffectManager singleton. It spawns a named effect either under
 * this object's transform or at this object's world position, which is passed as a local position
 * on this object's layer.
 */
using UnityEngine;

public class EffectManagerInterface : MonoBehaviour {
    public GameObject ActiveEffectByObject(string strEffectName)
    {
        return EffectManager.Instance.ActiveEffectByObject(strEffectName, transform, null);
    }

    public GameObject ActiveEffectByPosition(string strEffectName)
    {
        return EffectManager.Instance.ActiveEffectByLocalPosition(strEffectName, gameObject.layer, transform.position);
    }
}
