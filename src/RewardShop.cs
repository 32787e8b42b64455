/*
 * Plays the reward reveal after a shop purchase. Show places the item views into a slot layout
 * chosen by reward count and opens each one. It may also animate the VIP progress bar before
 * starting the fly-in sequence. OnClickClose then plays each item's close and particle fly-in one
 * at a time, while a double tap on skip sends all remaining items at once. When the sequence ends,
 * the tweens tagged RewardShop are killed and a Destroy ShowData is published. itemDatas must be
 * filled before Show, and items needs at least as many entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using cfg;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameCore;
using game;
using asap.core;

public class RewardShop : MonoBehaviour
{
    public Button btnClose;
    public GameObject bg_bar;
    public Image bar;
    public TMP_Text text_bar;
    public Transform reward_layout;
    private Button btn_skip;
    private float secondClickTime;
    private bool isSkip;
    private int curIndex;
    private List<RewardItemNew> items;
    public Tables _tables;

    public List<ItemData> itemDatas = new();
    /// <summary>
    /// posList[k] holds the slot transforms under reward_layout/reward_{k+1}, so index k is the
    /// layout for k+1 rewards.
    /// </summary>
    public List<List<Transform>> posList = new();

    private void Awake()
    {
        btn_skip = transform.Find("btn_skip").GetComponent<Button>();
        btnClose = transform.Find("btn_close").GetComponent<Button>();
        bg_bar = transform.Find("bg_bar").gameObject;
        bar = transform.Find("bg_bar/bar").GetComponent<Image>();
        text_bar = transform.Find("bg_bar/text_progress").GetComponent<TMP_Text>();
        reward_layout = transform.Find("reward_layout").GetComponent<Transform>();
        // Nine layouts, reward_1 through reward_9, so at most nine rewards can be placed.
        for (int i = 1; i < 10; i++)
        {
            var tempList = new List<Transform>();
            var parent = reward_layout.Find($"reward_{i}");
            int count = parent.childCount;
            for (int j = 0; j < count; j++)
            {
                tempList.Add(parent.GetChild(j));
            }

            posList.Add(tempList);
        }

        _tables = GContext.container.Resolve<Tables>();
    }

    /// <summary>
    /// A tap within one second of the recorded tap triggers the skip, otherwise the tap time is
    /// recorded. Example: taps at 3.0 and 3.8 skip, while taps at 3.0 and 4.5 only move the mark to
    /// 4.5.
    /// </summary>
    private void DoubleClickSkip()
    {
        if (Time.time <= secondClickTime + 1)
        {
            OnClickSkip();
            return;
        }

        secondClickTime = Time.time;
    }

    /// <summary>
    /// Removing the listener makes further taps do nothing, and isSkip stops the running loop.
    /// Fly-ins from curIndex onward start without being awaited, so they play together. curIndex
    /// already points past the item that is currently animating, so that item is not started twice.
    /// </summary>
    private void OnClickSkip()
    {
        btn_skip.onClick.RemoveAllListeners();
        isSkip = true;
        for (int i = curIndex; i < itemDatas.Count; i++)
        {
            _ = ShowParticleAttractor(items[i]);
        }
    }

    /// <summary>
    /// Drives the whole reveal. It waits one second for the open animations, then checks isSkip
    /// before awaiting each item's close and fly-in.
    /// </summary>
    private async void OnClickClose()
    {
        await Awaiters.Seconds(1);
        curIndex = 0;
        isSkip = false;
        btn_skip.onClick.AddListener(DoubleClickSkip);
        for (int i = 0; i < itemDatas.Count; i++)
        {
            if (isSkip)
            {
                // After a skip, this waits one second for the unawaited fly-ins before leaving the
                // loop.
                await Awaiters.Seconds(1);
                break;
            }

            // curIndex equals i here, so on the last item the skip listener is removed because
            // nothing would be left to skip.
            if (curIndex == itemDatas.Count - 1)
            {
                btn_skip.onClick.RemoveAllListeners();
            }

            curIndex++;
            await ShowParticleAttractor(items[i]);
        }

        // Killing by the RewardShop id also stops any VIP bar tweens still running before this
        // view is destroyed.
        await Awaiters.Seconds(0.4f);
        DOTween.Kill("RewardShop");
        GContext.Publish(new ShowData(RewardType.Destroy));
    }

    private async Task ShowParticleAttractor(RewardItemNew rewardItemNew)
    {
        // The close must finish before the fly-in starts.
        await rewardItemNew.PlayClose(); //关闭reward的item
        await rewardItemNew.ParticleAttractor(); //播放飞入
    }

    public void Show(bool isVIP, List<RewardItemNew> rewardItems)
    {
        // Clears listeners left from a previous run. OnClickClose adds the double-tap listener
        // after its first delay.
        btn_skip.onClick.RemoveAllListeners();
        items = rewardItems;
        GContext.Publish(new VibrationData(HapticTypes.HeavyImpact));
        bg_bar.SetActive(isVIP);
        if (isVIP)
        {
            var vipChangeData = GContext.container.Resolve<PlayerShopData>().vipChangeData;
            if (vipChangeData != null)
            {
                // Finds the level the total score falls in by summing per-level thresholds.
                // Example: with thresholds 100, 200, 300 and a total of 250, the sums are 100 then
                // 300. Since 250 < 300 at i=1, nextLevel is 1 and nextVipScore is 250-300+200 =
                // 150. If the total reaches the full sum, the last level and its full threshold
                // are kept.
                var vipDatas = _tables.TbVipLevel.DataList;
                int levelScoreSum = 0;
                int curLevel = vipChangeData.curLevel;
                int curVipScore = vipChangeData.curVipScore;
                int allScore = vipChangeData.vipAllScore;
                int nextLevel = vipDatas.Count - 1;
                int nextVipScore = vipDatas[^1].LevelScore;
                for (int i = 0; i < vipDatas.Count; i++)
                {
                    levelScoreSum += vipDatas[i].LevelScore;
                    if (allScore < levelScoreSum)
                    {
                        nextVipScore = allScore - levelScoreSum + vipDatas[i].LevelScore;
                        nextLevel = i;
                        break;
                    }
                }

                var curVipData = _tables.TbVipLevel.DataList[curLevel];
                text_bar.text = curVipScore + "/" + curVipData.LevelScore;
                bar.fillAmount = (float)curVipScore / curVipData.LevelScore;
                // On the same level, the score tweens straight to the target over one second.
                // Otherwise the current bar fills to full in half a second, then resets to zero
                // and fills the next level's bar. Only one level-up is animated even if several
                // were gained.
                if (curLevel == nextLevel)
                {
                    DOTween.To(() => curVipScore, x => curVipScore = x, nextVipScore, 1f)
                        .OnUpdate(() =>
                        {
                            text_bar.text = curVipScore + "/" + curVipData.LevelScore;
                            bar.fillAmount = (float)curVipScore / curVipData.LevelScore;
                        })
                        .SetId("RewardShop");
                }
                else
                {
                    DOTween.To(() => curVipScore, x => curVipScore = x, curVipData.LevelScore, 0.5f)
                        .OnUpdate(() =>
                        {
                            text_bar.text = curVipScore + "/" + curVipData.LevelScore;
                            bar.fillAmount = (float)curVipScore / curVipData.LevelScore;
                        })
                        .OnComplete(() =>
                        {
                            var nextVipData = _tables.TbVipLevel.DataList[nextLevel];
                            text_bar.text = "0/" + nextVipData.LevelScore;
                            bar.fillAmount = 0;
                            curVipScore = 0;
                            DOTween.To(() => curVipScore, x => curVipScore = x, nextVipScore, 0.5f)
                                .OnUpdate(() =>
                                {
                                    text_bar.text = curVipScore + "/" + nextVipData.LevelScore;
                                    bar.fillAmount = (float)curVipScore / nextVipData.LevelScore;
                                }).SetId("RewardShop");
                        })
                        .SetId("RewardShop");
                }
            }

            // Cleared so the VIP change animates only once.
            GContext.container.Resolve<PlayerShopData>().vipChangeData = null;
        }

        // All item views are hidden first, and only the first itemDatas.Count are reactivated, so
        // any extra views stay hidden.
        int itemCount = items.Count;
        for (int i = 0; i < itemCount; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        // itemDatas must hold between one and nine entries, since its count minus one picks the
        // layout.
        var curPosList = posList[itemDatas.Count - 1];
        for (var i = 0; i < itemDatas.Count; i++)
        {
            items[i].transform.SetParent(curPosList[i]);
            items[i].transform.localPosition = Vector3.zero;
            items[i].gameObject.SetActive(true);
            items[i].SetRewardPopupData(itemDatas[i]);
            items[i].PlayOpen();
        }

        // Not awaited, so Show returns while the sequence runs.
        OnClickClose();
    }
}
