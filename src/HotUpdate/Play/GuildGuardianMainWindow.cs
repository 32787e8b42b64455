/*
 * A full-screen window for browsing the guild's guardians, plus the system module behind it. Each
 * time it is shown, it locks the tabs whose systems (103 and 104) are not open. It then copies
 * every guardian from GuildGuardianData into a list and a position-keyed map, binds that list to a
 * loop scroll list, selects the first entry and, if system 103 is open, opens the selection child
 * view under the tab area. Tapping a row or switching tabs refreshes the top panel (model, element
 * icon, vertical name) or opens and closes the matching child view. Watched events close the
 * window, reload the model or update the cost count. The module registers system 102, loads two
 * tables and only then initialises GuildGuardianData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildGuardianMainWindow : DoWindow
    {
        private GuardianMainComponent    component;
        /// <summary>
        /// Asset id of the model currently on screen, or -1 when none is loaded; RefreshModel
        /// compares against it to skip reloading the same asset, and OnHide puts it back to -1 so
        /// the next show loads again.
        /// </summary>
        private int                      unitAsset = -1;
        private UIUnit                   unit;
        private SliderToggleGroupEX      labelToggleGroup;
        private UnitRocker               rocker;
        private BaseView                 currentChildView;
        /// <summary>
        /// Item id whose bag count is shown in the cost area, set by refashTopCost; 0 means none,
        /// which makes OnCostTip do nothing and OnRefreshNum ignore bag changes.
        /// </summary>
        private int                      costId;
        /// <summary>
        /// Data value (103 or 104) of the tab last turned on, or -1 after DoClose; OnChildSwitch
        /// uses it to ignore a repeated turn-on of the same tab.
        /// </summary>
        private int                      curSystemId = -1;
        /// <summary>
        /// Tab index matching the active system: 0 for 103 and 1 for 104.
        /// </summary>
        public int                       CurSystemId;

        /// <summary>
        /// Child views opened by this window receive the window itself, so this is how they can
        /// read the selected guardian.
        /// </summary>
        public GuardianInfo CurPet
        {
            get { return curPet; }
        }

        public GuildGuardianMainWindow()
        {
            LoadViewPrefab("Guild/GuildGuardian/GuardianMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// Casting data unboxes it, so anything other than a boxed int throws InvalidCastException;
        /// with no data the first tab is turned on.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                int param = (int)data;
                
            }
            else
            {
                labelToggleGroup.childs[0].isOn = true;
            }

            CurSystemId = 0;
            
        }

        private NormalLoopScrollCellList rolePack;
        private GuardianInfo             curPet;
        /// <summary>
        /// Guardians in display order; listIndex maps each position to the same object, so a cell
        /// index can be turned back into its guardian in SetCurSelectedId.
        /// </summary>
        private List<GuardianInfo> curShowTeam;
        private Dictionary<int, GuardianInfo>     listIndex;

        /// <summary>
        /// Builds the view wrapper first, because the rocker, the scroll list and the buttons are
        /// all taken from it. Each cell gets a GuardianMainRoleItem bound to this window.
        /// InitToggle must run here, before OnShow and the HD hooks read labelToggleGroup.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component                                           = new GuardianMainComponent(Transform);
            curShowTeam                                         = new List<GuardianInfo>();
            listIndex = new Dictionary<int, GuardianInfo>();
            rocker                                              = new UnitRocker(component.pointResponser.GetComponent<PointEvent>(), component.pointResponser);
            rolePack                                  = component.role_List.GetComponent<NormalLoopScrollCellList>();
            rolePack.SetItemLogicDelegate(() => { return new GuardianMainRoleItem(this); });
            rolePack.SetItemClickCallback(OnRankItemClick);
            component.goBack_Btn.OnClickEvent = OnClickClose;
            component.help_btn.OnClickEvent = OnTipTxt;
            component.cost_bg_img.GetComponent<S3Button>().OnClickEvent = OnCostTip;
            InitToggle();
        }

        /// <summary>
        /// The rocker is only destroyed when the base destroy reports success; otherwise the window
        /// is left as it was and false is returned.
        /// </summary>
        public override bool Destroy()
        {
            if (base.Destroy())
            {
                rocker.Destroy();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Order matters: tabs are locked first, the team is gathered before ResetListData binds
        /// it, and FirstOpen runs once a guardian is selected.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            CurSystemId = 0;
            RefreshSystemOpen();
            GetGuradianTeamData();
            ResetListData();
            FirstOpen(curPet);
            
        }

        /// <summary>
        /// Turning every tab off and resetting curSystemId to -1 ensures that, on the next open,
        /// turning a tab on is not discarded as a repeat.
        /// </summary>
        protected override void DoClose()
        {
            if (currentChildView != null)
            {
                Singleton<UIController>.Ins.CloseView(currentChildView);
            }
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            curSystemId         =  -1;
            base.DoClose();
        }

        /// <summary>
        /// The unit is detached from the rocker before going back to the factory pool, and
        /// selection, list and cost state are cleared so OnShow rebuilds everything from fresh
        /// data.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            if (unit != null)
            {
                unit.Release();
                rocker.SetUnit(null);
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit      = null;
                unitAsset = -1;
            }
            rolePack.Clear(true);
            listIndex.Clear();
            curShowTeam.Clear();
            costId = 0;
            curPet = null;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainBot_Change, OnViewChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.GUILD_UpUp_PET_OK, refashView);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnRefreshNum);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainBot_Change, OnViewChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.GUILD_UpUp_PET_OK, refashView);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnRefreshNum);
        }

        /// <summary>
        /// Each tab's "HD" child object is registered under the id derived from the tab's system
        /// id; these match the nodes 103 and 104 that GuildGuardianData.InitHd hangs under 102.
        /// </summary>
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject go = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), go);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data));
            }
        }

        /// <summary>
        /// The same key is used for the window title and for the first tab's label.
        /// </summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text                                         = Singleton<Lang>.Ins.Get("守护兽");
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text     = Singleton<Lang>.Ins.Get("守护兽");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text     = Singleton<Lang>.Ins.Get("增幅");
        }

        /// <summary>
        /// The tab data values are system ids, read later by RefreshSystemOpen, OnChildSwitch and
        /// the HD registration.
        /// </summary>
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            labelToggleGroup.childs[0].data = 103;
            labelToggleGroup.childs[1].data = 104;
        }
        
        private void FirstOpen(GuardianInfo info)
        {
            if (Singleton<SystemOpener>.Ins.IsOpened(103))
            {
                //选择守护兽
                Singleton<ViewManager>.Ins.Open<GuardianSelectView>(RootType,component.tabinfo.transform,this);
            }
        }
        
        /// <summary>
        /// With an empty team SetDefaulChooseActor returns early, so curPet stays null and nothing
        /// is selected.
        /// </summary>
        private void ResetListData()
        {
            SetDefaulChooseActor();
            rolePack.SetDataList(curShowTeam);
            RefreshShowActor();
        }
        
        /// <summary>
        /// First re-reads curPet by type through the module's Data, which is null while system 102
        /// is closed. The same asset returns early, so the scale is not reapplied. With an existing
        /// unit only the model is swapped and the rocker re-validates. Otherwise a UIUnit is taken
        /// from the factory, parented under modelParent, placed at (0, -300, -600), scaled by the
        /// row's uiScale and handed to the rocker.
        /// </summary>
        public  void RefreshModel( int asset)
        {
            curPet = ManagedSingleton<GuildGuardianModule>.Ins.Data.GetGuardianInfo(curPet.type);
            if (unitAsset == asset) return;
            unitAsset = asset;
            if (unit != null)
            {
                unit.LoadHeroModel(asset, null);
                rocker.ValidateAngle();
                unit.Body.Scale = curPet.db.uiScale;
            }
            else
            {
                unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
                unit.SetParent(component.modelParent.transform);
                unit.LoadUnitMode(unitAsset, null);
                unit.doShow = true;
                unit.Body.SetPostion(new Vector3(0, -300, -600));
                unit.Body.Scale = curPet.db.uiScale;
                unit.Body.SetActive(true);
                rocker.SetUnit(unit);
            }
        }
        
        private void SetDefaulChooseActor()
        {
            if (curShowTeam.Count == 0)
                return;
            curPet = curShowTeam[0];
            SetCurSelectedId();
        }
        
        /// <summary>
        /// systemId is declared inside the loop body, so each tab's lock callback captures its own
        /// id. A locked tab shows its Lock_Ima and, when tapped, the unlock tip for that system.
        /// </summary>
        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                int systemId = (int)labelToggleGroup.childs[i].data;
                bool isOpen = Singleton<SystemOpener>.Ins.IsOpened(systemId);
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId));
                });
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when cellIdx is not a position in listIndex.
        /// </summary>
        private void SetCurSelectedId(int cellIdx = 0)
        {
             
            rolePack.SetUnSelected();
            rolePack.SetSelectedId(cellIdx);
            curPet = listIndex[cellIdx];
            refashTop();
        }

        private void RefreshShowActor()
        {
            
        }

        /// <summary>
        /// Both collections are rebuilt from scratch in the order GetAllGuardianInfo returns, so
        /// positions in curShowTeam and keys in listIndex always agree.
        /// </summary>
        private void GetGuradianTeamData()
        {
            curShowTeam.Clear();
            listIndex.Clear();
            var list = ManagedSingleton<GuildGuardianData>.Ins.GetAllGuardianInfo();
            var len = list.Count;
            for (int i = 0; i < list.Count;i++)
            {
                curShowTeam.Add(list[i]);
            }

            for (int j = 0; j < curShowTeam.Count; j++)
            {
                listIndex.Add(j, curShowTeam[j]);
            }
        }

        /// <summary>
        /// Null data is ignored, as is turning on the tab that is already current. Example: turning
        /// on tab 104 sets curSystemId to 104 and CurSystemId to 1 and opens GuardianHatchView; the
        /// matching off event for 104 closes it again. Whatever the case, the cells are refreshed
        /// afterwards.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn ,object d)
        {
            if (d == null)
            { 
               return;
            }
            int type = (int)d;
            if (type == curSystemId &&isOn)
            {
               return; 
            }

            if (isOn)
            {
                curSystemId = type;
            }
            switch (type)
            {
                case 103:
                    CurSystemId = 0;
                    OnBtnEat(isOn);
                    break;
                case 104:
                    CurSystemId = 1;
                    OnBtnTrain(isOn);
                    break;
            }

            refashItem();
        }

        private void OnBtnEat(bool succ)
        {
            if(succ)
                Singleton<ViewManager>.Ins.Open<GuardianSelectView>(RootType,component.tabinfo.transform,this);
            else
            {
                Singleton<ViewManager>.Ins.Close<GuardianSelectView>();
            }
        }

        private void OnBtnTrain(bool succ)
        {
            if(succ)
                Singleton<ViewManager>.Ins.Open<GuardianHatchView>(RootType,component.tabinfo.transform,this);
            else
            {
                Singleton<ViewManager>.Ins.Close<GuardianHatchView>();
            }
        }
        /// <summary>
        /// Any main-bottom switch to an id other than 102 closes this window.
        /// </summary>
        private void OnViewChange(object data)
        {
            int id = (int)data;
            if (id != 102)
            {
                Close();
            }
        }

        /// <summary>
        /// After an upgrade, RefreshModel re-reads curPet first, so a model asset that changed with
        /// the level gets loaded.
        /// </summary>
        private void refashView()
        {
           
            RefreshModel(curPet.db.model);
            refashItem();
        }
        
        /// <summary>
        /// data is the list of changed item ids; the count is only rewritten when the tracked cost
        /// item is among them, and the layout is rebuilt so the background fits the new text width.
        /// </summary>
        private void OnRefreshNum(object data)
        {
            if (((List<int>)data).Contains(costId))
            {
                component.cost_num_txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(costId).ToString();
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost_bg_img.GetComponent<RectTransform>());
            }
        }

        public void SetCostNum(long num)
        {
            component.cost_num_txt.text = num.ToString();
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost_bg_img.GetComponent<RectTransform>());
        }

        private void refashItem()
        {
            rolePack.RefreshCells(5);
        }

        /// <summary>
        /// Looks up the current data for the row's guardian type and broadcasts it with
        /// GUILD_CHOOSE_PET_OK before redrawing the top panel.
        /// </summary>
        private void OnRankItemClick(LoopScrollCellItem item)
        {
            curPet = ManagedSingleton<GuildGuardianData>.Ins.GetGuardianInfo((item.Data as GuardianInfo).type);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.GUILD_CHOOSE_PET_OK, null, curPet);
            refashTop();
        }

        private void refashTop()
        {
             RefreshModel(curPet.db.model);
             UIConfigure.SetWuXingIcon(curPet.db.wuxing, this, component.wuxing_biao_img);
             component.name_left_txt.text = Singleton<Lang>.Ins.DBGet(curPet.db.ioi).GetVertical();
        }
        
        /// <summary>
        /// Stores id so that later bag changes and taps on the cost area refer to this item.
        /// </summary>
        public void refashTopCost(int id,string icon, string num)
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + icon, component.cost_icon_img);
            component.cost_num_txt.text = num;
            costId = id;
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost_bg_img.GetComponent<RectTransform>());
        }

        private void OnClickClose()
        {
            Close();
        }

        private void OnTipTxt()
        {
            TipsUtils.OpenCommonRulePop(74);
        }

        private void OnCostTip()
        {
            if (costId != 0)
            {
                TipsUtils.OpenCommonItemPop(costId);
            }
        }
    }

    /// <summary>
    /// Data returns null until system 102 has been opened, so callers reading through it must
    /// handle that.
    /// </summary>
    public class GuildGuardianModule : SystemSingleton<GuildGuardianModule>
    {
        public GuildGuardianData Data
        {
            get
            {
                if (!systemOpened)
                {
                    return null;
                }

                return ManagedSingleton<GuildGuardianData>.Ins;
            }
        }
        /// <summary>
        /// Set by GuildGuardianData.InitHd so the red-dot node tree is built only once.
        /// </summary>
        public bool      HDINIT;
        public override void Initialize()
        {
                        base.Initialize();
            systemId = 102;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        /// <summary>
        /// FinishDBLoaded initialises GuildGuardianData, so the guardian data is not set up before
        /// the tables have loaded.
        /// </summary>
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
            OnInitialize();
        }

        protected override void LoadDB()
        {
            LoadDB<GuardianDB>("Db/guardian.bytes", false, 10);
            LoadDB<GuardianTrainDB>("Db/guardianTrain.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            ManagedSingleton<GuildGuardianData>.Ins.Initialize();
        }
    }
}
