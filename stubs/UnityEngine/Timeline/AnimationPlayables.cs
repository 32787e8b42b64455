// Stand-in for Unity: UnityEngine.Animations playables (a clip, a mixer, the output to an Animator): graph nodes that hold their clip and target (nothing is animated).
using UnityEngine.Playables;

namespace UnityEngine.Animations
{
    public struct AnimationClipPlayable : IPlayable
    {
        internal PlayableNode node;

        public static AnimationClipPlayable Create(PlayableGraph graph, AnimationClip clip)
        {
            var n = graph.NewNode(typeof(AnimationClipPlayable), null, 0);
            n.data = clip;
            if (clip != null && clip.length > 0f)
                n.duration = clip.length;
            return new AnimationClipPlayable { node = n };
        }

        public PlayableHandle GetHandle() => new PlayableHandle { node = node };

        public AnimationClip GetAnimationClip() => node?.data as AnimationClip;

        public static implicit operator Playable(AnimationClipPlayable playable) => new Playable(playable.node);

        /// <summary>
        /// There is no type check here, unlike Unity, which throws InvalidCastException when the
        /// playable is not an AnimationClipPlayable.
        /// </summary>
        public static explicit operator AnimationClipPlayable(Playable playable) => new AnimationClipPlayable { node = playable.node };
    }

    public struct AnimationMixerPlayable : IPlayable
    {
        internal PlayableNode node;

        public static AnimationMixerPlayable Create(PlayableGraph graph, int inputCount = 0) =>
            new AnimationMixerPlayable { node = graph.NewNode(typeof(AnimationMixerPlayable), null, inputCount) };

        public PlayableHandle GetHandle() => new PlayableHandle { node = node };

        public static implicit operator Playable(AnimationMixerPlayable playable) => new Playable(playable.node);

        public static explicit operator AnimationMixerPlayable(Playable playable) => new AnimationMixerPlayable { node = playable.node };
    }

    public struct AnimationPlayableOutput : IPlayableOutput
    {
        internal OutputNode node;

        public static AnimationPlayableOutput Null => default;

        /// <summary>
        /// The output only records its target: unlike Unity, nothing here evaluates the graph onto
        /// the Animator.
        /// </summary>
        public static AnimationPlayableOutput Create(PlayableGraph graph, string name, Animator target) =>
            new AnimationPlayableOutput { node = graph.NewOutput(typeof(AnimationPlayableOutput), name, target) };

        public PlayableOutputHandle GetHandle() => new PlayableOutputHandle { node = node };

        public Animator GetTarget() => node?.target as Animator;

        public void SetTarget(Animator value)
        {
            if (node != null)
                node.target = value;
        }

        public static implicit operator PlayableOutput(AnimationPlayableOutput output) => new PlayableOutput(output.node);

        public static explicit operator AnimationPlayableOutput(PlayableOutput output) => new AnimationPlayableOutput { node = output.node };
    }
}
