/*
 * Preloads a fixed set of fishing and UI clips through Addressables, reports load progress once
 * per frame, and keeps the clips in a cache keyed by address, or by asset GUID for sounds played
 * by reference. After loading, game events for UI, fishing, voice and BGM sounds, fade-outs, mute
 * changes, sound state and rod changes drive playback through the injected sound service. A
 * one-shot play returns its sound after the clip length only if a per-play token shows that no
 * fade-out or newer play has taken that sound first. Background music switches by fading the old
 * track out for 0.5 s and the new one in, and the pending track name is used to drop switches that
 * a newer one overtook. Release undoes Init: it unsubscribes, releases cached clips and destroys
 * the BGM sound object.
 */
using UnityEngine;
using asap.core;
using Object = UnityEngine.Object;
using cfg;
using GameCore;
using game;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using System;
using System.Collections.Generic;
using UniRx;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Linq;

namespace Game
{
    /// <summary>
    /// Holds the game's audio state: the clip cache, the current background track and the equipped
    /// rod skin's sound config.
    /// </summary>
    public class SoundMgr
    {
        /// <summary>
        /// Every play, fade and volume path goes through this service. Init awaits its InitAsync
        /// before any event subscription exists.
        /// </summary>
        [Inject]
        public ISoundService soundService { get; set; }
        /// <summary>
        /// Resolved in Init. GetAudioName and OnChangeRodData read TbRodSkinData from it, so
        /// neither can run before Init.
        /// </summary>
        public Tables _tables { get; set; }
        /// <summary>
        /// Maps an address, or an asset GUID for reference plays, to a loaded clip. Each entry owns
        /// one Addressables load. OnChangeRodData and Release release entries; play paths add an
        /// entry when a lookup misses.
        /// </summary>
        private Dictionary<string, AudioClip> residentClip;
        /// <summary>
        /// The background track that is playing now. PlayBGM clears this and BGM_Clip before it
        /// fades, so an overlapping switch cannot fade the same sound twice.
        /// </summary>
        private asap.core.Sound BGM_Sound;
        private AudioClip BGM_Clip;
        /// <summary>
        /// Skin config from the last ChangeRodDataEvent. It is null until the first such event, and
        /// its six clip names are released from the cache on the next one.
        /// </summary>
        RodSkinData rodData;
        /// <summary>
        /// Name of the track being switched to. PlayBGM sets it before its delay, and both PlayBGM
        /// and PlayMusic compare against it to drop superseded switches.
        /// </summary>
        string BGMName;
        // Sounds that a play method returns itself when the clip ends, keyed to that play's token.
        private readonly Dictionary<asap.core.Sound, int> timedSounds = new Dictionary<asap.core.Sound, int>();
        /// <summary>
        /// Grows by one for each tracked play. A newer play of the same Sound object overwrites its
        /// token, so the older waiter finds a mismatch.
        /// </summary>
        private int timedSoundToken;
        /// <summary>
        /// Addresses that Init preloads and keeps for the session. The numbered variants match
        /// GetAudioName's random ranges: hpevent 01–05, pulling and fishflapping 01–03,
        /// piercing01–03. The jumpout and jumpinto variants are not listed, so they load on first
        /// use.
        /// </summary>
        private string[] residentFish =
            {
            SoundType.audio_fishing_waiting.ToString(),
            SoundType.audio_fishing_waiting_fishgathering.ToString(),
            "audio_fishing_drawing_hpevent_01",
            "audio_fishing_drawing_hpevent_02",
            "audio_fishing_drawing_hpevent_03",
            "audio_fishing_drawing_hpevent_04",
            "audio_fishing_drawing_hpevent_05",
            "audio_fishing_pulling_01",
            "audio_fishing_pulling_02",
            "audio_fishing_pulling_03",
            SoundType.audio_fishing_welldone.ToString(),
            SoundType.audio_fishing_switchrod.ToString(),
            SoundType.audio_ui_targetcollect_collecting.ToString(),
            SoundType.audio_ui_targetcollect_fly.ToString(),
            "audio_fishing_pulling_fishflapping_01",
            "audio_fishing_pulling_fishflapping_02",
            "audio_fishing_pulling_fishflapping_03",

            SoundType.audio_ui_fishingmap_btn_levelup.ToString(),
            SoundType.audio_ui_fishingmap_fishpointfly.ToString(),
            SoundType.audio_fishing_dash.ToString(),
            SoundType.audio_fishing_fail_forcetoobig.ToString(),
            SoundType.audio_fishing_fail_forcetoosmall.ToString(),

            "audio_fishing_piercing01",
            "audio_fishing_piercing02",
            "audio_fishing_piercing03",
            };

