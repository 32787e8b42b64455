/*
 * Drives one reward tile in the newer reward popups. It shows the item's icon or card or rod art,
 * a quality light and a formatted amount, and can play a particle effect that flies the icon
 * toward a resource counter. The SetData overloads reset the tile's shared state (item, id,
 * showDropID, count) that OnClick and ParticleAttractor later read. ParticleAttractor publishes
 * ResAddEvent either after the effect or, on most fallback paths, right away. OnDestroy clears
 * isEnable so that an effect still awaiting can stop before it touches this object again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using Coffee.UIExtensions;
using GameCore;
using game;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// 奖励物品 新版本专用
/// </summary>
public class RewardItemNew : MonoBehaviour {
    public Button btn_click;
    public Animation ani;
    public Image bgLight;
    public Image icon;
    public Image icon_card;           //奖励历险卡
    public Image icon_card_logo;      //奖励历险卡logo
    public Image icon_card_num;       //奖励历险卡num
    public Image icon_rod;            //奖励历险鱼竿
    public TMP_Text text_num;
    public TMP_Text text_title;
    public GameObject received;       //已领取状态 EventPrizeStatusEnum
    public CanvasGroup canvasGroup;
    public Transform reward_show;
    /// <summary>
    /// A secondary slot used for a converted reward; it is activated only when the ItemData carries
    /// an exchange with a positive count.
    /// </summary>
    public RewardItem transfer;
    [HideInInspector]
    public int id;
    private float count;
    private cfg.Item item;
    private UIParticleAttractor uIParticleAttractor;
    /// <summary>
    /// Holds a drop id for tiles built by SetDropIcon; a value of -1 or 0 means OnClick shows no
    /// drop tip.
    /// </summary>
    private int showDropID = -1;               //dropid 
    private Tables _tables => GContext.container.Resolve<Tables>();
    /// <summary>
    /// Finds the child lazily and stores it in reward_show, which is why ParticleAttractor can use
    /// the field directly after checking this property.
    /// </summary>
    private Transform RewardShow {
        get {
            if (reward_show == null)
                reward_show = transform.Find("reward_show");
            return reward_show;
        }
    }

    private void InitPanel() {
        canvasGroup = GetComponent<CanvasGroup>();
        btn_click = GetComponent<Button>();
        ani = GetComponent<Animation>();
        bgLight = transform.Find("light").GetComponent<Image>();
        reward_show = transform.Find("reward_show");
        icon = transform.Find("icon").GetComponent<Image>();
        icon_card = transform.Find("icon_card").GetComponent<Image>();
        icon_card_logo = transform.Find("icon_card/logo").GetComponent<Image>();
        icon_card_num = transform.Find("icon_card/num").GetComponent<Image>();
        icon_rod = transform.Find("icon_rod").GetComponent<Image>();
        text_num = transform.Find("text_num").GetComponent<TMP_Text>();
        received = transform.Find("received").gameObject;
        text_title = transform.Find("text_title").GetComponent<TMP_Text>();
    }

    private void Start() {
        btn_click.onClick.AddListener(OnClick);
    }

    // 奖励开启动画
    public void PlayOpen(bool reward_fishturntable_open = false) {
        if (reward_fishturntable_open) {
            ani.Play("reward_fishturntable_open");
        } else {
            ani.Play("reward_common_open");
        }
    }

    public void PlayOpen(string aniName) {
        ani.Play(aniName);
    }

    // 奖励关闭动画
    public async Task PlayClose() {
        ani.Play("reward_common_close");
        // Callers that await this resume 0.3 seconds after the close clip starts.
        await Awaiters.Seconds(0.3f);
    }

    // isReceived 是否领取 尺寸变小变灰
    public void SetReceived(bool _isReceived = true) {
        received.SetActive(_isReceived);
    }

    /// <summary>
    /// Cleared on destroy so that pending awaits in ParticleAttractor return before touching
    /// destroyed objects.
    /// </summary>
    private bool isEnable = true;
    private void OnDestroy() {
        if (uIParticleAttractor != null) {
            uIParticleAttractor.enabled = false;
            uIParticleAttractor.particleSystem = null;
            uIParticleAttractor = null;
        }

        isEnable = false;
    }
    
    private void OnClick() {
        // Tiles with a real item id show the item tip with the stored count; otherwise the drop
        // tip is shown only when SetDropIcon set a positive drop id.
        if(id>0) {
            GContext.container.Resolve<PlayerItemData>().ShowItemTips(id, transform,count);
        }
        else 
        {
            if(showDropID>0)
                item_sanddig_tips.Show(transform.position, showDropID);
        }
    }

    /// <summary>
    /// 设置奖励弹窗物品
    /// </summary>
    public void SetRewardPopupData(ItemData itemData, bool isCanClick = true) {
        if(itemData==null)
            return;
        
        this.SetData(itemData, isCanClick);
    }

    /// <summary>
    /// Works from the item and count stored by SetData. Type 12 items and type 7/subtype 1 items
    /// get no effect and no ResAddEvent from here.
    /// </summary>
    public async Task ParticleAttractor(bool classification = false)
    {
        var item = this.item;
        // A local copy, so the coin scaling below does not change the stored count that OnClick
        // passes to tips.
        float _count = this.count;
        if (item != null && item.Type != 12 && 
            !(item.Type == 7 && item.SubType == 1))
        {
            string fx = item.Fx;
            // Items with no configured effect, or tiles without a reward_show child, publish the
            // resource event at once so the add still happens without the animation.
            if (string.IsNullOrEmpty(fx))
            {
                GContext.Publish(new ResAddEvent(item.ID, item.Type, item.SubType));
                return;
            }
            if (RewardShow == null)
            {
                GContext.Publish(new ResAddEvent(item.ID, item.Type, item.SubType));
                return;
            }

            Transform reward_target = null;
            if (classification)
            {
                var target = _tables.TbItemShow.GetOrDefault(item.ID);
                if (target != null)
                {
                    // For this id the count is divided by ExtraCoinMag before the tier lookup, so
                    // a multiplied coin reward picks its tier from the base amount.
                    if (item.ID == 1002)
                        _count /= GContext.container.Resolve<PlayerItemData>().ExtraCoinMag(); 
                    
                    // Picks the effect tier from Count thresholds by scanning from the top. For
                    // example, with Count [10, 100] and Fx [a, b, c], a count of 50 fails 50>100
                    // and passes 50>10, giving b. A count of 5 gives a, and 500 gives c, so Fx
                    // needs one more entry than Count.
                    fx = target.Fx[0];
                    for (var i = target.Count.Count - 1; i >= 0; i--)
                    {
                        if (_count > target.Count[i])
                        {
                            fx = target.Fx[i + 1];
                            break;
                        }
                    }
                }
            }
            reward_target = reward_show.Find(fx);
            if (reward_target == null)
            {
                GContext.Publish(new ResAddEvent(item.ID, item.Type, item.SubType));
                return;
            }
            // Uses a clone, so the template child under reward_show stays unchanged for the next
            // reward.
            var ins = Instantiate(reward_target.gameObject, reward_show);
            ParticleSystem mParticleSystem = ins.transform.Find("Scale/quan03").GetComponent<ParticleSystem>();
            if (mParticleSystem != null)
            {
                reward_show.gameObject.SetActive(true);
                ins.transform.position = transform.position;
                
                // Handlers of this event may fill in Priority and uIParticleAttractorCenter during
                // Publish; if they leave Priority at -1, the event is published without the flying
                // effect.
                var data = new ParticleAttractorData() { Type = item.Type, SubType = item.SubType, Priority = -1 };
                GContext.Publish(data);
                //优先级别是UIParticleAttractorCenter高的吸引特效
                if (data.Priority > -1 && data.uIParticleAttractorCenter!=null)
                {
                    var particleSystemRenderer = mParticleSystem.GetComponent<ParticleSystemRenderer>();
                    Sprite sprite = this.icon.sprite;
                    if (sprite == null)
                        return;

                    UIParticleAttractorCenter uIParticleAttractorCenter = data.uIParticleAttractorCenter;
                    var attractor = uIParticleAttractorCenter.GetUIParticleAttractor();
                    attractor?.Clear();
                    // Stored so that OnDestroy can disable and detach the attractor if the tile
                    // dies while the effect is running.
                    this.uIParticleAttractor = attractor;
                    var texture = sprite.texture;
                    if (!this.isEnable)
                        return;
                    particleSystemRenderer.material.SetTexture("_TextureSample0", texture);
                    // Maps the material to the sprite's rectangle inside its atlas texture. For
                    // example, a 64×64 sprite at (128, 0) in a 512×512 texture gives a scale of
                    // (0.125, 0.125) and an offset of (0.25, 0).
                    particleSystemRenderer.material.SetTextureScale("_TextureSample0",
                        new Vector2(sprite.textureRect.width / texture.width, sprite.textureRect.height / texture.height));
                    particleSystemRenderer.material.SetTextureOffset("_TextureSample0",
                        new Vector2(sprite.textureRect.x / texture.width, sprite.textureRect.y / texture.height));

                    mParticleSystem.Clear();
                    var mainModule = mParticleSystem.main;
                    int maxParticles = mainModule.maxParticles;
                    // Small rewards emit one particle per unit. For example, a count of 5 with a
                    // maxParticles of 30 limits the system to 5, while larger counts keep the
                    // configured maximum.
                    if (_count < maxParticles)
                    {
                        int num = (int)_count;
                        mainModule.maxParticles = num;
                    }

                    ins.SetActive(true);
                    if (attractor != null)
                    {
                        attractor.particleSystem = mParticleSystem;
                        attractor.enabled = true;
                    }

                    // The resource event fires 0.8 seconds in, while particles are still in
                    // flight, and the attractor is released 1.2 seconds after that. Each wait is
                    // followed by an isEnable check in case the tile was destroyed meanwhile.
                    await Awaiters.Seconds(0.8f);
                    if(!this.isEnable)
                        return;
                    GContext.Publish(new ResAddEvent(item.ID, item.Type, item.SubType));
                    await Awaiters.Seconds(1.2f);
                    if(!this.isEnable)
                        return;
                    // Clears the attractor only if it still points at this effect's particle
                    // system, so a newer effect that has taken over the same attractor is left
                    // running.
                    if (attractor != null && attractor.particleSystem == mParticleSystem)
                    {
                        attractor.Clear();
                        attractor.enabled = false;
                    }
                }
                else
                {
                    GContext.Publish(new ResAddEvent(item.ID, item.Type, item.SubType));
                }
            }

            UnityEngine.Object.Destroy(ins);
        }
    }

    /// <summary>
    /// 设置奖励物品 isCanClick 长按查看描述
    /// </summary>
    public void SetData(ItemData itemData , bool isCanClick = true, bool abbr = false, bool forceLight = false) {
        // Resolves the config row first; an unknown id leaves the tile exactly as it was.
        item = _tables.GetItemData(itemData.id);
        
        if (item == null)
            return;
        
        // Type 10/subtype 11 is shown as the item whose id is collectingTargetInitTokenID in
        // FishingEventData, so its icon and name come from that item.
        if(item.Type==10 && item.SubType == 11)
        {
            int collectingTargetInitToken = GContext.container.Resolve<FishingEventData>().collectingTargetInitTokenID;
            item = _tables.TbItem.GetOrDefault(collectingTargetInitToken);
        }

        // Type 7/subtype 1 items are hidden rather than shown, which matches ParticleAttractor
        // skipping the same type.
        if (item.Type == 7 && item.SubType == 1)
        {
            gameObject.SetActive(false);
            return;
        }
        
        if (transfer != null && itemData.exchangeItemData!=null)
        {
            ExchangeItemData exchangeItemData = itemData.exchangeItemData;
            if (exchangeItemData.exchangeCount > 0)
            {
                transfer.gameObject.SetActive(true);
                transfer.SetData(exchangeItemData.exchangeId,string.Format("x{0}",exchangeItemData.exchangeCount));
            }
        }
        SetData(item, itemData.count, isCanClick, abbr, forceLight);
    }

    /// <summary>
    /// 设置奖励物品 isCanClick 长按查看描述
    /// </summary>
    public void SetData(cfg.Item item, float count = 1, bool isCanClick = false, bool abbr = false, bool forceLight = false) {
        if (item == null)
            return;
        this.item = item;
        id = item.ID;
        // Resets the drop id, so a tile reused after SetDropIcon no longer opens the drop tip.
        this.showDropID = -1;
        this.count = count;
        gameObject.SetActive(true);
        SetReceived(false);
        // Turns raycast blocking on or off through the CanvasGroup, so a non-clickable tile never
        // reaches OnClick.
        canvasGroup.blocksRaycasts = isCanClick;
        // Hides all three art variants first; the branches below turn on exactly the one that
        // applies. Card items with a subtype other than 1 or 2 end up with no art.
        icon.gameObject.SetActive(false);
        icon_card.gameObject.SetActive(false);
        icon_rod.gameObject.SetActive(false);
        if (forceLight) {
            bgLight.gameObject.SetActive(true);
        } else {
            // Unless forced, the light is visible only for type 3 with subtype 1 or 3, but its
            // sprite is set in every case.
            bgLight.gameObject.SetActive(item.Type == 3 && (item.SubType == 1 || item.SubType == 3));
            if (item.Type == ItemType.Rod && (item.SubType == 1 || item.SubType == 3)) { // 相关道具底框light_event_challange_{quality}
                GContext.container.Resolve<IUIService>().SetImageSprite(bgLight, $"light_event_challange_{item.Quality}", BasePanel.PanelName);
            } else {
                // Quality is shifted up by one and capped at 7. For example, quality 3 uses
                // light_item_4, and both 6 and 7 use light_item_7.
                int quality = item.Quality + 1 > 7 ? 7 : item.Quality + 1; // 道具底框light_item_{quality}
                GContext.container.Resolve<IUIService>().SetImageSprite(bgLight, $"light_item_{quality}", BasePanel.PanelName); 
            }
        }
        string numStr;
        if (item.Type == ItemType.Benefit) {  // 等级福利 数据是百分比
            var tip = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePanel_2", count);
            numStr = tip;
            
        } else {
            if (item.Type == ItemType.ChangeItem && (item.SubType == 4 || item.SubType == 6)) { // 道具转化 数据是百分比
                numStr = $"{count}%";
             } else if (item.Type == ItemType.FishBuff && item.SubType == 1) {
                var fishBuff = _tables.TbFishBuff.GetOrDefault(item.RedirectID);
                // The buff's CountDown is divided by 60 to show minutes; for example, 300 gives 5.
                numStr = LocalizationMgr.GetFormatTextValue("UI_COMMON_min", fishBuff.CountDown / 60);
            } else {
                // abbr selects ConvertTools.GetNumberString instead of GetNumberString2 for the
                // "x" amount.
                if (abbr) {
                    numStr = "x" + ConvertTools.GetNumberString((int)count);
                } else {
                    numStr = "x" + ConvertTools.GetNumberString2((int)count);
                }
            }
        }
        if (item.Type == ItemType.Card) {
            if (item.SubType == 1 || item.SubType == 2) {
                var uiService = GContext.container.Resolve<IUIService>();
                List<string> bgList;
                if (item.SubType == 1) {
                    // Subtype 1 takes its art list from TbFishCardDrop and subtype 2 from
                    // TbGeneralCardWeight. Index 0 is the background, 1 the logo and 2 the number,
                    // so each list needs at least three names.
                    bgList =  GContext.container.Resolve<Tables>().TbFishCardDrop.GetOrDefault(item.RedirectID).BgNameList;
                } else {
                    bgList =  GContext.container.Resolve<Tables>().TbGeneralCardWeight.GetOrDefault(item.RedirectID).BgNameList;
                }
                uiService.SetImageSprite(icon_card, bgList[0], BasePanel.PanelName);
                uiService.SetImageSprite(icon_card_logo, bgList[1], BasePanel.PanelName);
                uiService.SetImageSprite(icon_card_num, bgList[2], BasePanel.PanelName);
                icon_card.gameObject.SetActive(true);
            }
        } else {
            if (item.Type == ItemType.Rod && (item.SubType == 1 || item.SubType == 3)) {
                icon_rod.gameObject.SetActive(true);
                GContext.container.Resolve<IUIService>().SetImageSprite(icon_rod, item.Icon, BasePanel.PanelName);
            } else {
                // Both branches set the icon, but only the second reactivates text_num.
                if (item.Type == ItemType.FishBuff && item.SubType == 1) {
                    SetIcon(item.Icon);
                } else {
                    SetIcon(item.Icon);
                    text_num.gameObject.SetActive(true);
                }
            }
        }
        text_num.text = numStr;
        if (text_title != null)
            text_title.text = LocalizationMgr.GetText(item.Name_l10n_key);
    }

    public void SetIcon(string iconName) {
        icon.gameObject.SetActive(true);
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, iconName, BasePanel.PanelName);
    }

    /// <summary>
    /// 设置奖励物品 isShowTipe 控制时候是能长按显示 显示道具物品
    /// </summary>
    public void SetData(int itemId, string text, bool isShowTipe = false) {
        if(transfer!=null)
            transfer.gameObject.SetActive(false);
        
        item = null;
        // The id is stored only when tips are wanted; otherwise 0 keeps OnClick from opening an
        // item tip.
        id = isShowTipe ? itemId : 0;
        var itemData =_tables.GetItemData(itemId);
        // Makes the tile clickable regardless of isShowTipe.
        canvasGroup.blocksRaycasts = true;
        btn_click.enabled = true;
        text_num.text = text;
        if (text_title != null)
            text_title.text = LocalizationMgr.GetText(itemData.Name_l10n_key);
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, itemData.Icon, BasePanel.PanelName);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// text_num显示图标名 text_title显示文字描述 不弹tips
    /// </summary>
    public void SetData(string iconName,string textTitle, string textNum) {
        if(transfer!=null)
            transfer.gameObject.SetActive(false);
        gameObject.SetActive(true);
        // A zero id and a null item mean clicks open no item tip and ParticleAttractor does
        // nothing for this tile.
        id = 0;
        item = null;
        if (text_num)
        {
            text_num.text = textNum;
        }
        if(text_title != null)
            text_title.text = textTitle;
        icon_card.gameObject.SetActive(false);
        SetIcon(iconName);
    }

    /// <summary>
    /// 带有 显示
    /// </summary>
    public void SetDropIcon(String iconName, int showDropID)
    {
        if (transfer != null)
            transfer.gameObject.SetActive(false);
        gameObject.SetActive(true);
        id = 0;
        item = null;
        if (text_num)
        {
            text_num.text = "";
        }

        if (text_title != null)
            text_title.text = "";
            
        // Tiles built here have no item, so the drop id is the only thing OnClick can act on.
        this.showDropID = showDropID;
        canvasGroup.blocksRaycasts = true; //可点击
        btn_click.enabled = true;
        icon_card.gameObject.SetActive(false); //奖励卡片隐藏
        SetIcon(iconName);
    }
}
