// Stand-in for Unity: UnityEngine.Timeline: TimelineAsset (an empty timeline of a fixed length here), ControlPlayableAsset and PrefabControlPlayable (a clip that puts a copy of a prefab under its owner).
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        public enum DurationMode
        {
            BasedOnClips = 0,
            FixedLength = 1
        }

        public DurationMode durationMode { get; set; } = DurationMode.BasedOnClips;

        /// <summary>The length when durationMode is FixedLength.</summary>
        public double fixedDuration { get; set; }

        /// <summary>No tracks or clips are held here: a timeline lasts its fixed length, else nothing.</summary>
        public override double duration => durationMode == DurationMode.FixedLength ? fixedDuration : 0d;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go) => Playable.Create(graph);
    }

    public class ControlPlayableAsset : PlayableAsset
    {
        public GameObject prefabGameObject;
        public bool active = true;

        /// <summary>A playable whose input runs a PrefabControlPlayable holding a copy of the prefab under the owner (when there is a prefab).</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            var root = Playable.Create(graph);
            if (prefabGameObject != null)
            {
                var control = PrefabControlPlayable.Create(graph, prefabGameObject, go != null ? go.transform : null);
                root.AddInput(control, 0, 1f);
            }
            return root;
        }
    }

    public class PrefabControlPlayable : PlayableBehaviour
    {
        private GameObject instance;

        public GameObject prefabInstance => instance;

        public static ScriptPlayable<PrefabControlPlayable> Create(PlayableGraph graph, GameObject prefabGameObject, Transform parentTransform)
        {
            var playable = ScriptPlayable<PrefabControlPlayable>.Create(graph);
            playable.GetBehaviour().Initialize(prefabGameObject, parentTransform);
            return playable;
        }

        public GameObject Initialize(GameObject prefabGameObject, Transform parentTransform)
        {
            if (prefabGameObject == null)
                return null;
            instance = parentTransform != null ? Object.Instantiate(prefabGameObject, parentTransform, false) : Object.Instantiate(prefabGameObject);
            instance.name = prefabGameObject.name + " [Timeline]";
            instance.SetActive(false);
            return instance;
        }

        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            if (instance != null)
                instance.SetActive(true);
        }

        public override void OnBehaviourPause(Playable playable, FrameData info)
        {
            if (instance != null)
                instance.SetActive(false);
        }

        public override void OnPlayableDestroy(Playable playable)
        {
            if (instance != null)
                Object.Destroy(instance);
        }
    }
}
