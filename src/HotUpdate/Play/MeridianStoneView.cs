/*
 * Shows the equipped stone slots, the meridian bead points with their levels, a tab strip of stone
 * types, and a sorted list of bag stones of the selected type. SwitchView draws the beads, then
 * OpenShowEquip draws the slots, loads the tabs, selects the first one and fills the list.
 * CurEqyuipType is shared: tab items change it through SetEquipType, and RefreshEquips reads it
 * both as a slot index and as the stone type minus one. Wear and take-off events redraw the slots
 * and the list, and the decompose-done event redraws the list.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MeridianStoneView : UIView
    {
        /// <summary>
        /// Built in OnInited, so handlers that read it must not run before initialisation.
        /// </summary>
        private MeridianEquipViewComponent component;
        private int curSystemId = -1;
        private List<string> keys = new List<string>();
        private List<BigInt> values = new List<BigInt>();
        private List<BigInt> values2 = new List<BigInt>();
        private int costId = -1;
        private HotUpdate.UIExtern.LoopScrollCellList equipTab;
        private HotUpdate.UIExtern.LoopScrollCellList equips;
        /// <summary>
        /// Selected tab value. It is also the slot index, and the stone type it lists is this value
        /// plus 1; tab 2 means slot 2 and type 3.
        /// </summary>
        public int CurEqyuipType = 0;

        public MeridianStoneView() : base()
        {
            LoadViewPrefab("Meridian/MeridianEquipView.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Beads are drawn before the stone panels on every switch.
            InitMeridian();
            OpenShowEquip();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MeridianEquipViewComponent(this.Transform);
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            component.fJBtn.OnClickEvent = OnFJClick;
            component.fastBtn.OnClickEvent = OnFastEquip;
            equipTab = component.AllpropsEquipTab.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            equipTab.SetItemLogicDelegate(() => new MeridianStoneTabItem(this));
            equips = component.equipList.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            // Factories bind each tab cell and list cell to this view so they can call back into
            // it.
            equips.SetItemLogicDelegate(() => new MeridianPropItem(this));
            InitEquipsClick();
        }

        private void InitEquipsClick()
        {
            int count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform t = component.equip.transform.GetChild(i);
                // A per-iteration copy, so each slot's closure keeps its own index instead of the
                // shared loop variable.
                int idx = i;
                t.GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent = () =>
                {
                    EquipClick(idx);
                };
            }
        }

        protected override void DoClose()
        {
            curSystemId = -1;
            base.DoClose();
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshSystemOpen();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("仙石");
            component.fJ_txt.text = Lang.Ins.Get("分解");
            component.fast_txt.text = Lang.Ins.Get("一键镶嵌");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Both wear events share one handler; all three registrations are undone in
            // OnUnRegister.
            EventModule.Ins.WatchEvent(EventId.View_ImmortalWear, OnRefreshEquip);
            EventModule.Ins.WatchEvent(EventId.View_ImmortalWearOff, OnRefreshEquip);
            EventModule.Ins.WatchEvent(EventId.View_RolveStoneOk, RefreshEquips);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_ImmortalWear, OnRefreshEquip);
            EventModule.Ins.RemoveEvent(EventId.View_ImmortalWearOff, OnRefreshEquip);
            EventModule.Ins.RemoveEvent(EventId.View_RolveStoneOk, RefreshEquips);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // The id built from 137L must match the one released in OnUnRegisterHD.
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(137L), component.FastBtnHDI.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(137L), component.FastBtnHDI.gameObject);
        }

        private void RefreshSystemOpen()
        {
        }

        private void OpenShowEquip()
        {
            component.group_Txt.text = Lang.Ins.Get("仙石");
            GameObjectUtil.SetActive(component.equipBg, true);
            GameObjectUtil.SetActive(component.equips, true);
            RefreshAllEquips();
            List<int> tabs = ManagedSingleton<ImmortalStoneData>.Ins.GetStoneTab();
            // Requires at least one tab; the type is set before SetDataList so tab cells see the
            // selection when they draw.
            CurEqyuipType = tabs[0];
            equipTab.SetDataList(tabs);
            RefreshEquips();
        }

        public void RefreshAllEquips()
        {
            int count = component.equip.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                RefreshEquipItem(i);
            }
        }

        public void RefreshEquipItem(int idx)
        {
            Transform trans = component.equip.transform.GetChild(idx);
            Image Img_Bg = trans.Find("Bg").GetComponent<Image>();
            Image Img_icon = trans.Find("icon").GetComponent<Image>();
            Image Img_select = trans.Find("select").GetComponent<Image>();
            Text level = trans.Find("level").GetComponent<Text>();
            Text qualevel = trans.Find("qua").GetComponent<Text>();
            Image img_hd = trans.Find("HD").GetComponent<Image>();
            ItemEntity obj = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(idx);

            if (obj != null)
            {
                GameObjectUtil.SetActive(Img_Bg, true);
                GameObjectUtil.SetActive(Img_icon, true);
                LoadTex2d(UIAssetDefine.AtLoadItem + obj.itemBaseDB.icon, Img_icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(obj.quality), Img_Bg);
                qualevel.text = string.Format(Lang.Ins.Get("{0}阶"), (obj.itemBaseDB as ImmortalStoneDB).jieLevel);
                GameObjectUtil.SetActive(level, obj.ImmortalStoneProto.QhLevel > 0);
                level.text = string.Format(" {0}", obj.ImmortalStoneProto.QhLevel);
            }
            else
            {
                GameObjectUtil.SetActive(Img_Bg, false);
                GameObjectUtil.SetActive(Img_icon, false);
                GameObjectUtil.SetActive(level, false);
                qualevel.text = "";
                level.text = "";
            }

            // In this view the select and HD markers are always hidden.
            GameObjectUtil.SetActive(Img_select, false);
            GameObjectUtil.SetActive(img_hd, false);
        }

        public void InitMeridian()
        {
            int count = component.equipAcupoints.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                RefreshMeridianItem(i);
            }
        }

        /// <summary>
        /// Child idx maps to bead id idx + 1, so child 0 is bead 1. All markers are hidden first,
        /// then light is shown if the level is above 0, else common. beadName must have at least as
        /// many entries as there are children.
        /// </summary>
        public void RefreshMeridianItem(int idx)
        {
            Transform t = component.equipAcupoints.transform.GetChild(idx);
            GameObject common = t.Find("common").gameObject;
            GameObject light = t.Find("light").gameObject;
            GameObject pitchOn = t.Find("select").gameObject;
            Text name = t.Find("name").GetComponent<Text>();
            Text level = t.Find("level").GetComponent<Text>();
            MeridianBeadInfo info = ManagedSingleton<MeridianData>.Ins.GetInfo(idx + 1);
            GameObjectUtil.SetActive(pitchOn, false);
            GameObjectUtil.SetActive(light, false);
            GameObjectUtil.SetActive(common, false);

            if (info != null && info.Level > 0)
            {
                GameObjectUtil.SetActive(light, true);
            }
            else
            {
                GameObjectUtil.SetActive(common, true);
            }

            // A missing bead and a level-0 bead both show an empty label.
            level.text = info == null || info.Level == 0 ? "" : info.Level.ToString();
            name.text = Lang.Ins.DBGet(ManagedSingleton<MeridianData>.Ins.MeridianStageDB.beadName[idx]);
        }

        /// <summary>
        /// Tab items are redrawn so the highlight follows the new type before the list is rebuilt.
        /// </summary>
        public void SetEquipType(int targeType)
        {
            CurEqyuipType = targeType;
            equipTab.RefreshAllItem();
            RefreshEquips();
        }

        /// <summary>
        /// Orders by quality descending, then jieLevel descending, then type ascending. For
        /// example, quality 5 comes before 3; with equal quality, jie 4 comes before 2; with both
        /// equal, types 1 and 3 give 1 - 3 = -2, so type 1 comes first. Every stone's itemBaseDB
        /// must be an ImmortalStoneDB.
        /// </summary>
        private int Sort(ItemEntity a, ItemEntity b)
        {
            if (a.quality > b.quality)
            {
                return -1;
            }
            else if (a.quality < b.quality)
            {
                return 1;
            }
            else
            {
                if ((a.itemBaseDB as ImmortalStoneDB).jieLevel > (b.itemBaseDB as ImmortalStoneDB).jieLevel)
                {
                    return -1;
                }
                else if ((a.itemBaseDB as ImmortalStoneDB).jieLevel < (b.itemBaseDB as ImmortalStoneDB).jieLevel)
                {
                    return 1;
                }
                else
                {
                    return (a.itemBaseDB as ImmortalStoneDB).type - (b.itemBaseDB as ImmortalStoneDB).type;
                }
            }
        }

        /// <summary>
        /// The list starts with the stone in slot CurEqyuipType, if there is one, followed by the
        /// sorted bag stones whose type equals CurEqyuipType + 1.
        /// </summary>
        public void RefreshEquips()
        {
            List<ItemEntity> list = new List<ItemEntity>();
            var singelitem = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(CurEqyuipType);

            if (singelitem != null)
            {
                list.Add(singelitem);
            }

            List<ItemEntity> equips = ManagedSingleton<BagData>.Ins.GetAllImmortalStoneList();
            // Sorts the list BagData returned in place, before filtering, so the filtered entries
            // keep that order.
            equips.Sort(Sort);
            foreach (var item in equips)
            {
                ItemEntity tempItem = item.CopyFrom();

                if ((tempItem.itemBaseDB as ImmortalStoneDB).type == CurEqyuipType + 1)
                {
                    list.Add(tempItem);
                }
            }

            this.equips.SetDataList(list);
        }

        /// <summary>
        /// A non-null payload is a boxed slot index, and that slot's icon plays the effect before
        /// both panels redraw.
        /// </summary>
        public void OnRefreshEquip(object data)
        {
            if (data != null)
            {
                Transform t = component.equip.transform.GetChild((int)data).Find("icon");
                EffectUtils.PlayEffect(2100008, t, Vector3.zero);
            }

            RefreshAllEquips();
            RefreshEquips();
        }

        private void OnViewChange(object data)
        {
            // Closes unless the payload equals the Meridian system id.
            if ((int)data != (int)SystemId.Meridian)
                Close();
        }

        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(98);
        }

        /// <summary>
        /// Only opens the tip for an occupied slot; unlike the forge view, a click here does not
        /// change any selection.
        /// </summary>
        private void EquipClick(int idx)
        {
            ItemEntity equip = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(idx);

            if (equip == null)
                return;

            WindowManager.Ins.Open<NewStoneTipWindow>(UIRootType.PopUI, new NewStoneTipWindow.Data() { itemData = equip });
        }

        private void OnFJClick()
        {
            WindowManager.Ins.Open<MeridianRolveWindow>(UIRootType.PopUI);
        }

        private void OnQHTotle()
        {
            // Opens the state window in its Intensify mode.
            WindowManager.Ins.Open<GeneralStateWindow>(UIRootType.PopUI, RoleTipsType.Intensify);
        }

        public void OnFastEquip()
        {
            // Equipping is left entirely to ImmortalStoneData; this view redraws only through its
            // wear event handlers.
            ManagedSingleton<ImmortalStoneData>.Ins.FastEquip();
        }
    }
}
