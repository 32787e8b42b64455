// Stand-in for Unity: UnityEngine.Playables graphs: playables (nodes with inputs, weights, time, speed, a script behaviour), outputs, and the PlayableAsset that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused = 0,
        Playing = 1,
        Delayed = 2
    }

    public struct FrameData
    {
        public float deltaTime { get; internal set; }
        public float weight { get; internal set; }
        public float effectiveSpeed { get; internal set; }
    }

    internal sealed class GraphData
    {
        public string name;
        public readonly List<PlayableNode> nodes = new List<PlayableNode>();
        public readonly List<OutputNode> outputs = new List<OutputNode>();
        public bool destroyed;
    }

    internal sealed class PlayableNode
    {
        public GraphData graph;
        public Type type;
        public object behaviour;
        public readonly List<PlayableNode> inputs = new List<PlayableNode>();
        public readonly List<float> weights = new List<float>();
        public readonly List<PlayableNode> outputs = new List<PlayableNode>();
        /// <summary>
        /// Changes only through SetTime: nothing here advances it by speed, unlike Unity, where
        /// evaluating a playing graph moves each playable's time.
        /// </summary>
        public double time;
        public double duration = double.MaxValue;
        public double speed = 1d;
        public bool destroyed;
        public object data;
    }

    internal sealed class OutputNode
    {
        public GraphData graph;
        public Type type;
        public string name;
        public PlayableNode source;
        public Object target;
    }

    public struct PlayableHandle
    {
        internal PlayableNode node;

        public static PlayableHandle Null => default;

        public bool IsValid() => node != null && !node.destroyed && !node.graph.destroyed;
    }

    public struct PlayableOutputHandle
    {
        internal OutputNode node;

        public static PlayableOutputHandle Null => default;

        public bool IsValid() => node != null && !node.graph.destroyed;
    }

    public interface IPlayable
    {
        PlayableHandle GetHandle();
    }

    public interface IPlayableOutput
    {
        PlayableOutputHandle GetHandle();
    }

    public interface IPlayableBehaviour
    {
        void OnGraphStart(Playable playable);
        void OnGraphStop(Playable playable);
        void OnPlayableCreate(Playable playable);
        void OnPlayableDestroy(Playable playable);
        void PrepareFrame(Playable playable, FrameData info);
        void ProcessFrame(Playable playable, FrameData info, object playerData);
    }

    public interface IPlayableAsset
    {
        double duration { get; }
        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour, ICloneable
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void OnGraphStop(Playable playable)
        {
        }

        public virtual void OnPlayableCreate(Playable playable)
        {
        }

        public virtual void OnPlayableDestroy(Playable playable)
        {
        }

        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }

        public virtual void OnBehaviourPause(Playable playable, FrameData info)
        {
        }

        public virtual void PrepareFrame(Playable playable, FrameData info)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }

        public virtual object Clone() => MemberwiseClone();
    }

    public struct Playable : IPlayable
    {
        internal PlayableNode node;

        internal Playable(PlayableNode node)
        {
            this.node = node;
        }

        public static Playable Null => default;

        public static Playable Create(PlayableGraph graph, int inputCount = 0) => new Playable(graph.NewNode(typeof(Playable), null, inputCount));

        public PlayableHandle GetHandle() => new PlayableHandle { node = node };

        public Type GetPlayableType() => node?.type;

        public override bool Equals(object obj) => obj is Playable p && p.node == node;

        public override int GetHashCode() => node?.GetHashCode() ?? 0;
    }

    public struct ScriptPlayable<T> : IPlayable where T : class, IPlayableBehaviour, new()
    {
        internal PlayableNode node;

        internal ScriptPlayable(PlayableNode node)
        {
            this.node = node;
        }

        public static ScriptPlayable<T> Null => default;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, null, inputCount);

        /// <summary>A playable running a copy of the template behaviour (a new one without a template).</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            var behaviour = template == null ? new T() : (T)(template is ICloneable c ? c.Clone() : template);
            var playable = new ScriptPlayable<T>(graph.NewNode(typeof(T), behaviour, inputCount));
            behaviour.OnPlayableCreate(playable);
            return playable;
        }

        public PlayableHandle GetHandle() => new PlayableHandle { node = node };

        public T GetBehaviour() => node?.behaviour as T;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable.node);

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (playable.node != null && !typeof(T).IsAssignableFrom(playable.node.type))
                throw new InvalidCastException($"Can't set handle: the playable is not a {typeof(T).Name}");
            return new ScriptPlayable<T>(playable.node);
        }
    }

    public struct PlayableOutput : IPlayableOutput
    {
        internal OutputNode node;

        internal PlayableOutput(OutputNode node)
        {
            this.node = node;
        }

        public static PlayableOutput Null => default;

        public PlayableOutputHandle GetHandle() => new PlayableOutputHandle { node = node };
    }

    /// <summary>The playable and output methods Unity gives every playable and output struct.</summary>
    public static class PlayableExtensions
    {
        private static PlayableNode Node<U>(U playable) where U : struct, IPlayable => playable.GetHandle().node;

        public static bool IsNull<U>(this U playable) where U : struct, IPlayable => Node(playable) == null;

        public static bool IsValid<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().IsValid();

        public static void Destroy<U>(this U playable) where U : struct, IPlayable
        {
            var n = Node(playable);
            if (n != null && !n.destroyed)
                PlayableGraph.DestroyNode(n);
        }

        public static PlayableGraph GetGraph<U>(this U playable) where U : struct, IPlayable => new PlayableGraph { data = Node(playable)?.graph };

        public static int GetInputCount<U>(this U playable) where U : struct, IPlayable => Node(playable)?.inputs.Count ?? 0;

        public static void SetInputCount<U>(this U playable, int value) where U : struct, IPlayable
        {
            var n = Node(playable);
            if (n == null)
                return;
            while (n.inputs.Count < value)
            {
                n.inputs.Add(null);
                n.weights.Add(0f);
            }
            // Dropped inputs are not disconnected: each dropped source keeps this node in its
            // outputs, unlike Unity, which disconnects the removed ports.
            while (n.inputs.Count > value)
            {
                n.inputs.RemoveAt(n.inputs.Count - 1);
                n.weights.RemoveAt(n.weights.Count - 1);
            }
        }

        public static Playable GetInput<U>(this U playable, int inputPort) where U : struct, IPlayable
        {
            var n = Node(playable);
            return n != null && inputPort >= 0 && inputPort < n.inputs.Count ? new Playable(n.inputs[inputPort]) : Playable.Null;
        }

        public static int GetOutputCount<U>(this U playable) where U : struct, IPlayable => Node(playable)?.outputs.Count ?? 0;

        public static Playable GetOutput<U>(this U playable, int outputPort) where U : struct, IPlayable
        {
            var n = Node(playable);
            return n != null && outputPort >= 0 && outputPort < n.outputs.Count ? new Playable(n.outputs[outputPort]) : Playable.Null;
        }

        public static void SetInputWeight<U>(this U playable, int inputIndex, float weight) where U : struct, IPlayable
        {
            var n = Node(playable);
            if (n != null && inputIndex >= 0 && inputIndex < n.weights.Count)
                n.weights[inputIndex] = weight;
        }

        public static void SetInputWeight<U, V>(this U playable, V input, float weight) where U : struct, IPlayable where V : struct, IPlayable
        {
            var n = Node(playable);
            int i = n != null ? n.inputs.IndexOf(input.GetHandle().node) : -1;
            if (i >= 0)
                n.weights[i] = weight;
        }

        public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable
        {
            var n = Node(playable);
            return n != null && inputIndex >= 0 && inputIndex < n.weights.Count ? n.weights[inputIndex] : 0f;
        }

        /// <summary>Connects the source to the next input of the playable; returns that input's index.</summary>
        public static int AddInput<U, V>(this U playable, V sourcePlayable, int sourceOutputIndex, float weight = 0f) where U : struct, IPlayable where V : struct, IPlayable
        {
            var n = Node(playable);
            if (n == null)
                return -1;
            int index = n.inputs.Count;
            n.inputs.Add(null);
            n.weights.Add(weight);
            new PlayableGraph { data = n.graph }.Connect(sourcePlayable, sourceOutputIndex, playable, index);
            n.weights[index] = weight;
            return index;
        }

        public static double GetTime<U>(this U playable) where U : struct, IPlayable => Node(playable)?.time ?? 0d;

        public static void SetTime<U>(this U playable, double value) where U : struct, IPlayable
        {
            var n = Node(playable);
            if (n != null)
                n.time = value;
        }

        public static double GetDuration<U>(this U playable) where U : struct, IPlayable => Node(playable)?.duration ?? 0d;

        public static void SetDuration<U>(this U playable, double value) where U : struct, IPlayable
        {
            var n = Node(playable);
            if (n != null)
                n.duration = value;
        }

        public static double GetSpeed<U>(this U playable) where U : struct, IPlayable => Node(playable)?.speed ?? 0d;

        public static void SetSpeed<U>(this U playable, double value) where U : struct, IPlayable
        {
            var n = Node(playable);
            if (n != null)
                n.speed = value;
        }

        public static Type GetPlayableType<U>(this U playable) where U : struct, IPlayable => Node(playable)?.type;
    }

    public static class PlayableOutputExtensions
    {
        public static bool IsOutputNull<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().node == null;

        public static bool IsOutputValid<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().IsValid();

        public static Playable GetSourcePlayable<U>(this U output) where U : struct, IPlayableOutput =>
            output.GetHandle().node?.source is PlayableNode n ? new Playable(n) : Playable.Null;

        public static void SetSourcePlayable<U, V>(this U output, V value) where U : struct, IPlayableOutput where V : struct, IPlayable
        {
            var o = output.GetHandle().node;
            if (o != null)
                o.source = value.GetHandle().node;
        }

        public static Object GetUserData<U>(this U output) where U : struct, IPlayableOutput => output.GetHandle().node?.target;

        public static void SetUserData<U>(this U output, Object value) where U : struct, IPlayableOutput
        {
            var o = output.GetHandle().node;
            if (o != null)
                o.target = value;
        }
    }

    public struct PlayableGraph
    {
        internal GraphData data;

        public static PlayableGraph Create() => Create(null);

        public static PlayableGraph Create(string name) => new PlayableGraph { data = new GraphData { name = name } };

        public bool IsValid() => data != null && !data.destroyed;

        internal PlayableNode NewNode(Type type, object behaviour, int inputCount)
        {
            if (!IsValid())
                throw new InvalidOperationException("The PlayableGraph is invalid.");
            var n = new PlayableNode { graph = data, type = type, behaviour = behaviour };
            for (int i = 0; i < inputCount; i++)
            {
                n.inputs.Add(null);
                n.weights.Add(0f);
            }
            data.nodes.Add(n);
            return n;
        }

        internal OutputNode NewOutput(Type type, string name, Object target)
        {
            if (!IsValid())
                throw new InvalidOperationException("The PlayableGraph is invalid.");
            var o = new OutputNode { graph = data, type = type, name = name, target = target };
            data.outputs.Add(o);
            return o;
        }

        /// <summary>Plugs the source into the destination's input port (growing its inputs as needed).</summary>
        public bool Connect<U, V>(U source, int sourceOutputPort, V destination, int destinationInputPort) where U : struct, IPlayable where V : struct, IPlayable
        {
            var s = source.GetHandle().node;
            var d = destination.GetHandle().node;
            if (s == null || d == null || destinationInputPort < 0)
                return false;
            while (d.inputs.Count <= destinationInputPort)
            {
                d.inputs.Add(null);
                d.weights.Add(0f);
            }
            d.inputs[destinationInputPort] = s;
            // sourceOutputPort is ignored: each connection is appended to the source's outputs,
            // unlike Unity, which connects through that output port.
            s.outputs.Add(d);
            return true;
        }

        public void Disconnect<U>(U input, int inputPort) where U : struct, IPlayable
        {
            var n = input.GetHandle().node;
            if (n == null || inputPort < 0 || inputPort >= n.inputs.Count || n.inputs[inputPort] == null)
                return;
            n.inputs[inputPort].outputs.Remove(n);
            n.inputs[inputPort] = null;
        }

        public int GetPlayableCount() => data?.nodes.Count ?? 0;

        /// <summary>The playables that feed no other, in the order they were made.</summary>
        public int GetRootPlayableCount()
        {
            int count = 0;
            if (data != null)
                foreach (var n in data.nodes)
                    if (n.outputs.Count == 0)
                        count++;
            return count;
        }

        public Playable GetRootPlayable(int index)
        {
            if (data != null)
                foreach (var n in data.nodes)
                    if (n.outputs.Count == 0 && index-- == 0)
                        return new Playable(n);
            return Playable.Null;
        }

        public int GetOutputCount() => data?.outputs.Count ?? 0;

        public PlayableOutput GetOutput(int index) =>
            data != null && index >= 0 && index < data.outputs.Count ? new PlayableOutput(data.outputs[index]) : PlayableOutput.Null;

        public int GetOutputCountByType<T>() where T : struct, IPlayableOutput
        {
            int count = 0;
            if (data != null)
                foreach (var o in data.outputs)
                    if (o.type == typeof(T))
                        count++;
            return count;
        }

        public PlayableOutput GetOutputByType<T>(int index) where T : struct, IPlayableOutput
        {
            if (data != null)
                foreach (var o in data.outputs)
                    if (o.type == typeof(T) && index-- == 0)
                        return new PlayableOutput(o);
            return PlayableOutput.Null;
        }

        internal static void DestroyNode(PlayableNode n)
        {
            // The node is only flagged. It stays in the graph's node list and in its neighbours'
            // inputs and outputs, so GetPlayableCount, GetRootPlayableCount and GetInput still see
            // it, unlike Unity, which removes a destroyed playable from the graph.
            n.destroyed = true;
            if (n.behaviour is IPlayableBehaviour b)
                b.OnPlayableDestroy(new Playable(n));
        }

        /// <summary>Destroys the graph: every playable's behaviour gets OnPlayableDestroy.</summary>
        public void Destroy()
        {
            if (!IsValid())
                return;
            foreach (var n in data.nodes.ToArray())
                if (!n.destroyed)
                    DestroyNode(n);
            data.destroyed = true;
        }
    }
}
