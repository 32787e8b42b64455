/*
 * Fakes a held draw while auto mode runs. StartAuto loads the tables and starts AutoPlay, which
 * shows the pressed slider, waits the hold threshold, sends medium vibrations at the configured
 * interval, resets the slider and then, after a random 0.5–2 s wait, starts again. Only a tap on
 * the button ends the loop: it disables the button, plays the exit animation, stops every
 * coroutine and tells FishingData to stop auto.
 */
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using Random = UnityEngine.Random;

public class FishingPanelDrawAuto : MonoBehaviour
{
    private Animator _btnAnimator;
    private Animator _sliderAnimator;
    private Button _button_draw_auto;
    private cfg.Tables _tables;
    void Awake()
    {
        _btnAnimator = GetComponent<Animator>();
        _button_draw_auto = GetComponent<Button>();
        _sliderAnimator = transform.Find("slider").GetComponent<Animator>();
    }

    void Start()
    {
        _btnAnimator.Play("Normal", -1, 0);

        _button_draw_auto.onClick.AddListener(() =>
        {
            _button_draw_auto.enabled = false;
            _btnAnimator.SetTrigger("AutoExit");
            StopAllCoroutines();
            GContext.container.Resolve<FishingData>().StopAuto();
        });
    }

    public void StartAuto()
    {
        _tables = GContext.container.Resolve<Tables>();
        StartCoroutine(AutoPlay());
    }

    System.Collections.IEnumerator AutoPlay()
    {
        _sliderAnimator.SetTrigger("Pressed1");
        yield return GContext.container.Resolve<FishingData>().HoldThreshold().Seconds();
        // Integer Random.Range excludes its upper bound, so each hold gives 5 to 14 pulses, ending
        // early if this component is disabled.
        int coung = Random.Range(5, 15);
        while (coung > 0 && this.enabled)
        {
            coung--;
            yield return _tables.TbGlobalConfig.HoldVibrationInterval.Seconds();
            GContext.Publish(new VibrationData(HapticTypes.Medium));
        }
        
        _sliderAnimator.SetTrigger("Normal1");
        StartCoroutine(DelayAutoPlay());
    }

    System.Collections.IEnumerator DelayAutoPlay()
    {
        var time = Random.Range(0.5f, 2f);
        yield return time.Seconds();
        StartCoroutine(AutoPlay());
    }
}
