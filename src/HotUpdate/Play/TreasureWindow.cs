/*
 * A full-screen window that lists the treasures of one group in a looping scroll list and shows
 * the selected treasure's three attribute rows, icons and cost. It also sends the unlock, upgrade,
 * put-on and take-off requests. OnShow picks the first group tab whose HD node has State set,
 * fills the list and turns that tab on. After that, tab switches and item clicks change curSubId
 * and curTreasureInfo, which every refresh and button handler reads. Requests change nothing on
 * screen by themselves: the view updates only when a Treasure_*_Ok event comes back carrying the
 * selected treasure's id. An upgrade effect compares the new values against the level and
 * init/factor values cached by the previous RefreshTreasureInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using System.Text.RegularExpressions;
namespace HotUpdate.Play
{
    public class TreasureWindow : DoWindow
    {
        private TreasureComponent component;
        private NormalLoopScrollCellList treasureScroll;
        private SliderToggleGroupEX sliderToogleGroup;
        /// <summary>
        /// The selected treasure, set by RefreshTreasureList and OnItemClick. Most refresh and
        /// button methods dereference it, so they assume a non-empty group was loaded at least
        /// once.
        /// </summary>
        private TreasureInfo curTreasureInfo;
        /// <summary>
        /// Built lazily on the first upgrade effect with auto-kill off, so the same sequence is
        /// restarted for each upgrade and must be killed by hand in Destroy.
        /// </summary>
        private Sequence attrUpSequence;
        /// <summary>
        /// The init and growth numbers for attribute rows 1 to 3, as of the last
        /// RefreshTreasureInfo. TreasureUpgradeEffect uses them to compute the "before" value of
        /// each row.
        /// </summary>
        private int initValue1;
        private int factorValue1;
        private int initValue2;
        private int factorValue2;
        private int initValue3;
        private int factorValue3;
        /// <summary>
        /// The treasure level captured by the last RefreshTreasureInfo. OnTreasureUpgrade runs the
        /// effect before refreshing, so at that point this still holds the pre-upgrade level.
        /// </summary>
        private int curLevel;
        /// <summary>
        /// The index of the selected group tab. It is used as the group passed to
        /// GetTreasuresByGroup, as the HD id index and as the toggle index. It stays -1 until
        /// OnShow sets it.
        /// </summary>
        private int curSubId = -1;

        public TreasureWindow()
        {
            LoadViewPrefab("Treasure/Treasure.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // This reads component, so it must run after OnInited has built it.
            areas.Add(AreaType.MainArea, component.mainArea.GetComponent<RectTransform>());
        }

        public override bool Destroy()
        {
            // The sequence exists only after the first upgrade effect, hence the null check.
            // Because auto-kill is off, skipping this would leave it alive after the window is
            // destroyed.
            if (attrUpSequence != null)
            {
                attrUpSequence.Kill();
                attrUpSequence = null;
            }

            return base.Destroy();
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new TreasureComponent(Transform);
            treasureScroll = component.treasure_scroll.GetComponent<NormalLoopScrollCellList>();
            // Each scroll cell gets its own TreasureItem logic bound to this window, and cell
            // clicks are routed to OnItemClick.
            treasureScroll.SetItemLogicDelegate(() => new TreasureItem(this));
            treasureScroll.SetItemClickCallback(OnItemClick);
            BindBtn();
            BindToggle();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.max_txt.text = Lang.Ins.Get("已满级");
            component.title_txt.text = Lang.Ins.Get("圣物");
            component.hero_txt.text = Lang.Ins.Get("英雄");
            component.effect_title_txt1.text = Lang.Ins.Get("拥有效果1");
            component.effect_title_txt2.text = Lang.Ins.Get("拥有效果2");
            component.effect_title_txt3.text = Lang.Ins.Get("穿戴效果");
            component.unlock_txt.text = Lang.Ins.Get("解锁");
            component.puton_txt.text = Lang.Ins.Get("穿戴");
            component.upgrade_txt.text = Lang.Ins.Get("升级");
            component.search_txt.text = Lang.Ins.Get("属性总览");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // The handlers filter on the treasure id in the event data, so events for treasures
            // that are not selected are ignored.
            EventModule.Ins.WatchEvent(EventId.Treasure_TakeOff_Ok, OnTreasureTakeOff, -1);
            EventModule.Ins.WatchEvent(EventId.Treasure_Upgrade_Ok, OnTreasureUpgrade, -1);
            EventModule.Ins.WatchEvent(EventId.Treasure_PutOn_Ok, OnTreasurePutOn, -1);
        }

        protected override void OnUnRegister()
        {
            // The same handler references are removed as were added in OnRegister, so this window
            // stops reacting to events while unregistered.
            EventModule.Ins.RemoveEvent(EventId.Treasure_TakeOff_Ok, OnTreasureTakeOff);
            EventModule.Ins.RemoveEvent(EventId.Treasure_Upgrade_Ok, OnTreasureUpgrade);
            EventModule.Ins.RemoveEvent(EventId.Treasure_PutOn_Ok, OnTreasurePutOn);
            base.OnUnRegister();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Each child of hd_group is registered under GetHDID(33, i), where i is the child's
            // index. OnUnRegisterHD releases the same ids, so child order must match the group
            // order.
            for (int i = 0; i < component.hd_group.transform.childCount; i++)
            {
                HDManager.Ins.RegisterHD(HDManager.GetHDID(33, i), component.hd_group.transform.GetChild(i).gameObject);
            }
        }

        protected override void OnUnRegisterHD()
        {
            for (int i = 0; i < component.hd_group.transform.childCount; i++)
            {
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(33, i), component.hd_group.transform.GetChild(i).gameObject);
            }

            base.OnUnRegisterHD();
        }

        protected override void OnShow()
        {
            base.OnShow();
            curSubId = 0;
            // The first six HD ids are scanned and the first one whose node has State set becomes
            // the current tab. For example, if node 0 is off and node 2 is on, curSubId becomes 2.
            // If none is set, curSubId stays 0.
            for (int i = 0; i < 6; i++)
            {
                var state = HDManager.Ins.GetHDNode(HDManager.GetHDID(33, i), false);
                if (state.State)
                {
                    curSubId = i;
                    break;
                }
            }

            RefreshTreasureList();
            // If turning the tab on raises onChildSwitch, the guard in OnChildSwitch skips a
            // second list refresh because curSubId already equals this index.
            sliderToogleGroup.childs[curSubId].isOn = true;
        }

        protected override void OnHide()
        {
            treasureScroll.Clear(true);
            // All toggles are switched off here so that OnShow can turn one on again the next time
            // the window opens.
            sliderToogleGroup.SetAllTogglesOff(true);
            DoTweenUtil.Complete(attrUpSequence, false);
            base.OnHide();
        }

        public void OnItemClick(LoopScrollCellItem item)
        {
            var data = item.Data as TreasureInfo;
            // Items whose data is not a TreasureInfo are ignored. Any floating upgrade values from
            // the previous treasure are cleared before the new one is drawn.
            if (data != null)
            {
                curTreasureInfo = data;
                CloseTreasureUpgradeEffect();
                RefreshTreasureInfo();
            }
        }

        private void RefreshTreasureList()
        {
            var list = ManagedSingleton<TreasureData>.Ins.GetTreasuresByGroup(curSubId);
            // For an empty group the method returns before SetDataList, so the scroll and
            // curTreasureInfo keep whatever they held before.
            if (list.Count == 0) return;
            treasureScroll.SetDataList(list);

            // The default selection is index 0. This loop overrides it with the highest index
            // whose CheckHD is true.
            int index = 0;
            for (int i = list.Count-1; i >= 0; i--)
            {
                if (ManagedSingleton<TreasureData>.Ins.CheckHD(list[i]))
                {
                    index = i;
                    break;
                }
            }
            // This loop overrides the choice again with the highest index that is CheckHD-true,
            // still locked (level <= 0) and affordable to unlock. Example: with four items,
            // CheckHD true at 1 and 3, and item 1 locked and affordable, the first loop gives 3
            // and this loop gives 1, so item 1 is selected.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (ManagedSingleton<TreasureData>.Ins.CheckHD(list[i]) && list[i].level <= 0 && 
                ManagedSingleton<BagData>.Ins.GetValues(list[i].costId).ToLong() >= list[i].activeCostCount)
                {
                    index = i;
                    break;
                }
            }
            // curTreasureInfo is set directly before the scroll is told which cell to select.
            curTreasureInfo = list[index];
            treasureScroll.SetSelectedId(index,true);
        }

        private void RefreshTreasureItem()
        {
            // Locates the selected treasure's position in the scroll data and redraws only that
            // cell.
            int index = treasureScroll.DataList.IndexOf(curTreasureInfo);
            treasureScroll.RefreshItem(treasureScroll.GetCellItemDelegate(index));
        }

        private string ColorNumber(string text)
        {
            // Wraps every run of digits in an orange rich-text color tag. For example, "Atk+12.5%"
            // becomes "Atk+<color=#ff8e32>12</color>.<color=#ff8e32>5</color>%". Digits inside
            // attribute names get colored too.
            var regex = new Regex(@"\d+");
            return regex.Replace(text, m => $"<color=#ff8e32>{m.Value}</color>");
        }

        private void RefreshPutOn()
        {
            // A treasure counts as worn when it appears in the main team's treasure list. The same
            // test drives OnBtnPutOn.
            bool putOn = ManagedSingleton<TreasureData>.Ins.GetTreasureInfoByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId).Contains(curTreasureInfo);
            component.puton_txt.text = putOn ? Lang.Ins.Get("卸下") : Lang.Ins.Get("穿戴");
        }

        private void RefreshTreasureInfo()
        {
            // The level is cached before anything is drawn so that a later upgrade effect can
            // compare against it.
            curLevel = curTreasureInfo.level;
            // Row 1 reads the first entry of the GROWTH tables, row 2 the last entry, and row 3
            // the first entry of the FIGHT tables. First and Last throw on an empty table. With a
            // single growth entry, rows 1 and 2 show the same attribute.
            int attr = curTreasureInfo.db.GROWTH_INIT_AttributeStruct1.First().Key;
            int init = curTreasureInfo.db.GROWTH_INIT_AttributeStruct1.First().Value;
            int factor = curTreasureInfo.db.GROWTH_AttributeStruct1.First().Value;
            initValue1 = init;
            factorValue1 = factor;

            // A locked treasure (level <= 0) shows the bare init value. An unlocked one shows
            // GetProperty(level, init, factor).
            if (curTreasureInfo.level <= 0)
            {
                component.attr_txt1.text = ColorNumber(AttrUtils.GetAttrName(attr) + AttrUtils.GetAttrValueStr(attr, init));
            }
            else
            {
                component.attr_txt1.text =  ColorNumber(AttrUtils.GetAttrName(attr) + AttrUtils.GetAttrValueStr(attr, ManagedSingleton<TreasureData>.Ins.GetProperty(curTreasureInfo.level, init, factor)));
            }

            attr = curTreasureInfo.db.GROWTH_INIT_AttributeStruct1.Last().Key;
            init = curTreasureInfo.db.GROWTH_INIT_AttributeStruct1.Last().Value;
            factor = curTreasureInfo.db.GROWTH_AttributeStruct1.Last().Value;
            // These are saved for the "before" side of TreasureUpgradeEffect.
            initValue2 = init;
            factorValue2 = factor;

            if (curTreasureInfo.level <= 0)
            {
                component.attr_txt2.text = ColorNumber(AttrUtils.GetAttrName(attr) + AttrUtils.GetAttrValueStr(attr, init)); ;
            }
            else
            {
                component.attr_txt2.text = ColorNumber(AttrUtils.GetAttrName(attr) + AttrUtils.GetAttrValueStr(attr, ManagedSingleton<TreasureData>.Ins.GetProperty(curTreasureInfo.level, init, factor)));
            }

            attr = curTreasureInfo.db.FIGHT_INIT_AttributeStruct1.First().Key;
            init = curTreasureInfo.db.FIGHT_INIT_AttributeStruct1.First().Value;
            factor = curTreasureInfo.db.FIGHT_AttributeStruct1.First().Value;
            initValue3 = init;
            factorValue3 = factor;

            if (curTreasureInfo.level <= 0)
            {
                component.attr_txt3.text = ColorNumber(AttrUtils.GetAttrName(attr) + AttrUtils.GetAttrValueStr(attr, init)); ;
            }
            else
            {
                component.attr_txt3.text = ColorNumber(AttrUtils.GetAttrName(attr) + AttrUtils.GetAttrValueStr(attr, ManagedSingleton<TreasureData>.Ins.GetProperty(curTreasureInfo.level, init, factor)));
            }

            LoadTex2d(UIAssetDefine.AtLoadItem + curTreasureInfo.db.bigIcon, component.treasure_icon_img);
            // Both the item icon and the cost icon show the treasure's cost item.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(curTreasureInfo.costId).icon, component.item_icon_img);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(curTreasureInfo.costId).icon, component.cost_icon_img);
            component.item_num_txt.text = ManagedSingleton<BagData>.Ins.GetValuesStr(curTreasureInfo.costId);
            component.level_txt.text = $"{curTreasureInfo.level}";
            component.treasure_name_txt.text = Lang.Ins.DBGet(curTreasureInfo.db.name);
            RefreshPutOn();
            // For an unlocked treasure, the cost shown is the upgrade cost CostCount, and the cost
            // button sits at x=150 beside the upgrade button.
            if (curTreasureInfo.level > 0)
            {
                component.treasure_icon_img.Gray(false);
                component.level_bg_img.SetActive(true);
                component.lock_img.SetActive(false);
                component.unlock_btn.SetActive(false);
                component.upgrade_btn.SetActive(true);
                component.puton_btn.SetActive(true);
                component.cost_num_txt.text = BigInt.ToString(curTreasureInfo.CostCount);
                component.cost_btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, -183.7f);
                // At max level the cost button and the upgrade HD node are hidden and the max
                // image is shown. The upgrade button keeps its default look, so a click lands on
                // the max-level tip in OnBtnUpgrade.
                if (curTreasureInfo.level >= curTreasureInfo.db.maxLevel)
                {
                    component.upgrade_btn.SetDefault();
                    component.max_img.SetActive(true);
                    component.cost_btn.SetActive(false);
                    component.hD_upgrade.SetActive(false);
                }
                else
                {
                    component.max_img.SetActive(false);
                    component.cost_btn.SetActive(true);
                    // If the bag holds at least CostCount of the cost item, the button stays
                    // normal and hD_upgrade is shown. Otherwise the button is greyed and
                    // hD_upgrade hidden. OnBtnUpgrade repeats this check on click.
                    if (ManagedSingleton<BagData>.Ins.GetValues(curTreasureInfo.costId).ToLong() >= curTreasureInfo.CostCount)
                    {
                        component.upgrade_btn.SetDefault();
                        component.hD_upgrade.SetActive(true);
                    }
                    else
                    {
                        component.upgrade_btn.SetGray(false);
                        component.hD_upgrade.SetActive(false);
                    }
                }
            }
            else
            {
                component.treasure_icon_img.Gray(true);
                component.level_bg_img.SetActive(false);
                component.lock_img.SetActive(true);
                component.unlock_btn.gameObject.SetActive(true);
                component.upgrade_btn.gameObject.SetActive(false);
                component.puton_btn.gameObject.SetActive(false);
                component.hD_upgrade.SetActive(false);
                // For a locked treasure, the cost button is centred at x=0 because only the unlock
                // button is visible. It shows the unlock cost activeCostCount.
                component.cost_btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -183.7f);
                component.cost_num_txt.text = BigInt.ToString(curTreasureInfo.activeCostCount);
                if (ManagedSingleton<BagData>.Ins.GetValues(curTreasureInfo.costId).ToLong() >= curTreasureInfo.activeCostCount)
                {
                    component.unlock_btn.SetDefault();
                    component.hD_unlock.SetActive(true);
                }
                else
                {
                    component.unlock_btn.SetGray(false);
                    component.hD_unlock.SetActive(false);
                }
            }
        }

        private void CloseTreasureUpgradeEffect()
        {
            // Completing the sequence leaves every group at alpha 0, because its last three steps
            // fade to 0. When Complete returns false, the three alphas are zeroed directly
            // instead.
            if (!DoTweenUtil.Complete(attrUpSequence, false))
            {
                component.up_group1.GetComponent<CanvasGroup>().alpha = 0;
                component.up_group2.GetComponent<CanvasGroup>().alpha = 0;
                component.up_group3.GetComponent<CanvasGroup>().alpha = 0;
            }
        }

        private void TreasureUpgradeEffect()
        {
            // The local named factor holds the init value and growth holds the growth value. Each
            // row's gain is the new-level property minus the property from the cached curLevel and
            // init/factor fields, divided by 100. For example, 1500 against 1200 gives 300/100 =
            // 3, shown as "3.00%".
            int factor = curTreasureInfo.db.GROWTH_INIT_AttributeStruct1.First().Value;
            int growth = curTreasureInfo.db.GROWTH_AttributeStruct1.First().Value;
            // This must run before RefreshTreasureInfo overwrites curLevel and the cached values,
            // or every gain would read 0.00%.
            component.up_value_txt1.text = string.Format("{0:N2}%", (ManagedSingleton<TreasureData>.Ins.GetProperty(curTreasureInfo.level, factor, growth) -
            ManagedSingleton<TreasureData>.Ins.GetProperty(curLevel, initValue1, factorValue1))/100f);
            factor = curTreasureInfo.db.GROWTH_INIT_AttributeStruct1.Last().Value;
            growth = curTreasureInfo.db.GROWTH_AttributeStruct1.Last().Value;
            component.up_value_txt2.text = string.Format("{0:N2}%", (ManagedSingleton<TreasureData>.Ins.GetProperty(curTreasureInfo.level, factor, growth) - 
            ManagedSingleton<TreasureData>.Ins.GetProperty(curLevel, initValue2, factorValue2))/100f);
            factor = curTreasureInfo.db.FIGHT_INIT_AttributeStruct1.First().Value;
            growth = curTreasureInfo.db.FIGHT_AttributeStruct1.First().Value;
            component.up_value_txt3.text = string.Format("{0:N2}%", (ManagedSingleton<TreasureData>.Ins.GetProperty(curTreasureInfo.level, factor, growth) - 
            ManagedSingleton<TreasureData>.Ins.GetProperty(curLevel, initValue3, factorValue3))/100f);
            EffectUtils.PlayEffect(2100004, component.up_value_txt1.transform, Vector3.zero);
            EffectUtils.PlayEffect(2100004, component.up_value_txt2.transform, Vector3.zero);
            EffectUtils.PlayEffect(2100004, component.up_value_txt3.transform, Vector3.zero);
            // The layouts are rebuilt now so the texts are sized to their new values before the
            // fade-in starts.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.up_value_txt1.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.up_value_txt2.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.up_value_txt3.GetComponent<RectTransform>());
            AttrUpAnim();
        }

        private void AttrUpAnim()
        {
            // The first build fades groups 1, 2 and 3 in one after another, 0.2 s each, holds for
            // 1 s, then fades them out in the same order. That totals 2.2 s. SetUpdate(true) makes
            // it ignore Time.timeScale.
            if (attrUpSequence == null)
            {
                var duration = 0.2f;
                CanvasGroup up1 = component.up_group1.GetComponent<CanvasGroup>();
                CanvasGroup up2 = component.up_group2.GetComponent<CanvasGroup>();
                CanvasGroup up3 = component.up_group3.GetComponent<CanvasGroup>();
                // Each tween's getter returns a constant, so the fades always run from 0 to 1 and
                // from 1 to 0, whatever the current alpha.
                attrUpSequence = DOTween.Sequence()
                .SetAutoKill(false).SetUpdate(true)
                .Append(DOTween.To(() => 0, v => up1.alpha = v, 1, duration))
                .Append(DOTween.To(() => 0, v => up2.alpha = v, 1, duration))
                .Append(DOTween.To(() => 0, v => up3.alpha = v, 1, duration))
                .AppendInterval(1)
                .Append(DOTween.To(() => 1, v => up1.alpha = v, 0, duration))
                .Append(DOTween.To(() => 1, v => up2.alpha = v, 0, duration))
                .Append(DOTween.To(() => 1, v => up3.alpha = v, 0, duration));
            }
            else
            {
                // A running effect is completed first, so its alphas end at 0, and then replayed
                // from the start.
                DoTweenUtil.Complete(attrUpSequence, false);
                attrUpSequence.Restart();
            }
        }

        // 绑定左侧页面toggle
        private void BindToggle()
        {
            sliderToogleGroup = component.toggle_group_bg_img.GetComponent<SliderToggleGroupEX>();
            sliderToogleGroup.onChildSwitch = OnChildSwitch;
        }

        // 切换左侧页面
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Off events are ignored, and so is re-selecting the tab that is already current,
            // which avoids reloading the same group.
            if (index == curSubId && isOn)
                return;
            if (isOn)
            {
                curSubId = index;
                RefreshTreasureList();
            }
        }
        // 绑定按钮
        private void BindBtn()
        {
            component.help_btn.OnClickEvent = OnBtnHelp;
            component.hero_btn.OnClickEvent = OnBtnHero;
            component.unlock_btn.OnClickEvent = OnBtnUnlock;
            component.puton_btn.OnClickEvent = OnBtnPutOn;
            component.upgrade_btn.OnClickEvent = OnBtnUpgrade;
            component.back_btn.OnClickEvent = Close;
            component.item_btn.OnClickEvent = OnBtnItem;
            component.cost_btn.OnClickEvent = OnBtnItem;
            component.search_btn.OnClickEvent = OnBtnShowAttributes;
        }
        // 打开规则说明
        private void OnBtnHelp()
        {
            TipsUtils.OpenCommonRulePop(RuleType.RuleTreasure);
        }
        // 打开英雄信息界面
        private void OnBtnHero()
        {
            WindowManager.Ins.Open<RoleSummaryWindow>(UIRootType.UI, GlobalModule.SelfData.HeroId);
        }
        // 解锁
        private void OnBtnUnlock()
        {
            // The unlock cost is checked locally before sending. The unlock itself goes through
            // the same upgrade request as leveling, and its result arrives as Treasure_Upgrade_Ok.
            if (ManagedSingleton<BagData>.Ins.GetValues(curTreasureInfo.costId).ToLong() < curTreasureInfo.activeCostCount)
            {
                TipsUtils.OpenCommonItemLackTips(curTreasureInfo.costId, Lang.Ins.Get("{0}不足，无法解锁"));
                return;
            }
            BaseRequester<TreasureRequester>.Ins.OnTreasureUpgrade(curTreasureInfo.id);
        }

        // 穿戴或卸下装备
        private void OnBtnPutOn()
        {
            // If the treasure is worn, take-off is sent by the treasure's group for the main team.
            // Otherwise put-on is sent by treasure id.
            if (ManagedSingleton<TreasureData>.Ins.GetTreasureInfoByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId).Contains(curTreasureInfo))
            {
                BaseRequester<TreasureRequester>.Ins.OnTreasureTakeOff(ManagedSingleton<ActorData>.Ins.MainTeamId, curTreasureInfo.db.group);
            }
            else
            {
                // Put-on is refused when the treasure has level 0, with a tip and no request.
                if (curTreasureInfo.level == 0)
                {
                    TipsUtils.OpenLangTips("圣物未激活");
                    return;
                }
                BaseRequester<TreasureRequester>.Ins.OnTreasurePutOn(curTreasureInfo.id, ManagedSingleton<ActorData>.Ins.MainTeamId);
            }
        }
        // 圣物升级
        private void OnBtnUpgrade()
        {
            // Both limits are checked here even though RefreshTreasureInfo already greys the
            // button, so no request is sent that cannot succeed.
            if (curTreasureInfo.level >= curTreasureInfo.db.maxLevel)
            {
                TipsUtils.OpenLangTips("当前圣物已满级，无法继续升级");
                return;
            }
            if (ManagedSingleton<BagData>.Ins.GetValues(curTreasureInfo.costId).ToLong() < curTreasureInfo.CostCount)
            {
                TipsUtils.OpenCommonItemLackTips(curTreasureInfo.costId, Lang.Ins.Get("{0}不足，无法升级"));
                return;
            }
            BaseRequester<TreasureRequester>.Ins.OnTreasureUpgrade(curTreasureInfo.id);
        }
        // 道具提示
        private void OnBtnItem()
        {
            TipsUtils.OpenCommonItemPop(curTreasureInfo.costId);
        }
        // 属性加成
        private void OnBtnShowAttributes()
        {
            TipsUtils.OpenCommonAttributeOverviewPopWindow("圣物", ManagedSingleton<TreasureData>.Ins.GetAllAtributes());
        }
        // 卸下Ok
        private void OnTreasureTakeOff(object data)
        {
            // The event data is cast to int and treated as the treasure id. A different id leaves
            // the view unchanged.
            if ((int)data == curTreasureInfo.id)
            {
                RefreshPutOn();
                RefreshTreasureItem();
            }
        }

        // 穿上ok
        private void OnTreasurePutOn(object data)
        {
            if ((int)data == curTreasureInfo.id)
            {
                RefreshPutOn();
                // Every cell's equip status is refreshed, not only the selected cell's.
                foreach (var item in treasureScroll.GetAllCellItemDelegate())
                {
                    (item as TreasureItem).RefreshEquipStatus();
                }
            }
        }

        // 升级Ok
        private void OnTreasureUpgrade(object data)
        {
            if ((int)data == curTreasureInfo.id)
            {
                // The order matters. The effect reads the old cached level and values,
                // RefreshTreasureInfo then replaces them, and finally the list cell is redrawn.
                TreasureUpgradeEffect();
                RefreshTreasureInfo();
                RefreshTreasureItem();
            }
        }
    }

}
