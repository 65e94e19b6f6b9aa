/*
 * Update waits out the delay, then moves mFactor by mAmountPerDelta per second, wraps or reflects
 * it by loopStyle and passes it to OnUpdate; a Once tween ends by disabling the component. Play
 * sets the sign of mAmountPerDelta to choose the direction, and Reset rewinds to the end that sign
 * starts from.
 */
using UnityEngine;

namespace uTools
{
    // Base of the tweens: moves a factor between 0 and 1 over duration (after delay) and hands it to OnUpdate
    public abstract class uTweener : MonoBehaviour
    {
        public enum Style { Once, Loop, PingPong }

        public Style loopStyle = Style.Once;
        public float delay = 0f;
        public float duration = 1f;

        float mAmountPerDelta = 1f;
        float mFactor = 0f;
        float mStartTime = 0f;
        bool mStarted = false;

        float amountPerDelta
        {
            // This is the factor gained per second, so a duration of 2 gives 0.5. A zero or
            // negative duration gives 1000, which finishes in about one frame.
            get { return duration > 0f ? 1f / duration : 1000f; }
        }

        void Update()
        {
            if (!mStarted)
            {
                mStarted = true;
                mStartTime = Time.time + delay;
                // Keeps the direction Play chose but takes the speed from the current duration.
                mAmountPerDelta = Mathf.Sign(mAmountPerDelta) * amountPerDelta;
            }
            if (Time.time < mStartTime) return;

            mFactor += mAmountPerDelta * Time.deltaTime;

            if (loopStyle == Style.Loop)
            {
                // Loop wraps the factor: 1.2 becomes 0.2 and -0.1 becomes 0.9.
                if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
            }
            else if (loopStyle == Style.PingPong)
            {
                if (mFactor > 1f)
                {
                    // PingPong reflects at 1 and turns around: 1.2 becomes 0.8.
                    mFactor = 1f - (mFactor - 1f);
                    mAmountPerDelta = -mAmountPerDelta;
                }
                else if (mFactor < 0f)
                {
                    mFactor = -mFactor;
                    mAmountPerDelta = -mAmountPerDelta;
                }
            }

            // Once ends on leaving 0..1 in either direction, reports the clamped end value and
            // disables itself so Update stops.
            if (loopStyle == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
            {
                mFactor = Mathf.Clamp01(mFactor);
                OnUpdate(mFactor, true);
                enabled = false;
            }
            else
            {
                OnUpdate(mFactor, false);
            }
        }

        public void Play(PlayDirection dir)
        {
            if (dir == PlayDirection.Toggle)
                mAmountPerDelta = mAmountPerDelta > 0f ? -amountPerDelta : amountPerDelta;
            else
                mAmountPerDelta = (int)dir * amountPerDelta;
            enabled = true;
            Update();
        }

        public void Reset()
        {
            mStarted = false;
            mFactor = mAmountPerDelta < 0f ? 1f : 0f;
            OnUpdate(mFactor, false);
        }

        protected abstract void OnUpdate(float factor, bool isFinished);
    }
}