        /// <summary>
        /// progress receives the fraction of preloads finished, from 0 to 1. Subscriptions start
        /// only after every preload completes, so no event is handled before the cache exists.
        /// </summary>
        public async Task Init(Action<float> progress)
        {
            _tables = GContext.container.Resolve<Tables>();
            await soundService.InitAsync("AudioMixer", "sound", "BGM", "Fishing", "UI", "Voice");

            // One load per address. With the 25 listed names, the wait loop below tracks 25
            // handles.
            var dictionary = new Dictionary<string, AsyncOperationHandle<AudioClip>>();
            foreach (var pathKey in residentFish)
            {
                dictionary[pathKey] = Addressables.LoadAssetAsync<AudioClip>(pathKey);
            }
            // Select is lazy, so each Count below re-reads the handles' current completion state.
            var tasks = dictionary.Values.Select(a => a.Task);
            var taskCount = tasks.Count();
            // Polls once per frame instead of awaiting all tasks together, so that progress can be
            // reported in between. Example: with 10 of 25 done it reports 0.4.
            while (true)
            {
                int completeCount = tasks.Count(a => a.IsCompleted);
                // With an empty list 0 equals 0, so progress(1) is reported at once and the
                // division is never reached.
                if (int.Equals(completeCount, taskCount))
                {
                    progress(1);
                    break;
                }
                progress((float)completeCount / taskCount);
                await Awaiters.NextFrame;
            }
            // The cache holds the clips rather than the handles, so later Addressables.Release
            // calls are passed the clip.
            residentClip = dictionary.ToDictionary(a => a.Key, a => a.Value.Result);
            // Release sets this back to null. PlaySoundByReference checks it after its await to
            // stop work once shut down.
            disposables = new CompositeDisposable();
            GContext.OnEvent<EventUISound>().Subscribe(PlaySound).AddTo(disposables);
            GContext.OnEvent<EventFishingSound>().Subscribe(PlayFishingSound).AddTo(disposables);
            GContext.OnEvent<EventBGMSound>().Subscribe(PlayMusic).AddTo(disposables);
            GContext.OnEvent<FadeOutEvent>().Subscribe(FadeOutEvent).AddTo(disposables);
            GContext.OnEvent<AssetReferenceAudioClip>().Subscribe(PlaySoundByReference).AddTo(disposables);
            GContext.OnEvent<AssetReferenceAudioVoiceClip>().Subscribe(PlayVoiceSoundByReference).AddTo(disposables);
            GContext.OnEvent<ChangeRodDataEvent>().Subscribe(OnChangeRodData).AddTo(disposables);
            GContext.OnEvent<SoundMuteEvent>().Subscribe(OnSoundMute).AddTo(disposables);
            GContext.OnEvent<OnSoundStateEvent>().Subscribe(OnSoundStateEvent).AddTo(disposables);
            // Each setting maps on to 80 and off to 0. Voice follows the Sound setting, as SFX
            // does.
            soundService.BGMVol = GContext.container.Resolve<game.ISettingService>().Music ? 80 : 0;
            soundService.SFXVol = GContext.container.Resolve<game.ISettingService>().Sound ? 80 : 0;
            soundService.VoiceVol = GContext.container.Resolve<game.ISettingService>().Sound ? 80 : 0;
        }
        /// <summary>
        /// Last sound state received, starting at type 0. It is reapplied when a voice line ends or
        /// a voice sound is faded out.
        /// </summary>
        OnSoundStateEvent onSoundState = new OnSoundStateEvent(0);
        /// <summary>
        /// Stores the state before applying it, so that voice ducking can later return to it.
        /// </summary>
        void OnSoundStateEvent(OnSoundStateEvent onSoundStateEvent)
        {
            onSoundState = onSoundStateEvent;
            SetSoundVolume(onSoundStateEvent.type);
        }
        void OnSoundMute(SoundMuteEvent soundMuteEvent)
        {
            // muteType 0 reapplies only music. Any other value reapplies SFX and voice. Both set
            // the full 80 or 0, whatever ducking state is current.
            if (soundMuteEvent.muteType == 0)
            {
                soundService.BGMVol = GContext.container.Resolve<game.ISettingService>().Music ? 80 : 0;
            }
            else
            {
                soundService.VoiceVol = GContext.container.Resolve<game.ISettingService>().Sound ? 80 : 0;
                soundService.SFXVol = GContext.container.Resolve<game.ISettingService>().Sound ? 80 : 0;
            }
        }
        /// <summary>
        /// async void, so the caller does not wait for it. The old skin's six clips leave the cache
        /// first, then the new skin's six clips load one after another. If a name appears in both
        /// skins, it is released and then loaded again.
        /// </summary>
        public async void OnChangeRodData(ChangeRodDataEvent changeRodDataEvent)
        {
            // On the first rod change there is no previous skin to release.
            if (null != rodData)
            {
                AudioClip audioClip;
                if (residentClip.TryGetValue(rodData.ThrowingAudio, out audioClip))
                {
                    Addressables.Release(audioClip);
                    residentClip.Remove(rodData.ThrowingAudio);
                }

                if (residentClip.TryGetValue(rodData.ReelingAudio, out audioClip))
                {
                    Addressables.Release(audioClip);
                    residentClip.Remove(rodData.ReelingAudio);
                }

                if (residentClip.TryGetValue(rodData.LineAudio, out audioClip))
                {
                    Addressables.Release(audioClip);
                    residentClip.Remove(rodData.LineAudio);
                }

                if (residentClip.TryGetValue(rodData.ComboOutAudio, out audioClip))
                {
                    Addressables.Release(audioClip);
                    residentClip.Remove(rodData.ComboOutAudio);
                }

                if (residentClip.TryGetValue(rodData.ComboLoopAudio, out audioClip))
                {
                    Addressables.Release(audioClip);
                    residentClip.Remove(rodData.ComboLoopAudio);
                }

                if (residentClip.TryGetValue(rodData.ComboIntoAudio, out audioClip))
                {
                    Addressables.Release(audioClip);
                    residentClip.Remove(rodData.ComboIntoAudio);
                }
            }

            // Uses the event's rod id, whereas GetAudioName looks up the equipped rod id from
            // PlayerData.
            var skinID = GContext.container.Resolve<PlayerFishData>().GetRodSkin(changeRodDataEvent.RodId);
            rodData = _tables.TbRodSkinData.GetOrDefault(skinID);

            // Until each load finishes, a play of that rod sound misses the cache and loads the
            // clip itself through its play path.
            AudioClip audioClip1 = await Addressables.LoadAssetAsync<AudioClip>(rodData.ThrowingAudio).Task;
            // A name already cached keeps its entry and the extra handle is released.
            AddRodClip(rodData.ThrowingAudio, audioClip1);
            AudioClip audioClip2 = await Addressables.LoadAssetAsync<AudioClip>(rodData.ReelingAudio).Task;
            AddRodClip(rodData.ReelingAudio, audioClip2);
            AudioClip audioClip3 = await Addressables.LoadAssetAsync<AudioClip>(rodData.LineAudio).Task;
            AddRodClip(rodData.LineAudio, audioClip3);
            AudioClip audioClip4 = await Addressables.LoadAssetAsync<AudioClip>(rodData.ComboOutAudio).Task;
            AddRodClip(rodData.ComboOutAudio, audioClip4);
            AudioClip audioClip5 = await Addressables.LoadAssetAsync<AudioClip>(rodData.ComboLoopAudio).Task;
            AddRodClip(rodData.ComboLoopAudio, audioClip5);
            AudioClip audioClip6 = await Addressables.LoadAssetAsync<AudioClip>(rodData.ComboIntoAudio).Task;
            AddRodClip(rodData.ComboIntoAudio, audioClip6);
        }
        /// <summary>
        /// Plays a clip from an asset reference and caches it by GUID. The sound is returned after
        /// one clip length unless isOutDisable is set or the caller retypes the sound, in which
        /// case the caller keeps the sound.
        /// </summary>
        public async void PlaySoundByReference(AssetReferenceAudioClip eventSound)
        {
            string audioKey = eventSound.assetReference.AssetGUID;
            asap.core.Sound sound;
            // Handles both a missing key and a cached clip that now compares equal to null, as a
            // destroyed Unity object does. The stale entry is removed before the clip is loaded
            // again.
            if (!residentClip.TryGetValue(audioKey, out var audioClip) || audioClip == null)
            {
                if (audioClip == null)
                {
                    residentClip.Remove(audioKey);
                }
                audioClip = await Addressables.LoadAssetAsync<AudioClip>(eventSound.assetReference).Task;
                // If Release ran during the load, it stops here without caching anything.
                if (disposables == null)
                {
                    return;
                }

                // Another play of the same GUID may have cached the clip during the await. In that
                // case the existing entry is kept and this second load is released.
                if (residentClip.TryGetValue(audioKey, out _))
                {
                    Addressables.Release(audioClip);
                }
                else
                {
                    residentClip.Add(audioKey, audioClip);
                }
            }

            // No clip: any Sound still held by the event is handed back and cleared.
            if (audioClip == null)
            {
                soundService.ReturnSound(eventSound.Sound);
                eventSound.Sound = null;
                return;
            }
            // Captured before playback and compared after the wait, so a retyped sound is left
            // alone.
            var type = eventSound.mainType;
            switch (type)
            {
                case SoundMainType.BGM:
                    await PlayBGM(audioClip, eventSound.time);
                    // BGM不需要后续处理，直接返回
                    return; // 不需要统一的播放逻辑，直接返回

                case SoundMainType.Fishing:
                    // Always non-looping here, whatever the event asks for.
                    sound = soundService.GetNewFishingSound(audioClip, false, 128, eventSound.time);
                    sound.soundMainType = SoundMainType.Fishing;
                    break;

                case SoundMainType.Voice:
                    // Ducks for voice: type 2 sets BGM to 72 if music is on and SFX to 70 if sound
                    // is on.
                    SetSoundVolume(2);
                    sound = soundService.GetNewVoiceSound(audioClip);
                    sound.soundMainType = SoundMainType.Voice;
                    break;

                // Plays looping but is typed UI. After the wait, UILoop does not equal UI, so the
                // sound is not returned and keeps looping until something fades it out.
                case SoundMainType.UILoop:
                    sound = soundService.GetNewUISound(audioClip, true, 128, eventSound.time);
                    sound.soundMainType = SoundMainType.UI;
                    break;

                default:
                    sound = soundService.GetNewUISound(audioClip, false, 128, eventSound.time);
                    sound.soundMainType = SoundMainType.UI;
                    break;
            }
            if (sound == null)
            {
                return;
            }
            sound.audioSource.Play();
            eventSound.Sound = sound;
            await Awaiters.Seconds(audioClip.length);
            // Undoes the voice ducking by reapplying the last received state.
            if (eventSound.Sound.soundMainType == SoundMainType.Voice)
            {
                SetSoundVolume(onSoundState.type);
            }
            // 释放资源
            if (type == eventSound.Sound.soundMainType)
            {
                if (!eventSound.isOutDisable)
                {
                    soundService.ReturnSound(sound);
                    eventSound.Sound = null;
                }
            }
        }
        /// <summary>
        /// Loads the clip for every play and never caches it, which is why the handle is released
        /// at the end either way.
        /// </summary>
        private async void PlayVoiceSoundByReference(AssetReferenceAudioVoiceClip eventSound)
        {
            var audioClip = await Addressables.LoadAssetAsync<AudioClip>(eventSound.assetReference).Task;
            if (audioClip == null)
            {
                eventSound.Sound = null;
                return;
            }
            SetSoundVolume(2);
            asap.core.Sound sound = soundService.GetNewVoiceSound(audioClip);
            sound.soundMainType = SoundMainType.Voice;
            sound.audioSource.Play();
            eventSound.Sound = sound;
            // Registers this play so that FadeOutAsync can claim the sound before the timer ends.
            var token = TrackTimedSound(sound);
            await Awaiters.Seconds(audioClip.length);

            // The sound is returned only if it was not faded out and is still typed Voice. The clip
            // handle is released either way.
            if (TakeTimedSound(sound, token) && eventSound.Sound.soundMainType == SoundMainType.Voice)
            {
                SetSoundVolume(onSoundState.type);
                soundService.ReturnSound(sound);
            }
            Addressables.Release(audioClip);
            eventSound.Sound = null;
        }
        void SetSoundVolume(int type)  //声音过渡
        {
            if (GContext.container.Resolve<game.ISettingService>().Music)
            {
                // Type 0 gives BGM 80, and any other type gives 72. If Music is off, the volume is
                // left untouched. Example: type 1 gives BGM 72 and SFX 80.
                soundService.BGMVol = type == 0 ? 80 : 72;
            }
            if (GContext.container.Resolve<game.ISettingService>().Sound)
            {
                // Only type 2 lowers SFX, to 70. Voice volume is never changed here.
                soundService.SFXVol = type == 2 ? 70 : 80;
            }
        }

