/*
 * Acts as a destination for UI particles and hands out attractor components for them. While
 * enabled, it answers ParticleAttractorData events by claiming the payload when its Type and
 * SubType match, or its own Type is -1, and its Priority beats the recorded one.
 * GetUIParticleAttractor reuses a free attractor on this object or adds a new one. It copies
 * settings from the first attractor found at Awake, and when an Animator exists it also copies
 * that attractor's callbacks, which play the loop and reset animations.
 */
using System.Collections.Generic;
using System.Linq;
using asap.core;
using Coffee.UIExtensions;
using UniRx;
using UnityEngine;

public class UIParticleAttractorCenter : MonoBehaviour
{
    [SerializeField] private UIParticleAttractor uiParticleAttractorTemplate;
    private List<UIParticleAttractor> _uiParticleAttractors;
    public int Type;
    public int SubType;
    public int Priority;

    private Animator ani;

    private System.IDisposable disposable;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        _uiParticleAttractors = GetComponents<UIParticleAttractor>().ToList();
        // The serialized template is overwritten with the first attractor on this object, or with
        // null when there is none.
        uiParticleAttractorTemplate = GetComponent<UIParticleAttractor>();
        ani = GetComponent<Animator>();
        if (ani != null && uiParticleAttractorTemplate != null)
        {
            uiParticleAttractorTemplate.onAttractedStart.AddListener(() => { ani.Play("reward_gain_loop"); });
            uiParticleAttractorTemplate.onAttractedEnd.AddListener(OnEnd);
        }
    }

    async void OnEnd()
    {
        // Waits 0.2 s after attraction ends before returning to the Init state, and the ani check
        // skips a destroyed Animator.
        await Awaiters.Seconds(0.2f);
        if (ani) ani.Play("Init");
    }

   void OnEnable()
    {
        disposable = GContext.OnEvent<ParticleAttractorData>().Subscribe(OnParticleAttractor);
    }

   private void OnParticleAttractor(ParticleAttractorData data)
    {
        // A strictly greater priority is needed, so on a tie the center that answered first keeps
        // the claim.
        if ((Type == -1 || (data.Type == Type && data.SubType == SubType)) && data.Priority < Priority)
        {
            data.Priority = Priority;
            data.uIParticleAttractorCenter = this;
        }
    }

    public UIParticleAttractor GetUIParticleAttractor()
    {
        // An attractor with no particle system assigned counts as free for reuse.
        var uiParticleAttractor = _uiParticleAttractors.FirstOrDefault(x => x.particleSystem == null);
        if (uiParticleAttractor == null)
        {
            uiParticleAttractor = gameObject.AddComponent<UIParticleAttractor>();
            _uiParticleAttractors.Add(uiParticleAttractor);
        }

        uiParticleAttractor.enabled = false;
        if (uiParticleAttractorTemplate != null)
        {
            uiParticleAttractor.destinationRadius = uiParticleAttractorTemplate.destinationRadius;
            uiParticleAttractor.delay = uiParticleAttractorTemplate.delay;
            uiParticleAttractor.maxSpeed = uiParticleAttractorTemplate.maxSpeed;
            if (ani != null)
            {
                // Shares the template's event objects, so the Animator listeners fire for every
                // attractor handed out.
                uiParticleAttractor.onAttractedStart = uiParticleAttractorTemplate.onAttractedStart;
                uiParticleAttractor.onAttractedEnd = uiParticleAttractorTemplate.onAttractedEnd;
            }
        }
        else
        {
            // Without a template only the radius is set, and the other settings keep the component
            // defaults.
            uiParticleAttractor.destinationRadius = 1;
        }

        return uiParticleAttractor;
    }

    private void OnDisable()
    {
        // Unsubscribing here stops a disabled center from claiming particles.
        disposable?.Dispose();
        disposable = null;
    }
}
