/*
 * Shows the tooltip for one aquarium slot's fish. SetData resolves the tables and managers, caches
 * the slot's hatch time, injury time and reward multiplier, and precomputes the reward for a fully
 * grown batch. UpdateBar takes a current time, derives the effective growth hours, and switches
 * the widgets between the killed, sold, injured, fully grown and growing states, filling the bars,
 * remaining-time texts and current/maximum cash. SetData must run before UpdateBar, because
 * UpdateBar reads every field SetData fills. UpdateBar returns false for killed or sold slots and
 * true otherwise.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AquariumFishTips : MonoBehaviour,IAquariumTips
{
    public Image icon;
    public Image tag_fish;
    public TMP_Text text_name;
    public Image bar;
    public Image bar_hurt;
    public TMP_Text text_time;
    public GameObject recoverting;
    public TMP_Text text_time2;
    
    public GameObject killed;
    public GameObject sold;
    public TMP_Text text_killed;
    
    public GameObject text_max;
    public Button btn_speedup;
    public Button btn_sell;
    public TMP_Text text_cash;
    public GameObject mutated;
    public TMP_Text fishcard;
    
    AquariumSlotData slotData;
    Item item;
    FishData fishData;
    AquariumSlot aquariumSlot;
    AquariumFish aquariumFish;
    AquariumManager AM;
    cfg.Tables _tables;
    DateTime StartTime;
    float injuryH;
    float allRewardCount;
    float baseRewardCount;
    float WeightIncEvent;
    public void SetActive(bool value)
    {
        this.gameObject.SetActive(value);
    }
    
    public void SetData(AquariumSlot aquariumSlot)
    {
        AM = (GContext.container).Resolve<AquariumManager>();
        _tables = (GContext.container).Resolve<cfg.Tables>();
        this.aquariumSlot = aquariumSlot;
        slotData = aquariumSlot.slotData;
        item = _tables.TbItem.GetOrDefault(slotData.fishItemID);
        fishData = _tables.TbFishData.GetOrDefault(item.RedirectID);
        aquariumFish = _tables.TbAquariumFish.GetOrDefault(slotData.aquariumFishID);
        StartTime = slotData.FishHatchTime();
        injuryH = slotData.injuryGrowthTime;
        mutated.SetActive(slotData.mutants > 0);
        text_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
        (GContext.container).Resolve<IUIService>().SetImageSprite(tag_fish, "icon_fish_rate_tag_"+item.Quality);
        (GContext.container).Resolve<IUIService>().SetImageSprite(icon, item.Icon);
        PlayerData playerData = (GContext.container).Resolve<PlayerData>();
        // The weight table is read at aquariumFishID-1, so ID 1 reads element 0.
        float islotData= (GContext.container).Resolve<AquariumManager>().GetWeightMag()[slotData.aquariumFishID-1];
        fishcard.text=LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_40", islotData.ToPercentageString());//水箱(aquariumFish.FishName)的重量加成+(islotData)%
        // Example: a tank bonus of 0.1, a cash benefit of 0.2 and an aquarium cash benefit of 0
        // give 1.1 * 1.2 * 1 = 1.32.
        WeightIncEvent= (1 + islotData) * (1 + playerData.benefitsCashMag) * (1 +playerData.benefitsAquariumCashMag);//当前一条鱼的所有成长阶段重量系数，不包括恢复时间返回的系数
        
        baseRewardCount = slotData.allCash;
        allRewardCount = 0;
        // The first `mutants` fish of the fishMQ count get both mutant bonuses and the rest get
        // the normal growth bonus. Example: 3 fish, 1 mutant, base 100, multiplier 1, mutant
        // growth 0.5, mutant extra 0.2, growth 0.3 gives 180 + 130 + 130 = 440.
        int i = slotData.fishMQ;
        for (int j = 0; j < i; j++)
        {
            if (slotData.mutants > j)
            {
                allRewardCount += baseRewardCount *WeightIncEvent *
                                  (1 + aquariumFish.MutantGrowthExtraSoldReward) *
                                  (1 + aquariumFish.MutantExtraSoldReward);
            }
            else
            {
                allRewardCount += baseRewardCount *WeightIncEvent* (1 + aquariumFish.GrowthExtraSoldReward);
            }
        }
        UpdateBar(ZZTimeHelper.UtcNow());
    }
    public bool UpdateBar(DateTime dateTime)
    {
        // Effective growth is the real hours since hatching, plus hours gained from speed-ups,
        // minus hours spent recovering.
        float growthH =
            (float)(dateTime - StartTime).TotalHours + slotData.accelerationGrowth - slotData.allRecoveryTime;
        // These lines reset every widget to the growing layout, and each state below then
        // overrides only what differs.
        bar_hurt.gameObject.SetActive(false);
        text_time.gameObject.SetActive(true);
        recoverting.gameObject.SetActive(false);
        text_max.gameObject.SetActive(false);
        btn_speedup.gameObject.SetActive(true);
        btn_sell.gameObject.SetActive(false);
        killed.SetActive(false);
        sold.SetActive(false);
        float injuryRate = 1;
        if (aquariumSlot.slotState==5)         //鱼已经被杀死
        {
            bar.transform.parent.gameObject.SetActive(false);
            killed.SetActive(true);
            btn_speedup.gameObject.SetActive(false);
            text_time.gameObject.SetActive(false);
            AquariumResultData aquariumResult = AM.data.aquariumResultDatas[slotData.index];
            text_killed.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_42", aquariumResult.displayName);
            // A killed slot shows zero earned out of the precomputed full reward.
            text_cash.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_26", string.Format("{0}/{1}", 0,ConvertTools.GetNumberString2((int)allRewardCount)));
            return false;
        }
        if( aquariumSlot.slotState==4)         //鱼已经卖出
        {
            bar.transform.parent.gameObject.SetActive(false);
            sold.SetActive(true);
            btn_speedup.gameObject.SetActive(false);
            text_time.gameObject.SetActive(false);
            text_cash.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_26", ConvertTools.GetNumberString2(slotData.cash)+"/"+ConvertTools.GetNumberString2((int)allRewardCount));
            return false;
        }
        bar.transform.parent.gameObject.SetActive(true);
        // This rate is the fraction of growth time reached and can go above 1 once the fish has
        // passed full growth.
        injuryRate = growthH / slotData.growthTime;
        bar.fillAmount =1;
        if (injuryH > growthH) //鱼受伤了
        {
            text_time.gameObject.SetActive(false);
            recoverting.gameObject.SetActive(true);
            bar_hurt.gameObject.SetActive(true);
            // The red bar shows the recovery hours still left (injuryH - growthH) as a fraction of
            // recoveryTime, and the growth bar is emptied below.
            bar_hurt.fillAmount = (injuryH - growthH) / slotData.recoveryTime;
            
            int sec2 = (int)((injuryH - growthH) * 3600);
            TimeSpan time2 = new TimeSpan(0, 0, sec2);
            text_time2.text = ConvertTools.ConvertTime2(time2);
            if (injuryH / slotData.growthTime > 1)
            {
                // Example: growthTime 10, injuryH 12 and growthH 9 leave 3 hours of recovery, so
                // the rate becomes 1 - 3/10 = 0.7.
                injuryRate = 1 - (injuryH - growthH) / slotData.growthTime;
            }

            bar.fillAmount = 0;
        }
        else if (growthH >= slotData.growthTime)
        {
            text_time.gameObject.SetActive(false);
            text_max.gameObject.SetActive(true);
            btn_speedup.gameObject.SetActive(false);
            btn_sell.gameObject.SetActive(true);
                
            injuryRate = 1;
            
        }
        else
        {
            bar.fillAmount = growthH / slotData.growthTime; 
        }
        if (injuryRate < 1)
        {
            // Remaining seconds are growthTime * (1 - rate) * 3600. For example, 10 hours at rate
            // 0.7 gives 10800 seconds, which is 3 hours.
            int sec = (int)(slotData.growthTime * (1-injuryRate) *3600);
            TimeSpan time = new TimeSpan(0, 0, sec);
            
            text_time.text = ConvertTools.ConvertTime2(time);
        }
        
        float injuryRateclampRate = injuryRate;
        // Only the upper bound is clamped. A negative rate passes through and lowers the growth
        // bonus below.
        if (injuryRateclampRate > 1)
        {
            injuryRateclampRate = 1;
        }

        int fishQ = slotData.fishMQ;
        if (injuryH > growthH) //鱼受伤了
        {
            //数量/死亡数量
            fishQ -= GContext.container.Resolve<AquariumManager>().data.aquariumHurtDatas[slotData.index].fishLQ;
            if (fishQ <= 0)
            {
                fishQ = 1;
            }
        }
        float currentRewardCount = 0;
        for (int i = 0; i < fishQ; i++)
        {
            if (slotData.mutants > i)
            {
                // This uses the same formula as allRewardCount, except that only the growth bonus
                // is scaled by the clamped rate. At rate 1 the loop reproduces the full reward for
                // the counted fish.
                currentRewardCount += baseRewardCount * (1 + aquariumFish.MutantExtraSoldReward) *
                     (1 + aquariumFish.MutantGrowthExtraSoldReward * injuryRateclampRate)*WeightIncEvent;
            }
            else
            {
                currentRewardCount += baseRewardCount *  (1 + aquariumFish.GrowthExtraSoldReward * injuryRateclampRate)* WeightIncEvent;
            }
        }
        // Both sums are truncated to int before formatting as current/maximum.
        text_cash.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_26", ConvertTools.GetNumberString2((int)currentRewardCount)+"/"+ ConvertTools.GetNumberString2((int)allRewardCount));
        return true;
    }

}
