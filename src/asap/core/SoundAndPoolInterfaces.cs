/*
 * Declares the sound service and object pool contracts. ISoundService takes its pool service by
 * injection, keeps master, BGM, SFX and voice volumes as ints, is set up by InitAsync with default
 * mixer, prefab and group addresses, and hands out Sound objects per group that go back through
 * ReturnSound. The pool interfaces cover creating pools by type, spawning and despawning objects,
 * and the callbacks a pooled object receives.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace asap.core
{
    public interface ISoundService
    {
        /// <summary>
        /// Marked Inject with a null argument; the property is set-only, so the interface gives no
        /// way to read it back.
        /// </summary>
        [Inject((string)null)]
        common.IObjectPoolService poolService { set; }

        int MasterVol { get; set; }
        int BGMVol { get; set; }
        int SFXVol { get; set; }
        int VoiceVol { get; set; }

        Task InitAsync(string mixerAddr = "AudioMixer", string soundPrefabAddr = "sound", string bgmGroupId = "BGM", string fishingGroupId = "Fishing", string uiGroupId = "UI", string voiceGroupId = "Voice");
        void Release();
        Sound GetNewBgmSound(AudioClip clip, bool loop = true, int priority = 0, float time = 0f);
        Sound GetNewFishingSound(AudioClip clip, bool loop = false, int priority = 128, float time = 0f);
        Sound GetNewUISound(AudioClip clip, bool loop = false, int priority = 128, float time = 0f);
        Sound GetNewVoiceSound(AudioClip clip);
        void ReturnSound(Sound sound);
        void FadeIn(Sound sound, float duration);
        void FadeOut(Sound sound, float duration);
    }

    public struct LowpassEffectEvt
    {
        public bool active;
        public float transTime;
    }
}

namespace asap.core.common
{
    public interface IObjectPool
    {
        Type ObjectType { get; }
        int PoolObjectNum { get; }
        object SpawnObject();
        /// <summary>
        /// The delay defaults to 0, and a bool result is returned.
        /// </summary>
        bool DespawnObject(object obj, float delay = 0f);
        void Initialize();
        void Release();
    }

    public interface IObjectPoolService
    {
        /// <summary>
        /// preloadNum and maxSize both default to 0.
        /// </summary>
        IObjectPool CreatePool(Type objType, int preloadNum = 0, int maxSize = 0);
        void DestroyPool(Type objType);
        IObjectPool GetPool(Type type);
        object SpawnObject(Type type);
        void DespawnObject(object obj);
        GameObjectPool<T> CreatePool<T>(T prefab, int preloadNum = 0, int maxSize = 0) where T : Component;
    }

    public interface IPoolableObject
    {
        void OnSpawn();
        void OnDespawn();
        void OnPoolCreate(IObjectPool objectPool);
        void OnPoolDestroy();
        void ReturnPool();
    }
}
