/*
 * Steps through a reward list one item per press of btn_next, showing each item in rewardNew,
 * lighting one entry of _lights by comparing its count with TbItemShow thresholds, and animating
 * the counter that NumPlay assigns to items 1001, 1002 or 1005. Init seeds the three counters from
 * PlayerData and the items' curCount, then SetData shows the item at curIndex and advances it.
 * While enabled, the component listens for ResAddEvent and starts a counter tween only when the
 * event id equals the current item. Closing after the last item publishes a ShowData Destroy
 * event, either at once or from SetData once its attractor animation ends; btn_all hands the whole
 * list to RewardNormal.
 */
using cfg;
using DG.Tweening;
using game;
using Game;
using GameCore;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
public class RewardNormal1 : MonoBehaviour
{
    public RewardNormal reward;

    public Button btn_next = null;
    public Button btn_all = null;

    /// <summary>
    /// Index of the next item to show; SetData reads it and then increments it, so after the last
    /// item it equals allCount.
    /// </summary>
    int curIndex;
    public RewardItemNew rewardNew;
    public RewardItemNew rewardNewShow;
    public GameObject receive = null;
    public TMPro.TMP_Text text_gold = null;
    public TMPro.TMP_Text text_energy = null;
    public TMPro.TMP_Text txt_diamond = null;
    public TMPro.TMP_Text text_title = null;
    public float showTime = 0.3f;
    public GameObject[] _lights;
    private int allCount;
    private List<ItemData> itemDatas;
    private ItemData curItemData;
    private int Energy;
    private int curDiamond;
    private ulong Gold;
    /// <summary>
    /// Set when SetData has finished, including any attractor animation; until then a close press
    /// is only recorded in isClickClose.
    /// </summary>
    private bool isClose;
    private bool isClickClose;
    private bool text_title_restore;

    private IDisposable disposable;
    void Start()
    {
        btn_next.onClick.AddListener(OnClickNext);
        btn_all.onClick.AddListener(OnClickAll);
    }

    private void OnEnable()
    {
        // Subscribed on enable and disposed in OnDisable, so events arriving while this view is
        // hidden start no counter tween.
        disposable = GContext.OnEvent<ResAddEvent>().Subscribe((x) =>
        {
            NumPlay(x.id);
        });
    }

    public void InitRestore(List<ItemData> dropItems)
    {
        text_title_restore = true;
        text_title.text = LocalizationMgr.GetText("UI_RewardPopupPanel_9");
        Init(dropItems);
    }
    public void InitAsync(List<ItemData> itemDatas)
    {
        text_title_restore = false;
        text_title.text = LocalizationMgr.GetText("UI_FishingRewardPanel_101002");
        Init(itemDatas);
    }

    public void Init(List<ItemData> itemDatas)
    {
        this.itemDatas = itemDatas;
        // PlayerData values are only defaults here: ShowItemCount then replaces each with the
        // curCount of a matching item in the list.
        Energy = (int)GContext.container.Resolve<PlayerData>().Energy;
        Gold = (ulong)GContext.container.Resolve<PlayerData>().gold;
        curDiamond = (int)GContext.container.Resolve<PlayerData>().diamond;
        ShowItemCount();
        text_energy.text = ConvertTools.GetNumberString2(Energy);
        text_gold.text = ConvertTools.GetNumberString2(Gold);
        txt_diamond.text = ConvertTools.GetNumberString2(curDiamond);
        allCount = itemDatas.Count;
        curIndex = 0;
        SetData();
    }

