/*
 * Drives the fishing tension gauge: it maps a 0–1 tension onto the green fill and the highlight
 * needle, shows the combo fill, and sways and pulses the whole bar every frame. PlayAni looks up
 * per-axis amplitudes and periods by name in the rod-shake table. Update turns those values into
 * sine offsets for position and scale, multiplied by barShakeAmp. ShowTensionBar resets the shake
 * values and the fills before a new round. In each list, entry 0 drives X and entry 1 drives Y.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BarRoot: MonoBehaviour
{
    public Image bar_green;
    public Image mid;
    public Transform _highlight;
    public Image bar_lianji;
    public GameObject arrow_guidance;
    /// <summary>
    /// Update reads indices 0 and 1, so any list assigned from the table needs at least two
    /// entries.
    /// </summary>
    List<float> posAmp = new() {0.0f, 0.0f};
    List<float> posPeriod = new() {0.0f, 0.0f};
    List<float> scaleAmp = new() {0.0f, 0.0f};
    List<float> scalePeriod = new() {0.0f, 0.0f};
    float barShakeAmp = 1f;

    void InitAmpAndPeriod()
    {
        posAmp = new List<float> {0.0f, 0.0f};
        posPeriod = new List<float>{0.0f, 0.0f};
        scaleAmp = new List<float>{0.0f, 0.0f};
        scalePeriod = new List<float>{0.0f, 0.0f};
    }

    public void ShowTensionBar()
    {
        InitAmpAndPeriod();
        arrow_guidance.gameObject.SetActive(false);
        bar_green.DOKill();
        UpdateTensionBar(0.5f);
        bar_lianji.fillAmount = 0;
    }

    public void UpdateTensionBar(float power)
    {
        // Maps power 0..1 onto 2/90..88/90 (about 0.022 to 0.978), so the fill never fully empties
        // or fills; 0.5 stays 0.5. The needle angle is (1 - power) * 90, so input 0 gives 88
        // degrees and input 0.5 gives 45.
        power = (power * 86 + 2) / 90;
        bar_green.fillAmount = power;
        _highlight.localEulerAngles = new Vector3(0, 0, (1 - power) * 90);
    }

    public void SetBarCombo(float fillAmount)
    {
        // The combo fill always lies in 0.3..1: input 0 gives 0.3, input 0.5 gives 0.65 and input
        // 1 gives 1.
        bar_lianji.fillAmount = 0.3f + fillAmount * 0.7f;
    }

    public void BarComboBack(float time)
    {
        // Tweens back to the 0.3 base, with the duration shortened by 0.001 s.
        bar_lianji.DOFillAmount(0.3f, time - 0.001f);
    }

    public void SetTensionBarScale(float MaxZoneScale)
    {
        mid.fillAmount =  MaxZoneScale;
    }

    public void PlayAni(string aniName, float barShakeAmp)
    {
        this.barShakeAmp = barShakeAmp;
        RodShakeParam curShakeParam = GContext.container.Resolve<Tables>().TbRodShakeParam.GetOrDefault(aniName);
        // An unknown name zeroes every amplitude, which stops all sway and pulse in Update.
        if (curShakeParam == null)
        {
            InitAmpAndPeriod();
            return;
        }

        posAmp = curShakeParam.PosAmp;
        posPeriod = curShakeParam.PosPeriod;
        scaleAmp = curShakeParam.ScaleAmp;
        scalePeriod = curShakeParam.ScalePeriod;
    }

    void Update()
    {
        float newX = 0;
        float newY = 0;
        // An axis whose amplitude is at or below 0.0001 is skipped, so its period is never divided
        // by while that axis is off.
        if (posAmp[0] > 0.0001f)
        {
            newX = Mathf.Sin(Time.time * 2 * Mathf.PI / posPeriod[0]) * posAmp[0] * barShakeAmp;
        }
        if (posAmp[1] > 0.0001f)
        {
            newY = Mathf.Sin(Time.time * 2 * Mathf.PI / posPeriod[1]) * posAmp[1] * barShakeAmp;
        }

        transform.localPosition = new Vector3(newX, newY, 0);

        float newXScale = 1;
        float newYScale = 1;
        if (scaleAmp[0] > 0.0001f)
        {
            // Scale amplitude is a factor around 1: an entry of 1.2 swings the scale between 0.8
            // and 1.2 when barShakeAmp is 1, and an entry of 1 gives no pulse.
            newXScale += Mathf.Sin(Time.time * 2 * Mathf.PI / scalePeriod[0])  * (scaleAmp[0] - 1) * barShakeAmp;
        }
        if (scaleAmp[1] > 0.0001f)
        {
            newYScale += Mathf.Sin(Time.time * 2 * Mathf.PI / scalePeriod[1]) * (scaleAmp[1] - 1) * barShakeAmp;
        }
        transform.localScale = new Vector3(newXScale, newYScale, 1);
    }
}
