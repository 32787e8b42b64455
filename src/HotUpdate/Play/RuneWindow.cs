/*
 * Shows one rune tier at a time and lets the player browse, upgrade and advance tiers. curLayer
 * picks the tier. Refresh sets the arrows, the advance button or progress bar, the tier artwork
 * and the upgrade-all button, and LoadRuneGroup fills the scrolling list with that tier's runes in
 * Sort order. Each show starts at the player's current tier, and the arrow buttons step it by one.
 * Server results arrive as events watched between OnRegister and OnUnRegister. After a tier
 * advance an effect plays, then a deferred RefreshQualityUpgrade jumps to the new tier and flips
 * every cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class RuneWindow: DoWindow
    {
        /// <summary>
        /// Holds the prefab's named children. It is built in OnInited and used by almost every
        /// later method, so none of them may run before OnInited.
        /// </summary>
        private RuneComponent component = null;

        private UIExtern.LoopScrollCellList runeGroup = null;

        /// <summary>
        /// The tier being viewed. Refresh hides the right arrow once curLayer reaches the module's
        /// Layer and the left arrow at MinQuality, so the arrows keep it within that range.
        /// </summary>
        private int curLayer;

        private Color normalColor = new Color(192/255f, 77/255f, 48/255f);
        private Color gradColor = new Color(92/255f, 95/255f, 92/255f);

        /// <summary>
        /// Effect on the advance button; null means none is playing. OnHide and
        /// RefreshQualityUpgrade release it and set it back to null so that PlayHintEffect can
        /// create a fresh one.
        /// </summary>
        private Effect hintEffect;

        /// <summary>
        /// Effect on the upgrade-all button, created by ShowGetAllBtnEffect and released and nulled
        /// by CloseGetAllBtnEffect, so null means none is playing.
        /// </summary>
        private Effect AllUpEffect;

        public RuneWindow()
        {
            // The view prefab is set at construction, before OnInited builds component from the
            // loaded Transform.
            LoadViewPrefab("Rune/Rune.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;

            component = new RuneComponent(this.Transform);

            // The list control on the runeGroup child is cached here for SetDataList, Clear and
            // the cell lookup in OverTurnCell.
            this.runeGroup = this.component.runeGroup.GetComponent<UIExtern.LoopScrollCellList>();

            component.searchTxt.text = Singleton<Lang>.Ins.Get("属性总览");
            component.CallBtnTxtT.text = Singleton<Lang>.Ins.Get("符印召唤");
            // Every cell the list creates gets a new RuneItem as its logic object, which is why
            // OverTurnCell can cast each cell delegate to RuneItem.
            runeGroup.SetItemLogicDelegate((() => { return new RuneItem(); }));

            InitClickEvent();
        }

        protected override void Close()
        {
            base.Close();
        }
        
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            
            // Extra height over a 1334 reference, clamped to 0..200: a 1434-high view gives 100, a
            // 1700-high view gives 200, and a 1200-high view gives 0.
            float add = Mathf.Clamp(RectTransform.rect.height - 1334f, 0, 200);

            RectTransform topContainer = component.topContainer.GetComponent<RectTransform>();
            Vector2 sizeDelta = topContainer.sizeDelta;
            // The top container grows by the extra height.
            sizeDelta.y += add;
            topContainer.sizeDelta = sizeDelta;

            RectTransform rt = component.container.GetComponent<RectTransform>();
            Vector2 offset = rt.offsetMax;
            // Lowering offsetMax.y moves the main container's top edge down by the same amount, so
            // it starts below the enlarged top container.
            offset.y -= add;
            rt.offsetMax = offset;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch here has a matching RemoveEvent in OnUnRegister with the same handler, so
            // the two lists must change together. A failed single upgrade only rechecks the
            // upgrade-all button, while a success refreshes the whole view.
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Rune_Upgrade_Succ, RuneUpgrade);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Rune_Upgrade_Fail, RefreshGetAllBtn);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Rune_Quality_Upgrade_Ok, RuneQualityUpgrade);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Rune_All_Upgrade_Ok, RuneAllUpgrade);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Rune_Upgrade_Succ, RuneUpgrade);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Rune_Upgrade_Fail, RefreshGetAllBtn);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Rune_Quality_Upgrade_Ok, RuneQualityUpgrade);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Rune_All_Upgrade_Ok, RuneAllUpgrade);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The viewed tier is reset to the player's current tier on every show, not kept from
            // the last visit.
            curLayer = ManagedSingleton<RuneModule>.Ins.Data.Layer;
            component.upgradeAllTxt.text = Singleton<Lang>.Ins.Get("全部升级");
            component.txt.text = Singleton<Lang>.Ins.Get("进阶");
            Refresh();
            LoadRuneGroup();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Cancels a deferred refresh still pending from a tier advance, empties the list, and
            // drops the hint effect so that the next Refresh at an advanceable tier creates a new
            // one.
            Timer.Clear(RefreshQualityUpgrade);
            this.runeGroup.Clear(true);
            hintEffect?.Release();
            hintEffect = null;
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The whole window rect is registered as the main area.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        private void InitClickEvent()
        {
            component.quiBtn.OnClickEvent = this.Close;
            component.leftBtn.OnClickEvent = ToPreQuality;
            component.rightBtn.OnClickEvent = ToNextQuality;
            component.help_Btn.OnClickEvent = OnBtnOpenTips;
            component.advancBtn.OnClickEvent = OnBtnAdvancBtn;
            component.upgradeAllBtn.OnClickEvent = OnBtnUpgradeAll;
            component.callBtn.OnClickEvent = OnBtnRuneCall;
            component.searchBtn.OnClickEvent = OnBtnPropertySearch;

        }
        
        private void Refresh()
        {
            // The right arrow shows only while a higher unlocked tier exists above the viewed one.
            if (curLayer >= ManagedSingleton<RuneModule>.Ins.Data.Layer)
            {
                GameObjectUtil.SetActive(component.rightBtn.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.rightBtn.gameObject, true);
            }
            // 按钮点亮状态控制
            if (curLayer <= ManagedSingleton<RuneModule>.Ins.Data.MinQuality)
            {
                GameObjectUtil.SetActive(component.leftBtn.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.leftBtn.gameObject, true);
            }
            // 进阶按钮控制
            if (curLayer == ManagedSingleton<RuneModule>.Ins.Data.Layer)
            {
                // The advance button and the progress bar belong only to the player's current
                // tier; viewing a lower tier hides both. Progress is the tier's summed levels
                // against its requirement: with totalLevel 12 and needLevel 30 the bar reads
                // "12/30" and fills to 0.4.
                int needLevel = ManagedSingleton<RuneModule>.Ins.Data.GetNeedLevel(this.curLayer);
                int totalLevel = ManagedSingleton<RuneModule>.Ins.Data.GetTotalLevel(this.curLayer);
                //满阶不显示
                if (curLayer >= ManagedSingleton<RuneModule>.Ins.Data.MaxQuality)
                {
                    // At the top tier there is nothing to advance to, so the bar stays visible and
                    // reads MAX once the requirement is met.
                    GameObjectUtil.SetActive(component.advancBtn.gameObject, false);
                    GameObjectUtil.SetActive(component.progressBar.gameObject, true);
                    if (totalLevel >= needLevel)
                    {
                        this.component.barTxt.text = "MAX";
                        this.component.lightIma.fillAmount = 1;
                    }
                    else
                    {
                        this.component.barTxt.text = $"{totalLevel}/{needLevel}";
                        this.component.lightIma.fillAmount = totalLevel / (float)needLevel;
                    }
                }
                else
                {
                    if (totalLevel >= needLevel)
                    {
                        // Below the top tier, meeting the requirement swaps the bar for the
                        // advance button.
                        GameObjectUtil.SetActive(component.advancBtn.gameObject, true);
                        GameObjectUtil.SetActive(component.progressBar.gameObject, false);
                        // PlayHintEffect is called on every Refresh that reaches this branch, and
                        // it creates hintEffect only when none is playing.
                        PlayHintEffect();
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.advancBtn.gameObject, false);
                        GameObjectUtil.SetActive(component.progressBar.gameObject, true);
                        this.component.barTxt.text = $"{totalLevel}/{needLevel}";
                        this.component.lightIma.fillAmount = totalLevel / (float)needLevel;
                    }
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.advancBtn.gameObject, false);
                GameObjectUtil.SetActive(component.progressBar.gameObject, false);
            }
            
            // The background, icon and name all come from the BigRuneDB row of the viewed tier.
            // The icon load passes false as its last argument, while the background load uses the
            // default.
            string atoms =  UIAssetDefine.AtLoadRune + DB.Get<BigRuneDB>(BigRuneDB.GetId(curLayer)).bg;
            LoadTex2d(atoms, component.iconBg);
            atoms = UIAssetDefine.AtLoadRune + DB.Get<BigRuneDB>(BigRuneDB.GetId(curLayer)).icon;
            LoadTex2d(atoms, component.icon, null, false);
            component.name.text = Singleton<Lang>.Ins.DBGet(DB.Get<BigRuneDB>(BigRuneDB.GetId(curLayer)).name);
            // The upgrade-all button is rechecked on every Refresh, so the upgrade, upgrade-fail
            // and advance paths all update it.
            RefreshGetAllBtn();
        }

        private void ShowGetAllBtnEffect()
        {
            // The null check keeps a single instance however often RefreshGetAllBtn shows the
            // button. The effect is scaled to the button's shape.
            if (AllUpEffect == null)
            {
                AllUpEffect = EffectUtils.PlayEffecting(2100044, component.upgradeAllBtn.transform, Vector2.zero);
                AllUpEffect.SetScale(new Vector3(1.12f, 1.2f, 1f));
            }
        }

        private void CloseGetAllBtnEffect()
        {
            if (AllUpEffect != null)
            {
                AllUpEffect.Release();
                AllUpEffect = null;
            }
        }
        
        /// <summary>
        /// 播放进阶按钮提示特效
        /// </summary>
        private void PlayHintEffect()
        {
            // The null check makes repeated Refresh calls reuse the playing effect instead of
            // stacking new ones.
            if (hintEffect == null)
            {
                hintEffect = EffectUtils.PlayEffecting(2100021, component.advancBtn.transform, Vector3.zero);
            }
        }
        
        /// <summary>
        /// 刷新升级全部按钮
        /// </summary>
        private void RefreshGetAllBtn()
        {
            // The button is hidden and its effect closed in three cases: the player's tier is
            // below the intValue of SundryClientDB row 98, a tier other than the current one is
            // being viewed, or every rune is at max level. Otherwise the button is shown: in full
            // color with hD and the effect when some rune can be upgraded, and grayed without hD
            // when none can.
            if (ManagedSingleton<RuneModule>.Ins.Data.Layer < DB.Get<SundryClientDB>(98).intValue)
            {
                GameObjectUtil.SetActive(component.upgradeAllBtn.gameObject, false);
                CloseGetAllBtnEffect();
            }
            else if (curLayer != ManagedSingleton<RuneModule>.Ins.Data.Layer ||
                ManagedSingleton<RuneModule>.Ins.Data.IsAllRuneMaxLevel())
            {
                GameObjectUtil.SetActive(component.upgradeAllBtn.gameObject, false);
                CloseGetAllBtnEffect();
            }
            else
            {
                if (ManagedSingleton<RuneModule>.Ins.Data.HasCanUpGradeRune())
                {
                    component.upgradeAllBtn.SetDefault();
                    GameObjectUtil.SetActive(component.hD.gameObject, true);
                    GameObjectUtil.SetActive(component.upgradeAllBtn.gameObject, true);
                    ShowGetAllBtnEffect();
                }
                else
                {
                    component.upgradeAllBtn.SetGray();
                    GameObjectUtil.SetActive(component.hD.gameObject, false);
                    GameObjectUtil.SetActive(component.upgradeAllBtn.gameObject, true);
                }
            }
        }
        
        /// <summary>
        /// 加载符文节点
        /// </summary>
        private void LoadRuneGroup()
        {            
            // The list from GetRuneByQuality is sorted in place before it is handed to the list
            // control.
            var list = ManagedSingleton<RuneModule>.Ins.Data.GetRuneByQuality(curLayer);
            list.Sort(Sort);
            runeGroup.SetDataList(list);
        }

        private void ToNextQuality()
        {
            // There is no bounds check here: Refresh hides each arrow at its limit, so clicks step
            // only inside MinQuality..Layer.
            curLayer++;
            Refresh();
            LoadRuneGroup();
        }

        private void ToPreQuality()
        {
            curLayer--;
            Refresh();
            LoadRuneGroup();
        }

        /// <summary>
        /// Comparison for List.Sort. Runes for which CheckHD holds come first. Among those,
        /// max-level runes go before the others, while among the rest max-level runes go after.
        /// Remaining ties fall back to ascending id. Example: two non-HD runes, id 5 below max and
        /// id 3 at max, compare to -1, so rune 5 is listed before rune 3.
        /// </summary>
        private int Sort(RuneInfo a, RuneInfo b)
        {
            if (ManagedSingleton<RuneData>.Ins.CheckHD(a) && !ManagedSingleton<RuneData>.Ins.CheckHD(b))
            {
                return -1;
            }
            if (!ManagedSingleton<RuneData>.Ins.CheckHD(a) && ManagedSingleton<RuneData>.Ins.CheckHD(b))
            {
                return 1;
            }
            if (ManagedSingleton<RuneData>.Ins.CheckHD(a) && ManagedSingleton<RuneData>.Ins.CheckHD(b))
            {
                if (a.level < a.db.maxLevel && b.level == b.db.maxLevel)
                {
                    return 1;
                }
                if (a.level == a.db.maxLevel && b.level < b.db.maxLevel)
                {
                    return -1;
                }
                // Subtracting ids gives ascending id order for otherwise equal runes.
                return a.id - b.id;
            }

            if (a.level == a.db.maxLevel && b.level < b.db.maxLevel)
            {
                return 1;
            }

            if (a.level < a.db.maxLevel && b.level == b.db.maxLevel)
            {
                return -1;
            }
            return a.id - b.id;
        }
        
        private void OnBtnPropertySearch()
        {
            // The property overview popup receives the viewed tier, not the player's current one.
            Singleton<WindowManager>.Ins.Open<RuneSearchPropertyView>(UIRootType.PopUI, curLayer);
        }

        private void OnBtnOpenTips()
        {
            TipsUtils.OpenCommonRulePop(11);
        }

        private void OnBtnRuneCall()
        {
            // This window closes first, then SystemId.Open(62) runs with a callback that opens
            // system 56.
            Close();
            SystemId.Open(62, null, () =>
            {
                SystemId.Open(56);
            });
        }

        private void OnBtnUpgradeAll()
        {
            // The request is sent only when some rune can be upgraded; otherwise a tip is shown
            // and nothing is sent.
            if (!ManagedSingleton<RuneModule>.Ins.Data.HasCanUpGradeRune())
            {
                TipsUtils.OpenLangTips("材料不足");
                return;
            }
            BaseRequester<RuneRequester>.Ins.OnRuneAllUpgrade();
        }

        private void OnBtnAdvancBtn()
        {
            //判断是否可进阶
            if (ManagedSingleton<RuneData>.Ins.IsCanGetMeatial())
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("请先分解多余材料再进阶"));
                return;
            }
            // The button is hidden as soon as the request goes out, so it cannot be pressed twice.
            // It comes back only through a later Refresh.
            GameObjectUtil.SetActive(this.component.advancBtn.gameObject, false);
            BaseRequester<RuneRequester>.Ins.OnRuneQualityUpgrade();
        }

        private void RuneUpgrade()
        {
            Refresh();
        }
        
        private void RuneQualityUpgrade()
        {
            // TimeUseRefaresh is passed as the effect's callback, so the switch to the new tier
            // waits for the effect to call back.
            EffectUtils.PlayEffect(2100022, component.effectPoint.transform, Vector2.zero, null, null, false, TimeUseRefaresh);
        }

        private void TimeUseRefaresh()
        {
            // A zero-delay timer defers the refresh out of the effect's callback. OnHide clears
            // this timer so it cannot fire after the window is hidden, and an effect that ends
            // after the hide starts none: the next OnShow refreshes to the current tier.
            if (State != UI.ViewState.Showing && State != UI.ViewState.Showed)
            {
                return;
            }
            Timer.Once(0, RefreshQualityUpgrade);
        }
        
        /// <summary>
        /// The view jumps to the new current tier. The hint effect is released before Refresh, which
        /// recreates it if the new tier can be advanced.
        /// </summary>
        private void RefreshQualityUpgrade()
        {
            curLayer = ManagedSingleton<RuneModule>.Ins.Data.Layer;
            hintEffect?.Release();
            hintEffect = null;
            Refresh();
            LoadRuneGroup();
            // Runs after LoadRuneGroup so that it flips the cells that now hold the new tier's
            // runes.
            OverTurnCell();
        }

        private void OverTurnCell()
        {
            // Each cell comes from the factory set in OnInited, so the cast to RuneItem holds.
            var items = runeGroup.GetAllCellItemDelegate();
            foreach (var item in items)
            {
                (item as RuneItem).DoOverTurn();
            }
        }

        private void RuneAllUpgrade()
        {
            Singleton<WindowManager>.Ins.Open<RuneUpgradeWindow>(UIRootType.PopUI, null);
            Refresh();
            // This runs after Refresh, so the button ends without its effect even when
            // RefreshGetAllBtn has just shown it; a later Refresh can bring the effect back.
            CloseGetAllBtnEffect();
        }

    }
}
