/*
 * Drives a full-screen arena ranking window with three tabs: the ranking list, rank rewards and
 * section rewards. SwitchView resets the selected tab and turns on the requested tab toggle;
 * OnChildSwitch then shows that tab's panel and either fills it from Arena3V3Data or asks the
 * server for rank data. Rank data comes back through the HighArena_GetRankData event to
 * OnRankGetOk, which fills the three podium slots, the scrolling list and the player's own rank
 * panel. OnHide turns all toggles off, kills the stored tweens and stops the one-second timer
 * started in SwitchView, so the next SwitchView starts from a clean state.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaRankingWindow : DoWindow
    {

        /// <summary>
        /// Built in OnInited from the window's Transform; every prefab reference below is read
        /// through it, so nothing may touch it before OnInited runs.
        /// </summary>
        private HighArenaRankComponent component;

        private SliderToggleGroupEX labelToggleGroup;

        public LoopScrollCellList rankingView;

        public LoopScrollCellList rawardView;

        public LoopScrollCellList rawardViewShow;

        /// <summary>
        /// Holds the date (time part dropped) last seen by RefreshTimer.
        /// </summary>
        DateTime lastDate;

        /// <summary>
        /// Up to three tweens; ClearSequence kills and empties each slot when the window hides.
        /// </summary>
        Sequence[] sequences = new Sequence[3];

        /// <summary>
        /// Holds the data value (0, 1 or 2) of the tab that was last turned on. SwitchView sets it
        /// back to -1 so that the same tab can be selected again after the window reopens.
        /// </summary>
        int curSystemId = -1;
        public const int TEN_SHOW_COUNT = 10;

        public HighArenaRankingWindow() : base()
        {
            this.LoadViewPrefab("HighArena/HighArenaRank.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            this.IsFullScreen = true;
            // Prefab references must exist before the list views and toggles below are wired to
            // them.
            component = new HighArenaRankComponent(Transform);
            component.goBack_Btn.OnClickEvent = Close;
            component.help_Btn.OnClickEvent = OnOpenRuleTip;
            rankingView = component.rankingView.GetComponent<LoopScrollCellList>();
            // Each list view builds its item objects through this factory and passes the window
            // in, so the items can use its loading helpers.
            rankingView.SetItemLogicDelegate(() =>
            {
                return new HighArenaRankCommonItem(this);
            });
            rawardView = component.rankReward.GetComponent<LoopScrollCellList>();
            rawardView.SetItemLogicDelegate(() =>
            {
                return new HighArenaRankPrizeItem(this);
            });
            rawardViewShow = component.rankRewardShow.GetComponent<LoopScrollCellList>();
            rawardViewShow.SetItemLogicDelegate(() =>
            {
                return new HighArenaRankLevelPrizeItem(this);
            });
            // The own-rank panel stays hidden until RefreshMyRank finds MyRankData.
            GameObjectUtil.SetActive(component.myRankInfo, false);
            InitToggle();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.TopContainerTitle_TxtT.text = Lang.Ins.Get("排行榜");
            component.emptyTxt.text = Lang.Ins.Get("未上榜");
            // RefreshInterval is divided by 60 to fill the placeholder. For example, an interval
            // of 600 shows 10.
            component.tip_Txt.text = Lang.Ins.Get("每{0}分钟更新一次", ManagedSingleton<RankingData>.Ins.RefreshInterval / 60);
            component.lineText.text = Lang.Ins.Get("每{0}分钟更新一次", ManagedSingleton<RankingData>.Ins.RefreshInterval / 60);
            component.myRankShowTipTxt.text = Lang.Ins.Get("奖励将在赛季结束后通过邮件发放");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Only the third tab (index 2) keeps its "HD" child, registered with HDManager under
            // GetHDID(149, 2). The "HD" objects on the other tabs are hidden.
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject goHd = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if (i == 2)
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID(149, 2), goHd);
                }
                else
                {
                    GameObjectUtil.SetActive(goHd, false);
                }
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            // Releases the same id and object that OnRegisterHD registered for index 2. The hidden
            // objects on the other tabs need no release.
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject goHd = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if (i == 2)
                {
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(149, 2), goHd);
                }
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Every rank-data reply, from either of the two tabs that request it, arrives through
            // this event. OnUnRegister removes the same handler.
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_GetRankData, OnRankGetOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_GetRankData, OnRankGetOk);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Turning every toggle off here means the next SwitchView starts with no tab selected.
            labelToggleGroup.SetAllTogglesOff();
            ClearSequence();
            // Stops the loop that SwitchView started with Timer.Loop. Without this, the callback
            // would keep firing while the window is hidden.
            Timer.Clear(RefreshTimer);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            RefreshSystemOpen();
            // Without this reset, the guard in OnChildSwitch would skip the tab that was open when
            // the window last closed.
            curSystemId = -1;
            if (data == null)
            {
                labelToggleGroup.childs[0].isOn = true;
            }
            else
            {
                // The data is unboxed straight to int and used as a toggle index, so it must be 0,
                // 1 or 2.
                int currentPage = (int)data;
                labelToggleGroup.childs[currentPage].isOn = true;
            }
            // RefreshTimer is called once right away, and Timer.Loop then calls it every second.
            RefreshTimer();
            Timer.Loop(1f, RefreshTimer);
        }

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            // The data values 0 to 2 set below are passed back to OnChildSwitch as its d argument
            // and pick the switch case there.
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            labelToggleGroup.childs[0].data = 0;
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("排行榜");

            labelToggleGroup.childs[1].data = 1;
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("排名奖励");

            labelToggleGroup.childs[2].data = 2;
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("段位奖励");
        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                // Every tab's lock image is hidden, so all three tabs always appear unlocked.
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, false);
            }
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // A child whose data was never set passes null and is ignored.
            if (d == null)
            {
                return;
            }

            int data = (int)d;

            // Turning on the tab that is already current does nothing. Turn-off calls leave
            // curSystemId unchanged, but they still run the switch below for their tab.
            if (data == curSystemId && isOn) return;

            if (isOn)
            {
                curSystemId = data;
            }

            switch (data)
            {
                case 0:

                    GameObjectUtil.SetActive(component.rankingView, true);
                    GameObjectUtil.SetActive(component.topline, true);
                    GameObjectUtil.SetActive(component.rankReward, false);
                    GameObjectUtil.SetActive(component.rankRewardShow, false);
                    // The list is filled later, when the reply raises HighArena_GetRankData and
                    // reaches OnRankGetOk.
                    BaseRequester<Arena3V3Requester>.Ins.ReqRankInfo();
                    component.TopContainerTitle_TxtT.text = Lang.Ins.Get("排行榜");
                    break;
                case 1:
                    GameObjectUtil.SetActive(component.rankingView, false);
                    GameObjectUtil.SetActive(component.rankReward, false);
                    GameObjectUtil.SetActive(component.rankRewardShow, true);
                    GameObjectUtil.SetActive(component.topline, false);

                    // Rank info is requested here as well, because OnRankGetOk also refreshes the
                    // "my rank" line on this tab through RefreshMyRankSHow.
                    BaseRequester<Arena3V3Requester>.Ins.ReqRankInfo();
                    RefreshRewardShow();
                    component.TopContainerTitle_TxtT.text = Lang.Ins.Get("排名奖励");
                    break;
                case 2:
                    GameObjectUtil.SetActive(component.rankingView, false);
                    GameObjectUtil.SetActive(component.rankReward, true);
                    GameObjectUtil.SetActive(component.rankRewardShow, false);
                    GameObjectUtil.SetActive(component.topline, false);

                    component.TopContainerTitle_TxtT.text = Lang.Ins.Get("段位奖励");
                    // This tab is filled only from local data and sends no request.
                    RefreshReward();
                    break;
            }
        }
        private void OnShopRankingTab(List<Arena3V3RankData> ls)
        {
            // Slots with no entry receive null and show "???". For example, a list of two entries
            // fills no1 and no2 and leaves no3 empty. The list must not be null, because its Count
            // is read here.
            LoadRankItem(component.no1.transform, ls.Count > 0 ? ls[0] : null);
            LoadRankItem(component.no2.transform, ls.Count > 1 ? ls[1] : null);
            LoadRankItem(component.no3.transform, ls.Count > 2 ? ls[2] : null);
            // The scrolling list gets the whole list, including the three entries already shown on
            // the podium.
            rankingView.SetDataList(ls);
            RefreshMyRank();
        }
        private void LoadRankItem(Transform transform, Arena3V3RankData info)
        {
            var image = transform.GetComponent<Image>();
            var headIcon = transform.Find("HeadIcon").GetComponent<Image>();
            var headKuang = transform.Find("kuang").GetComponent<Image>();
            var rank = transform.Find("RankTxt").GetComponent<Text>();
            var nametxt = transform.Find("Name").GetComponent<Text>();
            var hottxt = transform.Find("hot/hottxt").GetComponent<Text>();
            var hot = transform.Find("hot").gameObject;
            var rankicon = transform.Find("rankicon").gameObject;
            var title = transform.Find("TitleIcon").GetComponent<Image>();
            var titletxt = transform.Find("TitleIcon/Title_Txt").GetComponent<Text>();
            var sectionIcon = transform.Find("rankicon/icon").GetComponent<Image>();
            var sectionRank = transform.Find("rankicon/ranktxt").GetComponent<Text>();
            // With no entry, the head, power and section parts are hidden, and the else branch
            // clears the click and the name.
            GameObjectUtil.SetActive(headIcon, info != null);
            GameObjectUtil.SetActive(hot, info != null);
            GameObjectUtil.SetActive(rankicon, info != null);
            if (info != null)
            {
                LoadTex2d(UIConfigure.GetHeadIcon(info.proto.HeadID), headIcon);
                UIConfigure.SetHeadFrameIcon(info.proto.FrameID, this, headKuang);
                // A WearTitle of 0 means no title is worn, so the title image is hidden.
                if (info.proto.WearTitle == 0)
                {
                    GameObjectUtil.SetActive(title, false);
                }
                else
                {
                    GameObjectUtil.SetActive(title, true);
                    var db = DB.Get<TitleDB>(info.proto.WearTitle);
                    LoadTex2d(UIAssetDefine.AtLoadTitle + db.icon, title);
                    titletxt.text = Lang.Ins.DBGet(db.colorname);
                    titletxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.OutLineColor));
                }

                var showDB = DB.Get<Arena3V3SectionDB>(info.sectionId);
                int len = showDB.subName.Length;
                // Keeps the middle of subName by dropping its first 15 and last 8 characters. For
                // example, a length of 30 keeps the 7 characters starting at index 15. subName
                // must be at least 23 characters long, or Substring throws.
                string subNme = showDB.subName.Substring(15, len - 23);
                var setColor = "<color=#" + showDB.showColor + ">" + subNme + "</color>";

                LoadTex2d(UIAssetDefine.AtLoadHighArena + showDB.imageName, sectionIcon);
                sectionRank.text = setColor;

                hottxt.text = new BigInt(info.proto.Power).ToString();
                var awakenTitle = GetAwakenTitleName(info.proto.TitleID);
                nametxt.text = awakenTitle + "\n" + info.proto.Name.ToStringUtf8();
                // A click first watches RoleBaseInfo and then requests the brief info. When the
                // reply holds a RankingBaseInfo, that is shown; otherwise the popup falls back to
                // the entry's own proto.
                transform.GetComponent<S3Button>().OnClickEvent = () =>
                {
                    Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, (data) =>
                    {
                        RankingBaseInfo otherBriefInfo = data as RankingBaseInfo;
                        if (otherBriefInfo != null)
                        {
                            TipsUtils.OpenPalyerPop(otherBriefInfo);
                        }
                        else
                        {
                            TipsUtils.OpenPalyerPop(info.proto);
                        }
                    }, 1);
                    BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroID);
                };
                var appellationDB = RoleUtils.SundryDb;
            }
            else
            {
                // Clearing the handler stops an empty slot from reusing the click handler of an
                // entry it showed before.
                transform.GetComponent<S3Button>().OnClickEvent = null;
                nametxt.text = "???";
            }
            _ = info;
        }
        private void RefreshMyRank()
        {
            if (ManagedSingleton<Arena3V3Data>.Ins.MyRankData != null)
            {
                GameObjectUtil.SetActive(component.emptyTxt, false);
                GameObjectUtil.SetActive(component.myRankInfo, true);
                // MyRankData.id starts at zero, so the rank shown is id + 1. The coloured
                // background appears only for ranks 1 to 3. For example, id 2 shows it and id 3
                // does not.
                GameObjectUtil.SetActive(component.colorBg, (ManagedSingleton<Arena3V3Data>.Ins.MyRankData.id + 1) <= 3);
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.id + 1), component.rankIcon);
                var title = UIConfigure.GetAwakenTitleName(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.TitleID);
                component.name_Txt.text = ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.Name.ToStringUtf8() + "\n" + title;
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.id + 1), ManagedSingleton<Arena3V3Data>.Ins.MyRankData.id + 1);
                component.rankNum.transform.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.id + 1)));
                LoadTex2d(UIConfigure.GetHeadIcon(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.HeadID), component.headPhoto);
                // The VIP icon is shown for any VipLevel of 0 or more.
                GameObjectUtil.SetActive(component.vIP_Icon, ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.VipLevel >= 0);
                LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.VipLevel), component.vIP_Icon);
                component.star_Tm.text = ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.VipLevel.ToString();

                // The worn title comes from the local RoleTitleData, not from MyRankData.proto.
                if (ManagedSingleton<RoleTitleData>.Ins.GetWearId() != 0)
                {
                    GameObjectUtil.SetActive(component.HeadBgTitleIconI, true);
                    var db = DB.Get<TitleDB>(ManagedSingleton<RoleTitleData>.Ins.GetWearId());
                    LoadTex2d(UIAssetDefine.AtLoadTitle + db.icon, component.HeadBgTitleIconI);
                    component.TitleIconTitle_TxtT2.text = Lang.Ins.DBGet(db.colorname);
                    component.TitleIconTitle_TxtT2.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.HeadBgTitleIconI, false);
                }

                // The section shown comes from GetSectionDB, and its subName is used whole, unlike
                // the trimmed text on the podium slots.
                var showDB = ManagedSingleton<Arena3V3Data>.Ins.GetSectionDB();

                LoadTex2d(UIAssetDefine.AtLoadHighArena + showDB.imageName, component.rankiconIconI2);
                component.rankiconRanktxtT2.text = Lang.Ins.DBGet(showDB.subName);
                UIConfigure.SetHeadFrameIcon(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.FrameID, this, component.HeadPhotoKuangI);

                component.hotHottxtT2.text = new BigInt(ManagedSingleton<Arena3V3Data>.Ins.MyRankData.proto.Power).ToString();
            }
            else
            {
                GameObjectUtil.SetActive(component.emptyTxt, true);
                GameObjectUtil.SetActive(component.myRankInfo, false);
            }
        }


        private void RefreshRewardShow()
        {
            rawardViewShow.SetDataList(ManagedSingleton<Arena3V3Data>.Ins.GetRankReward());
            RefreshMyRankSHow();
        }

        public void RefreshMyRankSHow()
        {
            // A missing MyRankData, or a rank of 0, counts as not ranked. This line uses
            // MyRankData.rank directly, not id + 1.
            if (ManagedSingleton<Arena3V3Data>.Ins.MyRankData != null && ManagedSingleton<Arena3V3Data>.Ins.MyRankData.rank != 0)
            {
                component.myRankShowTxt.text = string.Format(Lang.Ins.Get("我的排名：{0}"), ManagedSingleton<Arena3V3Data>.Ins.MyRankData.rank);
            }
            else
            {
                component.myRankShowTxt.text = Lang.Ins.Get("未上榜");
            }
        }

        private void RefreshReward()
        {
            rawardView.SetDataList(ManagedSingleton<Arena3V3Data>.Ins.GetSectionAwardsToShowRank());
        }

        private void RefreshTimer()
        {
            // Only the date part is compared, so lastDate changes at most once per calendar day.
            if (lastDate.Date != DateTime.Now.Date)
            {
                lastDate = DateTime.Now.Date;
            }
        }

        private string GetAwakenTitleName(int titleId)
        {
            // The title table is looked up with titleId - 1. For example, TitleID 3 reads entry 2.
            // A missing entry gives an empty string.
            var db = DB.Get<AwakenStageDB>(titleId - 1);
            if (db != null)
            {
                return Lang.Ins.DBGet(db.otherColorName);
            }
            return "";
        }
        private void OnRankGetOk(object data)
        {
            // The payload is cast with as, so a payload that is not a List<Arena3V3RankData>
            // becomes null when it reaches OnShopRankingTab.
            OnShopRankingTab(data as List<Arena3V3RankData>);

            RefreshMyRankSHow();
        }

        private void OnOpenRuleTip()
        {
            // Rule entry 29 is used unless curSystemId matches one of the cases below.
            RuleDescribeDB ruleInfo = DB.Get<RuleDescribeDB>(29);

            switch (curSystemId)
            {
                case 50:
                    ruleInfo = DB.Get<RuleDescribeDB>(30);
                    break;
                case 51:
                    ruleInfo = DB.Get<RuleDescribeDB>(31);
                    break;
                case 52:
                    ruleInfo = DB.Get<RuleDescribeDB>(32);
                    break;
            }
            // The help popup shows the chosen rule's name as its title and its describe text as
            // its body.
            Singleton<WindowManager>.Ins.Open<ContentPopWindow>(UIRootType.PopUI, new ContentPopWindow.Data()
            {
                title = Lang.Ins.DBGet(ruleInfo.name),
                content = Lang.Ins.DBGet(ruleInfo.describe)
            });
        }
        #region 爱心相关

        private void OnClickTopLove(RankingBaseInfo info)
        {
            BaseRequester<RankingRequester>.Ins.ToLoveOther(1, (int)info.Type, info.Rank);
        }
        #endregion

        #region 特效

        private void PlayUpStageSequence(Image image, int rank)
        {
        }

        private void ClearSequence()
        {
            // Each slot is set to null after Kill, so calling this again does nothing.
            for (int i = 0; i < sequences.Length; i++)
            {
                if (sequences[i] != null)
                {
                    sequences[i].Kill();
                    sequences[i] = null;
                }
            }
        }
        #endregion
    }
}
