/*
 * Places the fishing HUD above the bobber and switches between its start, combo/health and mouse
 * views. It relays tension and combo values to BarRoot, lighting warning effects near the fail
 * edges, and shows line distance in one of three labels. InitPanel must run first, since it stores
 * the FishingUpdateSys used for the fail thresholds and finds every child. PlayBarAni picks the
 * bar sway: it records each named shake request in barShake and plays the highest-priority active
 * one from the global config. ShowTensionBar clears those requests and effects at the start of a
 * round.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingFishInfo: MonoBehaviour
{
    TMP_Text _comboText;
    public GameObject FX_info_weakly;
    public GameObject FX_info_powerful;
    public GameObject fx_ui_fishingpanelbar_warm;
    public GameObject fx_ui_barlianji_full;
    public ParticleSystem fx_ui_hightligt_loop;
    GameObject start;
    GameObject blood;
    GameObject mouse;
    GameObject distance;
    GameObject combo;
    public TMP_Text textDistance;
    TMP_Text text_distance_tips;
    public TMP_Text textDistanceWarning;
    public TMP_Text textDistanceRod;
    public Animation distance_ani;
    BarRoot fishingBarRoot;
    Tables _tables;
    /// <summary>
    /// Holds the latest on/off request for each shake name until ShowTensionBar clears it.
    /// </summary>
    Dictionary<string, bool> barShake = new();
    FishingUpdateSys fishingUpdateSys;

    public void InitPanel(FishingUpdateSys fishingUpdateSys)
    {
        this.fishingUpdateSys = fishingUpdateSys;
        _tables = GContext.container.Resolve<Tables>();

        start = transform.Find("start").gameObject;
        combo = transform.Find("combo").gameObject;
        blood = transform.Find("blood").gameObject;
        mouse = transform.Find("mouse").gameObject;
        distance = transform.Find("distance").gameObject;

        distance_ani = distance.GetComponent<Animation>();
        textDistance = transform.Find("distance/text_distance").GetComponent<TMP_Text>();
        text_distance_tips = transform.Find("distance/text_distance_tips").GetComponent<TMP_Text>();
        textDistanceWarning = transform.Find("distance/text_distance_warning").GetComponent<TMP_Text>();
        textDistanceRod = transform.Find("distance/text_distance_warning/text_distance_rod").GetComponent<TMP_Text>();
        fishingBarRoot = transform.Find("combo/barRoot").GetComponent<BarRoot>();
        // The warning label is enlarged to 1.8 once here; the other two distance labels are
        // rescaled on every OnDrawFishingLine call.
        textDistanceWarning.transform.localScale= Vector3.one * 1.8f;
        _comboText = transform.Find("combo/text_combo").GetComponent<TMP_Text>();

        fx_ui_barlianji_full = transform.Find("combo/barRoot/bar_lianji/fx_ui_barlianji_full").gameObject;
        FX_info_weakly = transform.Find("combo/FX_info_weakly").gameObject;
        FX_info_powerful = transform.Find("combo/FX_info_powerful").gameObject;
        fx_ui_fishingpanelbar_warm = transform.Find("combo/barRoot/fx_ui_fishingpanelbar_warm").gameObject;
        fx_ui_hightligt_loop = transform.Find("combo/barRoot/highlight/fx_ui_hightligt_loop/1").GetComponent<ParticleSystem>();
        combo.SetActive(false);
    }

    public void SetTensionBarScale(float MaxZoneScale)
    {
        fishingBarRoot.SetTensionBarScale(MaxZoneScale);
    }


    public void ShowTensionBar()
    {
        barShake.Clear();
        FX_info_weakly.SetActive(false);
        FX_info_powerful.SetActive(false);
        _comboText.text = "";
        fishingBarRoot.ShowTensionBar();
        fx_ui_barlianji_full.SetActive(false);
        fx_ui_hightligt_loop.Stop();
    }

    public void ShowState(int value)
    {
        // State 0 shows only the start view; 1 shows combo, health and distance; 2 shows mouse and
        // distance; any other positive value shows only distance; negative values hide all.
        start.SetActive(value == 0);
        combo.SetActive(value == 1);
        blood.SetActive(value == 1);
        distance.SetActive(value > 0);
        mouse.SetActive(value == 2);
    }

    public void UpdateTensionBar(int type, float power)
    {
        // Type 1 plays the highlight loop, and any other type stops it.
        if (type == 1)
        {
            fx_ui_hightligt_loop.Play();
        }
        else
        {
            fx_ui_hightligt_loop.Stop();
        }

        // These checks use the raw power, before BarRoot remaps it. With both margins at 0.1,
        // power 0.05 counts as weak and 0.95 as powerful, and either one lights the warm effect.
        bool isWeakly = power <= fishingUpdateSys.FishingFailProgressLeft;
        bool isPowerful = power >= 1 - fishingUpdateSys.FishingFailProgressRight;
        FX_info_weakly.SetActive(isWeakly);
        FX_info_powerful.SetActive(isPowerful);
        fx_ui_fishingpanelbar_warm.SetActive(isWeakly | isPowerful);
        fishingBarRoot.UpdateTensionBar(power);
    }

    public void UpdateComboMultiplayer(float _curComboMultiplayer)
    {
        // A zero or negative multiplier leaves the combo fill where it is.
        if (_curComboMultiplayer > 0)
        {
            fishingBarRoot.SetBarCombo(_curComboMultiplayer);
        }
    }

    public void ShowComboTips(bool isShow)
    {
        fishingBarRoot.arrow_guidance.SetActive(isShow);
    }

    public void ShowFishInfoPos(Vector3 bobber)
    {
        // Puts the panel 250 units above the point that ConvertTools returns for the bobber.
        var pos = ConvertTools.WorldToScreenPoint(bobber, true);
        float h = 250;
        pos.y += h;
        transform.localPosition = pos;
    }

    public void OnDrawFishingLine(float fishSwimAreaZFar, float fishSwimAreaZNear, float curDistance, float maxDistance, float warningLineLengthRatio)
    {
        // There are three zones. At or past maxDistance * warningLineLengthRatio the warning
        // shows, past fishSwimAreaZFar the tips label shows, and otherwise the plain label shows.
        // With max 100, ratio 0.8 and far 60, a distance of 85 warns, 70 shows tips and 40 is
        // plain.
        float distanceLimit = maxDistance * warningLineLengthRatio;
        if (curDistance >= distanceLimit)
        {
            textDistanceWarning.gameObject.SetActive(true);
            text_distance_tips.gameObject.SetActive(false);
            textDistance.gameObject.SetActive(false);
            if (curDistance > maxDistance)
            {
                // Clamped so the warning never reads past the line's maximum.
                curDistance = maxDistance;
            }
            textDistanceWarning.text = LocalizationMgr.GetFormatTextValue("UI_FishingPanel_Advanced_101009", curDistance.ToString("F0"));
            textDistanceRod.text = LocalizationMgr.GetFormatTextValue("UI_FishingPanel_Advanced_101009", maxDistance.ToString("F0"));

        }
        //当前距离大于水域限制距离
        else if (curDistance > fishSwimAreaZFar)
        {
            text_distance_tips.text = LocalizationMgr.GetFormatTextValue("UI_FishingPanel_Advanced_101009", curDistance.ToString("F0"));
            text_distance_tips.gameObject.SetActive(true);
            // Reaching this branch means the limit exceeds fishSwimAreaZFar, so the divisor is
            // positive. The scale grows from 1.4 at far to 1.8 at the limit, matching the warning
            // label; with far 60, limit 80 and distance 70 it is 1.6.
            text_distance_tips.transform.localScale =
                Vector3.one * (0.4f * ((curDistance - fishSwimAreaZFar) / (distanceLimit- fishSwimAreaZFar)) + 1.4f);
            textDistance.gameObject.SetActive(false);
            textDistanceWarning.gameObject.SetActive(false);
        }

        else
        {
            // Clamping ends this label's range at fishSwimAreaZFar, so its scale runs from 1 at
            // fishSwimAreaZNear to 1.4 there and continues into the tips label.
            if (distanceLimit > fishSwimAreaZFar)
            {
                distanceLimit = fishSwimAreaZFar;
            }
            
            textDistance.text = LocalizationMgr.GetFormatTextValue("UI_FishingPanel_Advanced_101009", curDistance.ToString("F0"));
            textDistance.gameObject.SetActive(true);
            textDistance.transform.localScale =
                Vector3.one * (0.4f * ((curDistance-fishSwimAreaZNear) / (distanceLimit - fishSwimAreaZNear)) + 1f);
            text_distance_tips.gameObject.SetActive(false);
            textDistanceWarning.gameObject.SetActive(false);
        }
    }

    public void EndFull(bool isStart, float comboTime)
    {
        // With isStart, the combo text is hidden and the combo fill tweens back to its base over
        // comboTime; otherwise the emptied text stays visible.
        _comboText.gameObject.SetActive(!isStart);
        _comboText.text = "";
        if (isStart)
        {
            fishingBarRoot.BarComboBack(comboTime);
        }
    }

    public void PlayBarAni(string aniName, bool isShake, float barShakeAmp)
    {
        barShake[aniName] = isShake;
        List<string> barShakePriority = _tables.TbGlobalConfig.BarShakePriority;
        // Scans the priority list in order, and the first name whose latest request is true wins:
        // with {A, B, C}, A off and B on, B plays. If none is on, the list's last name plays, so
        // the list must not be empty.
        for (var i = 0; i < barShakePriority.Count; ++i)
        {
            if (barShake.ContainsKey(barShakePriority[i]) && barShake[barShakePriority[i]])
            {
                fishingBarRoot.PlayAni(barShakePriority[i], barShakeAmp);
                return;
            }
        }

        fishingBarRoot.PlayAni(barShakePriority[^1], barShakeAmp);
    }
}
