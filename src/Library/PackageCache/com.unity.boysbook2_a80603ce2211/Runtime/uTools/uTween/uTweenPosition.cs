using UnityEngine;

namespace uTools
{
    // Moves the object's local position from "from" to "to"
    public class uTweenPosition : uTweener
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            transform.localPosition = Vector3.Lerp(from, to, factor);
        }
    }
}
