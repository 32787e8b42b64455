/*
 * Plays an addressable audio clip at a chosen lifecycle point (Awake, OnEnable or OnDisable),
 * optionally after a delay. Playback works by publishing an AssetReferenceAudioClip request
 * through GContext. Only the most recent request is kept, and OnDisable uses it.
 */
using System.Collections;
using System.Collections.Generic;
using asap.core;
using Cysharp.Threading.Tasks;
using Game;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class OutPlaySound : MonoBehaviour
{
    public enum PlayerType
    {
        None,
        OnEnable,
        OnAwake,
        OnDisable
    }

    /// <summary>
    /// Defaults to OnEnable. With None, sound plays only when other code calls PlaySound.
    /// </summary>
    public PlayerType playerType = PlayerType.OnEnable;
    public bool isOutDisable = false;
    public SoundMainType mainType = SoundMainType.UI;
    public AssetReferenceT<AudioClip> assetReference;
    public float delay = 0f;
    public float startTimer = 0f;
    AssetReferenceAudioClip assetReferenceAudioClip;

    void Awake()
    {
        if (playerType == PlayerType.OnAwake)
        {
            PlaySound();
        }
    }

    void OnEnable()
    {
        if (playerType == PlayerType.OnEnable)
        {
            PlaySound();
        }
    }

    void OnDisable()
    {
        if (playerType == PlayerType.OnDisable)
        {
            PlaySound();
        }

        // With isOutDisable set, disabling fades the clip out over 0.5 s, or for BGM asks the main
        // music to resume. assetReferenceAudioClip is null if no sound has played yet, in which
        // case there is nothing to fade.
        if (isOutDisable)
        {
            if (mainType != SoundMainType.BGM)
            {
                if (assetReferenceAudioClip != null)
                {
                    GContext.Publish(new FadeOutEvent(assetReferenceAudioClip.Sound, 0.5f));
                    assetReferenceAudioClip.mainType = SoundMainType.None;
                }
            }
            else
            {
                GContext.Publish(new EventMainBGM());
            }
        }
    }

    IEnumerator DelayPlaySound()
    {
        yield return new WaitForSeconds(delay);
        Play();
    }

    void Play()
    {
        // Each play builds a new request and overwrites the stored one, so a later fade-out
        // targets only the most recent clip.
        assetReferenceAudioClip = new AssetReferenceAudioClip(assetReference, isOutDisable, mainType, startTimer);
        GContext.Publish(assetReferenceAudioClip);
    }

    public void PlaySound()
    {
        // If the reference is missing or its runtime key is invalid, nothing plays and the stored
        // request keeps its previous value.
        if (assetReference != null && assetReference.RuntimeKeyIsValid())
        {
            // A delay of 0.001 s or less is treated as none and plays at once in the same call.
            // Anything longer waits in a coroutine.
            if (delay > 0.001f)
            {
                this.StartCoroutine(DelayPlaySound());
            }
            else
            {
                Play();
            }
        }
    }
}
