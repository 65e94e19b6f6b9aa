/*
 * Puts the colliders, body and layer on the child "mega_full" instead of the root. After base
 * setup, it routes that child's contact callbacks back to this effect's handlers through
 * ColliderEvent.
 */
using UnityEngine;

public class EffectMegaPunch : BaseEffect
{
    protected override void Awake()
    {
        base.Awake();
        // The prefab needs a child named mega_full, and this list replaces the one from base Awake
        // before initialize reads it.
        colliderGameObjects = new GameObject[] { this.transform.FindChild("mega_full").gameObject };
    }
    
    protected override void initialize(BaseEffect.Element element)
    {
        base.initialize(element);
        foreach(GameObject gameObject in colliderGameObjects)
        {
            ColliderEvent.Element colliderEventElement  = new ColliderEvent.Element(gameObject, 
                                                                                    OnTriggerEnter2D, 
                                                                                    OnTriggerExit2D, 
                                                                                    OnTriggerStay2D, 
                                                                                    OnCollisionEnter2D);
            ColliderEvent.createColliderEvent(colliderEventElement);
        }
    }
}
