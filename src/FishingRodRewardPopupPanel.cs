/*
 * Popup that shows the player's total rod score against the cumulative thresholds in
 * TbRodLevelupStats. Awake caches that table's rows. Every OnEnable recomputes the level, the
 * progress bar and the bonus before and after the next level, then publishes a guide trigger
 * event. OnDisable publishes the same event. Once every threshold is reached, a separate max view
 * replaces the before/after pair.
 */
using asap.core;
using cfg;
using GameCore;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingRodRewardPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private Button btn_mask;
    private TMP_Text textLevel;
    private TMP_Text text_bar;
    private Image image_bar;
    List<RodLevelupStats> dataList;
    //正常
    private GameObject change;
    private TMP_Text text_num_before;
    private TMP_Text text_num_after;
    //升满
    private GameObject max;
    private TMP_Text text_num_max;

    private void Awake()
    {
        btn_close =  transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        textLevel = transform.Find("root/bg_level/text_level").GetComponent<TMP_Text>();
        text_bar = transform.Find("root/bg_bar/text_bar").GetComponent<TMP_Text>();
        image_bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();
        change = transform.Find("root/enhace/change").gameObject;
        text_num_before = transform.Find("root/enhace/change/text_num_before").GetComponent<TMP_Text>();
        text_num_after = transform.Find("root/enhace/change/text_num_after").GetComponent<TMP_Text>();
        max = transform.Find("root/enhace/max").gameObject;
        text_num_max = transform.Find("root/enhace/max/text_num_max").GetComponent<TMP_Text>();

        dataList = GContext.container.Resolve<Tables>().TbRodLevelupStats.DataList;
    }

    void Start()
    {
        btn_close.onClick.AddListener(() => {
            UIManager.Instance.HideUI(UITypes.FishingRodRewardPopupPanel); });
        btn_mask.onClick.AddListener(() =>
        {
            UIManager.Instance.HideUI(UITypes.FishingRodRewardPopupPanel);
        });
    }

    /// <summary>
    /// The loop stops at the first row whose Count exceeds the score, and it sums PointBonus over
    /// every row passed before that. Example with Counts 10, 30, 60, bonuses 0.01, 0.02, 0.03 and a
    /// score of 35: rows 0 and 1 are passed, the bonus is 0.03, num is 2, the bar shows 35/60 and
    /// the after text shows 0.06. With a score of 60 or more, no row breaks the loop, so num stays
    /// 3.
    /// </summary>
    void SetScore()
    {
        var score = GContext.container.Resolve<PlayerFishData>().GetRodAllScore();

        var maxNum = dataList.Count;
        // The last row is the default because it stays as config in the max case, where the loop
        // never breaks.
        var config = dataList[dataList.Count - 1];
        var num = maxNum;
        float curPointBonus = 0f;
        for (var i = 0; i < maxNum; i++)
        {
            if (score < dataList[i].Count)
            {
                config = dataList[i];
                num = i;
                break;
            }
            curPointBonus = curPointBonus + dataList[i].PointBonus;
        }
        text_num_before.text = curPointBonus.ToPercentageString();
        // num equals maxNum only when the score reached every row's Count.
        change.gameObject.SetActive(num != maxNum);
        max.gameObject.SetActive(num == maxNum);
        textLevel.text = num.ToString(); 
        if (num == maxNum)
        {
            text_bar.text = string.Format("{0}/{1}", config.Count, config.Count);
            image_bar.fillAmount = 1;
            text_num_max.text = curPointBonus.ToPercentageString();
        }
        else
        {
            text_bar.text = string.Format("{0}/{1}", score, config.Count);
            // The fill is the whole score over the next cumulative threshold, not progress
            // measured from the previous threshold.
            image_bar.fillAmount = (float)score / config.Count;
            text_num_after.text= (curPointBonus + config.PointBonus).ToPercentageString();
        }
    }

    private void OnEnable()
    {
        SetScore();
        GContext.Publish(new OnEventTriggerGuide(this.GetType().Name));
    }

    private void OnDisable()
    {
        GContext.Publish(new OnEventTriggerGuide(this.GetType().Name));
    }
}