        /// <summary>
        /// Plays a one-shot UI sound whose address GetAudioName resolves, loading and caching the
        /// clip on a miss.
        /// </summary>
        public async void PlaySound(EventUISound eventSound)
        {
            var audioName = GetAudioName(eventSound);

            asap.core.Sound sound;
            if (!residentClip.TryGetValue(audioName, out var audioClip))
            {
                audioClip = await Addressables.LoadAssetAsync<AudioClip>(audioName).Task;
                // Another play of the same name may have filled the entry during the await. In
                // that case this second load is released.
                if (residentClip.TryGetValue(audioName, out _))
                {
                    Addressables.Release(audioClip);
                }
                else
                {
                    residentClip.Add(audioName, audioClip);
                }
            }
            if (audioClip == null)
            {
                eventSound.Sound = null;
                return;
            }
            // Non-looping, so the timed return below covers every play.
            sound = soundService.GetNewUISound(audioClip, false, 128, eventSound.time);

            sound.soundMainType = SoundMainType.UI;
            sound.audioSource.Play();
            eventSound.Sound = sound;
            var token = TrackTimedSound(sound);
            await Awaiters.Seconds(audioClip.length);
            
            // Skips the return if the sound was faded out or the caller retyped it during playback.
            if (TakeTimedSound(sound, token) && SoundMainType.UI == eventSound.Sound.soundMainType)
            {
                soundService.ReturnSound(sound);
            }
            eventSound.Sound = null;
        }
        /// <summary>
        /// Looping sounds stay playing, with the Sound left on the event for the caller to fade
        /// out. Only non-looping plays are timed and returned.
        /// </summary>
        public async void PlayFishingSound(EventFishingSound eventSound)
        {
            var audioName = GetAudioName(eventSound);

            if (!residentClip.TryGetValue(audioName, out var audioClip))
            {
                audioClip = await Addressables.LoadAssetAsync<AudioClip>(audioName).Task;
                if (residentClip.TryGetValue(audioName, out _))
                {
                    Addressables.Release(audioClip);
                }
                else
                {
                    residentClip.Add(audioName, audioClip);
                }
            }

            if (audioClip == null)
            {
                eventSound.Sound = null;
                return;
            }

            bool isLoop = eventSound.loop;
            var sound = soundService.GetNewFishingSound(audioClip, isLoop, 128, eventSound.time);

            sound.soundMainType = SoundMainType.Fishing;
            sound.audioSource.Play();
            eventSound.Sound = sound;

            if (!isLoop)
            {
                var token = TrackTimedSound(sound);
                await Awaiters.Seconds(audioClip.length);
                // eventSound.Sound is null-checked because another handler may have cleared it
                // while the clip played.
                if (TakeTimedSound(sound, token) &&
                    eventSound.Sound != null &&
                    SoundMainType.Fishing == eventSound.Sound.soundMainType)
                {
                    soundService.ReturnSound(sound);
                }
                eventSound.Sound = null;
            }
        }
        /// <summary>
        /// Switches background music by address. Same-name requests are dropped before and after
        /// the load. These checks fire only when the clip's name equals its address, because
        /// PlayBGM stores audioClip.name in BGMName.
        /// </summary>
        public async void PlayMusic(EventBGMSound eventSound)
        {
            var nextBGM = GetAudioName(eventSound);

            if (BGMName == nextBGM)
            {
                return;
            }
            var nClip = await Addressables.LoadAssetAsync<AudioClip>(nextBGM).Task;
            // Catches a switch to the same track that started during this load.
            if (BGMName == nextBGM)
            {
                Addressables.Release(nClip);
                return;
            }
            await PlayBGM(nClip, eventSound.time);
            // If a newer switch overtook this one, this clip never became BGM_Clip, so its load is
            // released here.
            if (null != nClip && BGM_Clip != nClip)
            {
                Addressables.Release(nClip);
            }
        }
        /// <summary>
        /// 切换背景音乐
        /// </summary>
        /// <param name="audioClip">背景音乐</param>
        private async Task PlayBGM(AudioClip audioClip, float time = 0)
        {
            if (null == audioClip)
            {
                return;
            }
            // Claimed before the fade delay, so that a newer call can overwrite it and make this
            // call stop at the name check below.
            BGMName = audioClip.name;
            // 淡出
            if (null != BGM_Clip)
            {
                // The fields are cleared before the await so an overlapping switch does not find
                // the old track still set.
                var oldClip = BGM_Clip;
                BGM_Clip = null;
                var bgm = BGM_Sound;
                BGM_Sound = null;
                soundService.FadeOut(bgm, 0.5f);
                // Waits as long as the 0.5 s fade before handing the old sound back.
                await Task.Delay(500);
                soundService.ReturnSound(bgm);
                // A clip that is also in the cache, such as one played by reference, stays owned
                // by the cache.
                if (!residentClip.ContainsValue(oldClip))
                {
                    Addressables.Release(oldClip);
                }
            }

            // A newer switch changed BGMName during the delay, so this one gives way.
            if (BGMName != audioClip.name)
            {
                return;
            }
            BGM_Sound = soundService.GetNewBgmSound(audioClip, true, 0, time);
            BGM_Sound.soundMainType = SoundMainType.BGM;
            BGM_Clip = audioClip;
            BGM_Sound.audioSource.Play();
            soundService.FadeIn(BGM_Sound, 0.5f);
        }
        /// <summary>
        /// Swaps the clip at once without a fade, reusing the current BGM sound or creating one.
        /// BGMName is not changed, so PlayMusic still compares against the last name it switched
        /// to.
        /// </summary>
        public void SetBGM(AudioClip audioClip)
        {
            if (audioClip == BGM_Clip)
            {
                return;
            }

            if (BGM_Sound == null)
            {
                BGM_Sound = soundService.GetNewBgmSound(audioClip, true, 0, 0);
            }
            BGM_Sound.audioSource.clip = audioClip;
            BGM_Sound.soundMainType = SoundMainType.BGM;
            BGM_Clip = audioClip;
            BGM_Sound.audioSource.Play();
        }
        void FadeOutEvent(FadeOutEvent fadeOutEvent)
        {
            // Fire-and-forget. The event's sound is cleared so the sender drops its reference.
            FadeOutAsync(fadeOutEvent.sound, fadeOutEvent.timer);
            fadeOutEvent.sound = null;
        }
        /// <summary>
        /// Fades a non-BGM sound and hands it back after the fade time. Removing it from
        /// timedSounds first makes any pending play's TakeTimedSound fail, so the sound is not
        /// returned twice.
        /// </summary>
        private async Task FadeOutAsync(asap.core.Sound sound, float timer = 0.5f)
        {
            if (null == sound)
            {
                return;
            }

            // A faded voice line ends its ducking right away.
            if (sound.soundMainType == SoundMainType.Voice)
                SetSoundVolume(onSoundState.type);
            if (sound.soundMainType == SoundMainType.BGM)
            {
                return;
            }
            timedSounds.Remove(sound);
            soundService.FadeOut(sound, timer);
            await Task.Delay((int)(timer * 1000));
            // Checked again after the delay, because the sound may have been retyped to BGM
            // meanwhile.
            if (!(sound.soundMainType is SoundMainType.BGM))
            {
                soundService.ReturnSound(sound);
            }
        }
        /// <summary>
        /// Caches a rod clip unless the name is already cached. The duplicate load is then
        /// released, so each entry keeps one load.
        /// </summary>
        private void AddRodClip(string key, AudioClip clip)
        {
            if (residentClip.ContainsKey(key))
            {
                Addressables.Release(clip);
            }
            else
            {
                residentClip.Add(key, clip);
            }
        }
        private int TrackTimedSound(asap.core.Sound sound)
        {
            // Example: the first tracked play gets 1 and the next gets 2. If the pooled Sound
            // object is tracked again, the waiter holding 1 sees 2 and skips its return.
            var token = ++timedSoundToken;
            timedSounds[sound] = token;
            return token;
        }
        private bool TakeTimedSound(asap.core.Sound sound, int token)
        {
            // True only while the entry still holds this token. The short-circuit means Remove
            // runs only on a match, so one path at most returns the sound.
            return timedSounds.TryGetValue(sound, out var current) && current == token && timedSounds.Remove(sound);
        }
        /// <summary>
        /// Rod sound types read the equipped rod skin's config. Random types pick a variant, and
        /// every other type uses the event's own name string.
        /// </summary>
        private string GetAudioName(IEventData eventData)
        {
            var data = GContext.container.Resolve<PlayerData>();
            var skinID = GContext.container.Resolve<PlayerFishData>().GetRodSkin((int)data.equipRodID);
            var skinCfg = _tables.TbRodSkinData.GetOrDefault(skinID);
            string audioName;
            switch (eventData.audioType)
            {
                case SoundType.ThrowingAudio:
                    audioName = skinCfg.ThrowingAudio;
                    break;
                case SoundType.ReelingAudio:
                case SoundType.ReelingAudioReeling:
                    audioName = skinCfg.ReelingAudio;
                    break;
                case SoundType.LineAudioReeling:
                    audioName = skinCfg.LineAudio;
                    break;
                case SoundType.ComboOutAudio:
                    audioName = skinCfg.ComboOutAudio;
                    break;
                case SoundType.ComboLoopAudio:
                    audioName = skinCfg.ComboLoopAudio;
                    break;
                case SoundType.ComboIntoAudio:
                    audioName = skinCfg.ComboIntoAudio;
                    break;
                case SoundType.HPEvent:
                    // Range with ints excludes the upper bound, so (1, 6) gives 1–5, naming
                    // hpevent_01 to hpevent_05.
                    audioName = "audio_fishing_drawing_hpevent_0" + UnityEngine.Random.Range(1, 6);
                    break;
                case SoundType.PullingAudio:
                    // (1, 4) gives 1–3, which matches the three preloaded pulling clips.
                    audioName = "audio_fishing_pulling_0" + UnityEngine.Random.Range(1, 4);
                    break;
                case SoundType.audio_fishing_pulling_fishflapping:
                    audioName = "audio_fishing_pulling_fishflapping_0" + UnityEngine.Random.Range(1, 4);
                    break;
                case SoundType.audio_fishing_piercing:
                    audioName = "audio_fishing_piercing0" + UnityEngine.Random.Range(1, 4);
                    break;
                case SoundType.audio_fishing_jumpout:
                    audioName = "audio_fishing_jumpout_0" + UnityEngine.Random.Range(1, 4);
                    break;
                case SoundType.audio_fishing_jumpinto:
                    audioName = "audio_fishing_jumpinto_0" + UnityEngine.Random.Range(1, 4);
                    break;
                // BGM falls through to default and uses audioNameStr.
                case SoundType.BGM:

                default:
                    audioName = eventData.audioNameStr;
                    break;
            }
            return audioName;
        }
        protected CompositeDisposable disposables;
        /// <summary>
        /// Unsubscribes first, and setting disposables to null makes in-flight reference loads
        /// stop. The cached clips are released next. The BGM clip is released separately only if it
        /// is not in the cache, so no clip is released twice.
        /// </summary>
        public void Release()
        {
            disposables?.Dispose();
            disposables = null;
            soundService.Release();
            foreach (var item in residentClip)
            {
                Addressables.Release(item.Value);
            }
            if (!residentClip.ContainsValue(BGM_Clip))
            {
                Addressables.Release(BGM_Clip);
            }
            residentClip.Clear();
            // The BGM sound object is destroyed rather than handed back.
            GameObject.Destroy(BGM_Sound.gameObject);
            BGM_Sound = null;
            BGM_Clip = null;
            BGMName = null;
        }
    }
}
