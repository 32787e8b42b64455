/*
 * Drives a full-screen equipment enhancement window with three parts: a tab bar whose tabs carry
 * system ids, a row of worn-equipment slots read from BagData, and a detail panel for the selected
 * slot. The panel shows level, success rate, current and next attribute values, and material
 * costs. OnInited builds the component and wires buttons, list cell factories and slot clicks, and
 * it sets labelToggleGroup, which most other methods read, so it must run before them. Selecting
 * the tab with id 124 opens the forge view, picks a default slot and draws it; after that, slot
 * clicks, forge-success and total-level events, and bag changes redraw the affected parts. A forge
 * request goes through ItemRequester only after CanFroge finds every material held, while
 * one-click forge is handed to AwakenEquipData. The handlers share curSystemId, curForgeEquipIdx
 * and the lazily resolved costId.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using AOT;

namespace HotUpdate.Play
{
    public class AwakenEquipMainWindow : DoWindow
    {
        /// <summary>
        /// Holds the node references built in OnInited; every UI access below goes through it.
        /// </summary>
        AwakenEquipMainComponent component;
        /// <summary>
        /// Tab bar; each child's data is a system id assigned in InitToggle and read back by the
        /// switch, lock and red-dot code.
        /// </summary>
        private SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// Attribute rows of the forge panel, filled by setForgeView and cleared when no item is
        /// shown.
        /// </summary>
        private LoopScrollCellList FrogeEquipAtt;
        /// <summary>
        /// Slot index of the worn equipment drawn in the forge panel; set to -1 by
        /// SetdefultEquipidx when the equip list is empty.
        /// </summary>
        private int curForgeEquipIdx;
        public int CurEqyuipType;
        /// <summary>
        /// Material cells for the next enhancement level, filled by SetCostList.
        /// </summary>
        private LoopScrollCellList costlist;
        /// <summary>
        /// Id of the active tab, or -1 when none; OnChildSwitch uses it to skip reselecting the
        /// same tab, and DoClose resets it.
        /// </summary>
        private int curSystemId = -1;
        /// <summary>
        /// Item shown in the cost widget; stays -1 until SetCostInfo first resolves it from the
        /// level table.
        /// </summary>
        private int costId = -1;

        public AwakenEquipMainWindow() 
        {
            LoadViewPrefab("AwakenEquip/AwakenEquipMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Each switch into this window forces the first tab on and then repaints every slot
            // from the bag.
            labelToggleGroup.childs[0].isOn = true;
            InitEquip();
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Must come first, because every line below reads component.
            component = new AwakenEquipMainComponent(Transform);
            IsFullScreen = true;
            InitToggle();
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            component.quiBtn.OnClickEvent = Close;
            component.forgeBtn.OnClickEvent = OnForgeEquip;
            component.qHlevel.OnClickEvent = OnQHTotle;
            component.fastForgeBtn.OnClickEvent = OnFastBtn;
            component.jiaicon.GetComponent<S3Button>().OnClickEvent = OnEquipTip;
            component.item_btn.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(costId, null);
            };
            // Both loop lists build their cell logic through these factories and pass the window
            // so the cells can reach it.
            FrogeEquipAtt = component.arrlist.GetComponent<LoopScrollCellList>();
            FrogeEquipAtt.SetItemLogicDelegate(delegate {
                AwakenEquipFrogeAttItem cell = new AwakenEquipFrogeAttItem(this);
                return cell;
            });
            costlist = component.costList.GetComponent<LoopScrollCellList>();
            costlist.SetItemLogicDelegate(delegate {
                AwakentEquipCostItem cell = new AwakentEquipCostItem(this);
                return cell;
            });
            // Slot clicks are wired once here, so the slot count of the prefab is fixed after
            // init.
            InitEquipsClick();
        }

        private void InitEquipsClick()
        {
            var count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform child = component.equip.transform.GetChild(i);
                // Copies the loop counter so each closure keeps its own slot index; capturing i
                // itself would give every button the final value of i.
                int idx = i;
                child.GetComponent<S3Button>().OnClickEvent = () =>
                {
                    EquipClick(idx);
                };
            }
        }

        protected override void DoClose()
        {
            // Turns every tab off and clears curSystemId, so on reopen the same-id guard in
            // OnChildSwitch does not swallow the first selection of tab 124.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSystemId = -1;
            base.DoClose();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Tab lock state is re-evaluated on every show rather than once at init.
            RefreshSystemOpen();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("觉醒装备");
            component.title_txt.text = Lang.Ins.Get("强化效果");
            component.forge_txt.text = Lang.Ins.Get("强化");
            component.fastForge_txt.text = Lang.Ins.Get("一键强化");
            // Only tabs 0 and 1 get localized labels; InitToggle blanks tab 2.
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("强化");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("洗炼");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Forge success redraws slots and panel, a total-level change redraws the level badge,
            // and bag changes update the cost widget.
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipForgeOk, ForgeRefaresh);
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipQHTotleOk, OnRefreshMing);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnRefreshCost);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Must remove the same three handlers that OnRegister adds.
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipForgeOk, ForgeRefaresh);
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipQHTotleOk, OnRefreshMing);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnRefreshCost);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject HD = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                // A tab with id 121 always registers red-dot id 1015, whatever its open state.
                if ((int)labelToggleGroup.childs[i].data == 121)
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID(1015), HD);
                    continue;
                }
                // An opened tab registers the red dot keyed by its own id; an unopened one has its
                // marker hidden instead.
                if (SystemOpener.Ins.IsOpened((int)labelToggleGroup.childs[i].data))
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), HD);
                    continue;
                }
                GameObjectUtil.SetActive(HD,false);
            }
            
            // Registers the fast-forge button marker and the total-level marker; OnUnRegisterHD
            // releases both.
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(124, 9), component.FastForgeBtnHDI.gameObject);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(1020), component.qHLevelHD.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject HD = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                    // Releases each tab's marker by its own data id, whichever branch registered
                    // it.
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), HD);
                
            }
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(124, 9), component.FastForgeBtnHDI.gameObject);
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(1020), component.qHLevelHD.gameObject);
        }
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // Tabs map to system ids 124 and 125, and the third takes Constants.VALUE_9999 with a
            // blank label, which RefreshSystemOpen handles separately.
            labelToggleGroup.childs[0].data = 124;
            labelToggleGroup.childs[1].data = 125;
            labelToggleGroup.childs[2].data = Constants.VALUE_9999;
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = " ";
        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                int systemId = (int)labelToggleGroup.childs[i].data;
                bool isOpen = SystemOpener.Ins.IsOpened(systemId);
                // Shows the lock icon when the tab's system is not opened, then passes the open
                // flag and a tip callback: the system's own unopened tip, or a fixed localized tip
                // for VALUE_9999.
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    if (systemId != Constants.VALUE_9999)
                    {
                        TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(systemId));
                    }
                    else
                    {
                        TipsUtils.OpenTips(Lang.Ins.Get("敬请期待"));
                    }
                    
                }) ;
            }
            // Runs after the loop and overrides it for tabs 2 and 1, forcing them disabled with
            // the fixed tip and a visible lock, whatever their open state.
            labelToggleGroup.childs[2].ToggleStateChange(false, true,()=> {
                TipsUtils.OpenTips(Lang.Ins.Get("敬请期待"));
            });
            labelToggleGroup.childs[1].ToggleStateChange(false, true, () => {
                TipsUtils.OpenTips(Lang.Ins.Get("敬请期待"));
            });
            GameObjectUtil.SetActive(labelToggleGroup.childs[2].transform.Find("Lock_Ima").gameObject, true);
            GameObjectUtil.SetActive(labelToggleGroup.childs[1].transform.Find("Lock_Ima").gameObject, true);
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Switch events without a system id are ignored.
            if (d == null)
            {
                return;
            }
                

            int systemId = (int)d;
            // Turning on the tab that is already active does nothing, so its view is not rebuilt.
            if (systemId == curSystemId && isOn)
            {
                return;
            }
                
            // curSystemId changes only on turn-on; the 124 check below does not look at isOn.
            if (isOn)
            {
                curSystemId = systemId;
            }
            if (systemId == 124)
            {
                OpenForgeEquip();
                SetCostInfo();
            }

        }

        /// <summary>
        /// Swaps the equip background for the forge background, picks a default slot, then redraws
        /// with null data so no forge effects play.
        /// </summary>
        void OpenForgeEquip()
        {
            component.group_Txt.text = Lang.Ins.Get("强化");
            GameObjectUtil.SetActive(component.equipBg, false);
            GameObjectUtil.SetActive(component.qHbg, true);
            GameObjectUtil.SetActive(component.forge, true);
            SetdefultEquipidx();
            ForgeRefaresh(null);
        }

        public void RefreshAllEquips()
        {
            var count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                RefreshEquipItem(i);
            }
        }

        /// <summary>
        /// Same drawing as SetItemShow plus the select frame and red dot, which appear only while
        /// tab 124 is active.
        /// </summary>
        public void RefreshEquipItem(int idx)
        {
            Transform root = component.equip.transform.GetChild(idx);
            Image bg = root.Find("Bg").GetComponent<Image>();
            Image icon = root.Find("icon").GetComponent<Image>();
            Image select = root.Find("select").GetComponent<Image>();
            Text level = root.Find("level").GetComponent<Text>();
            Text quality = root.Find("qua").GetComponent<Text>();
            Image HD = root.Find("HD").GetComponent<Image>();
            var item = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(idx);
            if (item != null)
            {
                GameObjectUtil.SetActive(bg, true);
                GameObjectUtil.SetActive(icon, true);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), bg);
                // For example, jieLevel 3 and QhLevel 5 fill the format "{0}阶" with 3 and the
                // level text with "+5".
                quality.text = string.Format(Lang.Ins.Get("{0}阶"), (item.itemBaseDB as AwakenEquipDB).jieLevel);
                level.text = string.Format("+{0}", item.equipClientProto.QhLevel);
            }
            else
            {
                GameObjectUtil.SetActive(bg, false);
                GameObjectUtil.SetActive(icon, false);
                quality.text = "";
                level.text = "";
            }

            // The select frame marks the slot equal to curForgeEquipIdx; the red dot follows
            // BagData.IsCanForgeByPos for that slot.
            GameObjectUtil.SetActive(select, curSystemId == 124 && curForgeEquipIdx == idx);
            GameObjectUtil.SetActive(HD, curSystemId == 124 && ManagedSingleton<BagData>.Ins.IsCanForgeByPos(idx));
        }

        /// <summary>
        /// Paints every slot through SetItemShow, without select or red-dot state.
        /// </summary>
        public void InitEquip()
        {
            var count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform root = component.equip.transform.GetChild(i);
                SetItemShow(root, i);
            }
        }  

        void SetCostInfo()
        {
            GameObjectUtil.SetActive(component.item_btn, true);
            if (costId == -1)
            {
                // Resolved once: costId is the first integer that ToIntArr('=') yields for the
                // first COST_item entry of row 0, and its icon is loaded only at that time.
                IntensifyLevelAttrRateDB db = DB.Get<IntensifyLevelAttrRateDB>(0);
                costId = (db.COST_item[0].ToIntArr('='))[0];
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId).icon, component.item_icon_img);
            }
            ItemBaseDB itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId);
            var count = ManagedSingleton<BagData>.Ins.GetBagItemCount(costId);
            component.item_count_txt.text = count.ToString();
            // Fill ratio is count over storeCount: 30 of 60 gives 0.5 and shows the bar, 60 of 60
            // gives 1 and shows the finish mark, and storeCount 0 divides by 1 but hides both.
            float prg = count / (float)(itemDB.storeCount > 0 ? itemDB.storeCount : 1);
            component.item_progress_bar.fillAmount = prg;
            GameObjectUtil.SetActive(component.item_progress_bar, prg < 1 && itemDB.storeCount > 0);
            GameObjectUtil.SetActive(component.item_progress_finish, prg >= 1 && itemDB.storeCount > 0);
            var rossTransform = component.help_Btn.transform as RectTransform;
                // With the cost widget shown, the help button moves to x = 115 and keeps its y.
                rossTransform.anchoredPosition = new Vector2(115, rossTransform.anchoredPosition.y)  ;
             
        }

        void HideCostInfo()
        {
            GameObjectUtil.SetActive(component.item_btn, false);
            var rossTransform = component.help_Btn.transform as RectTransform;
                rossTransform.anchoredPosition = new Vector2(-255, rossTransform.anchoredPosition.y);
        }


        /// <summary>
        /// data is the list of slot indices from the forge-ok event; each one plays effect 2100008
        /// on its icon, and null skips the effects before the full redraw.
        /// </summary>
        void ForgeRefaresh(object data)
        {
            if (data != null)
            {
                foreach (var idx in data as List<int>)
                {
                    Transform icon = component.equip.transform.GetChild(idx).Find("icon");
                    EffectUtils.PlayEffect(2100008, icon, Vector3.zero);
                }
            }
            RefreshAllEquips();
            setForgeView();
        }

        void setForgeView()
        {
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(curForgeEquipIdx);
            // The fast-forge marker follows whether the current slot can be forged.
            GameObjectUtil.SetActive(component.FastForgeBtnHDI, ManagedSingleton<BagData>.Ins.IsCanForgeByPos(curForgeEquipIdx));
            if (item != null)
            {
                GameObjectUtil.SetActive(component.noEquipTips, false);
                GameObjectUtil.SetActive(component.forgeBtns, true);
                GameObjectUtil.SetActive(component.bg, true);
                GameObjectUtil.SetActive(component.icon, true);
                GameObjectUtil.SetActive(component.name, true);
                GameObjectUtil.SetActive(component.namebg, true);
                GameObjectUtil.SetActive(component.rate, true);
                // The attribute list is cleared before the new rows are set.
                FrogeEquipAtt.Clear(true);
                component.name.text = "<color=" + UIConfigure.GetQualityColorName(item.quality) + ">" +
                                      Lang.Ins.DBGet((item.itemBaseDB as AwakenEquipDB).name) + "</color>";
                LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, component.icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), component.bg);
                component.level_txt.text = string.Format(Lang.Ins.Get("当前强化等级：{0}级"),
                    item.equipClientProto.QhLevel);
                component.nextLevel_txt.text =
                    string.Format(Lang.Ins.Get("{0}级"), item.equipClientProto.QhLevel + 1);
                // Level 0 shows no "+N" suffix; for example, level 2 shows "+2".
                component.qHPropLevel.text = item.equipClientProto.QhLevel == 0
                    ? ""
                    : string.Format("+{0}", item.equipClientProto.QhLevel);
                component.jIeLevel.text = string.Format(Lang.Ins.Get("{0}阶"),
                    (item.itemBaseDB as AwakenEquipDB).jieLevel);
                // The rate is looked up for the item's jieLevel and the level that the next forge
                // would reach.
                component.rateTxt.text =
                    ManagedSingleton<AwakenEquipData>.Ins.GetForgeRate((item.itemBaseDB as AwakenEquipDB).jieLevel,
                        item.equipClientProto.QhLevel + 1);
                List<ForgeAttrInfo> forgeAttrInfos = new List<ForgeAttrInfo>();
                AwakenEquipDB db = DB.Get<AwakenEquipDB>(item.itemId);
                // Current stats come from QhLevel; next stats come from QhLevel + 1 and are
                // computed only below max level.
                Dictionary<int, long> keyValuePairs = AttrUtils.ShowNewAttr(db, item.equipClientProto.QhLevel);
                Dictionary<int, long> newKeyValuePairs = null;
                if (!ManagedSingleton<AwakenEquipData>.Ins.IsMaxLevel(item))
                {
                    newKeyValuePairs = AttrUtils.ShowNewAttr(db, item.equipClientProto.QhLevel + 1);
                }
                else
                {
                    // At max level the next-level label becomes "Max", and the forge buttons give
                    // way to the tip text even though an item is shown.
                    component.nextLevel_txt.text = "Max";
                    GameObjectUtil.SetActive(component.noEquipTips, true);
                    GameObjectUtil.SetActive(component.forgeBtns, false);
                    component.noEquipTips.text = Lang.Ins.Get("已强化至最高等级");
                }
                    
                foreach (var item2 in keyValuePairs)
                {
                    ForgeAttrInfo info = new ForgeAttrInfo();
                    info.name = AttrUtils.GetAttrDes(item2.Key) + "\n";
                    info.value = "+" + AttrUtils.GetAttrValueStr(item2.Key, item2.Value) + "\n";
                    // The next-level dictionary must contain every key of the current one, or the
                    // indexer throws KeyNotFoundException; at max level each row shows "  Max"
                    // instead.
                    info.nextValue = newKeyValuePairs != null? "+" +AttrUtils.GetAttrValueStr(item2.Key, newKeyValuePairs[item2.Key]) + "\n":"  Max\n"; 
                    forgeAttrInfos.Add(info);
                }
                FrogeEquipAtt.SetDataList<ForgeAttrInfo>(forgeAttrInfos);
                SetCostList(db, item);
                OnRefreshMing();
                // The forge-button marker is on only when CanFroge finds every material held.
                GameObjectUtil.SetActive(component.ForgeBtnHDI, CanFroge(item));
            }
            else
            {
                // With no worn item, the texts are blanked, the item visuals hidden, the frame
                // reset to quality 0, and both lists cleared.
                component.name.text = "???";
                component.level_txt.text = "";
                component.nextLevel_txt.text = "";
                component.qHPropLevel.text = "";
                component.jIeLevel.text = "";
                GameObjectUtil.SetActive(component.noEquipTips, true);
                GameObjectUtil.SetActive(component.forgeBtns, false);
                GameObjectUtil.SetActive(component.bg, false);
                GameObjectUtil.SetActive(component.icon, false);
                GameObjectUtil.SetActive(component.name, false);
                GameObjectUtil.SetActive(component.namebg, false);
                GameObjectUtil.SetActive(component.rate, false);
                component.noEquipTips.text = Lang.Ins.Get("请选择需要强化的装备");
                component.icon.sprite = UIStaticTemplate.EmptySprite;
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(0), component.bg);
                OnRefreshMing();
                FrogeEquipAtt.Clear(true);
                costlist.Clear(true);
            }
        }

        public void SetCostList(AwakenEquipDB equipDb, ItemEntity item)
        {
            List<int> costAry = new List<int>();
            // GetItemCost returns the counts and fills costAry with the item ids through ref;
            // entries pair by index, so ids [a, b] and counts [3, 5] give two cells.
            List<int> costNums = AttrUtils.GetItemCost(equipDb, item.equipClientProto.QhLevel + 1, ref costAry);
            List<ItemEntity> itemEntities = new List<ItemEntity>();
            for (int i = 0; i < costAry.Count; i++)
            {
                itemEntities.Add(new ItemEntity(costAry[i], costNums[i]));
            }
            costlist.SetDataList<ItemEntity>(itemEntities);
        }

        void SetdefultEquipidx()
        {
            // Stays -1 when the equip list is empty; otherwise the slot comes from
            // GetEquipCanFroge.
            curForgeEquipIdx = -1;
            if (ManagedSingleton<BagData>.Ins.GetEquipList().Count != 0)
            {
                curForgeEquipIdx = ManagedSingleton<BagData>.Ins.GetEquipCanFroge().idx;
                return;
            }
        }

        private int Sort(ItemEntity a, ItemEntity b)
        {
            if (a.quality > b.quality)
                return -1;
            if (a.quality < b.quality)
                return 1;
            if ((a.itemBaseDB as AwakenEquipDB).jieLevel > (b.itemBaseDB as AwakenEquipDB).jieLevel)
                return -1;
            if ((a.itemBaseDB as AwakenEquipDB).jieLevel < (b.itemBaseDB as AwakenEquipDB).jieLevel)
                return 1;

            return (a.itemBaseDB as AwakenEquipDB).type - (b.itemBaseDB as AwakenEquipDB).type;
        }

        /// <summary>
        /// Draws icon, quality frame, jie text and "+level" for one slot, or blanks it when nothing
        /// is worn there.
        /// </summary>
        public void SetItemShow(UnityEngine.Transform tran,int idx)
        {
            Image bg = tran.Find("Bg").GetComponent<Image>();
            Image icon = tran.Find("icon").GetComponent<Image>();
            Image select = tran.Find("select").GetComponent<Image>();
            Text level = tran.Find("level").GetComponent<Text>();
            Text quality = tran.Find("qua").GetComponent<Text>();
            var item = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(idx);
            if (item != null)
            {
                GameObjectUtil.SetActive(bg, true);
                GameObjectUtil.SetActive(icon, true);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), bg);
                quality.text = string.Format(Lang.Ins.Get("{0}阶"), (item.itemBaseDB as AwakenEquipDB).jieLevel);
                level.text = string.Format("+{0}", item.equipClientProto.QhLevel);
            }
            else
            {
                GameObjectUtil.SetActive(bg, false);
                GameObjectUtil.SetActive(icon, false);
                quality.text = "";
                level.text = "";
            }
        }
       
        private void OnViewChange(object data)
        {
            var windowType = (int)data;
            if (windowType != SystemId.ACTOR)
                Close();
        }

        void OnOpenRulePop()
        {
            // Picks the rule popup by active tab: 83 for 121 and 85 for 124; any other tab opens
            // nothing.
            switch (curSystemId)
            {
                case 121:
                    {
                        TipsUtils.OpenCommonRulePop(83, null);
                        break;
                    }
                case 124:
                    {
                        TipsUtils.OpenCommonRulePop(85, null);
                        break;
                    }
            }
        }

        void OnForgeEquip()
        {
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(curForgeEquipIdx);
            // Materials are checked locally before any request is sent, and the tip replaces the
            // request.
            if (!CanFroge(item))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("材料不足，无法强化"));
                return;
            }
            // Sends the forge request for the current slot; the result arrives through the
            // View_AwakenEquipForgeOk event.
            BaseRequester<ItemRequester>.Ins.EquipIntensify(true, curForgeEquipIdx, false);
        }

        bool CanFroge(ItemEntity item)
        {
            List<int> costAry = new List<int>();
            // Returns false at the first material whose bag count is below its need, for example 4
            // held against 5; an empty cost list returns true.
            List<int> costNums = AttrUtils.GetItemCost(item.itemBaseDB as AwakenEquipDB, item.equipClientProto.QhLevel + 1, ref costAry);
            for (int i = 0; i < costAry.Count; i++)
            {
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costAry[i]) < costNums[i])
                    return false;
            }
            return true;
        }

        private void EquipClick(int idx)
        {
            // On tab 121 a click opens the tip for a worn item; on tab 124 it selects that slot
            // for forging.
            if (curSystemId == 121)
            {
                ItemEntity item = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(idx);
                if(item == null)
                {
                    return;
                }
                WindowManager.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data { itemData = item });
            }
            else if (curSystemId == 124)
            {
                // Clicking the slot already selected, or an empty slot, changes nothing.
                if (curForgeEquipIdx == idx)
                    return;
                if (ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(idx) == null)
                    return;
                curForgeEquipIdx = idx;
                ForgeRefaresh(null);
            }

        }

        void OnFJClick()
        {
            WindowManager.Ins.Open<AwakenEquipRolveWindow>();
        }

         void OnQHTotle()
         {
             WindowManager.Ins.Open<GeneralStateWindow>(UIRootType.PopUI,RoleTipsType.Intensify);
         }

         void OnRefreshMing()
         {
             // QHTotalLevelId 0 picks the alternate badge image and displays level 1; any positive
             // value, such as 4, is shown as it is.
             String imgName = ManagedSingleton<BagData>.Ins.QHTotalLevelId == 0
                 ? "icon_lzxt_dengj2.png"
                 : "icon_lzxt_dengj.png";
             LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + imgName,component.qHlevel.GetComponent<Image>());
             component.qHLevel_Txt.text = string.Format(Lang.Ins.Get("{0}级"),ManagedSingleton<BagData>.Ins.QHTotalLevelId > 0? ManagedSingleton<BagData>.Ins.QHTotalLevelId : 1);
         }

        void OnRefreshCost(object data)
        {
            var changedIds = data as List<int>;
            // Acts only when the cost item is among the changed ids, and then repeats the count
            // and fill math of SetCostInfo.
            if (changedIds.Contains(costId))
            {
                int count = ManagedSingleton<BagData>.Ins.GetBagItemCount(costId);
                component.item_count_txt.text = count.ToString();
                var itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId);
                float prg = count / (float)(itemBaseDB.storeCount > 0 ? itemBaseDB.storeCount : 1);
                component.item_progress_bar.fillAmount = prg;
                GameObjectUtil.SetActive(component.item_progress_bar, prg < 1 && itemBaseDB.storeCount > 0);
                GameObjectUtil.SetActive(component.item_progress_finish, prg >= 1 && itemBaseDB.storeCount > 0);
            }
        }

        void OnFastBtn()
        {
            // One-click forge is handled entirely by AwakenEquipData; the window redraws through
            // its events.
            ManagedSingleton<AwakenEquipData>.Ins.FastForge();
        }
        public void OnFastEquip()
        {
            ManagedSingleton<AwakenEquipData>.Ins.FastEquip();
        }

        public void OnEquipTip()
        {
            // The tip opens only on tab 124 when the current slot holds worn equipment.
            if (curSystemId == 124)
            {
                ItemEntity item = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(curForgeEquipIdx);
                if (item != null)
                {
                    WindowManager.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data { itemData = item });
                }
            }
        }

    }
}
