/*
 * Shows the cultivation slots of one selected god entry and drives manual and automatic prayer
 * (cultivation) rolls. SwitchView receives the god id as data, stores it in selectedId and
 * rebuilds every slot from GodProtectAbsData. Level, lock-state, cultivation-data and bag-item
 * events then refresh either the whole panel or only the affected slot and its cost. Each child of
 * itemGroup is one slot, and its position is child index + 1, which is the key used by
 * info.GetAttr and the lock-state lookups. Auto prayer sets the shared IsFastCul flag and fires
 * Practive on a 0.2 s timer until OnStopBtn clears both. GodProtectPopWindow calls AutoPractive
 * once the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodProtectCultivateWindow : DoWindow
    {
        private GodProtectCultivatePanelComponent component;
        /// <summary>
        /// These three lists are indexed by slot position - 1 and are filled in itemGroup child
        /// order in OnInited.
        /// </summary>
        private List<S3Button> cultivateLockBtn;
        private List<S3Button> cultivateUnLockBtn;
        private List<Image> cultivateLockBG;
        public int selectedId;
        /// <summary>
        /// Last attribute seen per slot position, so the cultivation effect plays only when a
        /// slot's attribute first appears or changes. It is keyed by position only, not by god id,
        /// so switching gods plays the effect on each slot whose attribute differs.
        /// </summary>
        private Dictionary<int, SimpleAttribute> itemAttr = new Dictionary<int, SimpleAttribute>();

        /// <summary>
        /// Cost item of the current god, checked in OnBagItemChange to decide whether the cost line
        /// needs redrawing.
        /// </summary>
        private int costItemId;

        public GodProtectCultivateWindow()
        {
            LoadViewPrefab($"GodProtect/GodProtectCultivatePanel.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Reads component.bg, so it relies on OnInited having created component.
            areas.Add(AreaType.PopArea, component.bg.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GodProtectCultivatePanelComponent(Transform);
            BindBtn();
            cultivateLockBtn = new List<S3Button>();
            cultivateUnLockBtn = new List<S3Button>();
            cultivateLockBG = new List<Image>();

            int childCount = component.itemGroup.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                // The for-loop variable is shared across iterations, so the copy gives each click
                // lambda its own index. Without it, every button would report the value i has
                // after the loop ends.
                var index = i;
                var child = component.itemGroup.transform.GetChild(index);
                cultivateLockBtn.Add(child.Find("Lock_Btn").GetComponent<S3Button>());
                cultivateLockBG.Add(child.GetComponent<Image>());
                cultivateUnLockBtn.Add(child.Find("Unlock_Btn").GetComponent<S3Button>());
                // Both buttons pass the 1-based slot position, e.g. child 0 sends position 1.
                cultivateLockBtn[index].OnClickEvent = () => { OnClickCultivateLockOrUnlockBtn(index + 1); };
                cultivateUnLockBtn[index].OnClickEvent = () => { OnClickCultivateLockOrUnlockBtn(index + 1); };
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Lang.Ins.Get("神祇修炼");
            component.des_Txt.text = Lang.Ins.Get("仅会在与修炼相应的创世神同行时，才会发动效果");
            component.practiceI_Txt.text = Lang.Ins.Get("点击锁定按钮，即可锁定修炼能力");
            component.practiceBtn_Txt.text = Lang.Ins.Get("祈福");
            component.fastPracticeBtn_Txt.text = Lang.Ins.Get("自动祈福");
            component.stop_Txt.text = Lang.Ins.Get("停止祈福");
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                // data must be a boxed int god id, otherwise the cast throws. Opening the panel
                // always starts in manual mode, with the stop button hidden.
                selectedId = (int)data;
                GameObjectUtil.SetActive(component.practice_Btn, true);
                GameObjectUtil.SetActive(component.fastPractice_Btn, true);
                GameObjectUtil.SetActive(component.stop_Btn, false);
                RefreshCultivatePanel();
            }
        }

        private void RefreshCultivatePanel()
        {
            // With no info for the id, the panel keeps its previous contents and the cost is not
            // refreshed.
            GodProtectInfo info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(selectedId);
            if (info == null)
                return;
            costItemId = info.CultivateCostId;
            int childCount = component.itemGroup.transform.childCount;
            // qua is the auto-prayer quality threshold that GodProtectPopWindow.ChooseQua saves.
            var qua = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GodProtectAutoLottery);
            for (int i = 0; i < childCount; i++)
            {
                int level = i + 1;

                var child = component.itemGroup.transform.GetChild(i);
                Image bg = child.GetComponent<Image>();
                string tex;
                var attr = info.GetAttr(level);
                Text itemTx = child.Find("Des_Txt").GetComponent<Text>();
                var qua_bgTransform = child.Find("QuaBg");
                Text qua_Txt = qua_bgTransform.Find("Qua_Txt").GetComponent<Text>();
                Text hostTx = qua_bgTransform.Find("Lock_Txt").GetComponent<Text>();
                // Exactly one of the quality text or the lock text is visible: quality when the
                // slot has an attribute, lock text when it does not.
                GameObjectUtil.SetActive(qua_Txt, attr != null);
                GameObjectUtil.SetActive(hostTx, attr == null);
                if (attr != null)
                {
                    itemTx.text = attr.ToString();
                    var cQua = ManagedSingleton<GodProtectAbsData>.Ins.GetAttrQua(attr.Type, attr.Value);
                    // Auto prayer stops once any unlocked slot reaches the threshold. For example,
                    // with threshold 4, an unlocked slot of quality 5 calls OnStopBtn, but a
                    // locked one of quality 5 does not. The call also runs when auto mode is off
                    // and only resets the buttons.
                    if (cQua >= qua && !info.GetCultivateLockState(level))
                    {
                        OnStopBtn();
                    }

                    qua_Txt.text = UIConfigure.GetSpriteByQua(cQua);

                    SetActiveCultivateLockBtn(level, info.GetCultivateLockState(level), true);
                }
                else
                {
                    // The open-state string has the form "type=value". Type 1 compares value with
                    // the god's level; any other type compares it with the player's VIP level. For
                    // example, "1=20" opens at god level 20. int.Parse throws if either part is
                    // not a number.
                    string[] str = info.GetCultivateOpenState(level).Split("=");
                    int unlockT = int.Parse(str[0]);
                    int unlockD = int.Parse(str[1]);
                    if (unlockT == 1) //等级解锁
                    {
                        if (info.Level >= unlockD)
                        {
                            // The unlock condition is met but no attribute has been rolled yet, so
                            // a grey "?" is shown.
                            itemTx.text = $"{Lang.Ins.Get("未获得受益")}";
                            hostTx.text = ColorUtil.GetColorStr("<size=58>?</size>", "e7e6e6");
                        }
                        else
                        {
                            itemTx.text = string.Format(Lang.Ins.Get("神佑达到{0}级开启"), ColorUtil.GetColorStr(unlockD, "ffd800"));
                            hostTx.text = ColorUtil.GetColorStr($"<size=30>{Lang.Ins.Get("未解锁")}</size>", "333236");
                        }
                    }
                    else //vip解锁
                    {
                        if (GlobalModule.SelfData.Vip >= unlockD)
                        {
                            itemTx.text = $"{Lang.Ins.Get("未获得受益")}";
                            hostTx.text = ColorUtil.GetColorStr("<size=58>?</size>", "e7e6e6");
                        }
                        else
                        {
                            itemTx.text = Lang.Ins.Get("VIP等级达到{0}级开启", ColorUtil.GetColorStr(unlockD, "ffd800"));
                            hostTx.text = ColorUtil.GetColorStr($"<size=30>{Lang.Ins.Get("未解锁")}</size>", "333236");
                        }
                    }

                    tex = $"framebg_shenyou-heisedikuang";
                    LoadTex2d($"AtLoad/GodProtect/{tex}.png", bg);

                    //锁按钮 解锁按钮
                    GameObjectUtil.SetActive(cultivateLockBtn[i], false);
                    // Slots without an attribute hide both lock buttons, so they cannot be locked
                    // or unlocked.
                    GameObjectUtil.SetActive(cultivateUnLockBtn[i], false);
                }

                //修炼特效
                if (attr != null)
                {
                    if (itemAttr.ContainsKey(level))
                    {
                        // The stored SimpleAttribute is updated in place rather than replaced.
                        if (itemAttr[level].Type != attr.Type || itemAttr[level].Value != attr.Value)
                        {
                            itemAttr[level].Type = attr.Type;
                            itemAttr[level].Value = attr.Value;
                            EffectUtils.PlayEffect(2100046, child.transform);
                        }
                    }
                    else
                    {
                        // On the first refresh, itemAttr is empty, so every filled slot plays the
                        // effect.
                        itemAttr[level] = new SimpleAttribute(attr.Type, attr.Value);
                        EffectUtils.PlayEffect(2100046, child.transform);
                    }
                }
            }

            //刷新消耗
            RefreshCultivateCost(info);
        }

        private void RefreshCultivateCost(GodProtectInfo info)
        {
            // Cost text turns red when the bag holds fewer than needed, e.g. owning 3 with a cost
            // of 5. Both red-dot markers follow CheckCultivate.
            var itemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.CultivateCostId);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.practice_Img);

            int count = ManagedSingleton<BagData>.Ins.GetBagItemCount(info.CultivateCostId);
            component.practiceCost_Txt.color = count >= info.CultivateCostNum ? Color.white : Color.red;
            component.practiceCost_Txt.text = info.CultivateCostNum.ToString();
            GameObjectUtil.SetActive(component.hD, ManagedSingleton<GodProtectAbsData>.Ins.CheckCultivate(info));
            GameObjectUtil.SetActive(component.FastPractice_BtnHDI, ManagedSingleton<GodProtectAbsData>.Ins.CheckCultivate(info));
        }


        /// <summary>
        /// 设置修炼锁按钮和背景的显示
        /// </summary>
        /// <param name="pos">修炼能力位置</param>
        /// <param name="isLock">是否已锁定</param>
        /// <param name="isActive">该位置是否已有修炼能力</param>
        private void SetActiveCultivateLockBtn(int pos, bool isLock, bool isActive)
        {
            // Only one of the lock and unlock buttons is visible. A locked slot always uses the
            // kuangdi01 frame; otherwise the frame depends on whether the slot holds an attribute.
            GameObjectUtil.SetActive(cultivateLockBtn[pos - 1], isLock);
            GameObjectUtil.SetActive(cultivateUnLockBtn[pos - 1], !isLock);
            var tex = isActive ? $"framebg_shenyou-kuangdi" : $"framebg_shenyou-heisedikuang";
            if (isLock)
            {
                tex = $"framebg_shenyou-kuangdi01";
            }

            LoadTex2d($"AtLoad/GodProtect/{tex}.png", cultivateLockBG[pos - 1]);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stopping on hide clears the timer, so Practive is not fired while the window is
            // hidden.
            OnStopBtn();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each subscription has a matching removal in OnUnRegister, and the two lists must
            // stay in step.
            EventModule.Ins.WatchEvent(EventId.God_Protect_Level_Change, OnLevelChange);
            EventModule.Ins.WatchEvent(EventId.God_Protect_Cultivate_LockState_Change, OnCultivateLockStateChange);
            EventModule.Ins.WatchEvent(EventId.God_Protect_Cultivate_Data_Change, OnCultivateDataChange);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.WatchEvent(EventId.God_Protect_StopConfirmCultivate, OnStopBtn);
        }


        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Level_Change, OnLevelChange);
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Cultivate_LockState_Change, OnCultivateLockStateChange);
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Cultivate_Data_Change, OnCultivateDataChange);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.RemoveEvent(EventId.God_Protect_StopConfirmCultivate, OnStopBtn);
        }

        #region 事件监听

        private void OnClickCultivateLockOrUnlockBtn(int pos)
        {
            // Lock toggles are ignored while auto prayer is running.
            if (!ManagedSingleton<GodProtectAbsData>.Ins.IsFastCul)
            {
                BaseRequester<GodProtectRequester>.Ins.CultivateLock(selectedId, pos);
            }
        }

        private void OnLevelChange(object d)
        {
            int id = (int)d;
            if (id == selectedId)
            {
                RefreshCultivatePanel();
            }
        }

        private void OnCultivateLockStateChange(object d)
        {
            // The payload packs god id × 10 + position, e.g. 1234 gives god 123, position 4. This
            // leaves room for positions 0–9 only.
            int data = (int)d;
            //需刷新的神的id
            int id = data / 10;
            //神的修炼位置
            int pos = data % 10;
            if (id == selectedId)
            {
                var info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(selectedId);
                costItemId = info.CultivateCostId;
                bool isActive = info.GetAttr(pos) != null;
                // CultivateLockState is indexed by the 1-based position directly. Only this slot
                // and the cost line are redrawn, not the whole panel.
                SetActiveCultivateLockBtn(pos, info.CultivateLockState[pos], isActive);
                RefreshCultivateCost(info);
            }
        }

        private void OnCultivateDataChange(object d)
        {
            int id = (int)d;
            if (id == selectedId)
            {
                RefreshCultivatePanel();
            }
        }

        private void OnBagItemChange(object d)
        {
            // d must be a List<int> of changed item ids; only a change to the cost item triggers a
            // redraw.
            List<int> list = d as List<int>;
            if (list.Contains(costItemId))
            {
                var info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(selectedId);
                RefreshCultivateCost(info);
            }
        }

        private void OnFastBtn()
        {
            // Passes this window as data, so the pop window can call AutoPractive on it.
            WindowManager.Ins.Open<GodProtectPopWindow>(UIRootType.PopUI, this);
        }

        public void OnStopBtn()
        {
            ManagedSingleton<GodProtectAbsData>.Ins.IsFastCul = false;
            GameObjectUtil.SetActive(component.practice_Btn, true);
            GameObjectUtil.SetActive(component.fastPractice_Btn, true);
            GameObjectUtil.SetActive(component.stop_Btn, false);
            // Clears the loop that AutoPractive registered with the same Practive method.
            Timer.Clear(Practive);
        }

        public void AutoPractive()
        {
            ManagedSingleton<GodProtectAbsData>.Ins.IsFastCul = true;
            GameObjectUtil.SetActive(component.practice_Btn, false);
            GameObjectUtil.SetActive(component.fastPractice_Btn, false);
            GameObjectUtil.SetActive(component.stop_Btn, true);
            // Fires once right away, then registers Practive with Timer.Loop at a 0.2 s interval.
            Practive();
            Timer.Loop(0.2f, Practive);
        }

        void Practive()
        {
            // Sends no request itself. It raises God_Protect_ConfirmCultivate for its listeners,
            // and manual and auto prayer share this path.
            EventModule.Ins.TriggerEvent(EventId.God_Protect_ConfirmCultivate, null, false);
        }

        #endregion

        private void BindBtn()
        {
            component.closeBtn.OnClickEvent = Close;
            component.blackMask.OnClickEvent = Close;
            // The manual prayer button calls Practive directly, without touching IsFastCul or the
            // timer.
            component.practice_Btn.OnClickEvent = Practive;
            component.fastPractice_Btn.OnClickEvent = OnFastBtn;
            component.stop_Btn.OnClickEvent = OnStopBtn;
        }
    }
}
