using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using GameCore;
using UnityEngine;

/// <summary>
/// One of the twelve slots of the turntable (FishingTurntablePanel, TurntableInfoPopupPanel): the
/// info slot's item display, lit while the wheel passes over it, showing the reward when the wheel
/// stops on it.
/// </summary>
public class TurntableRewardItem : TurntablelInfoRewardItem
{
    /// <summary>
    /// Free turns pay out the extra drop, ticket turns the normal drop.
    /// </summary>
    public void Init(bool isFree)
    {
        int dropId = isFree ? wheelDrop.ExtraDropID : wheelDrop.DropID;
        // Drops of type 9 hide their amount on ticket turns.
        text_num.gameObject.SetActive(isFree || wheelDrop.Type != 9);
        itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(dropId);
        orignalNum = (int)itemData.count;
        UpDisplay();
    }

    /// <summary>
    /// 转盘经过时重播格子的高亮特效
    /// </summary>
    public void OnSelect()
    {
        GameObject lightGo = transform.Find("light").gameObject;
        lightGo.SetActive(false);
        lightGo.SetActive(true);
    }

    /// <summary>
    /// Opens the won item over this slot, then closes it and flies it to its counter.
    /// </summary>
    public async Task ShowReward(RewardItemNew rewardItemNew)
    {
        rewardItemNew.transform.position = transform.position;
        rewardItemNew.gameObject.SetActive(true);
        rewardItemNew.SetRewardPopupData(new ItemData(itemData.id, orignalNum * rewardMulti), false);
        rewardItemNew.PlayOpen(true);
        await Awaiters.Seconds(0.4f);
        await rewardItemNew.PlayClose();
        await rewardItemNew.ParticleAttractor();
        rewardItemNew.gameObject.SetActive(false);
    }
}
