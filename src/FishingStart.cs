/*
 * Drives a vertical gauge at the start of fishing. SetBar lays out coloured zone bars and divider
 * lines from a waiting-zone table row, and enlarges each zone by a strength factor. StartMoveCo
 * then animates zhizhen through a randomly chosen movement sequence. GetCurPos maps zhizhen's
 * height back to a zone id. Zone 3 has a highlighted bar and line, which ShowLight swaps in while
 * zhizhen is there. SetBar must run before StartMoveCo or GetCurPos, because both read waitingZone
 * and ZoneScale, which SetBar sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cfg;
using DG.Tweening;
using Game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using Context = asap.core.GContext;

public class FishingStart : MonoBehaviour
{
    public List<Image> barList;
    GameObject old_bar;
    public Image bar_light;
    public List<RectTransform> lineList;
    GameObject old_line;
    public RectTransform line_light;
    public RectTransform lineheight;
    public RectTransform zhizhen;
    /// <summary>
    /// The full gauge height, measured once in Awake. Every fill fraction is multiplied by it to
    /// get a y position.
    /// </summary>
    float height;

    private void Awake()
    {
        height = lineheight.rect.height;
    }

    RodWaitingZone waitingZone;
    RodWaitingSequence waitingSequence;


    /// <summary>
    /// top and bottom are fractions of height left empty at each end, so zones share only 1 - top -
    /// bottom of the gauge.
    /// </summary>
    [Header("进度条上端空余比例")]
    public float top = 0.04784689f;
    [Header("进度条下端空余比例")]
    public float bottom = 0.05502392f;
    [Header("高亮空余比例")]
    public float bottomH = 0.07177033f;
    /// <summary>
    /// The zone id that zhizhen is heading for during StartMove. It becomes -1 once the sequence
    /// finishes.
    /// </summary>
    public int curIndex;
    List<float> ZoneScale;
    public void SetBar(int waitingZoneID, List<float> StrengthToScale)
    {
        var uiMan = Context.container.Resolve<IUIService>();

        App.Context.Publish(new VibrationData(HapticTypes.LightImpact));
        var tbs = App.Context.container.Resolve<cfg.Tables>();
        waitingZone = tbs.TbRodWaitingZone.GetOrDefault(waitingZoneID);
        // Each configured size is enlarged by its strength, e.g. scale 0.2 with strength 0.5 gives
        // 0.3. StrengthToScale needs at least as many entries as ZoneScale.
        ZoneScale = new List<float>();
        for (int i = 0; i < waitingZone.ZoneScale.Count; i++)
        {
            ZoneScale.Add(waitingZone.ZoneScale[i] * (1 + StrengthToScale[i]));
        }
        float sum = ZoneScale.Sum();
        float currentSum = 0;

        // Walks from the last sequence entry to the first, so each fill covers its own share plus
        // every later zone. For example, with top and bottom both 0.05, scales 1 then 3 give fills
        // 0.95 and 0.725.
        for (int i = waitingZone.ZoneSequence.Count - 1; i >= 0; i--)
        {
            currentSum += ZoneScale[i];
            int index = waitingZone.ZoneSequence[i];
            // Earlier entries get lower sibling indexes and draw behind later ones. Each bar
            // therefore shows only the band between the next zone's fill and its own fill.
            barList[index].transform.SetSiblingIndex(i);
            var fill = (currentSum / sum) * (1 - top - bottom) + bottom;
            barList[index].fillAmount = fill;
            string name;
            // The divider check tests the zone id and also needs i to be at least 1, since it
            // reads ZoneSequence[i - 1].
            if (index > 0 && i > 0)
            {
                // The divider between the previous zone and this one sits at this zone's fill. Its
                // sprite name puts the smaller id first and flips the line vertically when needed,
                // e.g. ids 2 then 1 give line_battle_start_12 flipped.
                var ia = waitingZone.ZoneSequence[i - 1];
                var ib = waitingZone.ZoneSequence[i];
                if (ia > ib)
                {

                    name = $"line_battle_start_{ib}{ia}";
                    lineList[i - 1].localScale = new Vector3(1, -1);
                }
                else
                {
                    name = $"line_battle_start_{ia}{ib}";
                    lineList[i - 1].localScale = Vector3.one;
                }
                var img = lineList[i - 1].GetComponent<Image>();
                uiMan.SetImageSprite(img, name, "FishingPanel");
                // The divider is hidden when this zone's configured scale, before the strength
                // factor, is zero.
                lineList[i - 1].gameObject.SetActive(waitingZone.ZoneScale[i] != 0);

                lineList[i - 1].anchoredPosition = new Vector2(0, height * fill);
                // For zone 3, the highlighted bar takes the same sibling slot with its fill
                // lowered by bottomH. The plain bar and line are remembered so that ShowLight can
                // swap them.
                if (index == 3)
                {
                    old_bar = barList[index].gameObject;
                    old_line = lineList[i - 1].gameObject;
                    bar_light.transform.SetSiblingIndex(i);
                    bar_light.fillAmount = fill - bottomH;
                    name += "_light";
                    if (ia > ib)
                    {
                        line_light.localScale = new Vector3(1, -1);
                    }
                    else
                    {
                        line_light.localScale = Vector3.one;
                    }
                    img = line_light.GetComponent<Image>();
                    uiMan.SetImageSprite(img, name, "FishingPanel");
                    line_light.gameObject.SetActive(waitingZone.ZoneScale[i] != 0);

                    line_light.anchoredPosition = new Vector2(0, height * fill);
                }


            }
        }
        // A zero first zone also makes StartMove repeat its whole sequence.
        if (waitingZone.ZoneScale[0] == 0)
        {
            lineList[0].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Relies on SetBar having stored old_bar and old_line, which it does only when zone 3 comes
    /// after the first sequence position.
    /// </summary>
    void ShowLight(bool value)
    {
        old_bar.SetActive(!value);
        old_line.SetActive(!value);
        bar_light.gameObject.SetActive(value);
        line_light.gameObject.SetActive(value);
    }

    /// <summary>
    /// Stopping coroutines ends StartMove and StayTime. Tweens already started on zhizhen are
    /// separate DOTween tweens and are not killed by this.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void StopMove()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Converts zhizhen's y into a fraction of the usable gauge, e.g. height 100 with top and
    /// bottom 0.05 turns y 50 into (50 - 5) / 90 ≈ 0.5. It then walks the zones from the bottom up
    /// and returns the first whose cumulative share reaches that fraction.
    /// </summary>
    public int GetCurPos()
    {
        float sum = ZoneScale.Sum();
        float currentSum = 0;
        // Subtracting 0.0001 puts a value exactly on a boundary into the lower zone. Clamping
        // below 1 keeps the top zone matchable.
        float per = (zhizhen.anchoredPosition.y - height * bottom) / (height * (1 - top - bottom)) - 0.0001f;
        if (per >= 1)
        {
            per = 0.9999f;
        }
        for (int i = waitingZone.ZoneSequence.Count - 1; i >= 0; i--)
        {
            currentSum += ZoneScale[i];
            if (per <= currentSum / sum)
            {
                return waitingZone.ZoneSequence[i];
            }
        }
        return waitingZone.ZoneSequence[waitingZone.ZoneSequence.Count - 1];
    }

    /// <summary>
    /// 开始按照一套滑动方式滑动
    /// </summary>
    public void StartMoveCo(List<int> waitingSequenceIDList, float FishVigilanceToTime, float RodVigilanceToTime)
    {
        StartCoroutine(StartMove(waitingSequenceIDList, FishVigilanceToTime, RodVigilanceToTime));
    }
    IEnumerator StartMove(List<int> waitingSequenceIDList, float FishVigilanceToTime, float RodVigilanceToTime)
    {
        ShowLight(false);
        // Picks one sequence id uniformly at random, so the list must not be empty.
        int rndIndex = UnityEngine.Random.Range(0, waitingSequenceIDList.Count);
        var tbs = App.Context.container.Resolve<cfg.Tables>();

        var waitingSequenceID = waitingSequenceIDList[rndIndex];
        zhizhen.DOKill();
        // zhizhen starts at the top of the usable range, and any running tween on it is killed
        // first.
        zhizhen.anchoredPosition = new Vector2(0, height * (1 - top));
        waitingSequence = tbs.TbRodWaitingSequence.GetOrDefault(waitingSequenceID);
        var moveTime = new List<float>();
        var stayTime = new List<float>();
        for (int i = 0; i < waitingSequence.MoveTime.Count; i++)
        {
            // Both times shrink as either factor grows, e.g. rod 0.2 and fish 0.6 give 0.8 / 1.6 =
            // 0.5, which halves every move and stay.
            var timeScale = (1 - RodVigilanceToTime) / (1 + FishVigilanceToTime);
            moveTime.Add(waitingSequence.MoveTime[i] * timeScale);
            stayTime.Add(waitingSequence.StayTime[i] * timeScale);
        }
        do
        {
            // Each step casts ZoneWeight[i] to a zone id and targets it. ZoneWeight, moveTime and
            // stayTime are indexed with the same i as StayMoveCount.
            for (int i = 0; i < waitingSequence.StayMoveCount.Count; i++)
            {
                curIndex = (int)waitingSequence.ZoneWeight[i];

                float endPos = barList[curIndex].fillAmount;
                float startPos = bottom;
                // The target band runs from the next zone's fill, or from bottom for the last
                // zone, up to this zone's fill. zhizhen aims at the band's middle.
                var barIndex = waitingZone.ZoneSequence.IndexOf(curIndex);
                if (barIndex < waitingZone.ZoneSequence.Count - 1)
                {
                    barIndex = waitingZone.ZoneSequence[barIndex + 1];
                    startPos = barList[barIndex].fillAmount;
                }
                float middle = (startPos + endPos) / 2;
                float interlLen = Mathf.Abs(startPos - endPos) / 2 * height;

                float middleHigh = middle * height;
                // The part of the linear move spent inside the half band around the target, e.g.
                // 80 units away with a half band of 20 and a moveTime of 1 gives 0.25 s.
                float moveOutTime = interlLen / Mathf.Abs(zhizhen.anchoredPosition.y - middleHigh) * moveTime[i];
                zhizhen.DOAnchorPosY(middleHigh, moveTime[i]).SetEase(Ease.Linear);
                // For zone 3 the highlight turns on moveOutTime before arrival. For any other zone
                // it turns off moveOutTime after the move starts.
                if (curIndex == 3)
                {
                    yield return new WaitForSeconds(moveTime[i] - moveOutTime);
                    ShowLight(true);
                    yield return new WaitForSeconds(moveOutTime);

                }
                else
                {
                    yield return new WaitForSeconds(moveOutTime);

                    ShowLight(false);
                    yield return new WaitForSeconds(moveTime[i] - moveOutTime);

                }
                // The event is published as a query that handlers may set. If isShow comes back
                // true on zone 3, the coroutine ends with zhizhen held there and curIndex left at
                // 3.
                var guidance = new IsShowGuidance();
                App.Context.Publish(guidance);
                if (guidance.isShow && curIndex == 3)
                {
                    yield break;
                }
                App.Context.Publish(new EventFishingSound(SoundType.audio_fishing_piercing));

                App.Context.Publish(new VibrationData(HapticTypes.Error));
                // The next step starts only after the jitter inside this band has finished.
                yield return StartCoroutine(StayTime(stayTime[i], startPos, middle, endPos, (int)waitingSequence.StayMoveCount[i]));

            }

            // After every step zhizhen returns to the top in 0.5 s. The loop repeats only while
            // the first zone's scale is zero.
            zhizhen.DOAnchorPosY(height * (1 - top), 0.5f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(0.5f);
        } while (waitingZone.ZoneScale[0] == 0);
        curIndex = -1;
    }
    
    /// <summary>
    /// Hops count times inside the band, each time to the other side of the middle and at least a
    /// third of the band away. For example, in band 0.2 to 0.5, pos1 is 0.1, so from 0.45 the next
    /// target lies in 0.2 to 0.35. A count of zero leaves zhizhen where it is.
    /// </summary>
    IEnumerator StayTime(float time, float startPos, float middle, float endPos, int count)
    {
        float pos1 = (endPos - startPos) / 3;
        var pos = UnityEngine.Random.Range(startPos, endPos);
        for (int i = 0; i < count; i++)
        {
            if (pos > middle)
            {
                pos = UnityEngine.Random.Range(startPos, pos - pos1);
            }
            else
            {
                pos = UnityEngine.Random.Range(pos + pos1, endPos);
            }
            zhizhen.DOAnchorPosY(pos * height, time / count).SetEase(Ease.Linear);

            yield return new WaitForSeconds(time / count);
            App.Context.Publish(new EventFishingSound(SoundType.audio_fishing_piercing));
        }
    }
}
