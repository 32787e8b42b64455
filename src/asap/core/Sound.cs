/*
 * Pooled audio player. The pool hands itself over in OnPoolCreate, and ReturnPool sends the object
 * back to it. OnDespawn then resets the AudioSource to default settings for the next spawn.
 */
using UnityEngine;
using UnityEngine.Audio;
namespace asap.core
{
    public class Sound : MonoBehaviour, common.IPoolableObject
    {
        public AudioSource audioSource;
        public SoundMainType soundMainType;

        public void OnSpawn()
        {
            soundMainType = SoundMainType.None;
            audioSource.volume = 1f;
        }

        public void OnDespawn()
        {
            soundMainType = SoundMainType.None;
            audioSource.Stop();
            audioSource.volume = 1f;
            audioSource.priority = 128;
            audioSource.loop = false;
            audioSource.playOnAwake = false;
            audioSource.clip = null;
            audioSource.time = 0f;
            audioSource.outputAudioMixerGroup = null;
        }

        private common.IObjectPool pool;

        public void OnPoolCreate(common.IObjectPool objectPool)
        {
            pool = objectPool;
            // this != null uses Unity's destroyed-object check, so a destroyed component skips
            // GetComponent.
            if (audioSource == null && this != null)
            {
                audioSource = GetComponent<AudioSource>();
            }
        }

        public void OnPoolDestroy()
        {
            pool = null;
        }

        public void ReturnPool()
        {
            // The call does nothing before OnPoolCreate or after OnPoolDestroy.
            if (pool == null)
            {
                return;
            }
            pool.DespawnObject(this);
        }
    }
}
