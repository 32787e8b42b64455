/*
 * Animates one reward icon flying from a source position to a destination. Show chooses the visual
 * from a supplied sprite, an icon name, or a config lookup by item ID that can show a card, a rod
 * or a plain icon. It then places the object at the source, waits showDuration, tweens X, Y and
 * scale along the curves for flyDuration and can play a close animation. The returned Task
 * completes only after these waits, so callers can await the whole sequence. OnEnable hides all
 * three icon variants, so only the one SetData turns on is visible.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.AddressableAssets;

public class RewardFly : MonoBehaviour
{
    public Image icon;
    public Image icon_card; // 卡片底图
    public Image icon_card_logo; //卡片Logo
    public Image icon_card_num; //卡片数字
    public Image icon_rod;
    public TMP_Text text_num;
    public Animation ani;
    
    public AnimationCurve curveX;
    public AnimationCurve curveY;
    public AnimationCurve curveScale;
    public float flyDuration = 0.4f;
    public float showDuration = 0.5f;

    public float showTraceDelay = 0.05f;
    [SerializeField]
    private GameObject fxTrace;


    /// <summary>
    /// Animation clip names played on ani, with OUT_STASH chosen when the destination is the reward
    /// stash.
    /// </summary>
    const string IN = "rewardfly_show";
    const string OUT = "rewardfly_out";
    const string OUT_STASH = "rewardfly_out_bag";


    private void OnEnable()
    {
        icon.gameObject.SetActive(false);
        icon_card.gameObject.SetActive(false);
        icon_rod.gameObject.SetActive(false);
    }

    public async Task Show(CollectionItemFly itemFly)
    {
        text_num.text = itemFly.numStr;
        // A supplied sprite wins over an icon name, and the item ID is used only when both are
        // absent.
        if (itemFly.icon != null)
        {
            SetData(itemFly.icon);
        }
        else if (string.IsNullOrEmpty(itemFly.iconName))
        {
            SetData(itemFly.itemID);
        }
        else
        {
            SetData(itemFly.iconName);
        }

        transform.position = itemFly.sourcePos;

        // The open animation is optional, but the showDuration wait always happens.
        if (itemFly.isPlayOpen)
            ani.Play(IN);
        await Awaiters.Seconds(showDuration);
        SetText("");
        // Not awaited, so the trace effect turns on showTraceDelay seconds into the flight while
        // the tweens run.
        ShowTraceWithDelay();
        // X and Y are tweened separately so each axis can follow its own curve, which bends the
        // path.
        transform.DOMoveX(itemFly.destPos.x, flyDuration).SetEase(curveX);
        transform.DOMoveY(itemFly.destPos.y, flyDuration).SetEase(curveY);
        // Scale is chosen so the icon's width ends at targetIconSize; for example, a width of 100
        // and a target of 50 give 0.5.
        var targetIconScale = GetTargetScale(itemFly.targetIconSize);
        transform.DOScale(targetIconScale, flyDuration).SetEase(curveScale);
        await Awaiters.Seconds(flyDuration);
        if (itemFly.isPlayClose)
        {
            ani.Play(itemFly.isDestinationRewardStash ? OUT_STASH : OUT);
            // Fixed wait so the close animation plays out before the Task completes.
            await Awaiters.Seconds(0.4f);
        }
    }

    private void PlayOpen()
    {
        ani.Play("reward_common_open");
    }

    private void PlayClose()
    {
        ani.Play("reward_common_close");
    }

    private void SetData(string iconName)
    {
        icon.gameObject.SetActive(true);
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, iconName, BasePanel.PanelName);
    }
    
    private void SetData(Sprite iconSprite)
    {
        icon.gameObject.SetActive(true);
        icon.sprite = iconSprite;
    }

    private void SetText(string numStr) 
    {
        text_num.text = numStr;
    }

    private void SetData(int itemID)
    {
        // Cards and rods get their own images and return early, and every other item falls through
        // to the plain icon.
        var item = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(itemID);
        //卡牌
        if (item.Type == (int)ItemType.Virtual &&
            (item.SubType == (int)VirtualType.FishCard ||
            item.SubType == (int)VirtualType.GeneralCard))
        {
            IUIService _uiSer = GContext.container.Resolve<IUIService>();
            List<string> iconNames;
            if (item.SubType == (int)VirtualType.FishCard)
            {
                iconNames = GContext.container.Resolve<Tables>().TbFishCardDrop.GetOrDefault(item.RedirectID).BgNameList;
            }
            else
            {
                iconNames = GContext.container.Resolve<Tables>().TbGeneralCardWeight.GetOrDefault(item.RedirectID).BgNameList;
            }


            // BgNameList must hold at least three names, used in order for the background, the
            // logo and the number.
            _uiSer.SetImageSprite(icon_card, iconNames[0], BasePanel.PanelName);
            _uiSer.SetImageSprite(icon_card_logo, iconNames[1], BasePanel.PanelName);
            _uiSer.SetImageSprite(icon_card_num, iconNames[2], BasePanel.PanelName);
            icon_card.gameObject.SetActive(true);
            return;
        }
        //鱼竿
        if (item.Type == (int)ItemType.Equip &&
            (item.SubType == (int)EquipType.FishingRod
            || item.SubType == (int)EquipType.PaintRod))
        {
            icon_rod.gameObject.SetActive(true);
            GContext.container.Resolve<IUIService>().SetImageSprite(icon_rod, item.Icon, BasePanel.PanelName);
            return;
        }
        icon.gameObject.SetActive(true);
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, item.Icon, BasePanel.PanelName);
    }

    private float GetTargetScale(float targetIconSize)
    {
        // The scale is measured on the plain icon's RectTransform. Without one, the target scale
        // is 0, so the object shrinks to nothing during the flight.
        if (!icon.gameObject.TryGetComponent<RectTransform>(out var rectTransform))
        {
            Debug.Log("[RewardFly] Cannot find icon rectransform.", this);
            return 0;
        }

        return targetIconSize / rectTransform.rect.width;
    }

    private async void ShowTraceWithDelay()
    {
        await Task.Delay(TimeSpan.FromSeconds(showTraceDelay));
        fxTrace.SetActive(true);
    }
}
