/*
 * Shows the result of a showdown round. SetData stores the win count, the coin amount and the
 * score. Each OnEnable writes the wins text, activates the reward graphic indexed by the win count
 * and starts counting up the two numbers. The numbers tween from zero after a 1.5 second pause.
 * SetData has to run before the object is enabled for its values to appear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UniRx;
using asap.core;
using cfg;
using Random = UnityEngine.Random;
using TMPro;

public class EventShowDownRewardPanel : MonoBehaviour
{

    public TMP_Text text_num;
    public TMP_Text text_times;
    public TMP_Text text_bonus;

    public int add;
    public int time;
    public int score;
    List<GameObject> rewards = new List<GameObject>();
    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        text_times = transform.Find("root/text_times").GetComponent<TMP_Text>();
        text_num = transform.Find("root_success/reward/text_num").GetComponent<TMP_Text>();
        text_bonus = transform.Find("root_success/reward/bonus/reward/text_num").GetComponent<TMP_Text>();
        // Exactly the children reward0 to reward7 are expected; Find returns null for a missing
        // one and reading .gameObject then throws.
        for (var i = 0; i < 8; i++)
        {
            var reward = transform.Find($"root/reward/reward{i}").gameObject;
            rewards.Add(reward);
        }

        var tables = GContext.container.Resolve<Tables>();
        var data = GContext.container.Resolve<FishingEventData>();
    }

    void OnEnable()
    {
        // Zero clears the text, one uses the single-win key, and larger counts use the formatted
        // key with the count.
        if(time>0)
        {
            if(time>1)
            {
                text_times.text = LocalizationMgr.GetFormatTextValue("UI_EventShowDownPanel_6",time);
            }
            else
            {
                text_times.text = LocalizationMgr.GetText("UI_EventShowDownPanel_5");
            }
        }
        else
        {
            text_times.text = "";
        }
       
        for(int i=0;i< rewards.Count;i++)
        {
            // Only the graphic whose index equals time is shown, so a time of 8 or more shows
            // none.
            rewards[i].SetActive(i==time);
        }

        StartCoroutine(ShowMoney());
    }

    public void SetData(int time, int add, int score)
    {
        this.time = time;
        this.add = add;
        this.score = score;
    }

    IEnumerator ShowMoney()
    {
        // Both texts are blanked first so no stale value shows during the pause.
        text_num.text = "";
        text_bonus.text = "";
        yield return new WaitForSeconds(1.5f);
        var gold = 0;
        // The two tweens run side by side over one second, reformatting the text on each update.
        DOTween.To(() => gold, x => gold = x, add, 1.0f).OnUpdate(() =>
        {
            text_num.text = ConvertTools.GetNumberString2(gold);
        });
        var s = 0;
        DOTween.To(() => s, x => s = x, score, 1.0f).OnUpdate(() =>
        {
            text_bonus.text = ConvertTools.GetNumberString2(s);
        });
    }
}
