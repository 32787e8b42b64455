/*
 * Works like a reward box that opens to reveal items, plus a "reward" root with a go button that
 * Show hides. Show chooses one of four box visuals by item quality and places the first
 * itemDatas.Count items into a slot group sized for that count. A box click plays the opening, and
 * OnClickClose then prepares each item, waits four seconds and sends the items off one by one, or
 * all at once on a quick second click. Pressing go instead only clears both buttons' listeners.
 * The sequence ends by killing "RewardShop" tweens and publishing a destroy message.
 */
using System;
using System.Collections.Generic;
using asap.core;
using DG.Tweening;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap;
using cfg;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class RewardBox3 : MonoBehaviour
{
    private Transform reward_layout;
    public List<ItemData> itemDatas = new List<ItemData>();
    private List<RewardItemNew> items;
    private List<List<Transform>> posList = new List<List<Transform>>();
    private List<Animation> boxGo;
    /// <summary>
    /// The parent of the go button, found under "reward".
    /// </summary>
    private GameObject btn_go_Root;
    private Button btn_go;
    private IDisposable ads;
    public Button btn_click;
    public Animation anim;
    private int Quality;
    private int packMID;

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
        // The child groups reward_1 to reward_9 fill posList[0] to posList[8], so a count of n
        // items uses posList[n - 1].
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

        btn_go_Root = transform.Find("reward").gameObject;
        btn_go = btn_go_Root.transform.Find("btn_go/btn_green").GetComponent<Button>();
    }

    private void OnEnable()
    {
        // Both buttons are cleared before adding handlers so that re-enabling does not stack them.
        btn_click.onClick.RemoveAllListeners();
        btn_click.onClick.AddListener(OnClick);

        btn_go.onClick.RemoveAllListeners();
        btn_go.onClick.AddListener(OnClickGo);
        anim.Play("RewardPopupPanel_reward_box2");
    }

    /// <summary>
    /// Clearing both buttons leaves neither the box nor the go button responsive after this.
    /// </summary>
    void OnClickGo()
    {
        btn_go.onClick.RemoveAllListeners();
        btn_click.onClick.RemoveAllListeners();

    }

    void OnClick()
    {
        btn_go.onClick.RemoveAllListeners();
        btn_click.onClick.RemoveAllListeners();
        anim.Play("RewardPopupPanel_reward_box2_open");
        // The box is picked by Quality, but the clip name always ends in 3 whatever the quality.
        boxGo[Quality].Play($"box_2_open_3");
        OnClickClose();
    }

    //double click to skip
    private float secondClickTime;
    private int curIndex;
    private bool isSkip;

    /// <summary>
    /// A click within one second of the recorded time skips. Otherwise it records the time. For
    /// example, clicks at 3.0 and 3.8 skip, while clicks at 3.0 and 4.2 do not.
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
        // curIndex already points past the item being awaited, so only the untouched items are
        // started, all together and without waiting.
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
            items[i].transform.localScale = Vector3.zero;
            items[i].SetRewardPopupData(itemDatas[i], false);
            items[i].PlayOpen(false);
        }
        // Skip clicks are wired only after this wait, so taps during the box opening are ignored.
        await Awaiters.Seconds(4);//wait box open animation
        curIndex = 0;
        isSkip = false;
        btn_click.onClick.AddListener(DoubleClickSkip);
        for (int i = 0; i < itemDatas.Count; i++)
        {
            if (isSkip)
            {
                // A skip ends the loop after a one-second pause that covers the parallel
                // animations.
                await Awaiters.Seconds(1);
                break;
            }
            // curIndex matches i here, so the skip listener is dropped before the final item.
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
        // The go button root is hidden on every Show.
        btn_go_Root.SetActive(false);
        Item data = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(id);
        Quality = 0;
        if (data != null)
        {
            // Quality 1 maps to index 0, and values above 4 clamp to 3. For example, quality 4
            // gives 3.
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
        // This needs from 1 to 9 entries in itemDatas, and at least as many entries in items.
        var list = posList[itemDatas.Count - 1];
        for (int i = 0; i < itemDatas.Count; i++)
        {

            items[i].transform.SetParent(list[i]);
            items[i].transform.localPosition = Vector3.zero;
        }
    }
}
