/*
 * Runs a four-tab cosmetic screen in which tabs 0–2 list DecorationInfo entries from
 * PhotoFrameData and tab 3 lists RoleTitleItemPackChildItem entries from RoleTitleData, all in one
 * LoopScrollCellList. A tab switch goes through OnSwithBtn into OnHeadListInfo, which loads and
 * sorts that tab's data, adjusts the layout and selects a first cell. The public OnShowSelecteHead
 * takes a cell, its data and its index, then draws the preview, the cost line and the two action
 * buttons and stores SelectInfoData or SelectTitle. The change and upgrade handlers read that
 * stored selection and send requests, and the success events come back to redraw or close. subType
 * is the shared state every branch tests, and OnHide resets it together with the selection and the
 * countdown timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using UIAssetDefine = HotUpdate.Play.UIAssetDefine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Lifecycle: OnInited builds the component wrapper once, OnShow recomputes tab locks,
    /// SwitchView picks a tab, and OnHide drops the selection and stops the countdown.
    /// </summary>
    public class RoleHeadWindow : DoWindow
    {
        /// <summary>
        /// Wrapper over the prefab's child objects. It is built in OnInited, and almost every other
        /// member reads it, so nothing else can run before that.
        /// </summary>
        private RoleHeadComponent component;
        /// <summary>
        /// Recycling list shared by all four tabs. Its data list is replaced on each tab load, and
        /// its cells come from the factory set in OnInited.
        /// </summary>
        private LoopScrollCellList HeadList;
        /// <summary>
        /// Sorted decoration list for tabs 0–2, kept as the list handed to HeadList.
        /// </summary>
        private List<DecorationInfo> ListData;
        /// <summary>
        /// Title entries for tab 3. They are re-read from RoleTitleData each time that tab loads
        /// and are scanned by OnHeadListInfo to pick the first cell.
        /// </summary>
        private List<RoleTitleItemPackChildItem> TitleList;
        /// <summary>
        /// Decoration previewed on tabs 0–2. OnShowSelecteHead sets it, and the button handlers and
        /// attribute methods read it; OnHide clears it.
        /// </summary>
        public DecorationInfo SelectInfoData;
        /// <summary>
        /// Title previewed on tab 3. Both this and SelectInfoData can be non-null at once, so
        /// handlers pick between them by subType, not by null checks.
        /// </summary>
        public RoleTitleItemPackChildItem SelectTitle;

        /// <summary>
        /// Last cell that previewed a Head-type decoration; it is replaced only when a non-null
        /// cell is passed in.
        /// </summary>
        private BaseHeadItem CurHeadItem;
        /// <summary>
        /// Cell treated as selected. It is deselected when another cell is picked, and re-triggered
        /// after activation or title expiry.
        /// </summary>
        private BaseHeadItem CurSelectItem;

        /// <summary>
        /// Expiry of the previewed time-limited title, compared with ServerTime.Time; StartLoop
        /// divides the difference by 1000 to get seconds.
        /// </summary>
        private long EndTime { get; set; }
        private int CurHeadIndex;
        /// <summary>
        /// Head decoration remembered from the last Head preview, so a frame preview and
        /// OnUseHeadIcon can pair a frame with it.
        /// </summary>
        private DecorationInfo CurHeadInfo;
        /// <summary>
        /// Number of attribute rows in the prefab; attribute entries beyond this count are not
        /// shown.
        /// </summary>
        private const int MaxAttNum = 3;
        /// <summary>
        /// Gray text colour for a grayed-out button, always paired with an outline width of 0.
        /// </summary>
        private Color color1 = new Color(0.43f, 0.41f, 0.41f, 1f);
        /// <summary>
        /// True until the first listing of tab 0 finishes. While it is true, the first cell is
        /// selected after a 0.1 s delay rather than at once.
        /// </summary>
        private bool isFirstOpened = true;
        /// <summary>
        /// Active tab: 0–2 are decorations, 3 is titles and -1 is none. OnSwithBtn ignores a switch
        /// to the current value, which is why OnHide resets it to -1.
        /// </summary>
        public int subType = -1;
        private List<RoleHeadAttrItem> attItemList;
        /// <summary>
        /// Outlines of the two button labels: width 2 while the button is usable, 0 while it is
        /// grayed.
        /// </summary>
        private TextOutline changeTxtOutLine;
        private TextOutline updateTxtOutLine;
        public RoleHeadWindow()
        {
            LoadViewPrefab("RoleBase/RoleHead.prefab");
        }

        /// <summary>
        /// Selects a tab. With no data it defers to PriorSelectTab; otherwise data must be a boxed
        /// int tab index, and turning that toggle on is how the tab is chosen, with OnSwithBtn
        /// attached as the group's onChildSwitch.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            if (data == null)
            {
                PriorSelectTab();
                return;
            }

            int idx = (int) data;

            component.typeGroup.childs[idx].isOn = true;
        }

        protected override void OnInited()
        {
            base.OnInited();
            isFirstOpened = true;
            
            // Must come first, because every later line reads component.
            component = new RoleHeadComponent(Transform);

            HeadList = component.head_Grp.GetComponent<LoopScrollCellList>();
            changeTxtOutLine = component.changeBtnText.GetComponent<TextOutline>();
            updateTxtOutLine = component.updateBtnText.GetComponent<TextOutline>();
            // Each cell is created with a reference to this window.
            HeadList.SetItemLogicDelegate(() => new BaseHeadItem(this));
            
            // Each toggle stores its own index as data. OnSwithBtn casts it back to subType and
            // RefreshSystemOpen reads it as a system id, so toggle order defines the tab numbers.
            for (int i = 0, count = component.typeGroup.childs.Count; i < count; i++)
            {
                component.typeGroup.childs[i].data = i;
            }
            component.typeGroup.onChildSwitch = OnSwithBtn;
            
            InitCom();
            InitEvent();
            
        }
        

        protected override void OnShow()
        {
            base.OnShow();
            // Lock state of the tabs is recomputed each time the window shows.
            RefreshSystemOpen();

        }

        protected override void OnHide()
        {
            // Turning every toggle off means the next SwitchView starts from no selected tab.
            ToggleGroupExtend.SetAllToggleExOff(component.typeGroup);
            // With -1 the next tab chosen is never equal to subType, so OnSwithBtn always reloads
            // it on the next show.
            subType = -1;
            SelectInfoData = null;
            CurHeadItem = null;
            CurSelectItem = null;
            // Stops the title countdown so StartLoop no longer writes while the window is hidden.
            Timer.Clear(StartLoop);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Both upgrade events share OnUpdateOk and both activation events share OnActiveOk, so
            // those handlers branch on subType rather than on the event. OnUnRegister removes
            // every event registered here.
            EventModule.Ins.WatchEvent(EventId.RoleBase_UpdateOk, OnUpdateOk);
            EventModule.Ins.WatchEvent(EventId.RoleBase_ActiveOk, OnActiveOk);
            EventModule.Ins.WatchEvent(EventId.Title_ActiveOk, OnActiveOk);
            EventModule.Ins.WatchEvent(EventId.Title_UpOk, OnUpdateOk);
            EventModule.Ins.WatchEvent(EventId.Title_WearOk, OnWearOk);
            EventModule.Ins.WatchEvent(EventId.Title_TimeOut, Timeout);
        }

        private void InitEvent()
        {
            // The close button and the mask both close the window. changeBtn applies the
            // selection, and updateLevelBtn activates, upgrades or renews it depending on its
            // current label.
            component.closeBtn.OnClickEvent = Close;
            ToggleGroupExtend.ReActiveIsonEvents(component.typeGroup);
            component.typeGroup.onChildSwitch = OnSwithBtn;
            component.changeBtn.OnClickEvent = OnUseHeadIcon;
            component.mask.OnClickEvent = Close;
            component.updateLevelBtn.OnClickEvent = OnActHeadIcon;
            component.cost.OnClickEvent = OnOpenTips;
        }


        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // updateBtnText is not set here: OnShowSelecteHead writes it for each selection and
            // OnActHeadIcon compares it.
            component.txt.text = Singleton<Lang>.Ins.Get("头像");
            component.RoleTab1TxtT.text = Singleton<Lang>.Ins.Get("相框");
            component.RoleTab2TxtT.text = Singleton<Lang>.Ins.Get("气泡");
            component.RoleTab3TxtT.text = Singleton<Lang>.Ins.Get("称号");
            component.changeBtnText.text = Singleton<Lang>.Ins.Get("确认更改");
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.RoleBase_UpdateOk, OnUpdateOk);
            EventModule.Ins.RemoveEvent(EventId.RoleBase_ActiveOk, OnActiveOk);
            EventModule.Ins.RemoveEvent(EventId.Title_ActiveOk, OnActiveOk);
            EventModule.Ins.RemoveEvent(EventId.Title_UpOk, OnUpdateOk);
            EventModule.Ins.RemoveEvent(EventId.Title_WearOk, OnWearOk);
            EventModule.Ins.RemoveEvent(EventId.Title_TimeOut, Timeout);

        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Binds four HD IDs to the indicator objects hD0–hD3; OnUnRegisterHD releases the same
            // four IDs.
            HDManager.Ins.RegisterHD(HDManager.GetHDID(87), component.hD0.gameObject);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(1003), component.hD1.gameObject);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(1007), component.hD2.gameObject);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(131), component.hD3.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(1003));
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(87));
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(1007));
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(131));
        }



        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var trans = component.mainArea.GetComponent<RectTransform>();
            // Height is a fixed base plus half the window height, and the width is kept. For a
            // window 1000 units tall it becomes 538.3701 + 500 = 1038.3701.
            var addHeight = 538.3701f + (RectTransform.rect.height / 2);
            trans.sizeDelta = new Vector2(trans.sizeDelta.x, addHeight);
        }

        private void InitCom()
        {
            // Rows are added in prefab order, so attribute entry i always lands in row i.
            attItemList = new List<RoleHeadAttrItem>(MaxAttNum);
            attItemList.Add(new RoleHeadAttrItem(component.attrItem1.transform));
            attItemList.Add(new RoleHeadAttrItem(component.attrItem2.transform));
            attItemList.Add(new RoleHeadAttrItem(component.attrItem3.transform));
        }

        private void PriorSelectTab()
        {
            // Checks the HD nodes for IDs 87, 1003 and 1007 in that order and turns on tab 0, 1 or
            // 2 for the first that exists with State true. With none set it falls back to tab 0,
            // and tab 3 is never chosen here.
            HDNode headFrameNode = HDManager.Ins.GetHDNode(HDManager.GetHDID(87));
            if (headFrameNode != null && headFrameNode.State)
            {
                component.typeGroup.childs[0].isOn = true;
                return;
            }
            HDNode BubbleNode = HDManager.Ins.GetHDNode(HDManager.GetHDID(1003));
            if (BubbleNode != null && BubbleNode.State)
            {
                component.typeGroup.childs[1].isOn = true;
                return;
            }
            HDNode TitleNode = HDManager.Ins.GetHDNode(HDManager.GetHDID(1007));
            if (TitleNode != null && TitleNode.State)
            {
                component.typeGroup.childs[2].isOn = true;
                return;
            }
            component.typeGroup.childs[0].isOn = true;
        }
        private void OnSwithBtn(int index, bool isOn, object d)
        {
            var type = (int)d;
            // Re-selecting the current tab does nothing, so its list is not reloaded.
            if (subType == type)
            {
                return;
            }

            // Switch-off notifications are ignored; only the toggle turning on loads its tab.
            if (isOn)
            {
                subType = type;
                // Dropping the old cell keeps OnShowSelecteHead from deselecting a cell bound to
                // the previous tab's data.
                CurSelectItem = null;
                OnHeadListInfo();
            }
        }

        private void OnHeadListInfo()
        {
            // Stays null on tab 3, where only TitleList is filled; only the decoration branch
            // below reads it.
            List<DecorationInfo> DatalList = null;
            if (subType == 0)
            {
                DatalList = PhotoFrameData.Ins.GetAllHeadFrameInfo();
            }
            else if (subType == 1)
            {
                DatalList = PhotoFrameData.Ins.GetAllPhotoFrameInfo();
            }
            else if (subType == 2)
            {
                DatalList = PhotoFrameData.Ins.GetAllBubbleInfo();
            }
            else if (subType == 3)
            {
                TitleList = RoleTitleData.Ins.GetTitleList();
            }
            // Only tab 0 hides the attribute and level panels.
            RefreshLayout(subType == 0);
            if (subType != 3)
            {
                // Sort order is ActState ascending, then quality descending, then Id ascending.
                // For A(state 2, quality 3, Id 1), B(state 2, quality 5, Id 9), C(state 2, quality
                // 5, Id 4) and D(state 0) the result is D, C, B, A.
                DatalList.Sort((a, b) =>
                {
                    var result = a.ActState.CompareTo(b.ActState);
                    if (result == 0)
                    {
                        result = b.db.quality.CompareTo(a.db.quality);
                        if (result == 0)
                        {
                            return a.Id.CompareTo(b.Id);
                        }
                    }
                    return result;
                });
                ListData = DatalList;
                HeadList.SetDataList<DecorationInfo>(ListData);
                // Decorations have no expiry, so the countdown text is cleared and its timer
                // stopped.
                component.limit_Txt.text = "";
                Timer.Clear(StartLoop);
            }
            else
            {
                HeadList.SetDataList<RoleTitleItemPackChildItem>(TitleList);
            }
            if (isFirstOpened)
            {
                // On first open the selection is delayed by 0.1 s; OnShowItem does nothing if the
                // cell has not been created yet.
                Timer.Once(0.1f, () => 
                { 
                    OnShowItem(0);
                });
            }
            else if (subType == 3)
            {
                // Title tab order: first, the first title whose per-title HD node (131 with its
                // cfgId) has State true is scrolled to and selected one frame later. Failing that,
                // cell 0 is selected when some title is worn.
                var idx = 0;
                for (int i = 0; i < TitleList.Count; i++)
                {
                    var node = HDManager.Ins.GetHDNode(HDManager.GetHDID(131, TitleList[i].cfgId));
                    if (node.State)
                    {
                        idx = i;
                        HeadList.SrollToCell(idx, 1000);
                        Timer.FrameOnce(1, () => 
                        { 
                            OnShowItem(idx);
                        });
                        return;
                    }
                }
                if (ManagedSingleton<RoleTitleData>.Ins.GetWearId() != 0)
                {
                    OnShowItem(0);
                    return;
                }
                // With nothing worn, the first active title is scrolled to and selected one frame
                // later. The OnShowItem(0) after the loop still runs immediately.
                for (int i = 0; i < TitleList.Count; i++)
                {
                    if (TitleList[i].IsActive)
                    {
                        idx = i;
                        HeadList.SrollToCell(idx, 1000);
                        Timer.FrameOnce(1, () => 
                        { 
                            OnShowItem(idx);
                        });
                        break;
                    }
                }
                OnShowItem(0);
            }
            else
            {
                OnShowItem(0);
            }
            // Only a tab 0 listing clears the first-open flag, so other tabs keep the delayed path
            // until tab 0 has been listed.
            if (subType == 0)
            {
                isFirstOpened = false;
            }
        }

        private void OnShowItem(int index)
        {
            // Selects the cell if HeadList has built it and records it as CurSelectItem; a missing
            // cell leaves the selection unchanged.
            var cell = HeadList.GetCellItemDelegate(index) as BaseHeadItem;
            if (cell != null)
            {
                cell.OnValueChanged(true);
                CurSelectItem = cell;
            }
        }

        public void OnShowSelecteHead(BaseHeadItem headItem, DecorationInfo InfoData, RoleTitleItemPackChildItem titleinfo, int index)
        {
            // Every preview element starts hidden, and each branch below shows only the ones its
            // type uses.
            GameObjectUtil.SetActive(component.headBg.gameObject, false);
            GameObjectUtil.SetActive(component.headIcon.gameObject, false);
            GameObjectUtil.SetActive(component.headKuang.gameObject, false);
            GameObjectUtil.SetActive(component.chatBubble.gameObject, false);
            GameObjectUtil.SetActive(component.title.gameObject, false);
            SelectInfoData = InfoData;
            SelectTitle = titleinfo;
            // Only a real, different cell moves the highlight. Calls with a null cell, such as
            // those from the event handlers, redraw without touching it.
            if (CurSelectItem != null && CurSelectItem != headItem && headItem != null)
            {
                CurSelectItem.OnValueChanged(false);
                CurSelectItem = headItem;
            }
            if (subType == 3)
            {
                // Title preview shows the player's own head icon and frame, with the title image
                // on top.
                GameObjectUtil.SetActive(component.headBg.gameObject, true);
                GameObjectUtil.SetActive(component.headIcon.gameObject, true);
                GameObjectUtil.SetActive(component.title.gameObject, true);
                if (GlobalModule.SelfData.GetHeadFrameIcon() != string.Empty)
                {
                    GameObjectUtil.SetActive(component.headKuang.gameObject, true);
                    LoadTex2d(GlobalModule.SelfData.GetHeadFrameIcon(), component.headKuang);
                }
                LoadTex2d(UIAssetDefine.AtLoadTitle + SelectTitle.db.icon, component.title);
                LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.headIcon);
                component.name_Txt.text = Singleton<Lang>.Ins.DBGet(SelectTitle.db.name);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(SelectTitle.db.colorname);
                
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(SelectTitle.db.OutLineColor));
                component.des_Txt.text = Singleton<Lang>.Ins.DBGet(SelectTitle.db.desc);
                // Shows MAX once an active title has reached GetLevelNum for its cfgId, and the
                // level number otherwise.
                component.level_Txt.text = SelectTitle.IsActive == true && SelectTitle.level == ManagedSingleton<RoleTitleData>.Ins.GetLevelNum(SelectTitle.cfgId) ? Singleton<Lang>.Ins.Get("MAX") : string.Format(Singleton<Lang>.Ins.Get("{0}级"), SelectTitle.level);

                // An active time-limited title fills its countdown at once, then refreshes it
                // every second through StartLoop.
                if (SelectTitle.db.limitType != 0 && SelectTitle.IsActive == true)
                {
                    GameObjectUtil.SetActive(component.limit_Txt, true);
                    EndTime = SelectTitle.overTime;
                    StartLoop();
                    Timer.Loop(1f, StartLoop);
                }
                else
                {
                    GameObjectUtil.SetActive(component.limit_Txt, false);
                    Timer.Clear(StartLoop);
                }
            }
            else
            {
                if (SelectInfoData.type == DecorationType.Head)
                {
                    // A null cell or an index of -1 keeps the previously remembered head cell and
                    // index.
                    CurHeadItem = headItem != null ? headItem : CurHeadItem;
                    CurHeadIndex = index != -1 ? index : CurHeadIndex;
                    CurHeadInfo = InfoData;
                }
                if (InfoData.type == DecorationType.Head)
                {
                    GameObjectUtil.SetActive(component.headBg.gameObject, true);
                    GameObjectUtil.SetActive(component.headIcon.gameObject, true);
                    GameObjectUtil.SetActive(component.headKuang.gameObject, true);
                    LoadTex2d(UIAssetDefine.AtLoadHead + InfoData.db.icon, component.headIcon);
                    // Head preview keeps the player's current frame around the chosen head.
                    UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.headKuang);
                }
                else if (InfoData.type == DecorationType.Photo)
                {
                    GameObjectUtil.SetActive(component.headBg.gameObject, true);
                    GameObjectUtil.SetActive(component.headIcon.gameObject, true);
                    GameObjectUtil.SetActive(component.headKuang.gameObject, true);
                    // Frame preview wraps the last previewed head if there is one, and the
                    // player's own head otherwise.
                    if (CurHeadInfo != null)
                    {
                        LoadTex2d(UIAssetDefine.AtLoadHead + CurHeadInfo.db.icon, component.headIcon);
                    }
                    else
                    {
                        LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.headIcon);
                    }
                    UIConfigure.SetHeadFrameIcon(UIAssetDefine.AtLoadPhotoFrame + InfoData.db.icon, this, component.headKuang);
                }
                else if (InfoData.type == DecorationType.Bubble)
                {
                    GameObjectUtil.SetActive(component.chatBubble.gameObject, true);
                    LoadTex2d(UIAssetDefine.AtLoadBubble + InfoData.db.icon, component.chatBubble);
                }

                component.name_Txt.text = Singleton<Lang>.Ins.DBGet(InfoData.db.name);

                var itemDbInfo = ManagedSingleton<BagData>.Ins.GetItemBaseDB(InfoData.db.addFramId);
                // Description comes from the item row named by addFramId; when there is no such
                // row, the raw id is shown.
                component.des_Txt.text = itemDbInfo != null ? Singleton<Lang>.Ins.DBGet(itemDbInfo.useDescribe) : InfoData.db.addFramId.ToString();
                component.level_Txt.text = InfoData.Level == InfoData.MaxLevel ? Singleton<Lang>.Ins.Get("MAX") : string.Format(Singleton<Lang>.Ins.Get("{0}级"), InfoData.Level);
            }
            // Rebuilds nameBg's layout now so it fits the new name text in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.nameBg.GetComponent<RectTransform>());
            // Cost line is filled for titles and for non-Head decorations. Head entries skip it,
            // and their upgrade button and cost are hidden further down.
            if (subType == 3 || InfoData.type != DecorationType.Head)
            {
                if (subType == 3)
                {
                    // COST_item is read as "id=count", so "2001=5" gives CostId 2001 and CostNum
                    // 5.
                    var CostStr = SelectTitle.db.COST_item.Split('=');
                    var CostNum = CostStr[1].ToInt();
                    var CostId = CostStr[0].ToInt();
                    var costItemData = ManagedSingleton<BagData>.Ins.GetItemBaseDB(CostId);
                    LoadTex2d(UIAssetDefine.AtLoadItem + costItemData.icon, component.costIcon.GetComponent<Image>());
                    var bagCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(CostId);
                    // Count text turns red when the bag holds fewer items than needed. For
                    // example, 3 held against 5 needed shows 3/5 in red and grays the button.
                    var color = bagCount >= CostNum ? "FFFFFF" : "FF0000";
                    component.costTxt.text = ColorUtil.GetColorStr(string.Format("{0}/{1}", bagCount, CostNum), color);
                    if (bagCount < CostNum)
                    {
                        component.updateLevelBtn.SetGray(false);
                        GameObjectUtil.SetActive(component.hD, false);
                        component.updateBtnText.color = color1;
                        updateTxtOutLine.ModifyOutlineWidth(0);
                    }
                    else
                    {
                        component.updateLevelBtn.SetDefault();
                        GameObjectUtil.SetActive(component.hD, true);
                        component.updateBtnText.color = Color.white;
                        updateTxtOutLine.ModifyOutlineWidth(2);
                    }
                }
                else
                {
                    GameObjectUtil.SetActive(component.hD, false);
                    // Decorations pay with db.itemId at the amount given by CostNum.
                    var itemData = ManagedSingleton<BagData>.Ins.GetItemBaseDB(InfoData.db.itemId);
                    LoadTex2d(UIAssetDefine.AtLoadItem + itemData.icon, component.costIcon.GetComponent<Image>());
                    var bagCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(InfoData.db.itemId);
                    var costNum = InfoData.CostNum;
                    var color = bagCount >= costNum ? "FFFFFF" : "FF0000";
                    component.costTxt.text = ColorUtil.GetColorStr(string.Format("{0}/{1}", bagCount, costNum), color);
                    if (bagCount < costNum)
                    {
                        component.updateLevelBtn.SetGray(false);
                        GameObjectUtil.SetActive(component.hD, false);
                        component.updateBtnText.color = color1;
                        updateTxtOutLine.ModifyOutlineWidth(0);
                    }
                    else
                    {
                        component.updateLevelBtn.SetDefault();
                        GameObjectUtil.SetActive(component.hD, true);
                        component.updateBtnText.color = Color.white;
                        updateTxtOutLine.ModifyOutlineWidth(2);
                    }
                }
            }
            if (subType == 3)
            {
                // The label written in this block is what OnActHeadIcon later compares to choose
                // its action.
                if (SelectTitle.IsActive == false)
                {
                    component.updateBtnText.text = Singleton<Lang>.Ins.Get("激活");
                    component.changeBtn.SetGray(false);
                    component.changeBtnText.color = color1;
                    changeTxtOutLine.ModifyOutlineWidth(0);
                }
                else
                {
                    if (SelectTitle.db.limitType == 0)
                    {
                        // For an active permanent title the cost line is replaced with the next
                        // level's cost; when there is no next-level row, the upgrade button is
                        // hidden.
                        var CostStrs = ManagedSingleton<RoleTitleData>.Ins.GetLevelDB(SelectTitle.cfgId, SelectTitle.level + 1)?.COST_item.Split('=');
                        if (CostStrs != null)
                        {


                            var CostNum = CostStrs[1].ToInt();
                            var CostId = CostStrs[0].ToInt();
                            var bagCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(CostId);
                            var color = bagCount >= CostNum ? "FFFFFF" : "FF0000";
                            GameObjectUtil.SetActive(component.hD, bagCount >= CostNum == true);
                            component.costTxt.text = ColorUtil.GetColorStr(string.Format("{0}/{1}", bagCount, CostNum), color);

                        }
                        else
                        {
                            GameObjectUtil.SetActive(component.updateLevelBtn, false);
                        }
                        component.updateBtnText.text = Singleton<Lang>.Ins.Get("升级");
                    }
                    else
                    {
                        component.updateBtnText.text = Singleton<Lang>.Ins.Get("续期");
                    }
                    // The change button is grayed for the title that is already worn.
                    if (SelectTitle.db.id == ManagedSingleton<RoleTitleData>.Ins.GetWearId())
                    {
                        component.changeBtn.SetGray(false);
                        component.changeBtnText.color = color1;
                        changeTxtOutLine.ModifyOutlineWidth(0);
                    }
                    else
                    {
                        component.changeBtn.SetDefault();
                        component.changeBtnText.color = UnityEngine.Color.white;
                        changeTxtOutLine.ModifyOutlineWidth(2);

                    }
                }

            }
            else if (InfoData.ActState == 1 || InfoData.ActState == 3)
            {
                // ActState 1 and 3 get the 激活 label, and only state 1 leaves the change button
                // usable.
                component.updateBtnText.text = Singleton<Lang>.Ins.Get("激活");
                if (InfoData.ActState == 1)
                {
                	component.changeBtn.SetDefault();
                    component.changeBtnText.color = UnityEngine.Color.white;
                    changeTxtOutLine.ModifyOutlineWidth(2);
                }
                else
                {
                    component.changeBtn.SetGray(false);
                    component.changeBtnText.color = color1;
                    changeTxtOutLine.ModifyOutlineWidth(0);
                }
            }
            else
            {
                // Other states get the 升级 label. State 0, which OnUseHeadIcon reports as already
                // worn, grays the change button.
                component.updateBtnText.text = Singleton<Lang>.Ins.Get("升级");
                if (InfoData.ActState == 0)
                {
                    component.changeBtn.SetGray(false);
                    component.changeBtnText.color = color1;
                    changeTxtOutLine.ModifyOutlineWidth(0);
                }
                else
                {
                    component.changeBtn.SetDefault();
                    component.changeBtnText.color = UnityEngine.Color.white;
                    changeTxtOutLine.ModifyOutlineWidth(2);
                }
            }

            if (subType == 3)
            {
                // On tab 3 the upgrade button and cost stay visible while the title is below max
                // level, inactive, or time-limited (the 续期 label case).
                var maxLevel = ManagedSingleton<RoleTitleData>.Ins.GetLevelNum(SelectTitle.db.id);
                GameObjectUtil.SetActive(component.updateLevelBtn, SelectTitle.level < maxLevel || SelectTitle.IsActive == false || SelectTitle.db.limitType != 0);
                GameObjectUtil.SetActive(component.cost, SelectTitle.level < maxLevel || SelectTitle.IsActive == false || SelectTitle.db.limitType != 0);
            }
            else
            {
                // For decorations they show only below MaxLevel and never for Head entries.
                GameObjectUtil.SetActive(component.updateLevelBtn, InfoData.Level < InfoData.MaxLevel && !(InfoData.type == DecorationType.Head));
                GameObjectUtil.SetActive(component.cost, InfoData.Level < InfoData.MaxLevel && !(InfoData.type == DecorationType.Head));
            }
        }

        public void ShowAtt()
        {
            // Attribute source: time-limited titles use the title's own attributes, permanent
            // titles the row for their current level, and decorations GetAttr at their current
            // level.
            Dictionary<int, BigInt> attrs = null;
            if (subType == 3)
            {
                if (SelectTitle.db.limitType != 0)
                {
                    attrs = SelectTitle.db.ATTR_AttributeStruct;
                }
                else
                {
                    attrs = ManagedSingleton<RoleTitleData>.Ins.GetLevelDB(SelectTitle.db.id, SelectTitle.level).ATTR_AttributeStruct;
                }
            }
            else
            {
                attrs = SelectInfoData.GetAttr(SelectInfoData.Level);
            }
            foreach (var item in attItemList)
            {
                // Every row is reset first, so rows beyond the new entry count show nothing from
                // an earlier selection.
                item.ReSet();
            }
            // Entries are taken in the dictionary's enumeration order, and any past the third are
            // dropped.
            for (int i = 0; i < attrs.Count; i++)
            {
                if (i < attItemList.Count)
                {
                    attItemList[i].SetData(attrs.ElementAt(i).Key, attrs.ElementAt(i).Value);
                }
            }
        }

        private void RefreshSystemOpen()
        {
            for (var i = 0; i < component.typeGroup.childs.Count; i++)
            {
                var systemId = (int)component.typeGroup.childs[i].data;
                var isOpend = true;
                
                // Only toggle data 3 is gated, by system 131; the other tabs are treated as open.
                if (systemId == 3)
                {
                    isOpend = Singleton<SystemOpener>.Ins.IsOpened(131, false);
                }

                GameObjectUtil.SetActive(component.typeGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpend);

                // A locked toggle's callback shows the unopened tip for system 131, or the 敬请期待
                // text when its data is 9999.
                component.typeGroup.childs[i].ToggleStateChange(isOpend, true, () =>
                {
                    if (systemId != 9999)
                    {
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(131));
                    }
                    else
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("敬请期待"));
                    }
                });
            }
        }

        private void OnUseHeadIcon()
        {
            // Nothing to apply until a selection exists.
            if (SelectInfoData == null && SelectTitle == null)
            {
                return;
            }

            if (subType == 3)
            {
                // A title is refused if it is already worn or inactive; otherwise a use request is
                // sent, and the window closes when Title_WearOk arrives.
                if (SelectTitle.cfgId == ManagedSingleton<RoleTitleData>.Ins.GetWearId())
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已穿戴该称号"));
                    return;
                }
                if (SelectTitle.IsActive == false)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("选择的称号未激活，无法更改"));
                    return;
                }

                BaseRequester<TitleRequester>.Ins.ReqTitleUse(SelectTitle.cfgId);
            }
            else
            {
                // name inserts the tab's word into the shared tip strings.
                var name = string.Empty;
                switch (subType)
                {
                    case 0:
                        name = Singleton<Lang>.Ins.Get("头像");
                        break;
                    case 1:
                        name = Singleton<Lang>.Ins.Get("相框");
                        break;
                    case 2:
                        name = Singleton<Lang>.Ins.Get("气泡");
                        break;
                }

                // Only ActState 2 can be applied. State 0 gives the already-worn tip, and any
                // other state gives the not-active tip.
                if (SelectInfoData.ActState == 0)
                {
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("当前已穿戴该{0}"), name));
                    return;
                }
                else if (SelectInfoData.ActState != 2)
                {
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("选择的{0}未激活，无法更改"), name));
                    return;
                }
                BaseRequester<CosmeticRequester>.Ins.OnUsePhoto(SelectInfoData.type, SelectInfoData.Id); 
                // Applying a frame also applies the remembered head if it is in state 2, so the
                // previewed pair is applied together.
                if (SelectInfoData.type == DecorationType.Photo && CurHeadInfo != null && CurHeadInfo.ActState == 2)
                {
                    BaseRequester<CosmeticRequester>.Ins.OnUsePhoto(CurHeadInfo.type, CurHeadInfo.Id);
                }
            }
        }
        private void OnActHeadIcon()
        {
            if (SelectInfoData == null && SelectTitle == null)
            {
                return;
            }
            // The action is chosen from the button's current label as set by OnShowSelecteHead. A
            // renew request goes straight out without a cost check.
            if (component.updateBtnText.text == Singleton<Lang>.Ins.Get("续期"))
            {
                BaseRequester<TitleRequester>.Ins.ResuseTitle(SelectTitle.cfgId);
                return;
            }

            if (component.updateBtnText.text == Singleton<Lang>.Ins.Get("激活"))
            {

                if (subType == 3)
                {
                    if (SelectTitle.IsActive == true)
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已激活"));
                        return;
                    }

                    // A title's activation cost comes from its base COST_item; upgrades further
                    // down use the next level's row instead.
                    var CostStr = SelectTitle.db.COST_item.Split('=');
                    var CostNum = CostStr[1].ToInt();
                    var CostId = CostStr[0].ToInt();

                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(CostId) < CostNum)
                    {
                        TipsUtils.OpenCommonItemLackTips(CostId, Singleton<Lang>.Ins.Get("材料不足，无法激活"));
                        return;
                    }
                    BaseRequester<TitleRequester>.Ins.ActiveTitle(SelectTitle.cfgId);
                    return;
                }
                else
                {
                    // Decorations activate and upgrade through the same OnUpdatePhoto request,
                    // after the same bag check.
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(SelectInfoData.db.itemId) < SelectInfoData.CostNum)
                    {
                        TipsUtils.OpenCommonItemLackTips(SelectInfoData.db.itemId, Singleton<Lang>.Ins.Get("材料不足，无法激活"));
                        return;
                    }

                    BaseRequester<CosmeticRequester>.Ins.OnUpdatePhoto(SelectInfoData.type, SelectInfoData.Id);
                }
            }
            else if (component.updateBtnText.text == Singleton<Lang>.Ins.Get("升级"))
            {
                if (subType != 3)
                {
                    if (SelectInfoData.Level >= SelectInfoData.MaxLevel)
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已满级，无需升级"));
                        return;
                    }
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(SelectInfoData.db.itemId) < SelectInfoData.CostNum)
                    {
                        TipsUtils.OpenCommonItemLackTips(SelectInfoData.db.itemId, Singleton<Lang>.Ins.Get("材料不足，无法升级"));
                        return;
                    }
                    BaseRequester<CosmeticRequester>.Ins.OnUpdatePhoto(SelectInfoData.type, SelectInfoData.Id);
                }
                else
                {
                    // The next level's row supplies the title upgrade cost.
                    var NextLevel = ManagedSingleton<RoleTitleData>.Ins.GetLevelDB(SelectTitle.db.id, SelectTitle.level + 1);
                    if (SelectTitle.level >= ManagedSingleton<RoleTitleData>.Ins.GetLevelNum(SelectTitle.cfgId) && NextLevel == null)
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已满级，无需升级"));
                        return;
                    }
                    var CostStr = NextLevel.COST_item.Split('=');
                    var CostNum = CostStr[1].ToInt();
                    var CostId = CostStr[0].ToInt();
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(CostId) < CostNum)
                    {
                        TipsUtils.OpenCommonItemLackTips(CostId, Singleton<Lang>.Ins.Get("材料不足，无法升级"));
                        return;
                    }
                    BaseRequester<TitleRequester>.Ins.UpTitle(SelectTitle.cfgId);
                }
            }
        }
        private void OnUpdateOk()
        {
            // Redraws the current selection with a null cell and index -1, so the highlight and
            // remembered head stay, then marks the attribute rows.
            OnShowSelecteHead(null, SelectInfoData, SelectTitle, -1);
            SetAttrUp();
        }

        private void OnWearOk()
        {
            // Closes the window after a title wear succeeds.
            Close();
        }
        private void OnActiveOk()
        {
            // Cells are redrawn first so the reselected cell shows its new state; with no cell
            // held, cell 0 is selected.
            HeadList.RefreshAllItem();
            if (CurSelectItem != null)
            {
                CurSelectItem.OnValueChanged(true);
            }
            else
            {
                OnShowItem(0);
            }
        }
        /// <summary>
        /// This marks an increase on the rows just filled. On the title tab it reads the upgraded
        /// title's level row, as ShowAtt does; otherwise SelectInfoData.
        /// </summary>
        private void SetAttrUp()
        {
            var attrs = subType == 3 ? ManagedSingleton<RoleTitleData>.Ins.GetLevelDB(SelectTitle.db.id, SelectTitle.level).ATTR_AttributeStruct : SelectInfoData.GetAttr(SelectInfoData.Level);

            // Row i is paired with entry i; rows past the attribute count are left as they are.
            for (int i = 0; i < attItemList.Count; i++)
            {
                if (i < attrs.Count)
                {
                    attItemList[i].SetAttrUp(attrs.ElementAt(i).Value);
                }
            }
        }

        private void RefreshLayout(bool isHead)
        {
            GameObjectUtil.SetActive(component.attr_Grp.gameObject, !isHead);
            GameObjectUtil.SetActive(component.levelBg.gameObject, !isHead);
            var rectTran = component.head_Grp.GetComponent<RectTransform>();
            if (isHead)
            {
                // offsetMax sets the top-right inset. On tab 0 the list's top edge sits 15 units
                // below its anchor; on the other tabs it sits 287 units below, where the attribute
                // and level panels are shown.
                rectTran.offsetMax = new Vector2(-26f, -15f);
            }
            else
            {
                rectTran.offsetMax = new Vector2(-26f, -287f);
            }
        }
        private void OnOpenTips()
        {
            // Tapping the cost shows item info: the cost item from a title's COST_item, or a
            // decoration's addFramId.
            if (subType == 3)
            {
                var CostStr = SelectTitle.db.COST_item.Split('=');
                var CostId = CostStr[0].ToInt();
                TipsUtils.OpenCommonItemPop(CostId);
            }
            else
            {
                TipsUtils.OpenCommonItemPop(SelectInfoData.db.addFramId);
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the window's own rect as MainArea.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        #region 称号倒计时

        public void StartLoop()
        {
            // Writes the remaining time until EndTime. For example, a difference of 90,061,000 is
            // formatted from 90,061 seconds. Once EndTime has passed, it clears the text and ends
            // the one-second loop started in OnShowSelecteHead.
            if (EndTime > Singleton<ServerTime>.Ins.Time)
            {
                component.limit_Txt.text = TimeUtil.TransTimeSecondIntToStringHasDay((EndTime - Singleton<ServerTime>.Ins.Time)/1000);
            }
            else
            {
                component.limit_Txt.text = "";
                Timer.Clear(StartLoop);
            }

        }

        #endregion
        
        private void Timeout()
        {
            // On the title tab, redraws all cells and the preview for the current title, then
            // re-triggers the held cell; other tabs ignore expiry.
            if (subType == 3)
            {
                HeadList.RefreshAllItem();
                OnShowSelecteHead(CurSelectItem, SelectInfoData, SelectTitle, -1);
                CurSelectItem.OnValueChanged(true);
            }
        }
    }
}
