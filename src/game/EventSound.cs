/*
 * Sound-related event payloads: fishing, UI and background-music sounds, fade-outs, muting, and
 * Addressables clip references. Most carry a sound type or main type, a clip name or asset
 * reference, and a time value. Several expose a settable Sound property for other code to fill.
 * None has behaviour beyond its constructors.
 */
using UnityEngine;
using asap.core;

namespace Game
{
    public class EventFishingSound : IEventData
    {
        /// <summary>
        /// The enum overload also stores the enum's name as audioNameStr, so a value named UI gives
        /// "UI".
        /// </summary>
        public EventFishingSound(SoundType audioName, float time = 0, bool loop = false)
        {
            audioType = audioName;
            audioNameStr = audioName.ToString();
            this.time = time;
            this.loop = loop;
        }

        /// <summary>
        /// The string overload fixes the type to SoundType.Fishing and leaves loop false.
        /// </summary>
        public EventFishingSound(string audioName, float time = 0)
        {
            this.audioType = SoundType.Fishing;
            this.audioNameStr = audioName;
            this.time = time;
        }

        public Sound Sound { get; set; }
        public SoundType audioType { get; set; }
        public string audioNameStr { get; set; }
        public float time { get; set; }
        public bool loop { get; set; }
    }

    public class EventUISound : IEventData
    {
        public EventUISound(SoundType audioName, float time = 0)
        {
            this.audioType = audioName;
            this.audioNameStr = audioName.ToString();
            this.time = time;
        }

        /// <summary>
        /// The string overload fixes the type to SoundType.UI and keeps the given name unchanged.
        /// </summary>
        public EventUISound(string audioName, float time = 0)
        {
            this.audioType = SoundType.UI;
            this.audioNameStr = audioName;
            this.time = time;
        }

        public Sound Sound { get; set; }
        public SoundType audioType { get; set; }
        public string audioNameStr { get; set; }
        public float time { get; set; }
    }

    /// <summary>
    /// Background music is addressed by name only and has no Sound property.
    /// </summary>
    public class EventBGMSound : IEventData
    {
        public EventBGMSound(string audioName, float time = 0)
        {
            this.audioType = SoundType.BGM;
            this.audioNameStr = audioName;
            this.time = time;
        }

        public SoundType audioType { get; set; }
        public string audioNameStr { get; set; }
        public float time { get; set; }
    }

    public class FadeOutEvent
    {
        /// <summary>
        /// timer defaults to 0.5 when no value is given.
        /// </summary>
        public FadeOutEvent(Sound sound, float timer = 0.5f)
        {
            this.sound = sound;
            this.timer = timer;
        }

        public Sound sound { get; set; }
        public float timer { get; set; }
    }

    public struct SoundMuteEvent
    {
        public int muteType;

        public SoundMuteEvent(int muteType)
        {
            this.muteType = muteType;
        }
    }
    public class AssetReferenceAudioClip
    {
        public UnityEngine.AddressableAssets.AssetReferenceT<AudioClip> assetReference;
        public bool isOutDisable;

        /// <summary>
        /// Without the optional arguments, isOutDisable is false, mainType is SoundMainType.UI and
        /// time is 0.
        /// </summary>
        public AssetReferenceAudioClip(UnityEngine.AddressableAssets.AssetReferenceT<AudioClip> assetReference, bool isOutDisable = false, SoundMainType mainType = SoundMainType.UI, float time = 0)
        {
            this.assetReference = assetReference;
            this.time = time;
            this.mainType = mainType;
            this.isOutDisable = isOutDisable;
        }

        public Sound Sound { get; set; }
        public float time { get; set; }

        public SoundMainType mainType { get; set; }
    }
    
    /// <summary>
    /// Holds only the asset reference and a Sound slot, with no main type, time or disable flag,
    /// unlike AssetReferenceAudioClip.
    /// </summary>
    public class AssetReferenceAudioVoiceClip
    {
        public UnityEngine.AddressableAssets.AssetReferenceT<AudioClip> assetReference;

        public AssetReferenceAudioVoiceClip(UnityEngine.AddressableAssets.AssetReferenceT<AudioClip> assetReference)
        {
            this.assetReference = assetReference;
        }

        public Sound Sound { get; set; }
    }
}
