/*
 * Runs a full-screen awakening screen made of a ring of bead items, an upgrade panel for the
 * selected bead, three unlock conditions and a button that enters the ordeal dungeon. OnShow reads
 * the current stage from AwakenData and shows one of three states: normal, all beads capped with
 * the demon model, or a one-time stage-up animation driven by effects, DOTween sequences and Timer
 * callbacks. Pressing upgrade only sends a request. The Awaken_Upgrade event then animates the
 * attribute gain, refreshes the panel and may start the ordeal transition. The fields startValue,
 * endValue and attKey are filled by RefreshUpgradeGroup, read by the two text animations and
 * cleared by CompleteAni, so their call order matters. OnHide pauses or ends the tweens and clears
 * each Timer callback the window schedules, so nothing fires against a hidden view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AwakenWindow : DoWindow
    {
    
        /// <summary>
        /// View bindings built from Transform in OnInited, so every member that touches the UI
        /// needs OnInited to have run first.
        /// </summary>
        private AwakenComponent component;
        /// <summary>
        /// One item per child of bead_group, in child order. Bead type t lives at items[t - 1], so
        /// type 3 is items[2].
        /// </summary>
        private AwakenBeadItem[] items;
        /// <summary>
        /// 0 means no bead is selected; any other value is the 1-based bead type used to index
        /// items.
        /// </summary>
        public int SelectedBeadType {get;set;}
        /// <summary>
        /// Stage row cached by RefreshShow and OnTimerUpStageFinish. The cost-item buttons and the
        /// bag-change handler read its costItemId.
        /// </summary>
        private AwakenStageDB db;
        /// <summary>
        /// Monster shown once every bead of the stage is capped. It is taken from UnitFactory and
        /// must go back through UnloadModel rather than be dropped.
        /// </summary>
        private UIUnit unit;
        /// <summary>
        /// Endless rotation tweens with auto-kill off, so OnHide can pause them and BgAnim can
        /// resume them instead of building new ones.
        /// </summary>
        private Tweener outFrameTweener;
        private Tweener inFrameTweener;
        /// <summary>
        /// Rebuilt on every run of its Play method; the old one is killed first so two never scale
        /// the same icon.
        /// </summary>
        private Sequence ordealSequence;
        private Sequence upStageSequence;
        /// <summary>
        /// Handle to the looping demon background effect. Every creator checks for null first, so
        /// at most one instance exists until OnHide releases it.
        /// </summary>
        private Effect ordealEffect;
        /// <summary>
        /// Cursor through items while the stage-up animation upgrades beads one by one.
        /// </summary>
        private int upStageItemIndex;
        /// <summary>
        /// Set by RefreshShow when it starts the stage-up animation, so the OnShow that called it
        /// skips the automatic bead selection. OnShow then clears it.
        /// </summary>
        private bool UpShow;

        public AwakenWindow()
        {
            LoadViewPrefab("Awaken/Awaken.prefab");
        }

        /// <summary>
        /// The frame tweeners are only paused on hide, so this is where they are finally killed
        /// before the base teardown.
        /// </summary>
        public override bool Destroy()
        {
            if (outFrameTweener != null)
            {
                outFrameTweener.Kill();
                outFrameTweener = null;
            }

            if (inFrameTweener != null)
            {
                inFrameTweener.Kill();
                inFrameTweener = null;
            }

            return base.Destroy();
        }

        /// <summary>
        /// Deselects the previous item, ends any running number animations and rebuilds the panel
        /// with final, non-animated values for the new bead.
        /// </summary>
        public void SelectBead(int type)
        {
            if(SelectedBeadType != 0)
            {
                items[SelectedBeadType - 1].CancelSelected();
            }
            SelectedBeadType = type;
            // Must run before RefreshUpgradeGroup, because CompleteAni nulls startValue and
            // endValue and RefreshUpgradeGroup then refills them for the new bead.
            CompleteAni();
            RefreshUpgradeGroup(false);
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            
            IsFullScreen = true;
            
            component = new AwakenComponent(Transform);
            (component.upgrade_btn as S3PressButton).pressInterval = 0.2f;
            
            // The tab list creates one AwakenTabItem per cell, each holding this window.
            AwakenTab = component.tab.GetComponent<LoopScrollCellList>();
            AwakenTab.SetItemLogicDelegate(() =>
            {
                return new AwakenTabItem(this);
            });
            
            // Bead items are built from component, so this must follow its creation. SetSearchBtn
            // and BindBtn likewise need component.
            InitItems();
            SetSearchBtn();

            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.upgrade_txt.text = Lang.Ins.Get("升级");
            component.awaken_txt.text = Lang.Ins.Get("觉醒考验");
            component.max_txt.text = Lang.Ins.Get("已满级");
            component.searchTxt.text = Lang.Ins.Get("属性总览");
            
        }

        /// <summary>
        /// Resets selection, resumes the background and redraws from AwakenData on every show; when
        /// no stage-up is playing it then auto-selects a bead.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            
            SetTab();
            
            // Cleared before RefreshShow so the OnBtnClose inside the stage-up branch does not
            // cancel a stale item from an earlier show.
            SelectedBeadType = 0;
            BgAnim();
            RefreshShow();

            if (!UpShow)
            {
                // A result of 0 equals the reset SelectedBeadType, so nothing is selected. A
                // result of 2 selects type 2 and plays the effect on items[1].
                var initData = ManagedSingleton<AwakenData>.Ins.GetInitData();
                if (initData != SelectedBeadType)
                {
                    SelectBead(initData);
                    items[initData - 1].PlaySelectedEffect();
                }
            }
            else
            {
                UpShow = false;
            }
        }

        /// <summary>
        /// Reverses everything OnShow and the animations start, so a hidden window holds no running
        /// timers, sequences, effect or model.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            
            (component.upgrade_btn as S3PressButton).ForcePressUp();
            
            foreach (var t in items)
            {
                t.Hide();
            }

            // Returns the monster to the factory; LoadModel takes a fresh one on the next show.
            UnloadModel();

            // Paused rather than killed so BgAnim can Play them again on the next show.
            outFrameTweener?.Pause();
            inFrameTweener?.Pause();

            // Pending ordeal callbacks are removed before the sequence is killed, so a late
            // Timer.Once cannot rebuild it after hide.
            Timer.Clear(PlayOrdealSequence);
            Timer.Clear(PlayEffectOrdeal2);
            if (ordealSequence != null)
            {
                ordealSequence.Kill();
                ordealSequence = null;
            }
            if (upStageSequence != null)
            {
                upStageSequence.Kill();
                upStageSequence = null;
            }
            if (ordealEffect != null)
            {
                ordealEffect.Release();
                ordealEffect = null;
            }
            
            // The text animations are handed to DoTweenUtil.Complete and the fields are cleared,
            // so the next upgrade builds new sequences.
            if (UpFlyStageSequence != null)
            {
                DoTweenUtil.Complete(UpFlyStageSequence, true);
                UpFlyStageSequence = null;
            }
            if (UpAddStageSequence != null)
            {
                DoTweenUtil.Complete(UpAddStageSequence, true);
                UpAddStageSequence = null;
            }
            // Clears the stage-up chain: ItemsUpStage, the icon sequence, the second effect, the
            // bead loop and its finishing step.
            Timer.Clear(ItemsUpStage);
            Timer.Clear(PlayUpStageSequence);
            Timer.Clear(PlayEffectUpStage2);
            Timer.Clear(OnTimerItemUpStage);
            Timer.Clear(OnTimerUpStageFinish);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange,OnViewBagItemChange);
            EventModule.Ins.WatchEvent(EventId.Awaken_Upgrade,OnAwakenUpgrade);
            
            EventModule.Ins.WatchEvent(EventId.MainBot_Change,OnViewChange);
            
            // Condition 2 follows main dungeon progress; condition 3 follows level and awaken
            // equipment changes. Both handlers also re-evaluate the awaken button.
            EventModule.Ins.WatchEvent(EventId.MainDungeon_Data_Change, RefreshCondition2);
            EventModule.Ins.WatchEvent(EventId.View_LevelChange, RefreshConditon3);
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipWear, RefreshConditon3);
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipWearOff, RefreshConditon3);
        }

        /// <summary>
        /// Must remove exactly the handlers OnRegister added, or they keep firing against this
        /// window after it is hidden.
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange,OnViewBagItemChange);
            EventModule.Ins.RemoveEvent(EventId.Awaken_Upgrade, OnAwakenUpgrade);
            EventModule.Ins.RemoveEvent(EventId.MainBot_Change,OnViewChange);
            
            EventModule.Ins.RemoveEvent(EventId.MainDungeon_Data_Change, RefreshCondition2);
            EventModule.Ins.RemoveEvent(EventId.View_LevelChange, RefreshConditon3);
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipWear, RefreshConditon3);
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipWearOff, RefreshConditon3);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        /// <summary>
        /// Each frame spins a full turn about z every 20 seconds, linearly and endlessly (loops
        /// -1), the outer frame to 360 and the inner to -360, so they turn opposite ways.
        /// </summary>
        private void BgAnim()
        {
            if (outFrameTweener == null)
            {
                outFrameTweener = DOTween.To(() => new Vector3(0, 0, 0), v =>
                {
                    component.out_frame_img.GetComponent<RectTransform>().eulerAngles = v;
                }, new Vector3(0, 0, 360), 20f).SetLoops(-1).SetAutoKill(false).SetEase(Ease.Linear);
            }
            else
            {
                outFrameTweener.Play();
            }

            if (inFrameTweener == null)
            {
                inFrameTweener = DOTween.To(() => new Vector3(0, 0, 0), v =>
                {
                    component.in_frame_img.GetComponent<RectTransform>().eulerAngles = v;
                }, new Vector3(0, 0, -360), 20f).SetLoops(-1).SetAutoKill(false).SetEase(Ease.Linear);
            }
            else
            {
                inFrameTweener.Play();
            }
        }

        /// <summary>
        /// Bead type is the child index plus one, matching the items[type - 1] lookups elsewhere.
        /// </summary>
        private void InitItems()
        {
            items = new AwakenBeadItem[component.bead_group.transform.childCount];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new(this,component.bead_group.transform.GetChild(i),i + 1);
            }
        }

        /// <summary>
        /// Loads the current stage row, shows the cost item and its bag count, then chooses a
        /// state: stage-up animation, fully maxed, beads capped with the demon, or normal stage
        /// icon. It finishes by refreshing the conditions and the bonus text.
        /// </summary>
        private void RefreshShow()
        {
            db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(db.costItemId).icon, component.item_icon_img);
            var itemCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(db.costItemId);
            component.item_count_txt.text = itemCount.ToString();
            
            // The upgrade panel stays hidden until a bead is selected.
            GameObjectUtil.SetActive(component.upgrade_group, false);
            
            // UpStageSucceed is a one-shot flag. It is reset here, so the stage-up animation plays
            // only on the first show after it was set.
            if (ManagedSingleton<AwakenData>.Ins.UpStageSucceed)
            {
               
                UpShow = true;
                ManagedSingleton<AwakenData>.Ins.UpStageSucceed = false;
                OnBtnClose();

                foreach (var item in items)
                {
                    item.InitUpStage();
                }
                
                GameObjectUtil.SetActive(component.stage_name_bg_img, false);
                GameObjectUtil.SetActive(component.awaken_btn, false);
                
                GameObjectUtil.SetActive(component.last_stage_icon_img, true);
                // The previous stage (Stage - 1) icon is shown at full size. The new icon starts
                // at scale zero so PlayUpStageSequence can grow it in.
                var lastDb = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage - 1);
                LoadTex2d(UIAssetDefine.AtLoadAwaken + lastDb.titleIcon, component.last_stage_icon_img);
                
                GameObjectUtil.SetActive(component.stage_icon_img, true);
                component.stage_icon_img.transform.localScale = Vector3.zero;
                LoadTex2d(UIAssetDefine.AtLoadAwaken + db.titleIcon, component.stage_icon_img);
                component.stage_name_txt.text = Lang.Ins.DBGet(db.titleColorName);

                // Timeline: this effect at 0s, the icon swap at 1.8s, the second effect at 1.95s,
                // and beads start upgrading 0.9s after that (about 2.85s), one every 0.1s.
                EffectUtils.PlayEffect(2100053, component.normal_bg_img.transform, Vector3.zero);
                Timer.Once(1.8f, PlayUpStageSequence);
                Timer.Once(1.95f, PlayEffectUpStage2);
            }
            else
            {
                foreach (var item in items)
                {
                    item.Show();
                }
                GameObjectUtil.SetActive(component.last_stage_icon_img, false);
                component.stage_icon_img.transform.localScale = Vector3.one;
                GameObjectUtil.SetActive(component.stage_name_bg_img, true);
                if (ManagedSingleton<AwakenData>.Ins.ReachMax)
                {
                    //觉醒已满级
                    GameObjectUtil.SetActive(component.awaken_btn,false);
                    
                    GameObjectUtil.SetActive(component.stage_icon_img, true);
                    LoadTex2d(UIAssetDefine.AtLoadAwaken + db.titleIcon, component.stage_icon_img);
                    component.stage_name_txt.text = Lang.Ins.DBGet(db.titleColorName);
                }
                else
                {
                    // The same flag marks condition 1 done. When true, the stage icon is swapped
                    // for the demon model and its background effect.
                    var reachMaxLevel = ManagedSingleton<AwakenData>.Ins.ReachMaxLevel;
                    // The awaken button needs all three conditions at once, the same test as in
                    // RefreshCondition2 and RefreshConditon3.
                    GameObjectUtil.SetActive(component.awaken_btn,
                        reachMaxLevel 
                        && ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave() 
                        && ManagedSingleton<AwakenData>.Ins.GetCondition3());
                    GameObjectUtil.SetActive(component.stage_icon_img, !reachMaxLevel);
                    if (reachMaxLevel)
                    {
                        //是心魔
                        component.stage_name_txt.text = Lang.Ins.Get("心魔");
                        LoadModel();
                        if (ordealEffect == null)
                        {
                            // The callback moves the effect to the first sibling of normal_bg_img
                            // so it draws behind that transform's other children.
                            ordealEffect = EffectUtils.PlayEffecting(2100052,component.normal_bg_img.transform, Vector3.zero,ordealEffect =>
                            {
                                ordealEffect.EffTrans.SetAsFirstSibling();
                            });
                        }
                    }
                    else
                    {
                        LoadTex2d(UIAssetDefine.AtLoadAwaken + db.titleIcon, component.stage_icon_img);
                        component.stage_name_txt.text = Lang.Ins.DBGet(db.titleColorName);
                    }
                }
            }
            
            SetCondition();

            SetAddAtt();
        }

        /// <summary>
        /// Reuses an existing unit by loading the stage's monster model into it. Otherwise it takes
        /// one from the factory, parents it to root and applies the model's uiScale and a fixed
        /// position.
        /// </summary>
        private void LoadModel()
        {
            if (unit != null)
            {
                unit.LoadUnitMode(db.monsterModel);
                return;
            }

            var modelDB = DB.Get<ModelDB>(db.monsterModel);
            unit = UnitFactory.Ins.Take<UIUnit>((int)UnitType.MONSTER);
            unit.SetParent(component.root.transform);
            unit.LoadUnitMode(db.monsterModel);
            unit.doShow = true;
            unit.Body.Scale = modelDB.uiScale;
            unit.Body.SetPostion(new Vector3(1.4f, -219.6f, -300), false);
            unit.Body.SetActive(true);
        }

        private void UnloadModel()
        {
            if (unit != null)
            {
                UnitFactory.Ins.Recover(unit);
                unit = null;
            }
        }

        /// <summary>
        /// Fills the panel for the selected bead and records attKey, startValue (current value) and
        /// endValue (next-level value) for the upgrade animations. With isAni true, the current
        /// value text is left for PlayUpLevelEffGreenTextADD to count up.
        /// </summary>
        private void RefreshUpgradeGroup(bool isAni)
        {
            if (SelectedBeadType == 0)
            {
                return;
            }
            
            GameObjectUtil.SetActive(component.upgrade_group, true);
            var info = ManagedSingleton<AwakenData>.Ins.GetInfo(SelectedBeadType);
            component.name_txt.text = Lang.Ins.DBGet(ManagedSingleton<AwakenData>.Ins.AwakenStageDB.beadName[SelectedBeadType - 1]);
            // At level 0 the current row may carry no attributes, so the attribute name comes from
            // NextDb and the value falls back to "+0". startValue is not assigned here, which the
            // animations treat as a start of zero.
            if (info.Level == 0)
            {
                var kv = info.NextDb.ATTR_AttributeStruct.First();
                component.attr1_name_txt.text = AttrUtils.GetAttrName(kv.Key);
                if (!isAni)
                {
                    component.attr1_value_txt.text = info.Db.ATTR_AttributeStruct.Count != 0 
                        ? "+" + AttrUtils.GetAttrValueStr(info.Db.ATTR_AttributeStruct.First().Key, info.Db.ATTR_AttributeStruct.First().Value)
                        : "+0";
                }

                attKey = kv.Key;
            }
            else
            {
                var kv = info.Db.ATTR_AttributeStruct.First();
                component.attr1_name_txt.text = AttrUtils.GetAttrName(kv.Key);
                if (!isAni)
                {
                    component.attr1_value_txt.text = "+" + AttrUtils.GetAttrValueStr(kv.Key, kv.Value);
                }
                attKey = kv.Key;
                startValue = kv.Value;
            }
            GameObjectUtil.SetActive(component.attr1_name_txt, true);
            GameObjectUtil.SetActive(component.attr1_value_txt, true);

            // At max level every next-level and cost widget is hidden and the max badge shown, so
            // endValue is not refreshed.
            GameObjectUtil.SetActive(component.attr2_name_txt, !info.IsMaxLevel);
            GameObjectUtil.SetActive(component.attr2_value_txt, !info.IsMaxLevel);
            GameObjectUtil.SetActive(component.next_icon_img, !info.IsMaxLevel);
            GameObjectUtil.SetActive(component.cost_item_btn, !info.IsMaxLevel);
            GameObjectUtil.SetActive(component.upgrade_btn, !info.IsMaxLevel);
            GameObjectUtil.SetActive(component.max_img, info.IsMaxLevel);
            if (!info.IsMaxLevel)
            {
                var kv = info.NextDb.ATTR_AttributeStruct.First();
                component.attr2_name_txt.text = Lang.Ins.Get("下一级");
                component.attr2_value_txt.text = "+" + AttrUtils.GetAttrValueStr(kv.Key, kv.Value);
                
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.CostItem).icon, component.cost_item_icon_img);
                component.cost_item_count_txt.text = info.CostCount.ToString();
                // Red marks a cost the bag cannot cover.
                component.cost_item_count_txt.color = info.CanCost ? Color.white : Color.red;
                endValue = kv.Value;
            }
        }

        /// <summary>
        /// Runs after each upgrade. If the stage is fully maxed it only hides the awaken button. If
        /// every bead just reached its cap, it locks the bead buttons and starts the ordeal
        /// transition 1.66s after an effect.
        /// </summary>
        private void RefreshToUpStage()
        {
            if (ManagedSingleton<AwakenData>.Ins.ReachMax)
            {
                CompleteAni();
                GameObjectUtil.SetActive(component.awaken_btn, false);
                return;
            }

            if (ManagedSingleton<AwakenData>.Ins.ReachMaxLevel)
            {
                CompleteAni();
                foreach (AwakenBeadItem item in items)
                {
                    item.SetBtnLogicUnRespond(true);
                }
                GameObjectUtil.SetActive(component.stage_name_bg_img, false);
                EffectUtils.PlayEffect(2100051, component.normal_bg_img.transform, Vector3.zero);
                Timer.Once(1.66f, PlayOrdealSequence);
            }
        }

        /// <summary>
        /// The stage icon pops to 1.7 in 0.16s, then shrinks to 0 in 0.30s, 0.46s in all. The demon
        /// effect starts 0.3s in, and completion switches the view to the demon.
        /// </summary>
        private void PlayOrdealSequence()
        {
            if (ordealSequence != null)
            {
                ordealSequence.Kill();
                ordealSequence = null;
            }
  
            ordealSequence = DOTween.Sequence().SetAutoKill(false);
            ordealSequence.Append(component.stage_icon_img.transform.DOScale(1.7f, 0.16f));
            ordealSequence.Append(component.stage_icon_img.transform.DOScale(0, 0.30f));
            ordealSequence.onComplete += OnOrdealSequenceCompleted;
            Timer.Once(0.3f,PlayEffectOrdeal2);
        }

        /// <summary>
        /// The null check avoids a second effect when RefreshShow already created one.
        /// </summary>
        private void PlayEffectOrdeal2()
        {
            if (ordealEffect == null)
            {
                ordealEffect = EffectUtils.PlayEffecting(2100052, component.normal_bg_img.transform, Vector3.zero);
            }
        }
        
        /// <summary>
        /// Swaps the stage icon for the demon model and unlocks the beads. Condition 1 already held
        /// to get here, so the button checks only conditions 2 and 3.
        /// </summary>
        private void OnOrdealSequenceCompleted()
        {
            GameObjectUtil.SetActive(component.stage_icon_img, false);
            GameObjectUtil.SetActive(component.upgrade_group, false);
            GameObjectUtil.SetActive(component.awaken_btn, 
                ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave() 
                && ManagedSingleton<AwakenData>.Ins.GetCondition3());
            GameObjectUtil.SetActive(component.stage_name_bg_img, true);
            component.stage_name_txt.text = Lang.Ins.Get("心魔");
            LoadModel();

            foreach (AwakenBeadItem item in items)
            {
                item.SetBtnLogicUnRespond(false);
            }
        }

        /// <summary>
        /// Plays the second stage-up effect and schedules the bead-by-bead upgrade 0.9s later.
        /// </summary>
        private void PlayEffectUpStage2()
        {
            EffectUtils.PlayEffect(2100054, component.normal_bg_img.transform, Vector3.zero);
            Timer.Once(0.9f,ItemsUpStage);
        }

        /// <summary>
        /// The old icon shrinks in 0.15s, then the new one overshoots to 1.5 in 0.2s and settles to
        /// 1 over 1s, about 1.35s in all. Selection is cleared again because the user may have
        /// picked a bead during the 1.8s wait.
        /// </summary>
        private void PlayUpStageSequence()
        {
            OnBtnClose();
  
            if (upStageSequence != null)
            {
                upStageSequence.Kill();
                upStageSequence = null;
            }
  
            upStageSequence = DOTween.Sequence().SetAutoKill(false);
            upStageSequence.Append(component.last_stage_icon_img.transform.DOScale(0, 0.15f));
            upStageSequence.Append(component.stage_icon_img.transform.DOScale(1.5f, 0.2f));
            upStageSequence.Append(component.stage_icon_img.transform.DOScale(1, 1f));
            upStageSequence.onComplete += () =>
            {
                GameObjectUtil.SetActive(component.last_stage_icon_img, false);
            };
        }

        /// <summary>
        /// Upgrades the first bead at once; OnTimerItemUpStage then advances one bead every 0.1s.
        /// </summary>
        private void ItemsUpStage()
        {
            GameObjectUtil.SetActive(component.stage_name_bg_img, true);
            upStageItemIndex = 0;
            items[upStageItemIndex].UpStage();
            Timer.Loop(0.1f,OnTimerItemUpStage);
        }

        Sequence UpFlyStageSequence;
        /// <summary>
        /// Local Y where the floating gain text starts and ends its rise.
        /// </summary>
        private float StartPos=111, EndPos=180;//飘字展示起始和结束高度
        private int attKey;
        /// <summary>
        /// Kept in a field so the reused fly sequence's callback reads the latest gain each time it
        /// restarts.
        /// </summary>
        private BigInt flyValue;
        
        /// <summary>
        /// Shows the gained amount rising and fading above the value. With start 100 and end 160
        /// the text is +60; with no start (level 0) and end 25 it is +25.
        /// </summary>
        void PlayUpLevelEffGreenTextFly()
        {
            flyValue = startValue == null ? new BigInt(endValue.ToLong()) : endValue - startValue;
            // Built once and replayed with Restart. OnHide clears it, so it is rebuilt after a
            // hide.
            if (UpFlyStageSequence == null)
            {
                UpFlyStageSequence = DOTween.Sequence().SetAutoKill(false);
                UpFlyStageSequence.InsertCallback(0, () =>
                {
                    GameObjectUtil.SetActive(component.attr3_value_txt, true);
                    component.attr3_value_txt.text = "+" + AttrUtils.GetAttrValueStr(attKey, flyValue);
                    // Position and alpha are reset at each play because the previous run left the
                    // text at EndPos and faded out.
                    component.attr3_value_txt.transform.localPosition = new Vector3(component.attr3_value_txt.transform.localPosition.x,StartPos,0);
                    component.attr3_value_txt.DOFade(1,0f);
                });
                UpFlyStageSequence.Append(component.attr3_value_txt.transform.DOLocalMoveY(EndPos,0.3f));
                UpFlyStageSequence.Append(component.attr3_value_txt.DOFade(0,0.1f));
                UpFlyStageSequence.onComplete = () =>
                {
                    GameObjectUtil.SetActive(component.attr3_value_txt, false);
                };
            }
            else
            {
                UpFlyStageSequence.Restart();
            }
        }

        /// <summary>
        /// Current and next-level value of the selected bead's first attribute. A null start means
        /// level 0.
        /// </summary>
        BigInt startValue,endValue;

        Sequence UpAddStageSequence;
        
        /// <summary>
        /// Counts the shown value from start to end in five steps, then snaps to the exact end. Any
        /// earlier counter is completed first so two sequences never write the same text.
        /// </summary>
        void PlayUpLevelEffGreenTextADD()
        {
            //清除动画
            BigInt clone1 = null, clone2 = null,dic = null;
            if (UpAddStageSequence != null)
            {
                DoTweenUtil.Complete(UpAddStageSequence, true);
                UpAddStageSequence = null;
            }

            // The locals keep the values from call time; RefreshUpgradeGroup(true) runs right
            // after this and replaces startValue and endValue with the next level's.
            clone1 = startValue?.Clone();
            if (endValue == null)
            {
                LogUtil.LogError("觉醒升级结束属性为空？");
            }
            clone2 = endValue.Clone();

            if (clone1 != null)
            {
                // Step size is a sixth of the gain. With 100 to 160 the step is 10, so the text
                // reads 110, 120, 130, 140, 150 and then 160.
                dic = (clone2 - clone1) / 6;
            }
            else
            {
                dic = clone2 / 6;
            }

            // Timeline: effect at 0s, a 0.3s interval, steps at 0.35 to 0.55s every 0.05s, then
            // the end value on completion. The last figure comes from clone2, not from summed
            // steps.
            UpAddStageSequence = DOTween.Sequence().SetAutoKill(false);//可重播
            UpAddStageSequence.InsertCallback(0, () =>
            {
                EffectUtils.PlayEffect(2100117, component.upLevelEffPos.transform, Vector3.zero);
            });
            UpAddStageSequence.InsertCallback(0.3f, () =>
            {
            });
            UpAddStageSequence.AppendInterval(0.3f);
            UpAddStageSequence.InsertCallback(0.35f, () =>
            {
                component.attr1_value_txt.text = "+" + AttrUtils.GetAttrValueStr(attKey, clone1 != null ? clone1 + dic : dic, true);
            });
            UpAddStageSequence.InsertCallback(0.4f, () =>
            {
                component.attr1_value_txt.text = "+" + AttrUtils.GetAttrValueStr(attKey, clone1 != null ? clone1 + dic * 2 : dic * 2, true);
            });
            UpAddStageSequence.InsertCallback(0.45f, () =>
            {
                component.attr1_value_txt.text = "+" + AttrUtils.GetAttrValueStr(attKey, clone1 != null ? clone1 + dic * 3 : dic * 3, true);
            });
            UpAddStageSequence.InsertCallback(0.5f, () =>
            {
                component.attr1_value_txt.text = "+" + AttrUtils.GetAttrValueStr(attKey, clone1 != null ? clone1 + dic * 4 : dic * 4, true);
            });
            UpAddStageSequence.InsertCallback(0.55f, () =>
            {
                component.attr1_value_txt.text = "+" + AttrUtils.GetAttrValueStr(attKey, clone1 != null ? clone1 + dic * 5 : dic * 5, true);
            });
            UpAddStageSequence.onComplete = () =>
            {
                GameObjectUtil.SetActive(component.attr1_value_txt, true);
                component.attr1_value_txt.text = "+" + AttrUtils.GetAttrValueStr(attKey, clone2, true);
            };
        }

        /// <summary>
        /// Ends both text animations and forgets the recorded attribute, so a later
        /// RefreshUpgradeGroup starts from clean values.
        /// </summary>
        private void CompleteAni()
        {
            DoTweenUtil.Complete(UpAddStageSequence, true);
            DoTweenUtil.Complete(UpFlyStageSequence, true);
            
            attKey = 0;
            startValue = null;
            endValue = null;
        }
        
        /// <summary>
        /// With 5 items, ItemsUpStage does index 0 and the loop ticks do 1 to 4. At 4 (Length - 1)
        /// the loop stops and the finish runs 0.1s later.
        /// </summary>
        private void OnTimerItemUpStage()
        {
            upStageItemIndex ++;
            items[upStageItemIndex].UpStage();

            if (upStageItemIndex >= items.Length - 1)
            {
                Timer.Clear(OnTimerItemUpStage);
                Timer.Once(0.1f,OnTimerUpStageFinish);
            }
        }

        /// <summary>
        /// Reloads the row for the new stage to show its name and unlocks the bead buttons.
        /// </summary>
        private void OnTimerUpStageFinish()
        {
            db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
            component.stage_name_txt.text = Lang.Ins.DBGet(db.titleColorName);
            foreach (AwakenBeadItem item in items)
            {
                item.SetBtnLogicUnRespond(false);
            }
        }

        private void BindBtn()
        {
            component.item_btn.OnClickEvent = OnBtnItem;
            component.close_btn.OnClickEvent = OnBtnClose;
            (component.upgrade_btn as S3PressButton).OnPressEvent = OnBtnUpgrade;
            component.cost_item_btn.OnClickEvent = OnBtnCostItem;
            component.awaken_btn.OnClickEvent = OnBtnEnter;
        }
        
        private void OnBtnItem()
        {
            TipsUtils.OpenCommonItemPop(db.costItemId);
        }

        /// <summary>
        /// Deselects the current bead and hides the upgrade panel.
        /// </summary>
        private void OnBtnClose()
        {
            if (SelectedBeadType != 0)
            {
                items[SelectedBeadType - 1].CancelSelected();
            }
            SelectedBeadType = 0;
            GameObjectUtil.SetActive(component.upgrade_group, false);
        }

        /// <summary>
        /// Bound to the press event of the button whose pressInterval is set to 0.2 in OnInited.
        /// Each failure path forces the press up and shows a tip.
        /// </summary>
        private void OnBtnUpgrade()
        {
            if (SelectedBeadType == 0)
            {
                return;
            }
            var info = ManagedSingleton<AwakenData>.Ins.GetInfo(SelectedBeadType);
            if (info.NextDb == null)
            {
                (component.upgrade_btn as S3PressButton).ForcePressUp();
                TipsUtils.OpenTips(Lang.Ins.Get("当前已满级，无法继续升级"));
                return;
            }
            if(!TipsUtils.CheckItemEnough (info.CostItem, info.CostCount, true, Lang.Ins.Get("{0}不足，无法升级")))
            {
                (component.upgrade_btn as S3PressButton).ForcePressUp();
                TipsUtils.OpenCommonItemLackTips(info.CostItem);
                return;
            }
            // Only sends the request; the window changes when the Awaken_Upgrade event arrives.
            BaseRequester<AwakenRequester>.Ins.LevelUpgrade(SelectedBeadType);
        }

        private void OnBtnCostItem()
        {
            TipsUtils.OpenCommonItemPop(db.costItemId);
        }

        private void OnBtnAwaken()
        {
            TipsUtils.OpenBlinkMask(() =>
            {
                Singleton<WindowManager>.Ins.Close<GrowUpMainWindow>(true);
                Singleton<WindowManager>.Ins.Open<AwakenOrdealWindow>(UIRootType.UI);
            });
        }

        /// <summary>
        /// data is the list of changed item ids; the count is redrawn only when the stage's cost
        /// item is among them.
        /// </summary>
        private void OnViewBagItemChange(object data)
        {
            var itemList = data as List<int>;
            if(itemList.Contains(db.costItemId))
            {
                component.item_count_txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(db.costItemId).ToString();
            }
        }

        /// <summary>
        /// data is the upgraded bead type. Both text animations must run before
        /// RefreshUpgradeGroup(true), because that call replaces startValue and endValue with the
        /// next level's.
        /// </summary>
        private void OnAwakenUpgrade(object data)
        {
            var awakenType = (int)data;
            if (SelectedBeadType != 0 && awakenType == SelectedBeadType)
            {
                PlayUpLevelEffGreenTextFly();
                PlayUpLevelEffGreenTextADD();
                RefreshUpgradeGroup(true);
            }
            items[awakenType - 1].Upgrade();
            RefreshToUpStage();
            // When AwakenData suggests another bead, the selection moves there. SelectBead
            // completes the animations just started.
            var type = ManagedSingleton<AwakenData>.Ins.MaxGetNextData(SelectedBeadType);
            if (type != SelectedBeadType)
            {
                SelectBead(type);
                items[type - 1].PlaySelectedEffect();
            }

            SetCondition();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// Closes the window when another main bottom button is chosen. For an id other than -1,
        /// CloseAC is dropped first so it does not run.
        /// </summary>
        private void OnViewChange(object data)
        {
            var btnId = (int)data;
            if(btnId!=(int)MainBtnDefine.Awaken)
            {
                if (btnId != -1)
                {
                    CloseAC = null;
                }
                this.Close();
            }
        }

        private void SetSearchBtn()
        {
            component.searchBtn.OnClickEvent = OnClickSeachBtn;
        }

        /// <summary>
        /// Writes condition 1 in green when done and grey otherwise, with its tick, then refreshes
        /// the other two conditions.
        /// </summary>
        private void SetCondition()
        {
            var db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
            if (ManagedSingleton<AwakenData>.Ins.ReachMaxLevel)
            {
                component.condition1_txt.text = "<color=#1DDF2B>" + Lang.Ins.Get("{0}的破魔珠全部达到星级上限（已完成）", Lang.Ins.DBGet(db.titleName)) + "</color>";
            }
            else
            {
                component.condition1_txt.text = "<color=#CAC8B8>" + Lang.Ins.Get("{0}的破魔珠全部达到星级上限（未完成）", Lang.Ins.DBGet(db.titleName)) + "</color>";
            }

            GameObjectUtil.SetActive(component.tick1_img, ManagedSingleton<AwakenData>.Ins.ReachMaxLevel);
            
            RefreshCondition2();

            RefreshConditon3();
        }
        
        /// <summary>
        /// Also called alone on dungeon progress, so it re-evaluates the awaken button against all
        /// three conditions.
        /// </summary>
        private void RefreshCondition2()
        {
            if (ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave())
            {
                GameObjectUtil.SetActive(component.tick2_img, true);
                component.condition2_txt.text = "<color=#1DDF2B>" + Lang.Ins.Get("通过关卡{0}-{1}（已完成）", ManagedSingleton<AwakenData>.Ins.UpStageLayer, ManagedSingleton<AwakenData>.Ins.UpStageWave, 1) + "</color>";
            }
            else
            {
                GameObjectUtil.SetActive(component.tick2_img, false);
                component.condition2_txt.text = "<color=#CAC8B8>" + Lang.Ins.Get("通过关卡{0}-{1}（未完成）", ManagedSingleton<AwakenData>.Ins.UpStageLayer, ManagedSingleton<AwakenData>.Ins.UpStageWave, 1) + "</color>";
            }
            
            if (ManagedSingleton<AwakenData>.Ins.ReachMaxLevel && ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave()
                                                                && ManagedSingleton<AwakenData>.Ins.GetCondition3())
            {
                GameObjectUtil.SetActive(component.awaken_btn,true);
            }
            else
            {
                GameObjectUtil.SetActive(component.awaken_btn,false);
            }
        }

        /// <summary>
        /// A mountain row with targettype 0 has no third condition, so its row is hidden, though
        /// the button still checks GetCondition3.
        /// </summary>
        private void RefreshConditon3()
        {
            var db = DB.Get<AwakenMountainDB>(ManagedSingleton<AwakenData>.Ins.AwakenStageDB.dungeonId);
            GameObjectUtil.SetActive(component.condition3_img, db.targettype != 0);
            GameObjectUtil.SetActive(component.condition3_txt, db.targettype != 0);
            if (ManagedSingleton<AwakenData>.Ins.GetCondition3())
            {
                component.condition3_txt.text = "<color=#1DDF2B>" + Lang.Ins.DBGet(db.des) + Lang.Ins.Get("（已完成）") + "</color>";
            }
            else
            {
                component.condition3_txt.text = "<color=#CAC8B8>" + Lang.Ins.DBGet(db.des) + Lang.Ins.Get("（未完成）") + "</color>";
            }

            GameObjectUtil.SetActive(component.tick3_img, ManagedSingleton<AwakenData>.Ins.GetCondition3());

            if (ManagedSingleton<AwakenData>.Ins.ReachMaxLevel && ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave()
                                                                && ManagedSingleton<AwakenData>.Ins.GetCondition3())
            {
                GameObjectUtil.SetActive(component.awaken_btn,true);
            }
            else
            {
                GameObjectUtil.SetActive(component.awaken_btn,false);
            }
        }

        private void OnClickSeachBtn()
        {
            Singleton<WindowManager>.Ins.Open<AwakenSearchPropertyView>(UIRootType.PopUI);
        }

        /// <summary>
        /// Refuses entry while in an instance zone or during a main scene transition. It then
        /// checks conditions 1 and 2 before passing DungeonEnter to the team check.
        /// </summary>
        private void OnBtnEnter()
        {
            if (SceneModule.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中");
                return;
            }
            if(LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }
            if (ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave() && ManagedSingleton<AwakenData>.Ins.ReachMaxLevel)
            {
                ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(BaseRequester<AwakenRequester>.Ins.DungeonEnter);
            }
        }

        private void SetAddAtt()
        {
            component.buffTxt.text = ManagedSingleton<AwakenData>.Ins.GetAttDes();
        }

        private void OnClickOpen()
        {
            SystemId.Open((int)SystemDefine.Awaken);
        }

        #region Tab
        
        private LoopScrollCellList AwakenTab;
        
        /// <summary>
        /// Loads the tab data from AwakenData into the scroll list on every show.
        /// </summary>
        private void SetTab()
        {
            
            var dataList = ManagedSingleton<AwakenData>.Ins.GetTab();
            AwakenTab.SetDataList(dataList);
        }

        #endregion
    }
}
