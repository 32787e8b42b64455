/*
 * Shows a popup that ranks guild members by their upgrade cost for one of five guardian types,
 * picked with a row of tabs. Showing it sends a guild request, and the Guild_Get_Ok reply copies
 * the member list, sorts it and hands it to a looping list whose cells are CultivateRecorditem.
 * Switching tabs re-sorts the list already held for the new type. curTypeId is shared by the tab
 * handler and the comparer; it is -1 while no tab is chosen, and DoClose sets it back.
 */
using HotUpdate.Event;
using HotUpdate.UI;
using System;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play {
    public class GuardianRankWindow : DoWindow{
        private CultivateRecordComponent component;

        private SliderToggleGroupEX labelToggleGroup;
        private List<GuildMemberInfo> memList;
        private LoopScrollCellList rankGroup;
        private BaseView currentChildView;
        private GuildMemberInfo firstItem;
        private int selectedId;
        public int CurTypeId { get => curTypeId; }
        /// <summary>
        /// -1 means no type is chosen; Sort must not run while it is -1, because Sort uses it as an
        /// array index.
        /// </summary>
        private int curTypeId = -1;
        public GuardianRankWindow() {
            LoadViewPrefab("Guild/GuildGuardian/CultivateRecord.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }
        public override void SwitchView(int systemId, object data = null) {
            base.SwitchView(systemId, data);
            if(data != null) {
                // The payload must be a boxed int: 0 to 4 turns on the matching tab, and any other
                // value leaves the tabs as they are.
                switch((int)data) {
                    case 0:
                        labelToggleGroup.childs[0].isOn = true;
                        break;
                    case 1:
                        labelToggleGroup.childs[1].isOn = true;
                        break;
                    case 2:
                        labelToggleGroup.childs[2].isOn = true;
                        break;
                    case 3:
                        labelToggleGroup.childs[3].isOn = true;
                        break;
                    case 4:
                        labelToggleGroup.childs[4].isOn = true;
                        break;
                }
            } else {
                labelToggleGroup.childs[0].isOn = true;
            }
        }
        protected override void OnInited() {
            base.OnInited();
            component = new CultivateRecordComponent(this.Transform);
            memList = new List<GuildMemberInfo>();
            rankGroup = component.rankingView.GetComponent<LoopScrollCellList>();
            // Each cell gets its own CultivateRecorditem bound to this window.
            rankGroup.SetItemLogicDelegate(() => {
                CultivateRecorditem item = new CultivateRecorditem(this);
                return item;
            });
            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
            InitToggle();



        }

        

        protected override void OnShow() {
            base.OnShow();
            // The request gets no result here; the member list is filled when Guild_Get_Ok reaches
            // OnGetGuildOk.
            BaseRequester<GuildRequester>.Ins.OnGuildGet( );
            GameObjectUtil.SetActive(component.mask_btn, true);
        }
        protected override void DoClose() {
            if(currentChildView != null) {
                AOT.Singleton<UI.UIController>.Ins.CloseView(currentChildView);
            }
            // Turning all tabs off and setting curTypeId to -1 lets the next open select any tab,
            // including the last one, without OnChildSwitch treating it as already chosen.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            curTypeId = -1;
            base.DoClose();
        }
        protected override void OnHide() {
            memList.Clear();
            selectedId = 0;
            GameObjectUtil.SetActive(component.mask_btn, false);
            base.OnHide();
        }
        protected override void OnRegister() {
            base.OnRegister();
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Guild_Get_Ok, OnGetGuildOk);
        }



        protected override void OnUnRegister() {
            base.OnUnRegister();
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Get_Ok, OnGetGuildOk);
        }
        protected override void OnRegisterHD() {
            base.OnRegisterHD();
        }
        protected override void OnUnRegisterHD() {
            base.OnUnRegisterHD();
        }

        private void InitToggle() {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // Each tab carries its type index, which OnChildSwitch reads back and Sort uses as the
            // index into petUpgradeCost.
            labelToggleGroup.childs[0].data = 0;
            labelToggleGroup.childs[1].data = 1;
            labelToggleGroup.childs[2].data = 2;
            labelToggleGroup.childs[3].data = 3;
            labelToggleGroup.childs[4].data = 4;



        }

        protected override void OnFixedLanguage() {
            base.OnFixedLanguage();
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = AOT.Singleton<Lang>.Ins.Get("白虎");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = AOT.Singleton<Lang>.Ins.Get("青龙");
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = AOT.Singleton<Lang>.Ins.Get("应龙");
            labelToggleGroup.childs[3].transform.Find("Txt").GetComponent<Text>().text = AOT.Singleton<Lang>.Ins.Get("玄武");
            labelToggleGroup.childs[4].transform.Find("Txt").GetComponent<Text>().text = AOT.Singleton<Lang>.Ins.Get("朱雀");
            component.title_txt.text = AOT.Singleton<Lang>.Ins.Get("培养记录");
        }
        private void GetGuradianRankData() {
            memList.Clear();
            // A new list is built from the shared member list, so sorting here leaves the order in
            // GuildInfoData unchanged.
            memList = new List<GuildMemberInfo>(ManagedSingleton<GuildInfoData>.Ins.GuildMemberList);
        }
        /// <summary>
        /// A null payload is ignored, and turning on the tab that is already current returns early.
        /// A tab turning off leaves curTypeId unchanged but still re-sorts by it.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn, object d) {
            if(d == null) {
                return;
            }
            int id = (int)d;
            if(id == curTypeId & isOn) {
                return;
            }
            if(isOn) {
                curTypeId = id;
            }
           memList.Sort(Sort);
           RefashView();
        }
        /// <summary>
        /// Sorts in descending order by the current type's cost: with a = 50 and b = 20 it returns
        /// -1, so a comes first. Ties return 0, and List.Sort does not keep the order of equal
        /// items.
        /// </summary>
        private int Sort(GuildMemberInfo a, GuildMemberInfo b) {
            int c = a.petUpgradeCost[curTypeId];
            int d = b.petUpgradeCost[curTypeId];
            if(c > d)
                return -1;
            if(c < d)
                return 1;
            return 0;
        }
        private void RefashView() {
            // On an empty list firstItem keeps its last value.
            if(memList.Count > 0) {
                firstItem = memList[0];
            }
            rankGroup.SetDataList<GuildMemberInfo>(memList);
            
        }
        private void OnClickClose() {
            Close();
        }
        private void OnGetGuildOk() {
            GetGuradianRankData();
            // The guild reply re-sorts by the tab that is on, or by type 0 when none is on yet.
            if(curTypeId < 0) {
                curTypeId = 0;
            }
            memList.Sort(Sort);
            RefashView();
        }
        /// <summary>
        /// Returns the top entry from the latest sort, or null if nothing has been sorted yet.
        /// </summary>
        public GuildMemberInfo GetFirstInfo() {
            return firstItem;
        }
    }
}
