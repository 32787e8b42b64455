using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the twelve slots of the turntable (FishingTurntablePanel, TurntableInfoPopupPanel): shows
/// the item of its wheel drop, lights up while the wheel passes over it, and shows the reward when
/// the wheel stops on it.
/// </summary>
public class TurntableRewardItem : MonoBehaviour
{
    public WheelDrop wheelDrop;
    public int rewardMulti = 1;
    Image icon;
    TMP_Text text_num;
    GameObject lightGo;
    Image icon_card;
    Image logo;
    Image card_num;
    ItemData itemData;
    int orignalNum;

    private void Awake()
    {
        text_num = transform.Find("text_num").GetComponent<TMP_Text>();
        icon = transform.Find("icon").GetComponent<Image>();
        lightGo = transform.Find("light").gameObject;
        icon_card = transform.Find("icon_card").GetComponent<Image>();
        logo = transform.Find("icon_card/logo").GetComponent<Image>();
        card_num = transform.Find("icon_card/num").GetComponent<Image>();
    }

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

    public void UpDisplay()
    {
        text_num.text = ConvertTools.GetNumberString(orignalNum * rewardMulti);
        Item item = GContext.container.Resolve<Tables>().TbItem.Get(itemData.id);
        // Type 5 items are drawn as a layered card from the three BgNameList sprites.
        if (item.Type == 5)
        {
            IUIService ser = GContext.container.Resolve<IUIService>();
            List<string> icons;
            if (item.SubType == 1)
            {
                icons = GContext.container.Resolve<Tables>().TbFishCardDrop.GetOrDefault(item.RedirectID).BgNameList;
            }
            else
            {
                icons = GContext.container.Resolve<Tables>().TbGeneralCardWeight.GetOrDefault(item.RedirectID).BgNameList;
            }
            ser.SetImageSprite(icon_card, icons[0], BasePanel.PanelName);
            ser.SetImageSprite(logo, icons[1], BasePanel.PanelName);
            ser.SetImageSprite(card_num, icons[2], BasePanel.PanelName);
            icon_card.gameObject.SetActive(true);
            icon.gameObject.SetActive(false);
        }
        else
        {
            icon_card.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
            GContext.container.Resolve<IUIService>().SetImageSprite(icon, item.Icon, BasePanel.PanelName);
        }
    }

    /// <summary>
    /// 转盘经过时重播格子的高亮特效
    /// </summary>
    public void OnSelect()
    {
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
