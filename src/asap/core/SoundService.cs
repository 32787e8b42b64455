/*
 * Plays game audio through a mixer and a pool of Sound objects, both loaded through Addressables.
 * InitAsync must finish before anything else, since the volume setters, fades and sound getters
 * all use the mixer, fade map and pool it sets up. Volumes are kept as 0–100 integers and written
 * to exposed mixer parameters in decibels, while fades change one AudioSource's own volume frame
 * by frame. Each fade is tracked by a CancellationTokenSource in a map keyed by the Sound, so
 * starting a new fade or returning the sound cancels the running one. Release undoes InitAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using asap.core.common;
using UniRx;
using UnityEngine.Audio;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace asap.core
{
    using UnityEngine;
    using UnityEngine.AddressableAssets;

    public class SoundService : ISoundService
    {
        private AudioMixer mixer;
        private AudioMixerGroup bgmGroup;
        private AudioMixerGroup fishingGroup;
        private AudioMixerGroup uiGroup;
        private AudioMixerGroup voiceGroup;
        private AsyncOperationHandle<AudioMixer> mixerHandle;
        private AsyncOperationHandle<GameObject> soundPrefabHandle;
        /// <summary>
        /// Holds at most one entry per Sound; a new fade start, the fade's own completion and
        /// ReturnSound each remove the old entry. Release sets it to null, and ReturnSound and
        /// DoFade both check for that.
        /// </summary>
        private Dictionary<Sound, CancellationTokenSource> SoundFadeTaskDic;
        /// <summary>
        /// Baseline dB values read from the mixer at init and added on top of the slider mapping
        /// for the BGM and fishing parameters.
        /// </summary>
        private float bgmVol;
        private float fishingVol;
        private const float Min_Vol = -80;
        private const float Max_Vol = 20;
        private const string Master_Vol_Param_Name = "masterVol";
        private const string Bgm_Vol_Param_Name = "bgmVol";
        private const string Fishing_Vol_Param_Name = "fishingVol";
        private const string UI_Vol_Param_Name = "uiVol";
        private const string Voice_Vol_Param_Name = "voiceVol";
        private const string Lowpass_Cutoff_Frq = "low_cut";
        private AudioMixerSnapshot normal;

        private IDisposable lowpassEvtDisposable;

        [Inject]
        public common.IObjectPoolService poolService { private get; set; }

        private int _masterVol = 0;
        public int MasterVol
        {
            get => _masterVol;
            set
            {
                _masterVol = value;
                // The mixer is null until InitAsync has loaded it, so setting any volume before
                // then throws.
                mixer.SetFloat(Master_Vol_Param_Name, VolInt2Float(_masterVol));
            }
        }

        private int _bgmVol = 0;
        public int BGMVol
        {
            get => _bgmVol;
            set
            {
                _bgmVol = value;
                // Example: with a baseline bgmVol of -5 dB, a setting of 50 writes -30 + -5 = -35
                // dB.
                mixer.SetFloat(Bgm_Vol_Param_Name,VolInt2Float(_bgmVol) + bgmVol);
            }
        }

        private int _sfxVol = 0;
        public int SFXVol
        {
            get => _sfxVol;
            set
            {
                _sfxVol = value;
                // One SFX setting drives two parameters: fishing with its baseline offset, and UI
                // without any offset.
                mixer.SetFloat(Fishing_Vol_Param_Name, VolInt2Float(_sfxVol) + fishingVol);
                mixer.SetFloat(UI_Vol_Param_Name, VolInt2Float(_sfxVol));
            }
        }

        private int _voiceVol = 0;

        public int VoiceVol
        {
            get => _voiceVol;
            set
            {
                _voiceVol = value;
                mixer.SetFloat(Voice_Vol_Param_Name, VolInt2Float(_voiceVol));
            }
        }

        /// <summary>
        /// 0-100转Unity声音大小
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float VolInt2Float(int value)
        {
            // Input is clamped first, so -10 acts as 0 and 150 acts as 100. Example: 50 gives rate
            // 0.5 and -80 + 100 × 0.5 = -30 dB; 0 gives -80 and 100 gives 20.
            float rate = Mathf.Clamp(value,0, 100) / 100f;
            //映射到 -80~20
            rate = Min_Vol + (100f) * rate;
            return rate;
        }

        private AudioMixerGroup FindMixerGroup(string groupId)
        {
            // Only the first match is used; with no match a warning is logged, and the caller's
            // group field stays null.
            AudioMixerGroup[] result = mixer.FindMatchingGroups(groupId);
            if (result != null && result.Length != 0)
            {
                return result[0];
            }
            Debug.LogWarning($"Audio mixer group {groupId} is not found");
            return null;
        }

        public async Task InitAsync(string mixerAddr = "AudioMixer", string soundPrefabAddr = "sound",
                          string bgmGroupId = "BGM", string fishingGroupId = "Fishing", string uiGroupId = "UI", string voiceGroupId = "Voice")
        {
            SoundFadeTaskDic = new Dictionary<Sound, CancellationTokenSource>();
            mixerHandle = Addressables.LoadAssetAsync<AudioMixer>(mixerAddr);
            // The mixer must be loaded before its baseline values are read and its groups and
            // snapshot are looked up.
            mixer = await mixerHandle.Task;
            mixer.GetFloat("bgmVol", out bgmVol);
            mixer.GetFloat("fishingVol", out fishingVol);
            bgmGroup = FindMixerGroup(bgmGroupId);
            fishingGroup = FindMixerGroup(fishingGroupId);
            uiGroup = FindMixerGroup(uiGroupId);
            voiceGroup = FindMixerGroup(voiceGroupId);
            // Looked up by the name "Snapshot"; the low-pass event handler transitions back to it.
            normal = mixer.FindSnapshot("Snapshot");
            soundPrefabHandle = Addressables.LoadAssetAsync<GameObject>(soundPrefabAddr);
            Sound soundPrefab = (await soundPrefabHandle.Task).GetComponent<Sound>();
            // The subscription is kept so that Release can end it.
            lowpassEvtDisposable=GContext.OnEvent<LowpassEffectEvt>().Subscribe(OnLowpassEffectEvt);
            // Creates the Sound pool with 10 preloaded instances and a max size of 50; every
            // GetNew call spawns from it.
            poolService.CreatePool(soundPrefab, 10, 50);
        }

        private void OnLowpassEffectEvt(LowpassEffectEvt evt)
        {
            normal.TransitionTo(evt.transTime);
        }

        public void Release()
        {
            foreach (var item in SoundFadeTaskDic.Values)
            {
                item.Cancel();
            }
            SoundFadeTaskDic.Clear();
            // With the map set to null, later ReturnSound calls and the finally block of
            // still-running fades skip their map work.
            SoundFadeTaskDic = null;
            poolService.DestroyPool<Sound>();
            Addressables.Release(mixerHandle);
            Addressables.Release(soundPrefabHandle);
            lowpassEvtDisposable.Dispose();
            lowpassEvtDisposable = null;
        }

        public void FadeIn(Sound sound, float duration)
        {
            // A running fade on the same sound is cancelled and its source disposed before the new
            // one is added, since Add throws on a duplicate key.
            if(SoundFadeTaskDic.TryGetValue(sound, out var cts))
            {
                cts.Cancel();
                SoundFadeTaskDic[sound].Dispose();
                SoundFadeTaskDic.Remove(sound);
            }
            var cancellation = new CancellationTokenSource();
            var _cancellationToken = cancellation.Token;
            SoundFadeTaskDic.Add(sound, cancellation);
            // DoFade is not awaited and runs on its own; it sets the volume to 0 at once.
            DoFade(0f,1f, sound, duration, _cancellationToken);
        }

        public void FadeOut(Sound sound, float duration)
        {
            if (SoundFadeTaskDic.TryGetValue(sound, out var cts))
            {
                cts.Cancel();
                SoundFadeTaskDic[sound].Dispose();
                SoundFadeTaskDic.Remove(sound);
            }
            var cancellation = new CancellationTokenSource();
            var _cancellationToken = cancellation.Token;
            SoundFadeTaskDic.Add(sound, cancellation);
            // The source volume first jumps to 1 and then falls to 0, whatever it was before.
            DoFade(1f, 0f, sound, duration, _cancellationToken);
        }

        public Sound GetNewBgmSound(AudioClip clip, bool loop = true, int priority = 0, float time = 0f)
        {
            Sound sound = poolService.SpawnObject<Sound>();
            AudioSource audioSource = sound.audioSource;
            audioSource.clip = clip;
            audioSource.loop = loop;
            audioSource.priority = priority;
            audioSource.time = time;
            audioSource.outputAudioMixerGroup = bgmGroup;
            // The sound is returned paused, so the caller must start playback. BGM gets priority 0
            // by default, the highest AudioSource priority.
            audioSource.Pause();
            return sound;
        }
        public Sound GetNewFishingSound(AudioClip clip, bool loop = false, int priority = 128, float time = 0f)
        {
            Sound sound = poolService.SpawnObject<Sound>();
            AudioSource audioSource = sound.audioSource;
            audioSource.clip = clip;
            audioSource.loop = loop;
            audioSource.priority = priority;
            audioSource.time = time;
            audioSource.outputAudioMixerGroup = fishingGroup;
            return sound;
        }

        public Sound GetNewUISound(AudioClip clip, bool loop = false, int priority = 128, float time = 0f)
        {
            Sound sound = poolService.SpawnObject<Sound>();
            AudioSource audioSource = sound.audioSource;
            audioSource.clip = clip;
            audioSource.loop = loop;
            audioSource.priority = priority;
            audioSource.time = time;
            audioSource.outputAudioMixerGroup = uiGroup;
            return sound;
        }

        public Sound GetNewVoiceSound(AudioClip clip)
        {
            Sound sound = poolService.SpawnObject<Sound>();
            AudioSource audioSource = sound.audioSource;
            audioSource.clip = clip;
            audioSource.loop = false;
            audioSource.priority = 128;
            audioSource.time = 0;
            audioSource.outputAudioMixerGroup = voiceGroup;
            return sound;
        }

        public void ReturnSound(Sound sound)
        {
            // After Release, or with a null sound, nothing happens.
            if (SoundFadeTaskDic==null || sound == null)
            {
                return;
            }
            if (SoundFadeTaskDic.TryGetValue(sound, out var cts))
            {
                cts.Cancel();
                SoundFadeTaskDic[sound].Dispose();
                SoundFadeTaskDic.Remove(sound);
            }
            // A Sound whose component is disabled is not returned to the pool.
            if (sound.enabled)
            {
                poolService.DespawnObject(sound);
            }
        }

        /// <summary>
        /// Runs as async void in per-frame steps: volume = Lerp(start, end, elapsed / duration),
        /// then elapsed grows by Time.deltaTime and Task.Yield lets the loop continue later.
        /// Example: fading 0 to 1 over 2 s, at elapsed 0.5 s the volume is 0.25. A duration of 0 or
        /// less skips the loop and sets endVol at once.
        /// </summary>
        private async void DoFade(float startVol, float endVol, Sound sound, float duration, CancellationToken ct)
        {
            float elapsedTime = 0;
            sound.audioSource.volume = startVol;
            try
            {
                while (elapsedTime < duration)
                {
                    // On cancel the loop breaks, and the end volume line below is skipped.
                    if (ct.IsCancellationRequested)
                    {
                        break;
                    }
                    // 使用插值计算当前音量
                    sound.audioSource.volume = Mathf.Lerp(startVol, endVol, elapsedTime / duration);
                    // 更新已过时间
                    elapsedTime += Time.deltaTime;
                    // 等待下一帧
                    await Task.Yield();
                }

                // 确保最终音量为目标音量
                if (!ct.IsCancellationRequested)
                {
                    sound.audioSource.volume = endVol;
                }
            }
            finally
            {
                // Only a fade that ran out uncancelled removes its own entry. A cancelled fade
                // leaves the map alone, because whoever cancelled it (FadeIn, FadeOut, ReturnSound
                // or Release) has already removed the entry and may have stored a newer fade's
                // source under the same key.
                if (!ct.IsCancellationRequested && SoundFadeTaskDic != null)
                {
                    SoundFadeTaskDic[sound].Dispose();
                    SoundFadeTaskDic.Remove(sound);
                }
            }
        }
    }
}
