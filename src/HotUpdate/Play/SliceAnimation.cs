/*
 * Plays a legacy Animation clip by sampling it manually each frame. The part before startMark
 * plays once, the slice between startMark and endMark repeats, and the part after endMark plays
 * once. Run computes the timing and starts playback, and Update advances the time and samples.
 * Once past the end, the component disables itself, invokes complete and, with AutoRemove,
 * destroys its GameObject.
 */
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SliceAnimation : MonoBehaviour
    {
        public Animation mAnimation = null;

        public float startMark = 0;
        public float endMark = 0;
        public int loopCount = 0;
        public float totalTime = 0;
        public bool AutoRemove { get; set; }
        public Action complete;

        private float rawLoopTime = 0;
        private float loopTime = 0;
        private float currentTime = 0;
        private float endTime = 0;
        protected bool running = false;
        private AnimationState state;
        protected virtual void OnEnable()
        {
            if(mAnimation)
            {
                state = mAnimation[mAnimation.clip.name];
            }
        }

        protected virtual void Update()
        {
            if(running)
            {
                currentTime += Time.deltaTime;
                float t = currentTime - startMark;
                if(t >= 0)
                {
                    // Past the repeats the tail continues from endMark, which is startMark plus
                    // rawLoopTime. During the repeats, time wraps within the slice.
                    float st = t - loopTime;
                    if(st >= 0)
                    {
                        Sample(startMark + rawLoopTime + st);
                    }
                    else
                    {
                        Sample(startMark + t % rawLoopTime);
                    }
                }else
                {
                    Sample(currentTime);
                }

                if(currentTime > endTime)
                {
                    enabled = false;
                    complete?.Invoke();
                    if(AutoRemove)
                    {
                        GameObject.Destroy(gameObject);
                    }
                }
            }
        }

        protected virtual void OnDisable()
        {
            running = false;
        }

        public void Sample(float time)
        {
            // The state is enabled only for this Sample call, so the pose comes solely from the
            // time passed in.
            if (!state)
            {
                return;
            }
            state.enabled = true;
            state.time = time;
            mAnimation.Sample();
            state.enabled = false;
        }

        public virtual void Run()
        {
            if(mAnimation)
            {
                // The loop length comes either from loopCount repeats or from stretching the clip
                // to totalTime (at least the clip length) minus the parts outside the slice. For
                // example, a 3 s clip with marks 1 and 2 and loopCount 4 gives loopTime 4 and
                // endTime 4 + 1 + 3 - 2 = 6.
                rawLoopTime = endMark - startMark;
                if(loopCount > 0)
                {
                    loopTime = rawLoopTime * loopCount;
                }
                else
                {
                    if(totalTime < mAnimation.clip.length)
                    {
                        totalTime = mAnimation.clip.length;
                    }
                    loopTime = totalTime - (mAnimation.clip.length - rawLoopTime);
                }
                endTime = loopTime + startMark + mAnimation.clip.length - endMark;
            }else
            {
                return;
            }
            running = true;
            if(!enabled)
            {
                enabled = true;
            }
            currentTime = 0;
        }

        public void ForceToEnd(bool autoRemove = false)
        {
            AutoRemove = autoRemove;
            // Does nothing once the repeats are over. Otherwise it jumps to endMark with a single
            // loop, so the tail plays out from there and ends at the clip length.
            if (currentTime - startMark - loopTime >= 0f)
                return;
            endTime = mAnimation.clip.length;
            currentTime = endMark;
            loopTime = rawLoopTime;
            Sample(currentTime);
        }
    }
}
