// Stand-in for Unity: UnityEngine.Playables.PlayableAsset and PlayableDirector: Play builds the asset's graph and runs its time on the frame loop; at the end of the duration it holds, loops or stops (raising stopped).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.Playables
{
    public enum DirectorWrapMode
    {
        Hold = 0,
        Loop = 1,
        None = 2
    }

    public enum DirectorUpdateMode
    {
        DSPClock = 0,
        GameTime = 1,
        UnscaledGameTime = 2,
        Manual = 3
    }

    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        /// <summary>No fixed length unless the asset says so.</summary>
        public virtual double duration => double.PositiveInfinity;

        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public class PlayableDirector : Behaviour
    {
        private static readonly List<PlayableDirector> playing = new List<PlayableDirector>();
        private static bool hooked;

        private PlayableAsset asset;
        private PlayableGraph graph;
        private Playable root;
        private PlayState playState = PlayState.Paused;
        private double timeValue;

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        public bool playOnAwake { get; set; } = true;
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;
        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
        public double initialTime { get; set; }

        /// <summary>The timeline played; a placeholder prefab's director holds a blank (empty) timeline.</summary>
        public PlayableAsset playableAsset
        {
            get
            {
                if (asset == null && gameObject != null && gameObject.placeholder)
                    asset = ScriptableObject.CreateInstance<Timeline.TimelineAsset>();
                return asset;
            }
            set => asset = value;
        }

        public PlayState state => playState;

        public PlayableGraph playableGraph => graph;

        public double time
        {
            get => timeValue;
            set => timeValue = value;
        }

        /// <summary>The asset's length (0 without an asset or for one of no fixed length).</summary>
        public double duration
        {
            get
            {
                var a = playableAsset;
                if (a == null)
                    return 0d;
                double d = a.duration;
                return double.IsInfinity(d) || double.IsNaN(d) ? 0d : d;
            }
        }

        private void EnsureGraph()
        {
            if (graph.IsValid())
                return;
            graph = PlayableGraph.Create(name);
            var a = playableAsset;
            root = a != null ? a.CreatePlayable(graph, gameObject) : Playable.Null;
            if (!root.IsNull())
                foreach (var b in Behaviours(root))
                    b.behaviour.OnGraphStart(b.playable);
        }

        public void RebuildGraph()
        {
            DestroyGraph();
            EnsureGraph();
        }

        public void Play()
        {
            if (playableAsset == null)
                return;
            EnsureGraph();
            if (playState == PlayState.Playing)
                return;
            playState = PlayState.Playing;
            if (!playing.Contains(this))
                playing.Add(this);
            if (!hooked)
            {
                hooked = true;
                EngineLoop.UpdateHook += UpdateAll;
            }
            Process(0f);
            SendPlayState(true);
            played?.Invoke(this);
        }

        // OnBehaviourPlay / OnBehaviourPause of the graph's behaviours.
        private void SendPlayState(bool playingNow)
        {
            if (root.IsNull() || !root.IsValid())
                return;
            foreach (var b in Behaviours(root))
                if (b.behaviour is PlayableBehaviour pb)
                {
                    var info = new FrameData { weight = b.weight, effectiveSpeed = (float)b.playable.GetSpeed() };
                    EngineLoop.Guard(() =>
                    {
                        if (playingNow)
                            pb.OnBehaviourPlay(b.playable, info);
                        else
                            pb.OnBehaviourPause(b.playable, info);
                    });
                }
        }

        public void Play(PlayableAsset asset)
        {
            if (!ReferenceEquals(asset, this.asset))
            {
                Stop();
                this.asset = asset;
            }
            Play();
        }

        public void Play(PlayableAsset asset, DirectorWrapMode mode)
        {
            extrapolationMode = mode;
            Play(asset);
        }

        public void Pause()
        {
            if (playState != PlayState.Playing)
                return;
            playState = PlayState.Paused;
            playing.Remove(this);
            SendPlayState(false);
            paused?.Invoke(this);
        }

        public void Resume()
        {
            if (playState == PlayState.Playing || !graph.IsValid())
                return;
            playState = PlayState.Playing;
            if (!playing.Contains(this))
                playing.Add(this);
            SendPlayState(true);
            played?.Invoke(this);
        }

        /// <summary>Stops playing: the graph goes and the time goes back to the initial time.</summary>
        public void Stop()
        {
            bool wasActive = graph.IsValid() || playState == PlayState.Playing;
            if (playState == PlayState.Playing)
                SendPlayState(false);
            playState = PlayState.Paused;
            playing.Remove(this);
            DestroyGraph();
            timeValue = initialTime;
            if (wasActive)
                stopped?.Invoke(this);
        }

        /// <summary>Shows the timeline at its current time without playing it.</summary>
        public void Evaluate()
        {
            EnsureGraph();
            Process(0f);
        }

        private void DestroyGraph()
        {
            if (!graph.IsValid())
                return;
            if (!root.IsNull())
                foreach (var b in Behaviours(root))
                    b.behaviour.OnGraphStop(b.playable);
            graph.Destroy();
            root = Playable.Null;
        }

        private static void UpdateAll()
        {
            foreach (var d in playing.ToArray())
            {
                if (d == null || !d.isActiveAndEnabled)
                {
                    if (ReferenceEquals(d, null) || d.destroyed)
                        playing.Remove(d);
                    continue;
                }
                // DSPClock advances by Time.deltaTime in this stub, unlike Unity, which follows
                // the audio DSP clock.
                float dt = d.timeUpdateMode == DirectorUpdateMode.UnscaledGameTime ? Time.unscaledDeltaTime : d.timeUpdateMode == DirectorUpdateMode.Manual ? 0f : Time.deltaTime;
                d.Advance(dt);
            }
        }

        private void Advance(float dt)
        {
            double speed = root.IsNull() ? 1d : root.GetSpeed();
            timeValue += dt * speed;
            double end = duration;
            if (timeValue >= end)
            {
                switch (extrapolationMode)
                {
                    case DirectorWrapMode.Loop:
                        timeValue = end > 0d ? timeValue % end : 0d;
                        break;
                    case DirectorWrapMode.Hold:
                        timeValue = end;
                        break;
                    default:
                        timeValue = end;
                        Process(dt);
                        Stop();
                        return;
                }
            }
            Process(dt);
        }

        // The behaviours of the graph see the director's time.
        private void Process(float dt)
        {
            if (root.IsNull() || !root.IsValid())
                return;
            foreach (var b in Behaviours(root))
            {
                // Every playable is given the director's time, unlike Unity, where each playable
                // keeps its own local time.
                b.playable.SetTime(timeValue);
                var info = new FrameData { deltaTime = dt, weight = b.weight, effectiveSpeed = (float)b.playable.GetSpeed() };
                EngineLoop.Guard(() => b.behaviour.PrepareFrame(b.playable, info));
                // The player data is always null here, unlike Unity, which passes the object bound
                // to the playable's output.
                EngineLoop.Guard(() => b.behaviour.ProcessFrame(b.playable, info, null));
            }
        }

        private static List<(Playable playable, IPlayableBehaviour behaviour, float weight)> Behaviours(Playable root)
        {
            var list = new List<(Playable, IPlayableBehaviour, float)>();
            var seen = new HashSet<PlayableNode>();
            void Walk(PlayableNode n, float weight)
            {
                if (n == null || n.destroyed || !seen.Add(n))
                    return;
                if (n.behaviour is IPlayableBehaviour b)
                    list.Add((new Playable(n), b, weight));
                for (int i = 0; i < n.inputs.Count; i++)
                    Walk(n.inputs[i], weight * n.weights[i]);
            }
            Walk(root.node, 1f);
            return list;
        }

        internal override void OnDestroyed()
        {
            playing.Remove(this);
            DestroyGraph();
            base.OnDestroyed();
        }
    }
}
