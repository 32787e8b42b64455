/*
 * Animates a reward box that opens to reveal items. Show picks one of four box visuals from the
 * item's table quality, hides every item and parents the first itemDatas.Count items to slots
 * sized for that count. Clicking the box plays the open animations and runs OnClickClose. That
 * method sets up each item, waits four seconds, then sends the items off one by one, and a quick
 * second click sends the rest at once. At the end it kills tweens tagged "RewardShop" and
 * publishes a destroy message. itemDatas must be filled before Show is called.
 */
using System.Collections.Generic;
using asap.core;
using DG.Tweening;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using game;
using UnityEngine;
using System;
using UnityEngine.UI;
using cfg;
using GameCore;

public class RewardBox2 : MonoBehaviour
{
    /// <summary>
    /// The parent of the slot groups; each group holds the slots for one item count.
    /// </summary>
    private Transform reward_layout;
    public List<ItemData> itemDatas = new List<ItemData>();
    private List<RewardItemNew> items;
    private List<List<Transform>> posList = new List<List<Transform>>();
    private List<Animation> boxGo;
    public Button btn_click;
    public Animation anim;
    /// <summary>
    /// The index into boxGo, from 0 to 3, set by Show and used to pick the opening clip.
    /// </summary>
    private int Quality;
    private void Awake()
    {
        anim = GetComponent<Animation>();
        btn_click = GetComponent<Button>();
        boxGo = new List<Animation>
        {
            transform.Find("icon_box/box0").GetComponent<Animation>(),
            transform.Find("icon_box/box1").GetComponent<Animation>(),
            transform.Find("icon_box/box2").GetComponent<Animation>(),
            transform.Find("icon_box/box3").GetComponent<Animation>()
        };
        reward_layout = transform.Find("reward_layout").GetComponent<Transform>();
        // The groups reward_1 to reward_9 become posList[0] to posList[8], so posList[n - 1] holds
        // the slots for n items.
        for (int i = 1; i < 10; i++)
        {
            var list = new List<Transform>();
            var reward = reward_layout.Find($"reward_{i}");
            var count = reward.childCount;
            for (int j = 0; j < count; j++)
            {
                list.Add(reward.transform.GetChild(j));
            }
            posList.Add(list);
        }
    }

    private void OnEnable()
    {
        // Clearing first keeps repeated enables from stacking OnClick handlers.
        btn_click.onClick.RemoveAllListeners();
        btn_click.onClick.AddListener(OnClick);
        anim.Play("RewardPopupPanel_reward_box2");
    }

    void OnClick()
    {
        // Removing the listener keeps a second tap from restarting the open sequence.
        btn_click.onClick.RemoveAllListeners();
        anim.Play("RewardPopupPanel_reward_box2_open");
        boxGo[Quality].Play($"box_2_open_{Quality}");
        OnClickClose();
    }

    //double click to skip
    private float secondClickTime;
    private int curIndex;
    private bool isSkip;

    /// <summary>
    /// The first click records its time, and a second click within one second skips. For example,
    /// clicks at 10.0 and 10.6 skip, while a click at 11.5 only records a new first click.
    /// </summary>
    private void DoubleClickSkip()
    {
        if (Time.time <= secondClickTime + 1)
        {
            OnClickSkip();
        }
        else
        {

            secondClickTime = Time.time;
        }
    }

    private void OnClickSkip()
    {
        btn_click.onClick.RemoveAllListeners();
        isSkip = true;
        // Starting at curIndex skips the item already in flight, because curIndex is raised before
        // each await. The calls are not awaited, so all remaining items animate at once.
        for (int i = curIndex; i < itemDatas.Count; i++)
        {
            ShowParticleAttractor(items[i]);
        }
    }

    private async Task ShowParticleAttractor(RewardItemNew rewardItemNew)
    {
        await rewardItemNew.PlayClose();
        await rewardItemNew.ParticleAttractor();
    }

    async void OnClickClose()
    {
        for (int i = 0; i < itemDatas.Count; i++)
        {
            // Items start at zero scale so PlayOpen can grow them in.
            items[i].transform.localScale = Vector3.zero;
            items[i].SetRewardPopupData(itemDatas[i], false);
            items[i].PlayOpen(false);
        }
        await Awaiters.Seconds(4);//wait box open animation
        curIndex = 0;
        isSkip = false;
        // The skip listener is added only after the box animation wait, so early taps do nothing.
        btn_click.onClick.AddListener(DoubleClickSkip);
        for (int i = 0; i < itemDatas.Count; i++)
        {
            if (isSkip)
            {
                // After a skip, the loop waits one second for the fire-and-forget animations, then
                // stops.
                await Awaiters.Seconds(1);
                break;
            }
            // Here curIndex equals i, so listeners are removed as the last item starts. With 3
            // items that happens at i = 2, which leaves nothing to skip.
            if (curIndex == itemDatas.Count - 1)
            {
                btn_click.onClick.RemoveAllListeners();
            }
            curIndex++;
            await ShowParticleAttractor(items[i]);
        }
        await Awaiters.Seconds(0.4f);//wait all animation complete
        DOTween.Kill("RewardShop");
        GContext.Publish(new ShowData(game.RewardType.Destroy));
    }

    public void Show(int id, List<RewardItemNew> rewardItems)
    {
        items = rewardItems;
        for (int i = 0; i < boxGo.Count; i++)
        {
            boxGo[i].gameObject.SetActive(false);
        }
        Quality = 0;
        Item data = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(id);
        if (data != null)
        {
            // Table quality 1 maps to box0, and anything above 4 clamps to box3. For example,
            // quality 6 gives 5, which clamps to 3.
            Quality = data.Quality - 1;
            if (Quality > 3)
            {
                Quality = 3;
            }
        }
        boxGo[Quality].gameObject.SetActive(true);
        GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
        var count = items.Count;
        for (int i = 0; i < count; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        // itemDatas.Count must be from 1 to 9, and items must hold at least that many entries.
        var list = posList[itemDatas.Count - 1];
        for (int i = 0; i < itemDatas.Count; i++)
        {

            items[i].transform.SetParent(list[i]);
            items[i].transform.localPosition = Vector3.zero;
        }
    }
}