    private async void SetData()
    {
        // Sound suffix cycles 1 to 4 over the items: curIndex 0 plays _1, curIndex 5 plays _2.
        GContext.Publish(new EventUISound($"audio_ui_getreward_{curIndex % 4 + 1}"));
        isClickClose = false;
        isClose = false;
        curItemData = itemDatas[curIndex];
        rewardNew.SetData(curItemData, true);
        rewardNew.PlayOpen("reward_common1_open");
        float count = curItemData.count;
        var itemShow = GContext.container.Resolve<Tables>().TbItemShow.GetOrDefault(curItemData.id);
        // Without a TbItemShow entry the second light is chosen; with one, index starts at 0.
        int index = 1;
        if (itemShow != null)
        {
            index = 0;
            if (itemShow.Id == 1002)
            {
                count /=  GContext.container.Resolve<PlayerItemData>().ExtraCoinMag();
            }
            // Scans thresholds from the top and takes one past the highest threshold the count
            // exceeds: thresholds 10 and 100 with count 50 give index 1, while count 5 keeps index
            // 0.
            for (int i = itemShow.Count.Count - 1; i >= 0; i--)
            {
                if (count > itemShow.Count[i])
                {
                    index = i+1;
                    break;
                }
            }
        }
        // Clamped so a count above every threshold lights the last entry of _lights.
        if (index >= _lights.Length)
        {
            index = _lights.Length - 1;
        }
        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].SetActive(i == index);
        }
        // Turning receive off and on again gives its components a fresh OnDisable and OnEnable for
        // each item.
        receive.SetActive(false);
        receive.SetActive(true);
       
        curIndex++;
        if (curIndex >= allCount)
        {
            btn_all.gameObject.SetActive(false);
        }
        // Only these three ids wait showTime and play the attractor; any other item marks itself
        // closable at once.
        if (curItemData.id == 1001 || curItemData.id == 1002 || curItemData.id == 1005)
        {
            await Awaiters.Seconds(showTime);
            rewardNewShow.SetData(curItemData);
            await rewardNewShow.ParticleAttractor();
            // Close was pressed during the wait, so the Destroy event is published here instead of
            // in OnClickNext.
            if (isClickClose)
            {
                GContext.Publish(new ShowData(RewardType.Destroy));
            }
        }
        isClose = true;
    }





    void NumPlay(int id)
    {
        if (id != curItemData.id)
        {
            return;
        }

        if (curItemData.id == 1002)
        {
            GoldAddAnim(curItemData.count);
        }
        else if (curItemData.id == 1001)
        {
            EnergyAddAnim(curItemData.count);
        }
        else if (curItemData.id == 1005)
        {
            DiamondAddAnim(curItemData.count);
        }
    }

    /// <summary>
    /// Tweens progress from 0 to 1 over one second after a 0.5 second delay and sets Gold to its
    /// start plus add times progress: starting at 1000 with add 500, progress 0.5 shows 1250.
    /// Killing by id first stops an earlier gold tween from also writing Gold.
    /// </summary>
    void GoldAddAnim(float add)
    {
        DOTween.Kill("text_gold");
        text_gold.text = ConvertTools.GetNumberString2(Gold);
        float progress = 0;
        ulong glod = Gold;
        DOTween.To(() => progress, x => progress = x, 1, 1).OnUpdate(() =>
        {
            Gold = glod + (ulong)(add * progress);
            text_gold.text = ConvertTools.GetNumberString2(Gold);

        }).SetDelay(0.5f).SetId("text_gold");
    }
    void EnergyAddAnim(float add)
    {
        DOTween.Kill("text_energy");
        text_energy.text = ConvertTools.GetNumberString2(Energy);
        int EndEnergy = Energy + (int)add;
        DOTween.To(() => Energy, x => Energy = x, EndEnergy, 1).OnUpdate(() =>
        {
            text_energy.text = ConvertTools.GetNumberString2(Energy);
        }).SetDelay(0.5f).SetId("text_energy");
    }
    /// <summary>
    /// Unlike gold and energy this tween has no delay, and OnComplete writes EndDiamond as the
    /// final text.
    /// </summary>
    void DiamondAddAnim(float add)
    {
        DOTween.Kill("text_diamond");
        txt_diamond.text = ConvertTools.GetNumberString2(curDiamond);
        int EndDiamond = curDiamond + (int)add;
        DOTween.To(() => curDiamond, x => curDiamond = x, EndDiamond, 1).OnUpdate(() =>
        {
            txt_diamond.text = ConvertTools.GetNumberString2(curDiamond);
        }).SetId("text_diamond").OnComplete(() =>
        {
            txt_diamond.text = ConvertTools.GetNumberString2(EndDiamond);
        });
    }

    private void ShowItemCount()
    {
        if (itemDatas != null)
        {
            for (int i = 0; i < itemDatas.Count; i++)
            {
                if (itemDatas[i].id == 1001)
                {
                    Energy = itemDatas[i].curCount;
                }
                else if (itemDatas[i].id == 1002)
                {
                    Gold = (ulong)itemDatas[i].curCount;
                }
                else if (itemDatas[i].id == 1005)
                {
                    curDiamond = itemDatas[i].curCount;
                }
            }
        }
    }


    void OnClickNext()
    {
        if (curIndex >= allCount)
        {
            receive.SetActive(false);

            if (isClose)
            {
                GContext.Publish(new ShowData(RewardType.Destroy));
            }
            else
            {
                isClickClose = true;
            }
        }
        else
        {
            SetData();
        }
    }
    /// <summary>
    /// Hides this view and gives RewardNormal the whole list, including items already shown here.
    /// </summary>
    void OnClickAll()
    {
        gameObject.SetActive(false);
        reward.gameObject.SetActive(true);
        if (text_title_restore)
        {
            reward.InitRestore(itemDatas);
        }
        else
        {
            reward.InitAsync(itemDatas);
        }
    }

    private void OnDisable()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
