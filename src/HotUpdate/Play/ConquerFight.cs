/*
 * Shows a list of players to conquer under three tabs whose toggle data is 1 (recommended), 2
 * (friends) and 3 (guild members), tracked in curTypeId. Each show starts on tab 1 via InitView,
 * which uses the recommended list held by ConquerData or requests one when it is empty. Picking
 * friends or guild members sends a request instead. The Conquer_Refresh_Recommend, Friend_Get and
 * Guild_Get_Ok events all land in OnGetRefresh, which re-reads the list for the current tab and
 * redraws through RefashView. RefashView feeds one shared LoopScrollCellList, then updates the
 * refresh price and the empty-list hint. Only the recommended tab has the paid refresh button and
 * the shorter list size.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ConquerFight : DoWindow
    {
        private ConquerFightComponent component;
        /// <summary>
        /// List size on the recommended tab, where the refresh button is visible; Hight (731 tall)
        /// is used by the friend and guild tabs, which hide that button.
        /// </summary>
        private Vector2 Def = new Vector2(650, 639);
        private Vector2 Hight = new Vector2(650, 731);
        private SliderToggleGroupEX labelToggleGroup;

        /// <summary>
        /// Read-only access to curTypeId: 1 to 3 for the active tab, -1 after DoClose.
        /// </summary>
        public int CurTypeId => curTypeId;

        public int curTypeId = -1;

        /// <summary>
        /// Refresh price set by SetCost only when no free refresh is left; it starts at 0 and
        /// OnClickBtn compares it with the bag.
        /// </summary>
        private int costnum;

        /// <summary>
        /// Copy of the recommended entries for tab 1; FriendList and GuildmemList are filled only
        /// by OnGetRefresh.
        /// </summary>
        private List<ConquerInfo> memList;
        List<GuildMemberInfo> GuildmemList;
        List<FriendInfo> FriendList;

        private LoopScrollCellList rankGroup;

        public ConquerFight()
        {
            LoadViewPrefab("Conquer/ConquerFight.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Null selects the first toggle; data 0, 1 and 2 select the toggle at that index (tabs
            // 1 to 3), and any other integer leaves the selection alone.
            if (data == null)
            {
                labelToggleGroup.childs[0].isOn = true;
                return;
            }
            switch ((int)data)
            {
                default:
                    break;
                case 0:
                    labelToggleGroup.childs[0].isOn = true;
                    break;
                case 1:
                    labelToggleGroup.childs[1].isOn = true;
                    break;
                case 2:
                    labelToggleGroup.childs[2].isOn = true;
                    break;
            }
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ConquerFightComponent(Transform);
            memList = new List<ConquerInfo>();
            rankGroup = component.rankingView.GetComponent<LoopScrollCellList>();
            // Each cell gets a new ConquerFightItem bound to this window.
            rankGroup.SetItemLogicDelegate(() => { return new ConquerFightItem(this); });
            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
            component.refreshBtn.OnClickEvent = OnClickBtn;
            component.toBtn.OnClickEvent = OnClickTo;
            // InitToggle also runs InitView, and OnShow runs it again each time the window opens.
            InitToggle();
        }
        protected override void OnShow()
        {
            base.OnShow();
            InitView();
        }
        private UI.BaseView currentChildView;
        protected override void DoClose()
        {
            if (currentChildView != null)
            {
                UI.UIController.Ins.CloseView(currentChildView);
            }

            // With every toggle off and curTypeId at -1, no tab counts as active until the next
            // InitView sets 1.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);

            currentChildView = null;
            curTypeId = -1;
            base.DoClose();
        }
        protected override void OnHide()
        {
            // The local memList hides the field, so only the scroll list is emptied; the field
            // keeps its entries.
            List<ConquerInfo> memList = new List<ConquerInfo>();
            rankGroup.SetDataList(memList);
            base.OnHide();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // All three events go to OnGetRefresh, which picks the source by curTypeId, so a
            // Friend_Get event while tab 3 is active re-reads the guild list.
            EventModule.Ins.WatchEvent(EventId.Conquer_Refresh_Recommend, OnGetRefresh);
            EventModule.Ins.WatchEvent(EventId.Friend_Get, OnGetRefresh);
            EventModule.Ins.WatchEvent(EventId.Guild_Get_Ok, OnGetRefresh);

        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Conquer_Refresh_Recommend, OnGetRefresh);
            EventModule.Ins.RemoveEvent(EventId.Friend_Get, OnGetRefresh);
            EventModule.Ins.RemoveEvent(EventId.Guild_Get_Ok, OnGetRefresh);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("推荐列表");
            component.refresh_txt.text = Lang.Ins.Get("换一批");
            // prizePer fills the percentage placeholder of the hint text.
            component.impeachTxt.text = string.Format(Lang.Ins.Get("征服他人，可获得对方{0}%的挂机收益"), ConquerData.Ins.db.prizePer);
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("推荐");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("好友");
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("门派成员");
        }
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // Toggle data holds the tab id, one more than the toggle index, and OnChildSwitch
            // takes it as curTypeId.
            labelToggleGroup.childs[0].data = 1;
            labelToggleGroup.childs[1].data = 2;
            labelToggleGroup.childs[2].data = 3;
            InitView();
        }


        private void InitView()
        {
            // Sets tab 1 and its layout directly; the toggles themselves are not changed here.
            curTypeId = 1;
            GameObjectUtil.SetActive(component.refreshBtn.gameObject, true);
            component.rankingView.GetComponent<RectTransform>().sizeDelta = Def;
            memList = new List<ConquerInfo>(ConquerData.Ins.GetRecommednData());
            // An empty list is requested with GetRefreshList(1) and RefashView is skipped; the
            // paid refresh button uses GetRefreshList(2).
            if (memList.Count == 0)
            {
                BaseRequester<ConquerRequester>.Ins.GetRefreshList(1);
            }
            else
            {
                RefashView();
            }
        }


        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Toggles without data are ignored.
            if (d == null) return;
            var id = (int)d;
            // Reselecting the active tab returns early so friend or guild data is not requested
            // again; when isOn is false curTypeId stays, and the switch below re-applies the
            // current tab.
            if (id == curTypeId && isOn) return;
            if (isOn)
            {
                curTypeId = id;
            }
            switch (curTypeId)
            {
                default:
                    break;
                // Tab 1 redraws from memList at once; tabs 2 and 3 only send a request and are
                // drawn when OnGetRefresh runs.
                case 1:
                    component.title_txt.text = Lang.Ins.Get("推荐列表");
                    GameObjectUtil.SetActive(component.refreshBtn.gameObject, true);
                    component.rankingView.GetComponent<RectTransform>().sizeDelta = Def;
                    RefashView();
                    break;
                case 2:
                    component.title_txt.text = Lang.Ins.Get("好友");
                    GameObjectUtil.SetActive(component.refreshBtn.gameObject, false);
                    component.rankingView.GetComponent<RectTransform>().sizeDelta = Hight;
                    BaseRequester<FriendRequester>.Ins.Get();
                    break;
                case 3:
                    component.title_txt.text = Lang.Ins.Get("门派成员");
                    GameObjectUtil.SetActive(component.refreshBtn.gameObject, false);
                    component.rankingView.GetComponent<RectTransform>().sizeDelta = Hight;
                    BaseRequester<GuildRequester>.Ins.OnGuildGet();
                    break;
            }

        }
        private void RefashView()
        {
            // A curTypeId outside 1 to 3 leaves the list as it was but still updates price and
            // hint.
            switch (curTypeId)
            {
                case 1:
                    rankGroup.SetDataList(memList);
                    break;
                case 2:
                    rankGroup.SetDataList(FriendList);
                    break;
                case 3:
                    rankGroup.SetDataList(GuildmemList);
                    break;
            }
            SetCost();
            SetImpeach();
        }
        private void OnClickBtn()
        {

            // With refreshCostCount 50 and 30 in the bag, the tip names the item and no request is
            // sent.
            if (costnum > BagData.Ins.GetValues(ConquerData.Ins.db.refreshCountValueType))
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("当前{0}不足，无法刷新"), Lang.Ins.DBGet(BagData.Ins.GetItemBaseDB(ConquerData.Ins.db.refreshCountValueType).name)));
                return;
            }
            BaseRequester<ConquerRequester>.Ins.GetRefreshList(2);

        }
        private void SetCost()
        {
            // Free refreshes hide the price; the red text and greyed button appear only when the
            // configured price exceeds the bag.
            if (ConquerData.Ins.FreeRefreshCount > 0)
            {
                GameObjectUtil.SetActive(component.cost, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.cost, true);
                ItemBaseDB item = BagData.Ins.GetItemBaseDB(ConquerData.Ins.db.refreshCountValueType);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, component.costIma);

                var cost = ConquerData.Ins.db.refreshCostCount;
                costnum = cost;
                if (cost > BagData.Ins.GetValues(ConquerData.Ins.db.refreshCountValueType))
                {
                    component.costCount.text = "<color=#F44949>" + BagData.Ins.GetItemValueStr(ConquerData.Ins.db.refreshCountValueType, cost) + "</color>";
                    component.refreshBtn.SetGray(false);
                }
                else
                {
                    component.costCount.text = BagData.Ins.GetItemValueStr(ConquerData.Ins.db.refreshCountValueType, cost);
                    component.refreshBtn.SetDefault();
                }
            }

        }

        private void SetImpeach()
        {
            // Tab 1 never shows the hint; tabs 2 and 3 show it only when their list is empty, with
            // a button label leading to friends or to a guild.
            switch (curTypeId)
            {
                default:
                    break;
                case 1:
                    GameObjectUtil.SetActive(component.impeachTips, false);
                    break;
                case 2:
                    GameObjectUtil.SetActive(component.impeachTips, FriendList.Count == 0);
                    component.btn_Txt.text = Lang.Ins.Get("前往添加好友");
                    break;
                case 3:
                    GameObjectUtil.SetActive(component.impeachTips, GuildmemList.Count == 0);
                    component.btn_Txt.text = Lang.Ins.Get("前往加入门派");
                    break;
            }
        }
        private void OnClickTo()
        {
            // Tab 1 has no target, matching its hidden hint.
            switch (curTypeId)
            {
                default:
                    break;
                case 2:
                    SystemId.Open(SystemId.FRIEND, null, null);
                    break;
                case 3:
                    SystemId.Open(SystemId.GUILD_CREATE, null, null);
                    break;
            }
        }

        /// <summary>
        /// 获取回调
        /// </summary>
        private void OnGetRefresh()
        {
            // memList is copied into a new list, while FriendList and GuildmemList take what
            // FriendData and GuildInfoData return.
            switch (curTypeId)
            {
                default:
                    break;
                case 1:
                    memList = new List<ConquerInfo>(ConquerData.Ins.GetRecommednData());
                    break;
                case 2:
                    FriendList = FriendData.Ins.GetFriends();
                    break;
                case 3:
                    GuildmemList = GuildInfoData.Ins.GuildMemberList;
                    break;
            }
            RefashView();
        }
        private void OnClickClose()
        {
            Close();
        }



    }

}
