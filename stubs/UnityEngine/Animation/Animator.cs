// Stand-in for Unity: Animator, holding its parameters and the state last played (whose normalized time runs with game time over the state's clip length, 1 s when unknown).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public struct AnimatorStateInfo
    {
        internal int nameHash;
        internal float lengthValue;
        internal float normalized;

        public bool IsName(string name) => Animator.StringToHash(name) == nameHash;
        public float normalizedTime => normalized;
        public float length => lengthValue;
        /// <summary>
        /// Always false in this stub, whereas Unity reports whether the current state loops.
        /// </summary>
        public bool loop => false;
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip clipValue;

        public AnimationClip clip => clipValue;
        /// <summary>
        /// Always 1 in this stub, whereas Unity gives the clip's blend weight.
        /// </summary>
        public float weight => 1f;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        private int stateHash;
        private float stateStart;
        private float stateOffset;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool applyRootMotion { get; set; }

        public static int StringToHash(string name)
        {
            // FNV-1a over the name: stable across runs.
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "")
                {
                    h ^= c;
                    h *= 16777619;
                }
                return (int)h;
            }
        }

        public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, 0f);

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            stateHash = stateNameHash;
            stateStart = Time.time;
            stateOffset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        /// <summary>
        /// The transition duration is ignored in all three overloads, so the state starts at once,
        /// whereas Unity blends into it over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset, float normalizedTransitionTime = 0f) => Play(stateName, layer, normalizedTimeOffset);

        private float StateLength
        {
            get
            {
                var clips = runtimeAnimatorController?.animationClips;
                if (clips != null)
                    foreach (var c in clips)
                        if (c != null && StringToHash(c.name) == stateHash && c.length > 0f)
                            return c.length;
                return 1f;
            }
        }

        /// <summary>
        /// The layer index is ignored, so every layer reports the one state last played, unlike
        /// Unity, which keeps a state for each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = StateLength;
            return new AnimatorStateInfo
            {
                nameHash = stateHash,
                lengthValue = length,
                normalized = stateOffset + (Time.time - stateStart) * speed / length
            };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var clips = runtimeAnimatorController?.animationClips;
            if (clips != null)
                foreach (var c in clips)
                    if (c != null && StringToHash(c.name) == stateHash)
                        return new[] { new AnimatorClipInfo { clipValue = c } };
            return new AnimatorClipInfo[0];
        }

        /// <summary>
        /// The trigger stays true because nothing clears it, whereas Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void SetTrigger(int id) => parameters[id] = true;
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => Get(StringToHash(name), false);
        public bool GetBool(int id) => Get(id, false);
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(string name) => Get(StringToHash(name), 0f);
        public float GetFloat(int id) => Get(id, 0f);
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => parameters[id] = value;

        private T Get<T>(int id, T fallback) => parameters.TryGetValue(id, out var v) && v is T t ? t : fallback;

        /// <summary>The controller's state machine behaviour of that kind; a blank controller has none.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour => null;

        /// <summary>Advances the animator by hand; the state's time runs with game time here, so nothing more is to do.</summary>
        public void Update(float deltaTime)
        {
        }
    }
}
