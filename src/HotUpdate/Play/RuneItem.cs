/*
 * Drives one rune cell in a recycled scroll list: SetData binds a RuneInfo, loads its quality
 * frame and icon through the RuneWindow, and Refresh picks a layout from the rune's level (locked
 * at 0, upgradable below maxLevel, resolve-or-full at maxLevel). Player input goes out as
 * requests: activate and upgrade both call OnRuneUpgrade, and resolve calls ResolveItem. Results
 * come back through events that OnRegister watches and OnUnRegister removes. Upgrade success and
 * failure events carry a rune id, so every cell hears them and only the matching one refreshes and
 * plays its effect.
 */
using AOT;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class RuneItem : LoopScrollCellItemDelegate
    {
        private RuneItemComponent component;
        private Vector2 posSkew = new Vector2(0, 0);
        private int upgradInterval = 1;
        private Color normalColor = new Color(0.75f, 0.3f, 0.19f);
        private Color gradColor = new Color(0.36f, 0.37f, 0.36f);
        /// <summary>
        /// Set by RuneUpgrade when material is short, then read and cleared by OnBtnTip on release,
        /// so the tip shows once per press that set it.
        /// </summary>
        private bool BtnCostNot = false;
        /// <summary>
        /// Set by RuneUpgrade when the rune is already at max level, and cleared by OnBtnTip in the
        /// same way.
        /// </summary>
        private bool RuneItemMax = false;
        /// <summary>
        /// Owner window used to load this cell's textures, fetched once per Initialize.
        /// </summary>
        private RuneWindow win;
        private int toLevel;
        
        public override void Initialize( LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            BtnCostNot = false;
            RuneItemMax = false;
            component = new RuneItemComponent(transform);
            // A press on the upgrade button runs OnBtnUpgrade, and its release runs OnBtnTip,
            // which shows any tip the press left pending.
            component.activeBtn.OnClickEvent = OnBtnActive;
            (component.upgradeBtn as S3PressButton).OnPressEvent = OnBtnUpgrade;
            component.upgradeBtn.OnClickUpEvent = OnBtnTip;
            component.txt.text = Lang.Ins.Get("MAX");
            // Refresh rewrites upgradeTxt for each layout, so this is only its starting value.
            component.upgradeTxt.text = Lang.Ins.Get("升级");
            component.activeTxt.text = Lang.Ins.Get("激活");
            win = WindowManager.Ins.Get<RuneWindow>();
        }
        
        public void SetActive(bool bShow)
        {
            GameObjectUtil.SetActive(component.mTransform.gameObject, bShow);
        }
        /// <summary>
        /// Bound by SetData; Refresh and every handler below read it, so SetData must run before
        /// any of them.
        /// </summary>
        private RuneInfo runeInfo;
        

        /// <summary>
        /// Every cell watches these events globally; the handlers filter by rune id or level.
        /// </summary>
        public override void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.Rune_Upgrade_Succ, RuneUpgradeSucc);
            EventModule.Ins.WatchEvent(EventId.Rune_Upgrade_Fail, RuneUpgradeFail);
            EventModule.Ins.WatchEvent(EventId.Rune_All_Upgrade_Ok, Refresh);
            EventModule.Ins.WatchEvent(EventId.View_BagItemResolve, RuneResolveOk);
        }

        /// <summary>
        /// Removes the same handler references OnRegister added, so a cleared cell stops reacting.
        /// </summary>
        public override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Rune_Upgrade_Succ, RuneUpgradeSucc);
            EventModule.Ins.RemoveEvent(EventId.Rune_Upgrade_Fail, RuneUpgradeFail);
            EventModule.Ins.RemoveEvent(EventId.Rune_All_Upgrade_Ok, Refresh);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemResolve, RuneResolveOk);
        }

        public override void SetData(object data)
        {
            // Precondition: data is a RuneInfo, since the lines below dereference the cast result.
            runeInfo = data as RuneInfo;
            GameObjectUtil.SetActive(component.mTransform.gameObject, true);
            component.name.text = Lang.Ins.DBGet(runeInfo.db.name);

            // The frame comes from the common path chosen by quality, and the icon from the item
            // path.
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(runeInfo.db.quality), component.iconBg);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + runeInfo.db.icon, component.itemIcon);
            Refresh();
        }


        

        private void Refresh()
        {
            // Re-enables the button that RuneResolve disabled, so any refresh after a resolve
            // makes it clickable again.
            component.upgradeBtn.enabled = true;
            var mintxt = "";
            // A locked rune previews level-1 stats: an attribute of value 5 shows +5 at level 0
            // and level 1, and +15 at level 3.
            int level = runeInfo.level == 0 ? 1 : runeInfo.level;
            foreach (var attr in runeInfo.db.ATTR_AttributeStruct)
            {
                mintxt += AttrUtils.GetAttrName(attr.Key) + " +" + AttrUtils.GetAttrValueStr(attr.Key, attr.Value * level )+ "\n";
            }

            component.attrTxt.text = mintxt;
            // Shows MAX only when the level exactly equals maxLevel.
            component.lvTxt.text = runeInfo.db.maxLevel == runeInfo.level ? "MAX" : $"{runeInfo.level}";
            int itemCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId);
            // SucPer is a fraction, so 0.355 shows 35.50%; the max-level resolve branch overwrites
            // this text.
            component.probabilityTxt.text = Lang.Ins.Get("成功率") + string.Format("{0:F2}",runeInfo.SucPer * 100)+"%";
            // At max level the upgrade button becomes a resolve button while spare cost items
            // remain.
            if (runeInfo.level >= runeInfo.db.maxLevel)
            {
                GameObjectUtil.SetActive(component.hD, false);
                GameObjectUtil.SetActive(component.mask.gameObject, false);

                // With no spare cost items, only the full marker shows.
                if (itemCount == 0)
                {
                    GameObjectUtil.SetActive(component.upgradeBtn.gameObject, false);
                    GameObjectUtil.SetActive(component.fullIma.gameObject, true);
                    GameObjectUtil.SetActive(component.cost.gameObject, false);
                    GameObjectUtil.SetActive(component.probabilityTxt.gameObject, false);
                }
                else
                {
                    GameObjectUtil.SetActive(component.upgradeBtn.gameObject, true);
                    GameObjectUtil.SetActive(component.hD, true);
                    GameObjectUtil.SetActive(component.fullIma.gameObject, false);
                    GameObjectUtil.SetActive(component.cost.gameObject, true);
                    GameObjectUtil.SetActive(component.probabilityTxt.gameObject, true);
                    component.upgradeBtn.SetDefault();
                    component.upgradeTxt.text = Lang.Ins.Get("分解") ?? "";
                    component.probabilityTxt.text = Lang.Ins.Get("分解多余符印") ?? "";
                    // Shows the held count over 0 because nothing more is needed; for example, 4
                    // spare items show an orange 4/0.
                    component.costTxt.text = $"<color=#FF8E32>{itemCount}</color>/0";
                }
            }
            else if (runeInfo.level > 0)
            {
                GameObjectUtil.SetActive(component.fullIma.gameObject, false);
                GameObjectUtil.SetActive(component.mask.gameObject, false);
                GameObjectUtil.SetActive(component.cost.gameObject, true);
                GameObjectUtil.SetActive(component.upgradeBtn.gameObject, true);
                GameObjectUtil.SetActive(component.probabilityTxt.gameObject, true);
                component.costTxt.text = $"{itemCount}/{runeInfo.CostNum}";
                component.upgradeTxt.text = Lang.Ins.Get("升级")??"";
                // The cost reads held/needed: 3/5 greys the button and hides hD, while 5/5 or more
                // enables it.
                if (itemCount >= runeInfo.CostNum)
                {
                    component.upgradeBtn.SetDefault();
                    GameObjectUtil.SetActive(component.hD, true);
                }
                else
                {
                    component.upgradeBtn.SetGray();
                    GameObjectUtil.SetActive(component.hD, false);
                }
            }
            else if (runeInfo.level == 0)
            {
                GameObjectUtil.SetActive(component.fullIma.gameObject, false);
                GameObjectUtil.SetActive(component.mask.gameObject, true);
                GameObjectUtil.SetActive(component.cost.gameObject, false);
                GameObjectUtil.SetActive(component.upgradeBtn.gameObject, false);
                GameObjectUtil.SetActive(component.probabilityTxt.gameObject, false);
                // The locked layout masks the card, and only the activation button's state
                // changes: it is grey while held items are below CostNum.
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId) >= runeInfo.CostNum)
                {
                    component.activeBtn.SetDefault();
                    GameObjectUtil.SetActive(component.ActiveBtnHDI, true);
                }
                else
                {
                    component.activeBtn.SetGray();
                    GameObjectUtil.SetActive(component.ActiveBtnHDI, false);
                }
            }
            
            
        }

        #region 升级成功失败;

        /// <summary>
        /// Played only when the success event matches this rune's id.
        /// </summary>
        private void PlayEfect()
        {
          
            EffectUtils.PlayEffect(2100024, component.effect.transform, Vector3.zero, null, null);
        }

        /// <summary>
        /// Played only when the failure event matches this rune's id.
        /// </summary>
        private void playFEfect()
        {
            EffectUtils.PlayEffect(2100080, component.effect.transform, Vector3.zero, null, null);
        }

        #endregion

      
        
        /// <summary>
        /// 卡片翻转的动效
        /// </summary>
        public void DoOverTurn()
        {
            EffectUtils.PlayEffect(2100023,component.mTransform,Vector2.zero);
            // Turns the info panel edge-on about X in 0.2s, then snaps it edge-on about Y and
            // turns it back to zero in another 0.2s, so the card appears to flip over 0.4s.
            component.info.transform.DOLocalRotate(new Vector3(90,0,0), 0.2f).OnComplete((() =>
            {
                component.info.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
                component.info.transform.DOLocalRotate(Vector3.zero, 0.2f);
            }));
        }

        #region 按钮事件
        /// <summary>
        /// Activation sends the same request as an upgrade, aimed at a level-0 rune; a shortfall
        /// opens the item-lack tip instead.
        /// </summary>
        private void OnBtnActive()
        {
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId) < runeInfo.CostNum)
            {
                TipsUtils.OpenCommonItemLackTips(runeInfo.costId, Lang.Ins.Get("{0}不足，无法激活"));
                return;
            }
            BaseRequester<RuneRequester>.Ins.OnRuneUpgrade(runeInfo.id);
        }

        private void OnBtnfastUpgrade()
        {
            if (runeInfo.level < runeInfo.db.maxLevel)
            {   RuneUpgrade();
            }
        }

        private void OnPointerDown()
        {
            upgradInterval = 1;
        }
        /// <summary>
        /// Runs on release of the upgrade button and shows each tip flagged during the press,
        /// clearing each flag after its tip.
        /// </summary>
        private void OnBtnTip()
        {
            if (BtnCostNot)
            {
                TipsUtils.OpenLangTips("材料不足");
                BtnCostNot = false;
            }

            if (RuneItemMax)
            {
                TipsUtils.OpenLangTips("当前符印已满级");
                RuneItemMax = false;
            }
        }
        /// <summary>
        /// At max level a press resolves spare cost items instead of upgrading.
        /// </summary>
        private void OnBtnUpgrade()
        {
            if (runeInfo.level >= runeInfo.db.maxLevel)
            {
                RuneResolve();
                return;
            }
            RuneUpgrade();
            
        }
        
        /// <summary>
        /// Material is checked before level; a failed check only sets a flag, and the tip waits for
        /// the release.
        /// </summary>
        private void RuneUpgrade()
        {
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId) < runeInfo.CostNum)
            {
                BtnCostNot  = true;
                return;
            }
            if (runeInfo.level >= runeInfo.db.maxLevel)
            {
                RuneItemMax = true;
                return;
            }

            BaseRequester<RuneRequester>.Ins.OnRuneUpgrade(runeInfo.id);
        }
        
        /// <summary>
        /// Resolves every bag slot holding the cost item at once; the button stays disabled until
        /// the next Refresh, which the View_BagItemResolve handler triggers.
        /// </summary>
        private void RuneResolve()
        {
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(runeInfo.costId) == 0)
                return;
            BaseRequester<ItemRequester>.Ins.ResolveItem(
                ManagedSingleton<BagData>.Ins.GetBagAllIdx(runeInfo.costId), BagType.bag);
            component.upgradeBtn.enabled = false;
        }

        #endregion

        #region 升级成功失败

        /// <summary>
        /// data must be the rune id as a boxed int; ids belonging to other cells are ignored.
        /// </summary>
        private void RuneUpgradeSucc(object data)
        {
            if ((int)data != runeInfo.id)
                return;
            Refresh();
            PlayEfect();
        }

        private void RuneUpgradeFail(object data)
        {
            if ((int)data != runeInfo.id)
                return;
            Refresh();
            playFEfect();
        }

        /// <summary>
        /// The resolve event carries no rune filter, so only max-level cells, the ones that can
        /// resolve, refresh.
        /// </summary>
        private void RuneResolveOk()
        {
            if (runeInfo.level < runeInfo.db.maxLevel)
                return;
            Refresh();
        }

        #endregion

        /// <summary>
        /// Releases any held press so it does not carry over to the next data bound to this
        /// recycled cell.
        /// </summary>
        public override void OnClear()
        {
            base.OnClear();
            (component.upgradeBtn as S3PressButton).ForcePressUp();
        }
    }
}
