// Stand-in for Unity: AudioSource, AudioClip and AudioListener: holders of their settings; a clip "plays" for its length in game time.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 2;
        public int frequency { get; set; } = 44100;

        private float[] data = new float[0];

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                length = frequency > 0 ? (float)lengthSamples / frequency : 0f,
                data = new float[System.Math.Max(0, lengthSamples * channels)]
            };

        public bool SetData(float[] source, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < source.Length && start + i < data.Length; i++)
                data[start + i] = source[i];
            return true;
        }

        public bool GetData(float[] target, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < target.Length; i++)
                target[i] = start + i < data.Length ? data[start + i] : 0f;
            return true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private float playEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        /// <summary>
        /// The time field is plain storage and never advances with playback, unlike Unity.
        /// </summary>
        public float time { get; set; }
        public int priority { get; set; } = 128;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying => loop ? playEnd > float.NegativeInfinity : Time.unscaledTime < playEnd;

        public void Play()
        {
            float length = clip != null ? clip.length : 0f;
            playEnd = loop ? float.PositiveInfinity : Time.unscaledTime + length / (pitch == 0f ? 1f : System.Math.Abs(pitch));
        }

        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged, unlike Unity, which plays the clip through
        /// this source.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop() => playEnd = float.NegativeInfinity;

        public void Pause() => playEnd = float.NegativeInfinity;

        /// <summary>
        /// Restarts the whole clip length, whereas Unity resumes from where Pause stopped.
        /// </summary>
        public void UnPause() => Play();
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
