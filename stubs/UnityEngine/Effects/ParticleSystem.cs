// Stand-in for Unity: ParticleSystem and ParticleSystemRenderer: holders of their settings; Play/Stop only keep the playing state.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // Unity's modules are views onto the system: a copy of one sets the system's values.
        internal sealed class Settings
        {
            public bool loop = true;
            public float duration = 5f;
            public float simulationSpeed = 1f;
            public bool useUnscaledTime;
            public int maxParticles = 1000;
            public bool shapeEnabled = true;
            public Vector3 shapeRotation;
        }

        private readonly Settings settings = new Settings();
        private bool playing;
        private bool paused;

        public struct MainModule
        {
            private readonly Settings s;

            internal MainModule(Settings s)
            {
                this.s = s;
            }

            public bool loop { get => s.loop; set => s.loop = value; }
            public float duration { get => s.duration; set => s.duration = value; }
            public float simulationSpeed { get => s.simulationSpeed; set => s.simulationSpeed = value; }
            public bool useUnscaledTime { get => s.useUnscaledTime; set => s.useUnscaledTime = value; }
            public int maxParticles { get => s.maxParticles; set => s.maxParticles = value; }
        }

        public struct ShapeModule
        {
            private readonly Settings s;

            internal ShapeModule(Settings s)
            {
                this.s = s;
            }

            public bool enabled { get => s.shapeEnabled; set => s.shapeEnabled = value; }
            public Vector3 rotation { get => s.shapeRotation; set => s.shapeRotation = value; }
        }

        public MainModule main => new MainModule(settings);
        public ShapeModule shape => new ShapeModule(settings);

        public bool isPlaying => playing && !paused;

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            playing = true;
            paused = false;
            if (withChildren)
                foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                    if (ps != this)
                        ps.Play(false);
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            playing = false;
            paused = false;
            if (withChildren)
                foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                    if (ps != this)
                        ps.Stop(false);
        }

        /// <summary>
        /// Pauses only this system, where Unity's parameterless Pause also pauses the child
        /// systems.
        /// </summary>
        public void Pause() => paused = true;

        /// <summary>
        /// Both overloads do nothing, as this stub simulates no particles to remove.
        /// </summary>
        public void Clear()
        {
        }

        public void Clear(bool withChildren)
        {
        }

    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
