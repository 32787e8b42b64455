// Stand-in for UniTask: the hidden object whose MonoBehaviour brings UniTask's timers and posted callbacks round each frame.
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    internal sealed class PlayerLoopDriver : MonoBehaviour
    {
        internal static PlayerLoopDriver instance;

        void Update() => PlayerLoop.Tick(Time.deltaTime, Time.unscaledDeltaTime);
    }

    internal static partial class PlayerLoop
    {
        static partial void EnsureDriver()
        {
            if (PlayerLoopDriver.instance != null) return;
            var go = new GameObject("UniTaskPlayerLoop");
            Object.DontDestroyOnLoad(go);
            PlayerLoopDriver.instance = go.AddComponent<PlayerLoopDriver>();
            LogException = Debug.LogException;
        }

        static partial void ReadClock(ref float time, ref float unscaledTime)
        {
            time = Time.time;
            unscaledTime = Time.unscaledTime;
        }
    }
}
