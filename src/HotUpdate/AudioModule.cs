/*
 * Manages all game audio through AudioSources attached to the Bootstraps object. Music and voice
 * each own one source and track their own asset path and AssetModule handle. Sounds run through
 * AudioInstance. Fixed sounds share one source and are keyed by asset path. Dynamic sounds each
 * take a pooled source and are grouped by an owner guid, then by asset path. Effective volume is
 * the channel volume times mainVolume, clamped to 0..1. Initialize must run before any other call
 * because every method uses the sources it creates. It also registers AudioInstance.CleanPool with
 * AssetReleaseRule.OnTimerClear, and Dispose removes that registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;
using HotUpdate.Asset;
using HotUpdate.UI;
namespace HotUpdate
{
    public class AudioModule : ManagedSingleton<AudioModule>
    {
        /// <summary>
        /// Sources are added as components on Bootstraps.Ins.gameObject, so Bootstraps must have
        /// finished Awake before this runs.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            musicAS = Bootstraps.Ins.gameObject.AddComponent<AudioSource>();
            musicAS.volume = musicVolume;
            musicAS.playOnAwake = false;

            voiceAS = Bootstraps.Ins.gameObject.AddComponent<AudioSource>();
            voiceAS.volume = voiceVolume;
            voiceAS.playOnAwake = false;

            fixedSoundAS = Bootstraps.Ins.gameObject.AddComponent<AudioSource>();
            fixedSoundAS.volume = soundVolume;
            fixedSoundAS.playOnAwake = false;

            AssetReleaseRule.OnTimerClear.Add(AudioInstance.CleanPool);
        }

        /// <summary>
        /// Stops everything and releases every sound instance immediately. Each dynamic source goes
        /// back to the source pool before its instance is released, because Release nulls
        /// instance.audioSource.
        /// </summary>
        public override void Clean()
        {
            base.Clean();

            StopMusic();
            StopVoice();
            foreach (var dynamicSound in dynamicSounds.Values)
            {
                foreach (var instance in dynamicSound.Values)
                {
                    audioSourcePool.Restore(instance.audioSource);
                    instance.Release(true);
                }
            }
            dynamicSounds.Clear();
            dynamicSounds.TrimExcess();

            fixedSoundAS.Stop();
            foreach (var instance in fixedSounds.Values)
            {
                instance.Release(true);
            }
            fixedSounds.Clear();
            fixedSounds.TrimExcess();
        }

        /// <summary>
        /// CleanPool with interval 0 selects every pooled AudioInstance restored before the current
        /// time. Instances restored in this same frame have restoreTime equal to Time.time and do
        /// not match.
        /// </summary>
        public override void Dispose()
        {
            AssetReleaseRule.OnTimerClear.Remove(AudioInstance.CleanPool);

            audioSourcePool.Clear();
            AudioInstance.CleanPool(Time.time, 0f);

            base.Dispose();
        }

        #region Music

        private AudioSource musicAS;
        /// <summary>
        /// Master multiplier, already clamped by SetAudioVolume. The per-channel setters store
        /// unclamped values, and only the product is clamped.
        /// </summary>
        private float mainVolume = 1f;
        private bool musicOn = true;
        private float musicVolume = 0.7f;
        /// <summary>
        /// Handle from AssetModule.LoadAsync; -1 means no music asset is held.
        /// </summary>
        private int musicSerId = 0;
        /// <summary>
        /// The track currently requested. StopMusic and a failed load reset it to empty, so the
        /// same track can be requested again afterwards.
        /// </summary>
        private string musicAssetPath = null;

        /// <summary>
        /// 音乐开关
        /// </summary>
        public bool MusicOn
        {
            get
            {
                return musicOn;
            }
            set
            {
                if (value == musicOn)
                {
                    return;
                }

                musicOn = value;
                AfterMusicSetting();
            }
        }
        /// <summary>
        /// 音乐音量
        /// </summary>
        public float MusicVolume
        {
            get
            {
                return musicVolume;
            }
            set
            {
                if (value == musicVolume)
                {
                    return;
                }

                musicVolume = value;
                AfterMusicSetting();
            }
        }



        /// <summary>
        /// Example: musicVolume 0.7 with mainVolume 0.5 gives 0.35. Switching music off sets volume
        /// 0 but leaves the clip playing, whereas voice and sounds are stopped when switched off.
        /// </summary>
        private void AfterMusicSetting()
        {
            if (musicOn)
            {
                musicAS.volume = Mathf.Clamp01(musicVolume * mainVolume);
            }
            else
            {
                musicAS.volume = 0f;
            }
        }

        /// <summary>
        /// 播放音乐
        /// </summary>
        /// <param name="assetPath">音乐名</param>
        /// <param name="loop">是否循环</param>
        public void PlayMusic(string assetPath, bool loop = true)
        {
            // Requesting the track already in use does nothing, so a repeated request does not
            // restart the music.
            if (string.IsNullOrEmpty(assetPath) || musicAssetPath == assetPath)
            {
                return;
            }

            // The previous track is released immediately before the new load starts. The loop flag
            // is applied now, but the clip only arrives in the callback.
            ReleaseMusicAsset(true);
            musicAssetPath = assetPath;

            musicAS.loop = loop;
            musicSerId = Singleton<AssetModule>.Ins.LoadAsync<AudioClip>("Audio/Music/" + assetPath, (int serId, AudioClip asset) =>
            {
                if (asset != null)
                {
                    musicAS.clip = asset;
                    musicAS.Play();
                    // Looping music plays until it is stopped. A non-looping track is stopped and
                    // released by OnTimerMusic after one clip length.
                    if (!loop)
                    {
                        Timer.Once(asset.length, OnTimerMusic);
                    }
                }
                else
                {
                    //load faild need to clear data
                    musicSerId = -1;
                    musicAssetPath = string.Empty;
                }
            });
        }

        /// <summary>
        /// 停止音乐
        /// </summary>
        public void StopMusic(bool immed = true)
        {
            // The path is cleared first so the same track can be played again later.
            musicAssetPath = string.Empty;
            ReleaseMusicAsset(immed);
        }

        public void PauseMusic()
        {
            if (musicAS.isPlaying)
            {
                musicAS.Pause();
            }
        }

        public void UnPauseMusic()
        {
            // Resumes only when music volume is above zero and a clip is assigned; MusicOn is not
            // consulted here.
            if (musicVolume > 0 && !musicAS.isPlaying && musicAS.clip != null)
            {
                musicAS.UnPause();
            }
        }

        /// <summary>
        /// Stops the source, drops the clip and handle, and clears the stop timer, but leaves
        /// musicAssetPath alone because callers manage it. immed is passed through to
        /// AssetModule.Release.
        /// </summary>
        private void ReleaseMusicAsset(bool immed = false)
        {
            if (musicAS.isPlaying)
            {
                musicAS.Stop();
            }
            musicAS.clip = null;
            if (musicSerId > -1)
            {
                Singleton<AssetModule>.Ins.Release(musicSerId, immed);
                musicSerId = -1;
            }
            Timer.Clear(OnTimerMusic);
        }

        private void OnTimerMusic()
        {
            StopMusic();
        }

        #endregion

        #region Voice

        private AudioSource voiceAS;
        /// <summary>
        /// 人声开关
        /// </summary>
        private bool voiceOn = true;
        /// <summary>
        /// 人声音量
        /// </summary>
        private float voiceVolume = 0.5f;
        /// <summary>
        /// Handle for the current voice line; -1 means none is held.
        /// </summary>
        private int voiceSerId = 0;
        /// <summary>
        /// The line currently requested; OnTimerVoice and StopVoice reset it to empty.
        /// </summary>
        private string voiceAssetPath = null;

        /// <summary>
        /// 人声开关
        /// </summary>
        public bool VoiceOn
        {
            get
            {
                return voiceOn;
            }
            set
            {
                if (value == voiceOn)
                {
                    return;
                }

                voiceOn = value;
                // Switching voice off stops and releases the current line. Switching it back on
                // plays nothing until the next PlayVoice.
                if (!voiceOn)
                {
                    StopVoice();
                }
            }
        }
        /// <summary>
        /// 人声音量
        /// </summary>
        public float VoiceVolume
        {
            get
            {
                return voiceVolume;
            }
            set
            {
                if (value == voiceVolume)
                {
                    return;
                }

                voiceVolume = value;
                AfterVoiceSetting();
            }
        }

        /// <summary>
        /// Unlike music, voice volume ignores voiceOn; the off state is enforced by PlayVoice
        /// refusing to start.
        /// </summary>
        private void AfterVoiceSetting()
        {
            voiceAS.volume = Mathf.Clamp01(voiceVolume * mainVolume);
        }

        /// <summary>
        /// 播放人声
        /// </summary>
        /// <param name="assetPath">人声名</param>
        /// <param name="cover">覆盖当前播放人声</param>
        public void PlayVoice(string assetPath, bool cover = false)
        {
            // The same path is skipped only while it is still requested. OnTimerVoice clears the
            // path when the clip ends, so the line can play again afterwards.
            if (string.IsNullOrEmpty(assetPath) || voiceAssetPath == assetPath || !voiceOn || voiceVolume == 0f)
            {
                return;
            }
            // Without cover, a line that is still audible wins, and the new one is dropped rather
            // than queued.
            if (voiceAS.isPlaying && !cover)
            {
                return;
            }

            // This release is not immediate, unlike the default of StopVoice.
            ReleaseVoiceAsset();
            voiceAssetPath = assetPath;

            voiceSerId = Singleton<AssetModule>.Ins.LoadAsync<AudioClip>("Audio/Voice/" + assetPath, (int serId, AudioClip asset) =>
            {
                if (asset != null)
                {
                    voiceAS.clip = asset;
                    voiceAS.Play();
                    // Every voice line ends through OnTimerVoice, which clears the path and
                    // releases the handle.
                    Timer.Once(asset.length, OnTimerVoice);
                }
                else
                {
                    //load faild need to clear data
                    voiceAssetPath = string.Empty;
                }
            });
        }

        /// <summary>
        /// 停止播放人声
        /// </summary>
        public void StopVoice(bool immed = true)
        {
            voiceAssetPath = string.Empty;
            ReleaseVoiceAsset(immed);
        }

        private void ReleaseVoiceAsset(bool immed = false)
        {
            if (voiceAS.isPlaying)
            {
                voiceAS.Stop();
            }
            voiceAS.clip = null;
            if (voiceSerId > -1)
            {
                Singleton<AssetModule>.Ins.Release(voiceSerId, immed);
                voiceSerId = -1;
            }
            Timer.Clear(OnTimerVoice);
        }

        private void OnTimerVoice()
        {
            StopVoice();
        }

        #endregion

        #region Sound

        /// <summary>
        /// 音效开关
        /// </summary>
        private bool soundOn = true;
        /// <summary>
        /// 音效音量
        /// </summary>
        private float soundVolume = 0.5f;
        /// <summary>
        /// All fixed sounds share this source through PlayOneShot. Its volume, the current clamped
        /// sound volume, is also copied onto each new dynamic source.
        /// </summary>
        private AudioSource fixedSoundAS;
        /// <summary>
        /// An entry lives from load until the first play's timer fires. At that point
        /// FixedSoundRemoveReference removes it and the instance is released. Repeat plays inside
        /// that window reuse the loaded clip.
        /// </summary>
        private readonly Dictionary<string, AudioInstance> fixedSounds = new Dictionary<string, AudioInstance>();
        /// <summary>
        /// Maps owner guid, then asset path, to an instance. DynamicSoundRemoveReference and
        /// StopDynamicSound drop an owner when its inner dictionary empties.
        /// </summary>
        private readonly Dictionary<long, Dictionary<string, AudioInstance>> dynamicSounds = new Dictionary<long, Dictionary<string, AudioInstance>>();
        /// <summary>
        /// Pooled sources are extra components on the Bootstraps object. The callbacks destroy a
        /// discarded component, and stop a source and drop its clip.
        /// </summary>
        private static readonly ObjectPool<AudioSource> audioSourcePool = new ObjectPool<AudioSource>(
            () =>
        {
            AudioSource audioSource = Bootstraps.Ins.gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            return audioSource;
        }, 0, 10, (obj) => UnityEngine.Object.DestroyImmediate(obj),
        null, (obj) =>
        {
            if (obj.isPlaying)
            {
                obj.Stop();
            }
            obj.clip = null;
        });


        /// <summary>
        /// Goes through the property setters, so flags that are unchanged do nothing. Switching off
        /// stops voice and sounds, while music only goes silent.
        /// </summary>
        public void SetAudioOn(bool on)
        {
            MusicOn = on;
            VoiceOn = on;
            SoundOn = on;
        }

        /// <summary>
        /// Example: volume 1.5 is clamped to 1; with soundVolume 0.5, every sound source then gets
        /// 0.5.
        /// </summary>
        public void SetAudioVolume(float volume)
        {
            mainVolume = Mathf.Clamp01(volume);
            AfterMusicSetting();
            AfterVoiceSetting();
            AfterSoundSetting();
        }

        /// <summary>
        /// 音效开关
        /// </summary>
        public bool SoundOn
        {
            get
            {
                return soundOn;
            }
            set
            {
                if (value == SoundOn)
                {
                    return;
                }

                soundOn = value;
                // Switching sounds off stops both fixed and dynamic sounds; switching them back on
                // resumes nothing.
                if (!soundOn)
                {
                    StopFixedSound();
                    StopAllDynamicSound();
                }
            }
        }
        /// <summary>
        /// 音效音量
        /// </summary>
        public float SoundVolume
        {
            get
            {
                return soundVolume;
            }
            set
            {
                if (value == soundVolume)
                {
                    return;
                }

                soundVolume = value;
                AfterSoundSetting();
            }
        }

        /// <summary>
        /// Dynamic instances that are still loading already hold their source, so they receive the
        /// new volume too. Preloaded instances without a source are skipped.
        /// </summary>
        private void AfterSoundSetting()
        {
            float volume = Mathf.Clamp01(soundVolume * mainVolume);
            fixedSoundAS.volume = volume;
            foreach (var dynamicSound in dynamicSounds.Values)
            {
                foreach (var instance in dynamicSound.Values)
                {
                    if (instance.audioSource != null)
                    {
                        instance.audioSource.volume = volume;
                    }
                }
            }
        }

        /// <summary>
        /// 播放固定音效(同一类音效只会发出一个声响)
        /// </summary>
        /// <param name="assetPath"></param>
        public void PlayFixedSound(string assetPath)
        {
            if (string.IsNullOrEmpty(assetPath) || !soundOn || soundVolume == 0f)
            {
                return;
            }

            if (fixedSounds.TryGetValue(assetPath, out AudioInstance fixedSound))
            {
                // endTime 0 means the clip is still loading, so the request is dropped. Otherwise
                // a replay is allowed only once less than one second of the previous replay
                // remains. Example: a 3 s clip replayed here at time 10 sets endTime to 13. A
                // request at 11.5 is dropped because 13 > 12.5; a request at 12.5 plays because 13
                // is not above 13.5.
                if (fixedSound.endTime == 0f || fixedSound.endTime > Time.time + 1f)
                {
                    return;
                }

                fixedSound.endTime = Time.time + fixedSound.audioClip.length;

                fixedSoundAS.PlayOneShot(fixedSound.audioClip);
            }
            else
            {
                // The entry is added straight away, so further requests during loading hit the
                // endTime 0 check above; Play defers the one-shot until the clip arrives.
                AudioInstance instance = AudioInstance.Load(assetPath, FixedSoundRemoveReference);
                if (instance != null)
                {
                    instance.Play(fixedSoundAS, FixedSoundRemoveReference);
                    fixedSounds.Add(assetPath, instance);
                }
            }
        }

        /// <summary>
        /// Serves as both the load-failure and the play-completed callback, and keys only on
        /// assetPath; guid and source are not used.
        /// </summary>
        private void FixedSoundRemoveReference(long guid, string assetPath, AudioSource source)
        {
            if (fixedSounds.TryGetValue(assetPath, out var instance))
            {
                fixedSounds.Remove(assetPath);
            }
        }

        /// <summary>
        /// 停止播放固定音效
        /// </summary>
        public void StopFixedSound()
        {
            // Stopping the shared source cuts every fixed one-shot at once. The releases here are
            // not immediate, unlike in Clean.
            fixedSoundAS.Stop();
            foreach (var instance in fixedSounds.Values)
            {
                instance.Release();
            }
            fixedSounds.Clear();
            fixedSounds.TrimExcess();
        }

        /// <summary>
        /// 播放动态音效
        /// </summary>
        /// <param name="assetPath">音效名</param>
        /// <param name="playSpeed">播放速度</param>
        public void PlayDynamicSound(long guid, string assetPath, float playSpeed = 1f, bool notChangeSpeed = false)
        {
            // No dynamic sound starts while UIController counts any full-screen UI as open.
            if (Singleton<UIController>.Ins.FullScreenCount > 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(assetPath) || !soundOn || soundVolume == 0f)
            {
                return;
            }

            // There are three cases. An existing instance with no source (preloaded) gets a pooled
            // source and its first Play. An instance that has a source is restarted through Replay
            // at the new pitch. Any other request loads a new instance below.
            if (dynamicSounds.TryGetValue(guid, out var _dynamicSound))
            {
                if (_dynamicSound.TryGetValue(assetPath, out var dynamicSound))
                {
                    if (dynamicSound.audioSource == null)
                    {
                        AudioSource preloadSource = audioSourcePool.Take();
                        preloadSource.pitch = playSpeed;
                        preloadSource.volume = fixedSoundAS.volume;
                        dynamicSound.Play(preloadSource, DynamicSoundRemoveReference, false, notChangeSpeed);
                        return;
                    }
                    // notChangeSpeed is not checked here, so an explicit play always applies
                    // playSpeed.
                    dynamicSound.audioSource.pitch = playSpeed;

                    dynamicSound.Replay(DynamicSoundRemoveReference, notChangeSpeed);
                    return;
                }
            }
            else
            {
                dynamicSounds.Add(guid, _dynamicSound = new Dictionary<string, AudioInstance>());
            }

            AudioSource source = audioSourcePool.Take();
            source.pitch = playSpeed;
            // Pitch and volume are set before Play so that a deferred start uses them;
            // fixedSoundAS.volume already holds the clamped sound volume.
            source.volume = fixedSoundAS.volume;

            AudioInstance instance = AudioInstance.Load(assetPath, DynamicSoundRemoveReference, guid);
            if (instance != null)
            {
                instance.Play(source, DynamicSoundRemoveReference, false, notChangeSpeed);
                _dynamicSound.Add(assetPath, instance);
            }
            else
            {
                // Load returned null because the path is already marked as errored, so the unused
                // source goes back to the pool.
                audioSourcePool.Restore(source);
            }
        }

        /// <summary>
        /// Runs when a dynamic clip finishes or fails to load. The source arrives as a parameter
        /// because Release nulls the instance's reference right after this callback. Owners left
        /// with no sounds are removed.
        /// </summary>
        private void DynamicSoundRemoveReference(long guid, string assetPath, AudioSource source)
        {
            audioSourcePool.Restore(source);
            if (dynamicSounds.TryGetValue(guid, out var _dynamicSound))
            {
                _dynamicSound.Remove(assetPath);
                if (_dynamicSound.Count == 0)
                {
                    dynamicSounds.Remove(guid);
                }
            }
        }

        /// <summary>
        /// 停止播放动态音效
        /// </summary>
        /// <param name="assetPath">音效名</param>
        public void StopDynamicSound(long guid, string assetPath = "")
        {
            // An empty assetPath stops every sound of the owner; otherwise only that path is
            // stopped. Each source is restored before Release, which clears the reference.
            if (dynamicSounds.TryGetValue(guid, out var dynamicSound))
            {
                if (string.IsNullOrEmpty(assetPath))
                {
                    foreach (var instance in dynamicSound.Values)
                    {
                        audioSourcePool.Restore(instance.audioSource);
                        instance.Release();
                    }
                    dynamicSounds.Remove(guid);
                }
                else if (dynamicSound.TryGetValue(assetPath, out var instance))
                {
                    audioSourcePool.Restore(instance.audioSource);
                    instance.Release();
                    dynamicSound.Remove(assetPath);
                    if (dynamicSound.Count == 0)
                    {
                        dynamicSounds.Remove(guid);
                    }
                }
            }
        }

        /// <summary>
        /// 停止播放动态音效
        /// </summary>
        public void StopAllDynamicSound()
        {
            // Same teardown as Clean for dynamic sounds, but the releases are not immediate.
            foreach (var _dynamicSound in dynamicSounds.Values)
            {
                foreach (var instance in _dynamicSound.Values)
                {
                    audioSourcePool.Restore(instance.audioSource);
                    instance.Release();
                }
            }
            dynamicSounds.Clear();
        }

        /// <summary>
        /// 修改动态音效播放速度
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="playSpeed"></param>
        /// <param name="assetPath"></param>
        public void ModifyDynamicSoundPlaySpeed(long guid, float playSpeed, string assetPath = "")
        {
            // Instances created with notChangeSpeed keep their pitch, and instances with no source
            // yet are skipped. An empty assetPath applies the change to every sound of the guid.
            if (dynamicSounds.TryGetValue(guid, out var dynamicSound))
            {
                if (string.IsNullOrEmpty(assetPath))
                {
                    foreach (var instance in dynamicSound.Values)
                    {
                        if (!instance.notChangeSpeed && instance.audioSource != null)
                            instance.audioSource.pitch = playSpeed;
                    }
                }
                else if (dynamicSound.TryGetValue(assetPath, out var instance))
                {
                    if (!instance.notChangeSpeed && instance.audioSource != null)
                        instance.audioSource.pitch = playSpeed;
                }
            }
        }

        /// <summary>
        /// Only loads; preloaded dynamic instances get no source until PlayDynamicSound first plays
        /// them.
        /// </summary>
        public void PreloadSound(string assetPath, long guid = 0, bool isFixed = true)
        {
            // Fixed preloads ignore guid. Because no Play is issued, no timer removes these
            // entries; they stay until StopFixedSound, SoundOn being switched off, Clean, or a
            // failed load.
            if (isFixed)
            {
                if (!fixedSounds.TryGetValue(assetPath, out var fixedSound))
                {
                    AudioInstance instance = AudioInstance.Load(assetPath, FixedSoundRemoveReference);
                    if (instance != null)
                    {
                        fixedSounds.Add(assetPath, instance);
                    }
                }
            }
            else
            {
                if (!dynamicSounds.TryGetValue(guid, out var _dynamicSound))
                {
                    dynamicSounds.Add(guid, _dynamicSound = new Dictionary<string, AudioInstance>());
                }
                if (!_dynamicSound.TryGetValue(assetPath, out var dynamicSound))
                {
                    AudioInstance instance = AudioInstance.Load(assetPath, DynamicSoundRemoveReference, guid);
                    if (instance != null)
                    {
                        _dynamicSound.Add(assetPath, instance);
                    }
                }
            }
        }
        #endregion
    }
}
