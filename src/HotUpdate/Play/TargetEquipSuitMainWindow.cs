/*
 * Full-screen window showing equipment suit targets under two tabs whose data values are 1017 and
 * 1018. SwitchView picks a tab from two HD states, and OnChildSwitch then runs OpenShowRareEquip,
 * which chooses the default suit (EquipsId), fills the suit list, refreshes the slot icons under
 * component.equip and builds the attribute rows in costLs. Clicking a suit cell calls
 * SetChooseEquips; clicking a slot runs EquipClick, which opens a tip, points to where to get the
 * item, or sends a light request. Activation and wear events rebuild the slots, rows and cells.
 * curSystemId and EquipsId are shared by all these steps and read by the list cells.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TargetEquipSuitMainWindow : DoWindow
    {
        /// <summary>
        /// Wraps the prefab's named children; built in OnInited, so every other method assumes it
        /// exists.
        /// </summary>
        AwakenEquipTargeMainComponent component;
        SliderToggleGroupEX labelToggleGroup;

        /// <summary>
        /// Scrolling list of suit ids for the current tab, each cell a TargetEquipsSuitItem.
        /// </summary>
        LoopScrollCellList equips;
        /// <summary>
        /// Scrolling list of attribute rows filled by SetCreatView.
        /// </summary>
        LoopScrollCellList costLs;

        /// <summary>
        /// Suit id currently shown; the cells read it to draw their select marker.
        /// </summary>
        public int EquipsId = 0;

        /// <summary>
        /// Data value of the open tab; -1 means none, so the first OnChildSwitch after opening is
        /// never treated as a repeat.
        /// </summary>
        int curSystemId = -1;


        List<int> NowSuitequips = new List<int>();
        /// <summary>
        /// Position in the current tab's suit list to select and scroll to; set by SetDefultEquips
        /// and reset to 0 on hide.
        /// </summary>
        public int defultIdx;
        List<string> keys = new List<string>();
        List<BigInt> values = new List<BigInt>();
        List<BigInt> values2 = new List<BigInt>();

        public TargetEquipSuitMainWindow()
        {
            LoadViewPrefab("AwakenEquip/AwakenEquipTargeMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnHide()
        {
            base.OnHide();
            defultIdx = 0;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // The second tab opens only when node (123,1002) is on and (123,1001) is off; every
            // other combination opens the first tab.
            if (HDManager.Ins.GetState(HDManager.GetHDID(123L, 1002L)) && !HDManager.Ins.GetState(HDManager.GetHDID(123L, 1001L)))
            {
                labelToggleGroup.childs[1].isOn = true;
                // OnChildSwitch is also called directly; its repeat check on curSystemId means the
                // view is built once even if setting isOn also fires the group callback.
                OnChildSwitch(1, true, 1018);
            }
            else
            {
                labelToggleGroup.childs[0].isOn = true;
                OnChildSwitch(0, true, 1017);
            }
        }

        protected override void OnInited()
        {
            base.OnInited();
            this.IsFullScreen = true;
            this.component = new AwakenEquipTargeMainComponent(Transform);

            // InitToggle must run before anything reads labelToggleGroup or the tab data values.
            InitToggle();

            this.component.help_Btn.OnClickEvent = OnOpenRulePop;
            this.component.quiBtn.OnClickEvent = Close;

            this.costLs = component.arrlist.GetComponent<LoopScrollCellList>();
            // Both lists get a factory so each pooled cell has its own delegate bound to this
            // window.
            costLs.SetItemLogicDelegate(() => { return new AwakenEquipFrogeAttItem(this); });

            this.equips = component.equipList.GetComponent<LoopScrollCellList>();
            equips.SetItemLogicDelegate(() => { return new TargetEquipsSuitItem(this); });

            InitEquipsClick();
        }


        private void InitEquipsClick()
        {
            int count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform trans = component.equip.transform.GetChild(i);
                // The loop variable is copied so each button's closure keeps its own slot index
                // rather than the final value of i.
                int idx = i;
                trans.GetComponent<S3Button>().OnClickEvent = () => { EquipClick(idx); };
            }
        }

        protected override void DoClose()
        {
            // Turning every tab off and resetting curSystemId lets the next SwitchView rebuild the
            // view even for the same tab.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSystemId = -1;

            costLs.Clear(true);

            base.DoClose();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("成长目标");
            component.title_txt.text = Singleton<Lang>.Ins.Get("套装加成");
            (labelToggleGroup.childs[0].transform.Find("Txt")).GetComponent<Text>().text = Singleton<Lang>.Ins.Get("成长目标");
            (labelToggleGroup.childs[1].transform.Find("Txt")).GetComponent<Text>().text = Singleton<Lang>.Ins.Get("终极目标");
            int count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                // Each slot's "mash/select/Txt" label gets the same localized text.
                component.equip.transform.GetChild(i).transform.Find("mash/select/Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("点亮"); ;
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // All four events run TargeActiveRefaresh; OnUnRegister removes the same four pairs,
            // and the two lists must stay in step.
            EventModule.Ins.WatchEvent(EventId.Target_Suit_Active_Ok, TargeActiveRefaresh);
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipWear, TargeActiveRefaresh);
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipWearOff, TargeActiveRefaresh);
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipChange, TargeActiveRefaresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Target_Suit_Active_Ok, TargeActiveRefaresh);
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipWear, TargeActiveRefaresh);
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipWearOff, TargeActiveRefaresh);
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipChange, TargeActiveRefaresh);

        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hdGO = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                // The tab's data value picks which HD node drives its "HD" child; values other
                // than 1017 and 1018 get none.
                if ((int)labelToggleGroup.childs[i].data == 1017)
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID(123L, 1001), hdGO);
                }
                else if ((int)labelToggleGroup.childs[i].data == 1018)
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID(123L, 1002), hdGO);
                }
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hdGO = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                // Releases exactly the bindings OnRegisterHD made, matched by the same data
                // values.
                if ((int)labelToggleGroup.childs[i].data == 1017)
                {
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(123L, 1001), hdGO);
                }
                else if ((int)labelToggleGroup.childs[i].data == 1018)
                {
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(123L, 1002), hdGO);
                }
            }
        }

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // These values become curSystemId and are passed to ActivationEquipSuitData.GetData,
            // so they select which suit list a tab shows.
            labelToggleGroup.childs[0].data = 1017;
            labelToggleGroup.childs[1].data = 1018;
        }

        void OnChildSwitch(int index, bool isOn, object d)
        {
            // Null data is ignored, and switching a tab off leaves curSystemId unchanged.
            if (d == null)
                return;

            int idx = (int)d;
            if (idx == curSystemId && isOn)
                return;

            if (isOn)
                curSystemId = idx;

            if (isOn)
            {
                OpenShowRareEquip();
            }
        }

        private void OpenShowRareEquip()
        {
            // Only the title text depends on the tab; the four steps below are shared.
            if (curSystemId == 1017)//套装
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("成长目标");
            }
            else if (curSystemId == 1018)//终极
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("终极目标");
            }
            // SetDefultEquips must come first: the other three read EquipsId or defultIdx.
            SetDefultEquips();
            RefreshEquips();
            RefreshAllEquips();
            SetCreatView();
        }

        private void TargeActiveRefaresh()
        {
            // Re-reads the slot states and tiers for the same suit, then redraws every cell so
            // their counts and HD markers follow.
            RefreshAllEquips();
            SetCreatView();
            equips.RefreshAllItem();
        }

        private void SetCreatView()
        {
            // count is the number of lit slots for the suit and nextCount the slot count of the
            // next tier; a nextCount of 10 is shown as Max.
            int count = ManagedSingleton<ActivationEquipSuitData>.Ins.GetLightNum(EquipsId);
            int nextCount = ManagedSingleton<ActivationEquipSuitData>.Ins.GetNextLigntNum(EquipsId, count);
            this.component.level_txt.text = string.Format(Singleton<Lang>.Ins.Get("当前点亮：{0}件"), count);
            if (nextCount == 10)
            {
                this.component.nextLevel_txt.text = string.Format("Max");
            }
            else
            {
                this.component.nextLevel_txt.text = string.Format(Singleton<Lang>.Ins.Get("{0}件"), nextCount);
            }



            List<ForgeAttrInfo> showList = new List<ForgeAttrInfo>();
            // db is the tier reached with count lit slots and db2 the tier at nextCount; rows come
            // from db when it exists, otherwise from db2.
            EquipSuitAchievementDB db = ManagedSingleton<ActivationEquipSuitData>.Ins.GetSuitDBbySuitAndNum(EquipsId, count);
            EquipSuitAchievementDB db2 = ManagedSingleton<ActivationEquipSuitData>.Ins.GetSuitDBbySuitAndNum(EquipsId, nextCount);
            int length = (db == null) ? db2.ATTR_AttributeStruct.Count : db.ATTR_AttributeStruct.Count;

            foreach (var item in (db != null) ? db.ATTR_AttributeStruct : db2.ATTR_AttributeStruct)
            {
                ForgeAttrInfo info = new ForgeAttrInfo();
                if (db != null)
                {
                    // Positive values show as "+" and the formatted value, anything else as "0";
                    // each text ends with a line break.
                    info.value = db.ATTR_AttributeStruct[item.Key] > 0 ? "+" + AttrUtils.PersentValShow(item.Key, db.ATTR_AttributeStruct[item.Key]) + "\n" : "0\n";
                    info.name = AttrUtils.GetAttrDes(item.Key);
                }
                else
                {
                    info.value = "0";
                }

                // A next value is shown when no tier is reached yet or the next tier differs from
                // the current one; when both resolve to the same row the column shows Max.
                if (db == null || (db2 != null && db != null && db2.id != db.id))
                {
                    info.nextValue = (db2.ATTR_AttributeStruct[item.Key] > 0 ? "+" + AttrUtils.PersentValShow(item.Key, db2.ATTR_AttributeStruct[item.Key]) + "\n" : "Max" + "\n");
                    info.name = AttrUtils.GetAttrDes(item.Key);
                }
                else
                {
                    info.nextValue = "  Max";
                }

                showList.Add(info);
            }
            costLs.SetDataList(showList);
        }

        private void SetDefultEquips()
        {
            var list = ManagedSingleton<ActivationEquipSuitData>.Ins.GetData(curSystemId);
            defultIdx = 0;
            // Scans the eight wear slots and stops at the first one giving a nonzero index; an
            // index of 0 looks the same as none found, so the scan carries on.
            for (int i = 0; i < 8; i++)
            {
                if (defultIdx != 0)
                {
                    break;
                }
                switch (curSystemId)
                {
                    case 1017:
                        // For the first tab a slot whose node is off is skipped by continue, which
                        // moves to the next slot.
                        var hd2 = HDManager.GetHDID(123L, 1001L, i);
                        //防止进界面高亮错误
                        if (!HDManager.Ins.GetState(hd2))
                            continue;
                        var euipMain = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(i);
                        // getIdx maps the item worn in slot i to a position in list; for example
                        // slot 3 returning 5 ends the scan at the next pass and selects list[5].
                        defultIdx = ManagedSingleton<ActivationEquipSuitData>.Ins.getIdx(list, euipMain.itemId, i);
                        // This break leaves only the switch; the defultIdx check at the top of the
                        // loop is what ends the scan.
                        break;
                    case 1018:
                        var hd1 = HDManager.GetHDID(123L, 1002L, i);
                        if (HDManager.Ins.GetState(hd1))
                        {
                            var euip = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(i);
                            defultIdx = ManagedSingleton<ActivationEquipSuitData>.Ins.getIdx(list, euip.itemId, i);
                        }
                        break;
                }
            }

            var hd = HDManager.GetHDID(123L, 1001L);
            //没达成进界面成长目标要关闭
            if (curSystemId == 1017 && !HDManager.Ins.GetState(hd))
            {
                // On the first tab this replaces any index found above whenever node (123,1001) is
                // off.
                defultIdx = ManagedSingleton<ActivationEquipSuitData>.Ins.getAwakenIdx(list);
            }

            // list must be non-empty and defultIdx within it, or indexing throws.
            EquipsId = list[defultIdx];
        }

        public void RefreshAllEquips()
        {
            // Stores the suit's item ids in NowSuitequips and redraws the slot for each item.
            List<int> ids = ManagedSingleton<ActivationEquipSuitData>.Ins.GetGroups(EquipsId);
            NowSuitequips = ids;
            int length = component.equip.transform.childCount;
            foreach (var id in ids)
            {
                ItemEntity equip = new ItemEntity(id, 0, false);
                // An item's AwakenEquipDB.type is used as the child index of its slot; only types
                // 0 to 7 are drawn, and slots with no matching item keep their last drawing.
                if ((equip.itemBaseDB as AwakenEquipDB).type <= 7)
                    RefreshEquipItem((equip.itemBaseDB as AwakenEquipDB).type, equip);
            }
        }

        public void RefreshEquipItem(int idx, ItemEntity item)
        {
            Transform trans = component.equip.transform.GetChild(idx);
            Image bg = trans.Find("Bg").GetComponent<Image>();
            Image icon = trans.Find("icon").GetComponent<Image>();
            Text text_level = trans.Find("level").GetComponent<Text>();
            Text text_qua = trans.Find("qua").GetComponent<Text>();
            Image mash = trans.Find("mash").GetComponent<Image>();
            Image select = trans.Find("mash/select").GetComponent<Image>();
            Image Jia = trans.Find("mash/Jia").GetComponent<Image>();
            Image hd = trans.Find("HD").GetComponent<Image>();
            if (item != null)
            {
                GameObjectUtil.SetActive(bg, true);
                GameObjectUtil.SetActive(icon, true);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), bg);
                // The mask covers a slot until it is lit.
                GameObjectUtil.SetActive(mash, !ManagedSingleton<ActivationEquipSuitData>.Ins.IsLight(EquipsId, idx));
                var wearItem = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(idx);
                // The select marker shows for an unlit slot when the worn item in that slot is the
                // target item, or a contained item whose quality and jieLevel are both at least
                // the target's; the slot's HD uses the same test.
                GameObjectUtil.SetActive(select, wearItem != null && !ManagedSingleton<ActivationEquipSuitData>.Ins.IsLight(EquipsId, idx) && (wearItem.itemId == item.itemId || (ManagedSingleton<ActivationEquipSuitData>.Ins.IsContain(wearItem.itemId) && wearItem.quality >= item.quality && (wearItem.itemBaseDB as AwakenEquipDB).jieLevel >= (item.itemBaseDB as AwakenEquipDB).jieLevel)));
                // Jia is shown exactly when select is hidden, so the select state must be set
                // first.
                GameObjectUtil.SetActive(Jia, !select.gameObject.activeSelf);
                GameObjectUtil.SetActive(hd, wearItem != null && !ManagedSingleton<ActivationEquipSuitData>.Ins.IsLight(EquipsId, idx) && (wearItem.itemId == item.itemId || (ManagedSingleton<ActivationEquipSuitData>.Ins.IsContain(wearItem.itemId) && wearItem.quality >= item.quality && (wearItem.itemBaseDB as AwakenEquipDB).jieLevel >= (item.itemBaseDB as AwakenEquipDB).jieLevel)));
            }
            else
            {
                // With no item the slot shows no art and its level and quality texts are cleared.
                GameObjectUtil.SetActive(bg, false);
                GameObjectUtil.SetActive(icon, false);
                text_qua.text = "";
                text_level.text = "";
            }
        }

        public void RefreshEquips()
        {
            List<int> ids = ManagedSingleton<ActivationEquipSuitData>.Ins.GetData(curSystemId);
            equips.SetDataList(ids);
            // Scrolls so the default suit chosen by SetDefultEquips sits at the top.
            equips.MoveToCell(defultIdx, Alignment.Top);
        }

        public void SetChooseEquips(int id)
        {
            // Reselecting the shown suit does nothing.
            if (EquipsId == id)
                return;

            EquipsId = id;
            RefreshAllEquips();
            SetCreatView();
            // Every cell is redrawn so the select marker moves to the new EquipsId.
            equips.RefreshAllItem();
        }

        void OnViewChange(object data)
        {
            int systemId = (int)data;
            if (systemId != 11)
            {
                Close();
            }
        }

        private void EquipClick(int idx)
        {
            Transform trans = component.equip.transform.GetChild(idx);
            Image mash = trans.Find("mash").GetComponent<Image>();
            Image hd = trans.Find("HD").GetComponent<Image>();
            Transform IconTran = trans.Find("icon");
            List<int> ids = ManagedSingleton<ActivationEquipSuitData>.Ins.GetGroups(EquipsId);

            NowSuitequips = ids;
            int length = component.equip.transform.childCount;
            int itemId = -1;
            foreach (var id in ids)
            {
                ItemEntity equip = new ItemEntity(id, 0, false);
                // Finds the suit item whose type matches the clicked slot; itemId stays -1 if none
                // does.
                if ((equip.itemBaseDB as AwakenEquipDB).type == idx)
                {
                    itemId = equip.itemId; break;
                }
            }

            // A hidden mask means the slot is lit: the tip shows the bag copy if present,
            // otherwise a new entity marked StashType.Showed.
            if (!mash.gameObject.activeSelf)
            {
                var equipWear = ManagedSingleton<BagData>.Ins.GetEquipItemFormBag(itemId);
                if (equipWear == null)
                {
                    equipWear = new ItemEntity(itemId, 0, false);
                    equipWear.stashType = StashType.Showed;
                }
                WindowManager.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data() { itemData = equipWear });
            }
            else
            {
                // Mask shown with HD hidden means the slot cannot be lit yet: owning the item
                // shows a message and opens system 121, otherwise the item's sourceDescribe
                // decides between the sources window and a no-source message.
                if (!hd.gameObject.activeSelf)
                {
                    var equipWear = ManagedSingleton<BagData>.Ins.GetEquipItemFormBag(itemId);
                    if (equipWear != null)
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("未穿戴此装备，无法点亮"));
                        SystemId.Open(121);
                        return;
                    }
                    else
                    {
                        ItemBaseDB ItemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
                        if (ItemBase == null || string.IsNullOrEmpty(ItemBase.sourceDescribe))
                        {
                            TipsUtils.OpenTips("无获取途径");
                            return;
                        }
                        WindowManager.Ins.Open<ItemWaysPopWindow>(UIRootType.Tip, ItemBase);
                    }
                }
                else
                {
                    // Mask and HD both shown: sends the light request for this suit and slot and
                    // plays the effect on the icon; the view refreshes when the matching event
                    // arrives.
                    BaseRequester<ItemRequester>.Ins.EquipTarge(EquipsId, idx);
                    EffectUtils.PlayEffect(2100008, IconTran);
                }
            }
        }


        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(86);
        }

        private void OnRefreshCost()
        {
            costLs.RefreshAllItem();
        }
    }
}
