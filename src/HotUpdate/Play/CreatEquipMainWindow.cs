/*
 * Drives the crafting window with three tabs: two equipment-set tabs and a material tab whose
 * toggle data is 1019. Choosing a tab in OnChildSwitch sets curTabId, picks defaults for EquipsId,
 * CreatId and equipId, and then fills three areas: the left list of CreatEquipPropItem cells, the
 * equip grid, and the detail panel with name, success rate, cost list and silver cost. List cells
 * call back SetChooseEquips or SetChooseMertical, grid slots call EquipClick, and the amount
 * controls change LZNUM, the number of crafts. Crafting sends ReqCompound(CreatId, LZNUM), and the
 * View_CreatEquipOk event rebuilds whichever view is current.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Events;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class CreatEquipMainWindow : DoWindow
    {
        /// <summary>
        /// UI bindings built from the prefab in OnInited; every method that touches widgets depends
        /// on this having been set there first.
        /// </summary>
        AwakenEquipCreatMainComponent component;
        SliderToggleGroupEX labelToggleGroup;

        LoopScrollCellList equipTab;
        LoopScrollCellList equips;
        LoopScrollCellList costLs;
        int curForgeEquipIdx;
        /// <summary>
        /// Tab the lists are built for: an entry of GetTabList on the set tabs, or 1019 on the
        /// material tab. CreatEquipPropItem reads it to decide how to draw its cells.
        /// </summary>
        public int curTabId;
        /// <summary>
        /// Toggle data of the selected tab, with -1 meaning none, so the first on-switch after
        /// opening or closing is never treated as a repeat.
        /// </summary>
        int curSystemId = -1;
        /// <summary>
        /// Number of crafts requested. It multiplies the silver cost in SetCurrentyCost and is sent
        /// with ReqCompound.
        /// </summary>
        public int LZNUM = 1;
        /// <summary>
        /// Selected left-list entry: a level id on set tabs, or a stone id (matched against
        /// ManufactureDB.thirdTypeId) on the material tab.
        /// </summary>
        public int EquipsId;
        /// <summary>
        /// ManufactureDB id of the recipe shown in the detail panel and sent when crafting.
        /// </summary>
        public int CreatId;
        /// <summary>
        /// Selected grid slot. Slots are indexed by AwakenEquipDB.type, so this is both a child
        /// index of component.equip and the type SetCreatView matches.
        /// </summary>
        public int equipId;
        /// <summary>
        /// Item id shown in the detail panel, used by OnClickTip.
        /// </summary>
        public int ClickId;
        InputField input;
        public CreatEquipMainWindow()
        {
            LoadViewPrefab("AwakenEquip/AwakenEquipCreatMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// Data 15 turns on the first tab and 16 the second; any other number leaves the toggles as
        /// they are, and null turns on the first. LZNUM resets to 1 only when data is given.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                LZNUM = 1;
                switch ((int)data)
                {
                    case 15:
                        labelToggleGroup.childs[0].isOn = true;
                        break;
                    case 16:
                        labelToggleGroup.childs[1].isOn = true;
                        break;
                }
            }
            else
            {
                labelToggleGroup.childs[0].isOn = true;
            }
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            // The component must exist before InitToggle and the handler wiring below, which all
            // read its widgets.
            component = new AwakenEquipCreatMainComponent(Transform);
            InitToggle();
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            component.quiBtn.OnClickEvent = Close;
            component.costIcon.OnClickEvent = OnTipCost;
            component.lZBtn.OnClickEvent = OnLZEquip;
            component.bg.OnClickEvent = OnClickTip;
            input = component.input_txt.GetComponent<InputField>();
            // The typed amount is applied when editing ends, not on each keystroke.
            input.onEndEdit.AddListener(onInputClick);
            component.costMax_btn.GetComponent<S3Button>().OnClickEvent = OnClickMax;
            (component.costAdd_btn as S3PressButton).OnPressEvent = OnClickAdd;
            (component.costjian_btn as S3PressButton).OnPressEvent = OnClickDec;

            costLs = component.costList.GetComponent<LoopScrollCellList>();
            // Cells are built with a reference to this window so they can read its state and call
            // back into it.
            costLs.SetItemLogicDelegate(() =>
            {
                return new CreatEquipCostItem(this);
            });

            equips = component.equipList.GetComponent<LoopScrollCellList>();
            equips.SetItemLogicDelegate(() =>
            {
                return new CreatEquipPropItem(this);
            });

            InitEquipsClick();

        }
        void InitEquipsClick()
        {
            // Each grid child gets a closure over its own copy of the index. A for-loop variable
            // is shared across iterations, so without idx every click would report the final
            // value.
            int count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform child = component.equip.transform.GetChild(i);
                int idx = i;
                child.GetComponent<S3Button>().OnClickEvent = () => EquipClick(idx);
            }
        }
        protected override void DoClose()
        {
            // Turning every toggle off and clearing curSystemId makes the next opening select a
            // tab afresh, since OnChildSwitch ignores an on-switch for the id already current.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSystemId = -1;
            base.DoClose();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("传说套装");
            component.lZ_txt.text = Lang.Ins.Get("炼制");
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("传说套装");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("神话套装");
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("材料炼制");
            component.costmax_txt.text = Lang.Ins.Get("最大");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.View_CreatEquipOk, CreatOKFresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_CreatEquipOk, CreatOKFresh);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Toggles with data 1017 and 1018 register under system 122, the id CreatEquipModule
            // sets, with sub ids 1021 and 1022; any other toggle uses its data alone.
            // OnUnRegisterHD must release exactly the same ids.
            for (int i = 0; i < this.labelToggleGroup.childs.Count; i++)
            {
                var go = this.labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if ((int)labelToggleGroup.childs[i].data == 1017)
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID(122, 1021), go);
                }
                else if ((int)labelToggleGroup.childs[i].data == 1018)
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID(122, 1022), go);
                }
                else
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), go);
                }
            }
        }
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            // Mirrors OnRegisterHD id for id, so every marker registered there is released.
            for (int i = 0; i < this.labelToggleGroup.childs.Count; i++)
            {
                var go = this.labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if ((int)labelToggleGroup.childs[i].data == 1017)
                {
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(122, 1021), go);
                }
                else if ((int)labelToggleGroup.childs[i].data == 1018)
                {
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(122, 1022), go);
                }
                else
                {
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), go);
                }
            }
        }
        void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // These values are the ids OnChildSwitch and OnRegisterHD branch on; 1019 also becomes
            // curTabId for the material tab.
            labelToggleGroup.childs[0].data = 1017;
            labelToggleGroup.childs[1].data = 1018;
            labelToggleGroup.childs[2].data = 1019;
        }
        void OnChildSwitch(int index, bool isOn, object d)
        {
            // Toggles without data are ignored.
            if (d == null) return;
            int id = (int)d;
            // A repeated on-switch for the current tab does nothing, and curSystemId changes only
            // on an on-switch.
            if (id == this.curSystemId && isOn) return;
            if (isOn)
            {
                this.curSystemId = id;
            }
            switch (id)
            {
                case 1017:
                    component.group_Txt.text = Lang.Ins.Get("传说套装");
                    LZNUM = 1;
                    // The first two entries of GetTabList become curTabId for the two set tabs.
                    OpenShowRareEquip(ManagedSingleton<CreatEquipData>.Ins.GetTabList()[0]);
                    break;
                case 1018:
                    component.group_Txt.text = Lang.Ins.Get("神话套装");
                    LZNUM = 1;
                    OpenShowRareEquip(ManagedSingleton<CreatEquipData>.Ins.GetTabList()[1]);
                    break;
                case 1019:
                    component.group_Txt.text = Lang.Ins.Get("材料炼制");
                    OpenShowMercial();
                    break;
            }
        }
        private void OpenShowRareEquip(int tab)
        {
            // The usenum row is hidden on set tabs and shown on the material tab.
            GameObjectUtil.SetActive(component.usenum, false);
            curTabId = tab;
            // Order matters: defaults for EquipsId, CreatId and equipId are set before the list,
            // grid and detail read them.
            SetDefultEquips();
            RefreshEquips();
            RefreshAllEquips();
            SetCreatView();
        }
        private void OpenShowMercial()
        {
            curTabId = 1019;
            GameObjectUtil.SetActive(component.usenum, true);
            SetDefultEquips();
            RefreshEquips();
            RefreshAllEquips();
            // The amount starts at the recipe's GetMaxCostNum, or 1 when that is 0 or less. For
            // example, a maximum of 6 gives LZNUM 6, and 0 gives 1.
            int maxCreatNum = ManagedSingleton<CreatEquipData>.Ins.GetMaxCostNum(CreatId);
            LZNUM = maxCreatNum > 0 ? maxCreatNum : 1;
            Refresh();
        }
        private void SetCreatView()
        {
            // Gets the grid items for this tab and level; the one whose AwakenEquipDB.type equals
            // equipId is shown. With no match the panel keeps its previous contents, but the
            // silver cost is still refreshed.
            var items = ManagedSingleton<CreatEquipData>.Ins.GetAllEquipIdByLevel(curTabId, EquipsId, out List<int> ids);
            if (items == null) return;
            ItemEntity item = null;
            foreach (var _item in items)
            {
                if ((_item.itemBaseDB as AwakenEquipDB).type == equipId)
                {
                    item = _item;
                    break;
                }
            }
            if (item != null)
            {
                ClickId = item.itemId;
                component.name.text = "<color=" + UIConfigure.GetQualityColorName(item.quality) + ">" + Lang.Ins.DBGet((item.itemBaseDB as AwakenEquipDB).name) + "</color>";
                LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, component.icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), component.bg.GetComponent<Image>());
                component.qua.text = string.Format(Lang.Ins.Get("{0}阶"), (item.itemBaseDB as AwakenEquipDB).jieLevel);
                ManufactureDB data = DB.Get<ManufactureDB>(CreatId);
                component.rateTxt.text = string.Format(Lang.Ins.Get("成功率：{0}%"), data.sucPer);
                List<ItemEntity> specialCostItems = new List<ItemEntity>();
                ManufactureDB manufactureData = DB.Get<ManufactureDB>(CreatId);
                // The cost list begins with one costEquip when the recipe has one, then adds each
                // specialCost pair.
                if (manufactureData.costEquip != 0)
                {
                    specialCostItems.Add(new ItemEntity(manufactureData.costEquip, 1));
                }
                // specialCost holds id=count pairs joined by '_'. For example, "101=2_205=5" gives
                // item 101 x2 and item 205 x5. Empty segments, such as those from an empty string,
                // are skipped.
                var arrSplit = manufactureData.specialCost.Split('_');
                foreach (var e in arrSplit)
                {
                    if (!string.IsNullOrEmpty(e))
                    {
                        var ps = e.Split('=');
                        ItemEntity entity = new ItemEntity(ps[0].ToInt(), ps[1].ToInt());
                        specialCostItems.Add(entity);
                    }
                }
                costLs.SetDataList(specialCostItems);
            }
            SetCurrentyCost();
        }
        private void SetMerticalCreatView()
        {
            // Same layout as SetCreatView, but for a material recipe: the item comes straight from
            // CreatId and there is no tier text.
            var item = ManagedSingleton<CreatEquipData>.Ins.GetMerticalItem(CreatId);
            if (item != null)
            {
                ClickId = item.itemId;
                component.name.text = "<color=" + UIConfigure.GetQualityColorName(item.quality) + ">" + Lang.Ins.DBGet(item.itemBaseDB.name) + "</color>";
                LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, component.icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), component.bg.GetComponent<Image>());
                component.qua.text = "";
                ManufactureDB data = DB.Get<ManufactureDB>(CreatId);
                component.rateTxt.text = string.Format(Lang.Ins.Get("成功率：{0}%"), data.sucPer);
                List<ItemEntity> specialCostItems = new List<ItemEntity>();
                ManufactureDB manufactureData = DB.Get<ManufactureDB>(CreatId);
                if (manufactureData.costEquip != 0)
                {
                    specialCostItems.Add(new ItemEntity(manufactureData.costEquip, 1));
                }
                var arrSplit = manufactureData.specialCost.Split('_');
                foreach (var e in arrSplit)
                {
                    if (!string.IsNullOrEmpty(e))
                    {
                        var ps = e.Split('=');
                        ItemEntity entity = new ItemEntity(ps[0].ToInt(), ps[1].ToInt());
                        specialCostItems.Add(entity);
                    }
                }
                costLs.SetDataList(specialCostItems);
            }
            SetCurrentyCost();
        }
        private void SetCurrentyCost()
        {
            ManufactureDB data = DB.Get<ManufactureDB>(CreatId);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(2).icon, component.costIcon.GetComponent<Image>());
            // The total is COST_silver times LZNUM; for example, 500 x 3 = 1500. It is drawn red
            // when the silver held is below that total, and white otherwise.
            if (ManagedSingleton<BagData>.Ins.GetValues((int)CurrencyType.Silver) < (long)(data.COST_silver * LZNUM))
                component.costNum.text = "<color=#ff3636>" + new BigInt((long)(data.COST_silver * LZNUM)).ToString(2) + "</color>";
            else
                component.costNum.text = "<color=#ffffff>" + new BigInt((long)(data.COST_silver * LZNUM)).ToString(2) + "</color>";

        }
        private void SetDefultEquips()
        {
            // On the material tab the first stone is chosen. CreatId becomes the first
            // ManufactureDB whose thirdTypeId matches it, in DB.GetAll order; with no match,
            // CreatId keeps its old value.
            if (curTabId == 1019)
            {
                EquipsId = ManagedSingleton<CreatEquipData>.Ins.GetStoneList()[0];
                foreach (var v in DB.GetAll<ManufactureDB>())
                {
                    if (v.Value.thirdTypeId == EquipsId)
                    {
                        CreatId = v.Value.id;
                        break;
                    }
                }
            }
            else
            {
                var lvs = ManagedSingleton<CreatEquipData>.Ins.GetLevelList(curTabId);
                // A null level list gives EquipsId 0; otherwise the first level is used.
                EquipsId = lvs == null ? 0 : lvs[0];
                SetDefuleEquip();
            }
        }
        void SetDefuleEquip()
        {
            // Resets to slot 0 and looks up the recipe for this tab, level and slot.
            equipId = 0;
            CreatId = ManagedSingleton<CreatEquipData>.Ins.GetCreatId(curTabId, EquipsId, equipId);
        }
        public void RefreshAllEquips()
        {
            if (curTabId == 1019)
            {
                // The material tab has no grid.
                GameObjectUtil.SetActive(component.equip, false);
                return;
            }
            GameObjectUtil.SetActive(component.equip, true);
            var ids = new List<int>();
            // all and ids run in parallel: ids[i] is the ManufactureDB id for all[i], passed on so
            // each slot checks its own recipe's costs.
            var all = ManagedSingleton<CreatEquipData>.Ins.GetAllEquipIdByLevel(curTabId, EquipsId, out ids);
            if (all == null) return;
            for (int i = 0; i < 8; i++)
            {
                // Only types up to 7 are drawn, and the type is used as the grid child index.
                if ((all[i].itemBaseDB as AwakenEquipDB).type <= 7)
                    RefreshEquipItem((all[i].itemBaseDB as AwakenEquipDB).type, all[i], ids[i]);
            }
        }

        /// <summary>
        /// The red dot (HD) shows only when the player holds every specialCost pair, at least one
        /// costEquip (if the recipe has one), and silver for a single craft. It ignores LZNUM.
        /// </summary>
        public void RefreshEquipItem(int idx, ItemEntity item, int dbID)
        {
            // Each slot child is looked up by name for its Bg, icon, select, HD, level and qua
            // parts.
            Transform cell = component.equip.transform.GetChild(idx);
            var bg = cell.Find("Bg").GetComponent<Image>();
            var icon = cell.Find("icon").GetComponent<Image>();
            var select = cell.Find("select").GetComponent<Image>();
            var hd = cell.Find("HD").GetComponent<Image>();
            var level = cell.Find("level").GetComponent<Text>();
            var qua = cell.Find("qua").GetComponent<Text>();
            if (item != null)
            {
                GameObjectUtil.SetActive(bg, true);
                GameObjectUtil.SetActive(icon, true);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), bg);
                qua.text = string.Format(Lang.Ins.Get("{0}阶"), (item.itemBaseDB as AwakenEquipDB).jieLevel);
                ManufactureDB manufactureData = DB.Get<ManufactureDB>(dbID);
                bool isNum = true;
                var arrSplit = manufactureData.specialCost.Split('_');
                foreach (var v in arrSplit)
                {
                    if (string.IsNullOrEmpty(v)) continue;
                    var subitem = v.Split('=');
                    // As in the detail view, empty segments are skipped here.
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(subitem[0].ToInt()) < subitem[1].ToInt())
                    {
                        isNum = false;
                        break;
                    }
                }
                if (manufactureData.costEquip != 0 && ManagedSingleton<BagData>.Ins.GetBagItemCount(manufactureData.costEquip) < 1)
                {
                    isNum = false;
                }
                // Silver is checked for a single craft. OnLZEquip on set tabs reads this HD state
                // to decide whether to send the request.
                GameObjectUtil.SetActive(hd, isNum && ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) >= manufactureData.COST_silver);
            }
            else
            {
                GameObjectUtil.SetActive(bg, false);
                GameObjectUtil.SetActive(icon, false);
                GameObjectUtil.SetActive(hd, false);
                qua.text = "";
                level.text = "";
            }
            GameObjectUtil.SetActive(select, (item.itemBaseDB as AwakenEquipDB).type == equipId);
        }

        void RefreshEquips()
        {
            // The left list holds stone ids on the material tab and level ids otherwise;
            // CreatEquipPropItem interprets them using curTabId.
            if (curTabId == 1019)
            {
                var stoneIds = ManagedSingleton<CreatEquipData>.Ins.GetStoneList();
                equips.SetDataList(stoneIds);
            }
            else
            {
                var ids = ManagedSingleton<CreatEquipData>.Ins.GetLevelList(curTabId);
                equips.SetDataList(ids);
            }

        }
        public void SetChooseEquips(int id)
        {
            // Reselecting the current entry does nothing. A new level resets the slot to 0 before
            // the grid and detail are rebuilt, then the list redraws its selection frames.
            if (EquipsId == id) return;
            EquipsId = id;
            SetDefuleEquip();
            RefreshAllEquips();
            SetCreatView();
            equips.RefreshAllItem();
        }

        public void SetChooseMertical(int id, int merticalid)
        {
            // The cell passes the recipe id it already found, so no search is needed here. The
            // amount restarts at the recipe's maximum, or 1.
            if (EquipsId == id) return;
            EquipsId = id;
            CreatId = merticalid;
            int maxCreatNum = ManagedSingleton<CreatEquipData>.Ins.GetMaxCostNum(CreatId);
            LZNUM = maxCreatNum > 0 ? maxCreatNum : 1;
            RefreshAllEquips();
            Refresh();
            equips.RefreshAllItem();
        }

        void EquipClick(int idx)
        {
            // Clicking the selected slot is ignored; otherwise the recipe is looked up for the new
            // slot and the grid and detail redraw.
            if (equipId == idx) return;
            equipId = idx;
            CreatId = ManagedSingleton<CreatEquipData>.Ins.GetCreatId(curTabId, EquipsId, equipId);
            RefreshAllEquips();
            SetCreatView();
        }
        void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(84);
        }
        void OnTipCost()
        {
            TipsUtils.OpenCommonItemPop(2);
        }
        void OnLZEquip()
        {
            // The material branch checks requirements here and stops at the first shortfall; a
            // short specialCost material also opens that item's popup. Silver is checked for one
            // craft, not for LZNUM crafts.
            if (curSystemId == 1019)
            {
                ManufactureDB data = DB.Get<ManufactureDB>(CreatId);

                var arrSplit = data.specialCost.Split('_');
                foreach (var e in arrSplit)
                {
                    if (string.IsNullOrEmpty(e)) continue;
                    var v = e.Split('=');
                    int mid = v[0].ToInt();
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(mid) < v[1].ToInt())
                    {
                        TipsUtils.OpenCommonItemPop(mid);
                        TipsUtils.OpenTips(Lang.Ins.Get("炼制材料不足"));
                        return;
                    }
                }

                if (ManagedSingleton<BagData>.Ins.GetValues((int)CurrencyType.Silver) < data.COST_silver)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("炼制材料不足"));
                    return;
                }
                if (data.costEquip != 0 && ManagedSingleton<BagData>.Ins.GetBagItemCount(data.costEquip) < 1)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("炼制材料不足"));
                    return;
                }
                BaseRequester<ItemRequester>.Ins.ReqCompound(CreatId, LZNUM);
            }
            else
            {
                // Set tabs use the slot's HD state, computed in RefreshEquipItem, as the
                // affordability check.
                var hd = component.equip.transform.GetChild(equipId).Find("HD").gameObject;
                if (hd != null && hd.activeSelf)
                {
                    BaseRequester<ItemRequester>.Ins.ReqCompound(CreatId, LZNUM);
                    return;
                }
                TipsUtils.OpenTips(Lang.Ins.Get("炼制材料不足"));
            }
        }
        void OnRefreshCost()
        {
            this.LZNUM = 1;
            this.input.text = this.LZNUM.ToString();
            costLs.RefreshAllItem();
            SetCurrentyCost();
        }

        void OnClickTip()
        {
            // The entity only carries ClickId for the tip. Set tabs show it in the equipment tip
            // with stashType Showed; materials get the common item popup.
            ItemEntity item = new ItemEntity(ClickId, 0);
            if (curTabId == 1019)
            {
                TipsUtils.OpenCommonItemPop(ClickId);
            }
            else
            {
                item.stashType = StashType.Showed;
                WindowManager.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data { itemData = item });
            }
        }

        void Refresh()
        {
            // Writes LZNUM back so the field shows the adjusted value, then redraws the material
            // detail.
            this.input.text = this.LZNUM.ToString();
            SetMerticalCreatView();
        }
        void onInputClick(string txt)
        {
            // Typed amounts above the maximum are cut to it, and 0 becomes 1. For example, with a
            // maximum of 4, "10" gives 4 and "0" gives 1.
            var num = txt.ToInt();
            int maxNum = ManagedSingleton<CreatEquipData>.Ins.GetMaxCostNum(CreatId);
            if (num > maxNum)
            {
                this.LZNUM = maxNum;
            }
            else
            {
                this.LZNUM = num;
            }
            if (this.LZNUM == 0)
                this.LZNUM = 1;
            Refresh();
        }
        void OnClickMax()
        {
            // When the maximum is 0, the amount falls back to 1.
            int maxNum = ManagedSingleton<CreatEquipData>.Ins.GetMaxCostNum(CreatId);
            this.LZNUM = maxNum;
            if (this.LZNUM == 0)
                this.LZNUM = 1;
            Refresh();
        }

        void OnClickAdd()
        {
            int maxNum = ManagedSingleton<CreatEquipData>.Ins.GetMaxCostNum(CreatId);
            // Increments first, then checks. Past the maximum the step is undone, a tip shows, and
            // the held press is released so repeating stops. For example, with LZNUM 4 and a
            // maximum of 4, 5 exceeds 4 and LZNUM goes back to 4.
            this.LZNUM = LayerClamp(++this.LZNUM);
            if (this.LZNUM > maxNum)
            {
                this.LZNUM--;
                TipsUtils.OpenTips(Lang.Ins.Get("已达最大所需数量"));
                (component.costAdd_btn as S3PressButton).ForcePressUp();
            }
            else
            {
                if (this.LZNUM <= 0)
                    this.LZNUM = 1;
                Refresh();
            }

        }
        void OnClickDec()
        {
            // LayerClamp keeps the result between 1 and 9999999; for example, 3 becomes 2, while 1
            // stays 1 and Refresh still runs.
            this.LZNUM = LayerClamp(--this.LZNUM);
            if (this.LZNUM <= 0)
            {
                this.LZNUM = 1;
                (component.costAdd_btn as S3PressButton).ForcePressUp();
            }
            else
            {
                Refresh();
            }
        }

        int LayerClamp(int layer)
        {
            return Mathf.Clamp(layer, 1, 9999999);
        }
        void CreatOKFresh()
        {
            // Runs after a craft succeeds. The material tab recomputes the maximum amount because
            // holdings changed; set tabs reset to 1 and rebuild the grid and detail. Both redraw
            // the left list, whose red dots depend on holdings.
            if (curSystemId == 1019)
            {
                int maxCreatNum = ManagedSingleton<CreatEquipData>.Ins.GetMaxCostNum(CreatId);
                LZNUM = maxCreatNum > 0 ? maxCreatNum : 1;
                RefreshAllEquips();
                Refresh();
                equips.RefreshAllItem();
            }
            else
            {
                LZNUM = 1;
                RefreshAllEquips();
                SetCreatView();
                equips.RefreshAllItem();
            }
        }
    }
}
