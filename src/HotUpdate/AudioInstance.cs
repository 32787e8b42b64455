/*
 * Wraps one asynchronously loaded sound clip and the AudioSource that plays it, and recycles
 * instances through a static pool. Load takes an instance and starts the asset load. Play or
 * Replay either start playback at once or, while the clip is still loading, leave a loadCompleted
 * closure for the load callback to run. A clip-length timer then calls OnTimerAudio, which reports
 * playCompleted and returns the instance to the pool.
 */
using System;
using UnityEngine;
using AOT;
using HotUpdate.Asset;
namespace HotUpdate
{
    public class AudioInstance
    {
        private bool loaded;
        /// <summary>
        /// Deferred playback set while the clip is loading; the load callback runs it once on
        /// success and then clears it.
        /// </summary>
        private Action loadCompleted;
        private static float cleanTime = 0f;
        private static float clearInterval = 0f;
        public AudioSource audioSource;

        public AudioClip audioClip;

        /// <summary>
        /// AssetModule handle; -1 means no handle is held, so Release skips both the asset release
        /// and the timer clearing.
        /// </summary>
        public int serId = -1;
        public bool notChangeSpeed;
        public string assetPath;
        public long guid;
        /// <summary>
        /// Stays 0 until the load succeeds, then holds the load time; AudioModule.PlayFixedSound
        /// treats 0 as still loading and moves the value forward on replays.
        /// </summary>
        public float endTime;
        public Action<long, string, AudioSource> playCompleted;

        /// <summary>
        /// The last callback stamps restoreTime with Time.time, which is the age CleanPoolCondition
        /// checks.
        /// </summary>
        private static readonly ObjectPool<AudioInstance> audioInstancePool = new ObjectPool<AudioInstance>(() =>
        {
            return new AudioInstance();
        }, 0, 50, null, null, (obj) => obj.restoreTime = Time.time);
        public float restoreTime;

        /// <summary>
        /// Returns null, without taking from the pool, when AssetModule already marks the path as
        /// errored. Otherwise the instance is returned before its clip arrives. If the asset comes
        /// back null, the failure callback fires and the instance is released at once.
        /// </summary>
        public static AudioInstance Load(string assetPath, Action<long, string, AudioSource> loadFailed, long guid = 0)
        {
            if (Singleton<AssetModule>.Ins.IsError(assetPath))
            {
                return null;
            }
            AudioInstance instance = audioInstancePool.Take();
            instance.guid = guid;
            instance.assetPath = assetPath;
            instance.endTime = 0f;

            instance.serId = Singleton<AssetModule>.Ins.LoadAsync<AudioClip>("Audio/Sound/" + assetPath, (int serId, AudioClip asset) =>
            {
                instance.loaded = true;
                instance.audioClip = asset; 
                if (asset != null)
                {
                    instance.endTime = UnityEngine.Time.time;
                    // audioClip is set before this call because the deferred closure plays it and
                    // times the clip length.
                    instance.loadCompleted?.Invoke();
                    instance.loadCompleted = null;
                }
                else
                {
                    loadFailed?.Invoke(guid, assetPath, instance.audioSource);
                    instance.Release(true);
                }
            });

            return instance;
        }

        /// <summary>
        /// isFixed selects PlayOneShot, which leaves the source's clip untouched, over assigning
        /// the clip and calling Play. If loading finished with no clip, nothing plays and no timer
        /// is armed.
        /// </summary>
        public void Play(AudioSource audioSource, Action<long, string, AudioSource> playCompleted, bool isFixed = true, bool notChangeSpeed = false)
        {
            if (loaded)
            {
                if (audioClip != null)
                {
                    this.playCompleted = playCompleted;
                    this.audioSource = audioSource;
                    this.notChangeSpeed = notChangeSpeed;

                    if (isFixed)
                    {
                        audioSource.PlayOneShot(audioClip);
                    }
                    else
                    {
                        audioSource.clip = audioClip;
                        audioSource.Play();
                    }
                    Timer.Once(audioClip.length, OnTimerAudio);
                }
            }
            else
            {
                // The source and speed flag are stored now so AudioModule can set volume and pitch
                // during loading; playCompleted is attached only when playback starts.
                this.audioSource = audioSource;
                this.notChangeSpeed = notChangeSpeed;
                loadCompleted = () =>
                {
                    this.playCompleted = playCompleted;
                    if (isFixed)
                    {
                        audioSource.PlayOneShot(audioClip);
                    }
                    else
                    {
                        audioSource.clip = audioClip;
                        audioSource.Play();
                    }
                    Timer.Once(audioClip.length, OnTimerAudio);
                };
            }
        }

        /// <summary>
        /// Relies on the source set by an earlier Play: stops it, restarts the clip from the
        /// beginning and arms another clip-length timer.
        /// </summary>
        public void Replay(Action<long, string, AudioSource> playCompleted, bool notChangeSpeed = false)
        {
            if (loaded)
            {
                if (audioClip != null)
                {
                    this.playCompleted = playCompleted;
                    this.notChangeSpeed = notChangeSpeed;

                    audioSource.Stop();
                    audioSource.clip = audioClip;
                    audioSource.Play();
                    Timer.Once(audioClip.length, OnTimerAudio);
                }
            }
            else
            {
                this.notChangeSpeed = notChangeSpeed;
                loadCompleted = () =>
                {
                    this.playCompleted = playCompleted;
                    audioSource.clip = audioClip;
                    audioSource.Play();
                    Timer.Once(audioClip.length, OnTimerAudio);
                };
            }
        }

        /// <summary>
        /// Returns the instance to the pool and resets it. immed is passed on to
        /// AssetModule.Release, and the stop timer is cleared together with the handle.
        /// </summary>
        public void Release(bool immed = false)
        {
            guid = 0;
            audioSource = null;
            audioInstancePool.Restore(this);
            loaded = false;
            playCompleted = null;
            audioClip = null;
            notChangeSpeed = false;
            if (serId > -1)
            {
                Singleton<AssetModule>.Ins.Release(serId, immed);
                serId = -1;
                Timer.Clear(OnTimerAudio);
            }
            assetPath = string.Empty;
            endTime = 0f;
        }

        /// <summary>
        /// Completion is reported before Release because Release clears guid, assetPath and
        /// audioSource.
        /// </summary>
        private void OnTimerAudio()
        {
            playCompleted?.Invoke(guid, assetPath, audioSource);
            Release();
        }

        /// <summary>
        /// Example: time 100 with interval 30 selects pooled instances whose restoreTime is below
        /// 70.
        /// </summary>
        public static bool CleanPool(float time, float interval)
        {
            cleanTime = time;
            clearInterval = interval;
            return audioInstancePool.Clear(CleanPoolCondition);
        }

        private static bool CleanPoolCondition(AudioInstance instance)
        {
            // The comparison is strictly greater: with cleanTime 100 and interval 30, an instance
            // restored at 70 stays and one restored at 69 is selected.
            if (cleanTime - instance.restoreTime > clearInterval)
            {
                return true;
            }
            return false;
        }
    }
}
