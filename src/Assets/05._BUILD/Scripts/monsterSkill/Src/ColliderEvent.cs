/*
 * Routes a GameObject's 2D physics callbacks to delegates chosen at creation. createColliderEvent
 * attaches a ColliderEvent to the Element's GameObject and stores the Element. After that, Unity's
 * trigger-enter, trigger-exit, trigger-stay and collision-enter messages each call the matching
 * handler and return its result.
 */
using UnityEngine;

public class ColliderEvent : MonoBehaviour 
{
    /// <summary>
    /// Bundles the target GameObject with the four handlers. The component reads the handlers from
    /// this object at every callback, so reassigning a field later changes what the next callback
    /// calls.
    /// </summary>
    public class Element
    {
        public GameObject gameObject = null;
        public Skill.DelegateEvent<Collider2D> trigerEnterEventHandler = null;
        public Skill.DelegateEvent<Collider2D> trigerExitEventHandler = null;
        public Skill.DelegateEvent<Collider2D> trigerStayEventHandler = null;
        public Skill.DelegateEvent<Collision2D> collisionEnterEventHandler = null;

        public Element ( GameObject gameObject, Skill.DelegateEvent<Collider2D> trigerEnterEventHandler, Skill.DelegateEvent<Collider2D> trigerExitEventHandler, Skill.DelegateEvent<Collider2D> trigerStayEventHandler, Skill.DelegateEvent<Collision2D> collisionEnterEventHandler )
        {
            this.gameObject = gameObject;
            this.trigerEnterEventHandler = trigerEnterEventHandler;
            this.trigerExitEventHandler = trigerExitEventHandler;
            this.trigerStayEventHandler = trigerStayEventHandler;
            this.collisionEnterEventHandler = collisionEnterEventHandler;
        }
    }

    Element element = null;

    bool OnTriggerEnter2D(Collider2D collideObject)
    {
        return this.element.trigerEnterEventHandler ( collideObject );
    }

    bool OnTriggerExit2D(Collider2D collideObject)
    {
        return this.element.trigerExitEventHandler ( collideObject );
    }

    bool OnTriggerStay2D(Collider2D collideObject)
    {
        return this.element.trigerStayEventHandler(collideObject);
    }

    protected bool OnCollisionEnter2D(Collision2D collision)
    {
        return this.element.collisionEnterEventHandler ( collision );
    }

    /// <summary>
    /// Returns null without adding anything when the Element or its GameObject is null. Otherwise
    /// each call adds a new component, so calling twice for one GameObject leaves two forwarders.
    /// </summary>
    public static ColliderEvent createColliderEvent( Element element )
    {
        ColliderEvent colliderEvent = null;
        if ( null == element || null == element.gameObject )
            return null;

        colliderEvent       = element.gameObject.AddComponent<ColliderEvent>();
        colliderEvent.element = element;

        return colliderEvent;
    }
}
