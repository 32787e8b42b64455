/*
 * Timeline clip asset that plays one AnimationClip through a mixer connected to an animation
 * output of the graph, creating an output bound to the owner's Animator in some cases. Its
 * duration is the clip length snapped to whole frames, and it falls back to the base duration when
 * the clip is missing, empty or near zero in length.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;

namespace HotUpdate.Play
{

    public class MainCameraClip : PlayableAsset
    {
        public AnimationClip clip;
        private AnimationMixerPlayable mixerPlayable;
        private AnimationClipPlayable animationPlayable;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            animationPlayable = AnimationClipPlayable.Create(graph, clip);

            var output = graph.GetOutputByType<AnimationPlayableOutput>(0);

            if (output.IsOutputNull() || output.IsOutputValid())
            {
                output = AnimationPlayableOutput.Create(graph, this.ToString(), owner.GetComponent<Animator>());
            }
            mixerPlayable = AnimationMixerPlayable.Create(graph, 0);
            mixerPlayable.SetInputCount(1);
            mixerPlayable.AddInput(animationPlayable, 0, 1f);

            output.SetSourcePlayable(mixerPlayable);

            return mixerPlayable;
        }

        public override double duration
        {
            get
            {
                if (clip == null || clip.empty)
                {
                    return base.duration;
                }
                else
                {
                    double low = clip.length;
                    if (low < float.Epsilon)
                    {
                        return base.duration;
                    }

                    if (clip.frameRate > 0)
                    {
                        // Snaps to whole frames. For example, a 1.01 s clip at 30 fps is 30.3
                        // frames, which rounds to 30, giving 1.0 s.
                        low = (double) Mathf.Round(clip.length * clip.frameRate) / clip.frameRate;
                    }

                    return low;
                }
            }
        }
    }
}
