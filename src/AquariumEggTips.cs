/*
 * Fills a hatching-details popup for one aquarium slot. SetData stores the slot, hides every
 * quality card, draws progress, then uses the egg's config row to set name, icon and quality
 * cards. UpdateBar compares elapsed plus accelerated hours with hatchTime and returns false once
 * none remain. SetData must run before UpdateBar, which reads the stored slot data.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using cfg;
using asap.core;
using GameCore;

//孵化详情弹窗
public class AquariumEggTips : MonoBehaviour, IAquariumTips
{
    public Image icon; //鱼蛋icon
    public TMP_Text text_name;//鱼蛋名字
    public Image bar;//进度条
    public TMP_Text text_time;//孵化的剩余时间
    public Button btn_speedup;//加速孵化
    /// <summary>
    /// Indexed by quality minus one, so quality 1 uses card_info[0]; qualities past the array
    /// length show no card.
    /// </summary>
    public GameObject[] card_info;

    private AquariumSlotData slotData;
    private AquariumSlot aquariumSlot;
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    public void SetData(AquariumSlot aquariumSlot)
    {
        this.aquariumSlot = aquariumSlot;
        slotData = aquariumSlot.slotData;

        //隐藏所有鱼品质的卡片
        for (int i = 0; i < card_info.Length; i++)
        {
            card_info[i].SetActive(false);
        }

        //更新孵化进度
        UpdateBar(ZZTimeHelper.UtcNow());

        //获得鱼蛋配置
        var tbAquariumEgg = GContext.container.Resolve<Tables>().TbAquariumEgg;
        var item = tbAquariumEgg.GetOrDefault(slotData.eggId);
        if (item == null)
        {
            // Name and icon then keep earlier values, and all cards stay hidden.
            return;
        }

        //获得鱼蛋id
        text_name.text = LocalizationMgr.GetText(item.Name_l10n_key);

        //获得鱼蛋icon
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, item.Icon, "");

        //获得鱼的品质
        List<int> hatch_fish_quality = item.HatchFishQuality;
        // True when the config lists more than one quality.
        bool is_single = false; //当前孵化的鱼是否有多种可能的品质 
        int HFQ_max = 1; //当前滑出的鱼的之中，可能性最大的品质
        // An empty quality list throws here.
        int HFQ_min = hatch_fish_quality[0]; //当前滑出的鱼的之中，可能性最小的品质
        if (hatch_fish_quality.Count > 1)
        {
            is_single = true;
            // Takes the last entry as the maximum; e.g. [2,3,5] shows "2～5" on cards 1, 2 and 4.
            HFQ_max = hatch_fish_quality[hatch_fish_quality.Count - 1];
        }

        for (int i = 0; i < hatch_fish_quality.Count; i++)
        {
            int index = hatch_fish_quality[i] - 1;
            if (index < card_info.Length)
            {
                card_info[index].SetActive(true);
                var text = card_info[index].transform.Find("text_fish_num").GetComponent<TMP_Text>();
                if (is_single)
                {
                    text.text = $"{HFQ_min}～{HFQ_max}";
                }
                else
                {
                    text.text = HFQ_min.ToString();
                }
                
            }
        }
    }

    /// <summary>
    /// 修改进度条，剩余颜色倒计时
    /// </summary>
    public bool UpdateBar(DateTime dateTime)
    {
        //所用时长=（当前时间-id创建时间+物品时间）
        float timeSpan = (float)(dateTime - slotData.startTime).TotalHours + (float)(slotData.accelerationHatch);
        bar.fillAmount = timeSpan / slotData.hatchTime;
        // E.g. hatchTime 2 and timeSpan 1.5 hours give 1800 seconds.
        int TSS = (int)((slotData.hatchTime - timeSpan) * 3600);//还剩余的时间s
        if (TSS <= 0)
        {
            // Leaves text_time at its last shown value.
            return false;
        }
        TimeSpan time = new TimeSpan(0, 0, TSS);
        text_time.text = ConvertTools.ConvertTime2(time);//转换为日如：12d 13：23；
        return true;
    }
}
