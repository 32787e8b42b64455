/*
 * A window with three tabs over the gods-fight data: a score ranking list, a rank-reward list and
 * a survival-reward list. OnInited builds the component, gives each LoopScrollCellList a cell
 * factory, and calls InitToggle, which tags tab i with data i. SwitchView turns one tab on, and
 * the toggle group's OnChildSwitch uses that tag to choose the refresh method. The score tab also
 * fills a separate panel with the local player's own entry, or shows the no-play panel when there
 * is none. DoClose turns every tab off and resets curTypeId to -1, so the next open refreshes
 * again.
 */
using System.Collections.Generic;
using HotUpdate.UI;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodsFightRankWindow : DoWindow
    {
        private GodsFightRankComponent component;
        /// <summary>
        /// 标签Toggle组
        /// </summary>
        private HotUpdate.UIExtern.SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// 积分
        /// </summary>
        private HotUpdate.UIExtern.LoopScrollCellList rankGroup;
        /// <summary>
        /// 排行
        /// </summary>
        private HotUpdate.UIExtern.LoopScrollCellList rewardGroup;
        private HotUpdate.UI.BaseView currentChildView;
        private GuildMemberInfo firstItem;
        private int selectedId;
        /// <summary>
        /// Tag of the tab on screen: 0 is the score ranking, 1 the rank rewards, 2 the survival
        /// rewards, and -1 means none.
        /// </summary>
        public int CurTypeId { get { return curTypeId; } }
        private int curTypeId = -1;
        public GodsFightRankWindow()
        {
            LoadViewPrefab("GodsFight/GodsFightRank.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Reads component, which OnInited creates, so it depends on OnInited having already
            // run.
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data!=null)
            {
                // data is unboxed as an int tab tag, so a non-int object throws here. Tags 0 to 2
                // turn that tab on, other ints change nothing, and null selects tab 0.
                switch ((int)data)
                {
                    case 0:
                        labelToggleGroup.childs[0].isOn = true;
                        break;
                    case 1:
                        labelToggleGroup.childs[1].isOn = true;
                        break;
                    case 2:
                        labelToggleGroup.childs[2].isOn = true;
                        break;
                    default:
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
            component = new GodsFightRankComponent(Transform);
            rankGroup = component.scoreView.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            // Score-list cells use the popup row, which shows no selection highlight.
            rankGroup.SetItemLogicDelegate(() =>
            {
                return new GodsFightRankPopItem(this);
            });
            rewardGroup = component.rankingView.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            // Both reward tabs share this list and its GodsFightPrizeItem cells; only the data
            // list fed to it differs.
            rewardGroup.SetItemLogicDelegate(() =>
            {
                return new GodsFightPrizeItem(this);
            });
            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
            InitToggle();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("积分奖励");
            component.tips.text = Lang.Ins.Get("暂无排名");
        }
        protected override void OnShow()
        {
            base.OnShow();
            BaseRequester<GuildRequester>.Ins.OnGuildGet();
            GameObjectUtil.SetActive(component.mask_btn, true);
        }
        protected override void DoClose()
        {
            if (currentChildView != null)
                UIController.Ins.CloseView(currentChildView);
            // Turning every tab off and resetting curTypeId to -1 means reopening on the same tab
            // passes the repeat check in OnChildSwitch and refreshes.
            HotUpdate.UIExtern.ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            curTypeId = -1;
            base.DoClose();
        }
        protected override void OnHide()
        {
            selectedId = 0;
            // The mask button is shown in OnShow and hidden here, so it is only active while the
            // window is visible.
            GameObjectUtil.SetActive(component.mask_btn, false);
            base.OnHide();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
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
        /// 初始化的toggle
        /// </summary>
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<HotUpdate.UIExtern.SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // OnChildSwitch switches on these tags, and SwitchView assumes child i carries tag i,
            // so the group needs at least three children.
            labelToggleGroup.childs[0].data = 0;
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("积分排名");
            labelToggleGroup.childs[1].data = 1;
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("排行奖励");
            labelToggleGroup.childs[2].data = 2;
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("生存奖励");
        }
        /// <summary>
        /// 点击toggle后切换界面
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isOn"></param>
        /// <param name="d"></param>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Children without a tag are ignored.
            if (d == null)
                return;
            int typeid = (int)d;
            // Selecting the current tab again does nothing. For example, an event tagged 1 while
            // curTypeId is 1 returns here.
            if (typeid == curTypeId)
                return;
            // Only an on event changes curTypeId. An off event for a different tab leaves
            // curTypeId as it is but still runs the switch below for the current tab. When
            // curTypeId is -1, that switch does nothing.
            if (isOn)
                curTypeId = typeid;
            switch (curTypeId)
            {
                case 0:
                     component.title_txt.text = Lang.Ins.Get("积分奖励");
                    RefreshScore();
                    break;
                case 1:
                    component.title_txt.text = Lang.Ins.Get("排行奖励");
                    RefreshRank();
                    break;
                case 2:
                    component.title_txt.text = Lang.Ins.Get("生存奖励");
                    Refreshlife();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 刷新积分排名
        /// </summary>
        private void RefreshScore()
        {
            // Shows the score list and hides the reward list. RefreshMyScore may hide the score
            // list again when the local player has no entry.
            GameObjectUtil.SetActive(component.rankingView, false);
            GameObjectUtil.SetActive(component.scoreView, true);
            rankGroup.SetDataList<GodsWarScoreData>(ManagedSingleton<GodsFightData>.Ins.GetPlayerList());
            RefreshMyScore();
        }
        private void RefreshMyScore()
        {
            // The no-play panel is reset first, so an earlier call that found no own entry does
            // not leave it showing.
            GameObjectUtil.SetActive(component.nunPlay, false);
            var myinfo = ManagedSingleton<GodsFightData>.Ins.GetMyData();
            if (myinfo != null)
            {
                GameObjectUtil.SetActive(component.headBg, true);
                // Same top-three rule as the list cells: rankidx below 3 shows the colored
                // background, and lookups use rankidx + 1.
                GameObjectUtil.SetActive(component.colorBg, myinfo.rankidx < 3);
                if (myinfo.rankidx<3)
                {
                    LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(myinfo.rankidx + 1),
    component.colorBg, null);
                }
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(myinfo.rankidx + 1),
                    component.rankIcon, null);
                string awakenT = UIConfigure.GetAwakenTitleName(myinfo.TitleId);
                component.name_Txt.text = awakenT + myinfo.name;
                // The own rank is shown one-based inside the rank color tag. For example, rankidx
                // 0 shows "1" in the rank-1 color.
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(myinfo.rankidx + 1), myinfo.rankidx + 1);
                GameObjectUtil.SetActive(component.titleIcon, false);
                component.rankNum.transform.GetComponent<HotUpdate.UIExtern.TextOutline>()
                    .ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(myinfo.rankidx + 1)));

                component.guildName.text = myinfo.GuildName;
                component.otherTitle_Txt.text = Lang.Ins.Get("击杀人数");
                component.otherCount_Txt.text = myinfo.killCount.ToString();
                component.scoreTitle_Txt.text = Lang.Ins.Get("得分");
                component.scoreCount_Txt.text = myinfo.score.ToString();


                LoadTex2d(UIConfigure.GetHeadIcon(myinfo.Head), component.headPhoto, null);
                UIConfigure.SetHeadFrameIcon(myinfo.Frame, this, component.kuang);
                GameObjectUtil.SetActive(component.select, false);
                GameObjectUtil.SetActive(component.selectEff, false);
                GameObjectUtil.SetActive(component.selectEff1, false);

            }
            else
            {
                // With no own entry, the whole score list is hidden along with it and the no-play
                // panel is shown.
                GameObjectUtil.SetActive(component.scoreView, false);
                GameObjectUtil.SetActive(component.nunPlay, true);
            }
        }
        /// <summary>
        /// 刷新生存奖励
        /// </summary>
        private void Refreshlife()
        {
            // The survival and rank reward tabs differ only in which GodsFightData list feeds the
            // shared rewardGroup.
            GameObjectUtil.SetActive(component.nunPlay, false);
            GameObjectUtil.SetActive(component.rankingView, true);
            GameObjectUtil.SetActive(component.scoreView, false);
            List<GodsFightPrizeInfo> dataLs = ManagedSingleton<GodsFightData>.Ins.GetLifePrizeLs();
            rewardGroup.SetDataList<GodsFightPrizeInfo>(dataLs);
        }
        /// <summary>
        /// 刷新排行奖励
        /// </summary>
        private void RefreshRank()
        {
            GameObjectUtil.SetActive(component.nunPlay, false);
            GameObjectUtil.SetActive(component.rankingView, true);
            GameObjectUtil.SetActive(component.scoreView, false);
            List<GodsFightPrizeInfo> dataLs = ManagedSingleton<GodsFightData>.Ins.GetRankPrizeLs();
            rewardGroup.SetDataList<GodsFightPrizeInfo>(dataLs);
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnClickClose()
        {
            // Both the mask button and the close button end here, and Close leads to the DoClose
            // cleanup.
            Close();
        }
    }
}
