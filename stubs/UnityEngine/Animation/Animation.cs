// Stand-in for Unity: the legacy Animation component, AnimationClip and AnimationState: holders of clips; a clip "plays" for its length in game time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public sealed class AnimationClip : Object
    {
        public AnimationClip()
        {
        }

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool isLooping => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;

        /// <summary>A blank clip holds no curves.</summary>
        public bool empty => length <= 0f;

    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Play sets time to zero and nothing advances it afterwards, unlike Unity, which moves
        /// time and normalizedTime forward each frame while the state plays.
        /// </summary>
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;

        public static implicit operator bool(AnimationState state) => !ReferenceEquals(state, null);
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();
        private AnimationState playing;
        private float playEnd;

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (var s in states)
                    if (s.name == name)
                        return s;
                return null;
            }
        }

        public AnimationClip GetClip(string name) => this[name]?.clip;

        public bool Play() => clip != null ? Play(clip.name) : false;

        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null && clip != null && clip.name == animation)
            {
                state = new AnimationState(clip, animation);
                states.Add(state);
            }
            if (state == null)
                return false;
            playing = state;
            state.enabled = true;
            state.time = 0f;
            bool loops = (state.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || state.clip != null && state.clip.isLooping);
            playEnd = loops ? float.PositiveInfinity : Time.time + state.length / (state.speed == 0f ? 1f : System.Math.Abs(state.speed));
            return true;
        }

        public void CrossFade(string animation) => Play(animation);

        /// <summary>
        /// fadeLength is ignored and the switch is immediate, unlike Unity, which blends the
        /// weights over that many seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        public void Stop()
        {
            if (playing != null)
                playing.enabled = false;
            playing = null;
        }

        public void Stop(string name)
        {
            if (playing != null && playing.name == name)
                Stop();
        }

        public bool isPlaying => playing != null && Time.time < playEnd;

        public bool IsPlaying(string name) => isPlaying && playing.name == name;

        public void Rewind()
        {
            if (playing != null)
                Play(playing.name);
        }

        /// <summary>
        /// Empty here, unlike Unity, which applies the current state of every enabled animation to
        /// the object's properties.
        /// </summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
    }
}
