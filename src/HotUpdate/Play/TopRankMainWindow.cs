/*
 * Drives a full-screen window for a time-limited ranking event. SwitchView or HotRefresh chooses a
 * TopRank and its rank type. RefreshAll then fills the bottom buttons, title, backgrounds and
 * reward brackets, and requests the ranking. When OnRankGetOk fires, GetLimitRankList matches
 * ranked players to reward places, which feed the top-three slots, the full list or the player's
 * own reward. The fields topRank, type and curSystemId are shared by every step, and curSystemId
 * decides which tab's panels are drawn. A one-second countdown closes the window once the event
 * ends, and OnHide stops it.
 */
using AOT;
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UI;
using Google.Protobuf.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;
using DG.Tweening;
using LitJson;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using SuperScrollView;
using TMPro;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public class TopRankMainWindow : DoWindow
    {
        /// <summary>
        /// Serves as the reward tab's toggle data, as the curSystemId value for that tab, and as
        /// the entrance id passed to GetBottomData; TopRankModule uses the same value as its
        /// systemId.
        /// </summary>
        private const int TopRankEntranceId = 119;
        /// <summary>
        /// Toggle data and curSystemId value of the ranking-list tab.
        /// </summary>
        private const int RankingEntranceId = 48;
        /// <summary>
        /// In GetLimitRankList this rank type compares a player's MainDungeonLayer against a
        /// bracket's minVal.
        /// </summary>
        private const int DungeonRankType = 0;
        /// <summary>
        /// In GetLimitRankList this rank type compares RankingTopRankInfo.stage against a bracket's
        /// minVal.
        /// </summary>
        private const int AwakenRankType = 22;
        /// <summary>
        /// Its item icon is shown as the score icon on each filled top-three slot.
        /// </summary>
        private const int DiamondItemId = 204;

        /// <summary>
        /// Built from Transform in OnInited; almost every other member reads widgets through it, so
        /// nothing else may run first.
        /// </summary>
        private TopRankMainComponent component;

        /// <summary>
        /// Child 0 carries the reward-tab id and child 1 the ranking-tab id; see InitToggle.
        /// </summary>
        private SliderToggleGroupEX labelToggleGroup;

        /// <summary>
        /// Shows one row per LimitTopRankInfo on the ranking tab.
        /// </summary>
        private LoopScrollCellList RankGroup;

        /// <summary>
        /// Shows the reward brackets of the current rank type on the reward tab.
        /// </summary>
        private LoopScrollCellList RewardGroup;

        /// <summary>
        /// Bottom buttons filled by LoadShopBtn.
        /// </summary>
        private LoopScrollCellList btnGroup;

        /// <summary>
        /// Current event; SwitchView, HotRefresh or SetTopRank assign it, and most methods
        /// dereference it without a null check.
        /// </summary>
        public TopRank topRank;

        /// <summary>
        /// Only set when SwitchView receives data; LoadShopBtn passes it to GetBottomData.
        /// </summary>
        int TimeId;

        /// <summary>
        /// Prize cells of the player's own reward bracket, filled by RefreshMyreward.
        /// </summary>
        LoopScrollCellList loopScrollCellList;

        /// <summary>
        /// Stays -1 until SwitchView runs; afterwards it holds the toggle data of the selected tab,
        /// and the draw methods check it before touching their panels.
        /// </summary>
        private int curSystemId = -1;
        /// <summary>
        /// Rank type of the event, cast to RankingType for requests and used to pick the matching
        /// info, title and backgrounds from topRank.
        /// </summary>
        public int type;
        public TopRankMainWindow()
        {
            LoadViewPrefab("TopRank/TopRankMain.prefab");
        }

        #region 初始区域

        /// <summary>
        /// 初始区域 区域类型必须在枚举AreaType里先声明 在窗口的OnInitArea里指定赋值
        /// </summary>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        #endregion

        #region Init System

        /// <summary>
        /// Each list gets a factory whose items hold a reference back to this window. InitToggle
        /// must run here because SwitchView and HotRefresh switch on toggle child 0.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new TopRankMainComponent(Transform);

            RankGroup = component.rankingView.GetComponent<LoopScrollCellList>();
            RankGroup.SetItemLogicDelegate(() => { return new TopRankCommonItem(this); });

            RewardGroup = component.rankRewardView.GetComponent<LoopScrollCellList>();
            RewardGroup.SetItemLogicDelegate(() => { return new TopRankPrizeItem(this); });

            btnGroup = component.tabGroup.GetComponent<LoopScrollCellList>();
            btnGroup.SetItemLogicDelegate(() => { return new TopRankPresentItem(this); });

            loopScrollCellList = component.cellGroup.GetComponent<LoopScrollCellList>();
            loopScrollCellList.SetItemLogicDelegate(() => { return new TopRankCellItem(this); });

            component.quitBtn.OnClickEvent = Close;
            
            component.icon.OnClickEvent = OnTipProp;
            component.help_btn.OnClickEvent = OnOpenRulePop;
            InitToggle();
        }

        #endregion

        #region 刷新文本

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.timeTip.text = Lang.Ins.Get("剩余时间:");
            component.emptyTxt.text = Lang.Ins.Get("未上榜");
            component.RankCommonItemEmptyTxtT.text = Lang.Ins.Get("未上榜");
            component.myPrize.text = Lang.Ins.Get("我的奖励");
        }

		#endregion

		#region Adapt

		/// <summary>
		/// 避开刘海屏
		/// </summary>
		protected override void DoAdapt(float topHeight, float botHeight)
		{
			base.DoAdapt(topHeight, botHeight);
		}

		#endregion

		#region Show

		protected override void OnShow()
        {
            base.OnShow();
        }

        #endregion
        protected override void OnHide()
        {
            base.OnHide();
            // Stops the loop started in RefreshAll; otherwise Countdown keeps running, and may
            // call Close, while the window is hidden.
            Timer.Clear(Countdown);
        }
        /// <summary>
        /// A non-null data must be a boxed int: it is stored as TimeId and selects the event, while
        /// null picks the first event and keeps the previous TimeId. Both branches reset to the
        /// reward tab, take type from the event's first info, and refresh.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                TimeId = (int)data;
                curSystemId = TopRankEntranceId;
                // Cleared before the new ranking request; RefreshMyRank later reads this value.
                ManagedSingleton<RankingData>.Ins.CurRankingInfo = null;
                topRank = ManagedSingleton<TopRankData>.Ins.GetTopRank((int)data);
                type = topRank.GetInfos()[0].rankType;
                LoadShopBtn();
                RefreshAll();
                // If the group reports this through OnChildSwitch, the early return there skips
                // it, since curSystemId already holds the reward id.
                labelToggleGroup.childs[0].isOn = true;
            }
            else
            {
                curSystemId = TopRankEntranceId;
                ManagedSingleton<RankingData>.Ins.CurRankingInfo = null;
                topRank = ManagedSingleton<TopRankData>.Ins.GetTopFirst();
                type = topRank.GetInfos()[0].rankType;
                LoadShopBtn();
                RefreshAll();
                labelToggleGroup.childs[0].isOn = true;
            }

        }
        #region 注册和反注册事件
        /// <summary>
        /// Every handler added here is removed in OnUnRegister with the same delegate, so the two
        /// lists must change together.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            //监听货币改变
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk);
            EventModule.Ins.WatchEvent(EventId.TopRank_Get_Data, HotRefresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
            EventModule.Ins.RemoveEvent(EventId.TopRank_Get_Data, HotRefresh);
        }
        #endregion

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            // These data values come back as the d argument of OnChildSwitch.
            labelToggleGroup.childs[0].data = TopRankEntranceId;
            labelToggleGroup.childs[0].gameObject.transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("排名奖励");



            labelToggleGroup.childs[1].data = RankingEntranceId;
            labelToggleGroup.childs[1].gameObject.transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("冲榜排名");
        }

        /// <summary>
        /// Children without data are ignored, and so is re-selecting the current tab. curSystemId
        /// only changes on an on event, but an off event still reaches the branch below:
        /// OnRankingReward then returns once curSystemId has moved, while an off event for the
        /// ranking tab still sends a request.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (d == null) return;
            int idx = (int)d;
            if (idx == curSystemId && isOn) return;
            if (isOn == true)
            {
                curSystemId = idx;
            }
            if (idx == TopRankEntranceId)
            {
                OnRankingReward();
            }
            else
            {
                // The ranking tab draws nothing itself; the response arrives through OnRankGetOk,
                // which fills the list because curSystemId now holds the ranking id.
                BaseRequester<RankingRequester>.Ins.GetTypeRank((RankingType)type,
                       1,
                       100, false, (topRank.rangeScope + 1));

            }
        }

        /// <summary>
        /// On the reward tab OnRankingReward runs twice, once through LoadShopGroup and once below.
        /// The rank request is sent on either tab because the response also feeds the top-three
        /// slots and the own-reward panel. Countdown runs once before the loop starts so the time
        /// text appears at once; if the event has already ended, the window closes here.
        /// </summary>
        public void RefreshAll()
        {
            btnGroup.RefreshAllItem();
            SetTitleDes();
            LoadBg();
            LoadShopGroup();
            if (curSystemId == TopRankEntranceId)
            {
                OnRankingReward();
            }
            BaseRequester<RankingRequester>.Ins.GetTypeRank((RankingType)type,
                       1,
                       100, false, (topRank.rangeScope + 1));

            Countdown();
            // Fires Countdown every second until Timer.Clear in OnHide.
            Timer.Loop(1f, Countdown);
        }

        public void SetTitleDes()
        {
            // Both texts are keys stored per rank type in the event and translated through DBGet.
            component.title.text = Singleton<Lang>.Ins.DBGet(topRank.GetTitle(type));
            component.des.text = Singleton<Lang>.Ins.DBGet(topRank.GetDescribe(type));
        }

        public void SetBgImage()
        {
            // Both images are loaded from the top-rank asset folder, using names the event stores
            // per rank type.
            LoadTex2d(UIAssetDefine.AtLoadTopRank + topRank.GetTopBg(type), component.bg);
            LoadTex2d(UIAssetDefine.AtLoadTopRank + topRank.GetbottonBg(type), component.botContainer);
        }

        /// <summary>
        /// Neither setter redraws anything; callers must follow with RefreshAll, which reads both
        /// fields.
        /// </summary>
        public void SetType(int ranktype)
        {
            type = ranktype;
        }
        public void SetTopRank(TopRank top)
        {
            topRank = top;
        }

        /// <summary>
        /// The payload is ignored; the data is read from RankingData.RankingList.
        /// </summary>
        private void OnRankGetOk(object data)
        {
            OnRankingTab();
        }
        /// <summary>
        /// A null list means the event has no reward brackets, and nothing is redrawn. The first
        /// three places fill the top-three slots, and a missing or empty place shows as "???". The
        /// ranking tab then gets the full list plus the player's row, and the reward tab gets the
        /// player's reward.
        /// </summary>
        private void OnRankingTab()
        {
            List<LimitTopRankInfo> limitRankList = GetLimitRankList();
            if (limitRankList == null) return;
            LoadRankItem(component.no1.transform, limitRankList.Count > 0 ? limitRankList[0].info : null);
            LoadRankItem(component.no2.transform, limitRankList.Count > 1 ? limitRankList[1].info : null);
            LoadRankItem(component.no3.transform, limitRankList.Count > 2 ? limitRankList[2].info : null);
            if (curSystemId == RankingEntranceId)
            {
                GameObjectUtil.SetActive(component.rankingView, true);
                GameObjectUtil.SetActive(component.rankRewardView, false);
                RankGroup.SetDataList(limitRankList);
                RefreshMyRank(limitRankList);
            }

            if (curSystemId == TopRankEntranceId)
            {
                RefreshMyreward(limitRankList);
            }
        }
        /// <summary>
        /// Shows the reward panel only when the reward tab is selected. GetInfo may return null for
        /// the current type, and then null is handed to SetDataList.
        /// </summary>
        private void OnRankingReward()
        {
            if (curSystemId != TopRankEntranceId) return;
            GameObjectUtil.SetActive(component.rankingView, false);
            GameObjectUtil.SetActive(component.rankRewardView, true);

            if (topRank.GetInfos().Count == 0) return;
            RewardGroup.SetDataList(topRank.GetInfo(type)?.ls);
        }
        /// <summary>
        /// Expands each reward bracket from rankMin to rankMax into one row per place. A cursor
        /// walks RankingList in order, and a player fills a place only if their value reaches that
        /// bracket's minVal; otherwise the place stays empty and the same player is tried for the
        /// next place. Example with the default type: brackets 1–1 with minVal 100 and 2–3 with
        /// minVal 50, players with Count 80 and 60. Place 1 is empty, place 2 gets the first player
        /// and place 3 the second. A bracket whose rankMin exceeds rankMax adds no rows.
        /// </summary>
        public List<LimitTopRankInfo> GetLimitRankList()
        {
            List<LimitTopRankInfo> ls = new List<LimitTopRankInfo>();
            List<RankingBaseInfo> rankingList = ManagedSingleton<RankingData>.Ins.RankingList;
            List<TopRankInfoItem> topRankInfoItems = topRank.GetInfo(type)?.ls;
            // Logs and returns null instead of an empty list; OnRankingTab relies on this to skip
            // drawing.
            if (topRankInfoItems == null || topRankInfoItems.Count == 0)
            {
                LogUtil.LogError("当前冲榜无奖励，可查看数据下发");
                return null;
            }

            int rankIndex = 0;
            for (int i = 0; i < topRankInfoItems.Count; i++)
            {
                TopRankInfoItem topRankInfoItem = topRankInfoItems[i];
                for (int idx = topRankInfoItem.rankMin; idx <= topRankInfoItem.rankMax; idx++)
                {
                    LimitTopRankInfo limitTopRankInfo = new LimitTopRankInfo();
                    limitTopRankInfo.idx = idx;
                    limitTopRankInfo.minVal = topRankInfoItem.minVal;
                    limitTopRankInfo.type = type;
                    // Once the players run out, the remaining places are still added with a null
                    // info.
                    if (rankIndex < rankingList.Count)
                    {
                        switch (limitTopRankInfo.type)
                        {
                            case DungeonRankType:
                                if (rankingList[rankIndex].MainDungeonLayer < limitTopRankInfo.minVal)
                                {
                                    break;
                                }
                                limitTopRankInfo.info = rankingList[rankIndex];
                                rankIndex++;
                                break;
                            case AwakenRankType:
                                if ((rankingList[rankIndex] as RankingTopRankInfo).stage < limitTopRankInfo.minVal)
                                {
                                    break;
                                }
                                limitTopRankInfo.info = rankingList[rankIndex];
                                rankIndex++;
                                break;
                            default:
                                // Same test as the other cases, written the other way round: the
                                // player is taken when Count reaches minVal.
                                if ((rankingList[rankIndex] as RankingTopRankInfo).Count >= limitTopRankInfo.minVal)
                                {
                                    limitTopRankInfo.info = rankingList[rankIndex];
                                    rankIndex++;
                                }
                                break;
                        }
                    }
                    ls.Add(limitTopRankInfo);
                }
            }

            return ls;
        }
        /// <summary>
        /// Finds the slot's widgets by child path, so the prefab hierarchy must keep these names. A
        /// null info hides the head, score and border, clears the click handler and shows "???".
        /// </summary>
        private void LoadRankItem(Transform transform, RankingBaseInfo info)
        {
            Image background = transform.GetComponent<Image>();
            Image HeadIcon = transform.Find("HeadIcon").GetComponent<Image>();
            Image BorderIcon = transform.Find("kuang").GetComponent<Image>();
            Image ScoreIcon = transform.Find("Score/ScoreIcon").GetComponent<Image>();
            Image TitleIcon = transform.Find("TitleIcon").GetComponent<Image>();
            Text TitleTxt = transform.Find("TitleIcon/Title_Txt").GetComponent<Text>();
            Text RankTxt = transform.Find("RankTxt").GetComponent<Text>();
            Text NameTxt = transform.Find("Name").GetComponent<Text>();
            Text ScoreTxt = transform.Find("Score/ScoreNum").GetComponent<Text>();


            GameObjectUtil.SetActive(HeadIcon, info != null);
            GameObjectUtil.SetActive(ScoreIcon, info != null);
            GameObjectUtil.SetActive(ScoreTxt, info != null);
            if (info != null)
            {
                GameObjectUtil.SetActive(BorderIcon, true);
                RankingBaseInfo rankingBaseInfo = info;
                LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), HeadIcon);
                // The score icon is always the icon of DiamondItemId, whatever the rank type.
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(DiamondItemId).icon, ScoreIcon);

                UIConfigure.SetHeadFrameIcon(info.FrameId, this, BorderIcon);

                // An empty title name still leaves a line break, so the name then sits on the
                // second line.
                string awakenTitleName = GetAwakenTitleName(info.TitleId);
                NameTxt.text = $"{awakenTitleName}\n{info.Name}";

                transform.GetComponent<S3Button>().OnClickEvent =
                    () =>
                    {
                        // Registered before the request is sent, with an extra argument of 1. It
                        // opens the player popup with the returned RankingBaseInfo, or with this
                        // slot's own info when the payload is not one.
                        EventModule.Ins.WatchEvent(EventId.RoleBaseInfo, (data) =>
                        {
                            var roleInfo = data as RankingBaseInfo;
                            if (roleInfo != null)
                            {
                                TipsUtils.OpenPalyerPop(roleInfo);
                            }
                            else
                            {
                                TipsUtils.OpenPalyerPop(info);
                            }
                        }, 1);
                        BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.HeroId);
                    };
                // A WearTitle of 0 hides the title badge; any other value is looked up in TitleDB.
                if (rankingBaseInfo.WearTitle == 0)
                {
                    GameObjectUtil.SetActive(TitleIcon, false);
                }
                else
                {
                    GameObjectUtil.SetActive(TitleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(rankingBaseInfo.WearTitle);
                    LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, TitleIcon);
                    TitleTxt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                    TitleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }
            }
            else
            {
                transform.GetComponent<S3Button>().OnClickEvent = null;
                NameTxt.text = "???";
                GameObjectUtil.SetActive(BorderIcon, false);
            }
        }
        /// <summary>
        /// Reads the awaken stage row one below titleId: for example, titleId 3 reads row 2. A
        /// missing row yields an empty string.
        /// </summary>
        private string GetAwakenTitleName(int titleId)
        {
            AwakenStageDB db = DB.Get<AwakenStageDB>(titleId - 1);
            if (db != null)
            {
                return Singleton<Lang>.Ins.DBGet(db.otherColorName);
            }
            return "";
        }

        /// <summary>
        /// The player's row is found by matching both HeroId.Id and HeroId.ServerId. If no row
        /// matches, only the empty text is shown and the rank widgets are hidden.
        /// </summary>
        private void RefreshMyRank(List<LimitTopRankInfo> ls)
        {
            GameObjectUtil.SetActive(component.rankCommonItem, true);
            GameObjectUtil.SetActive(component.MyRankRewardColorBgI, false);

            LimitTopRankInfo myRank = null;
            foreach (var item in ls)
            {
                if (item.info != null)
                {
                    if (item.info.HeroId.Id == GlobalModule.SelfData.HeroId.Id &&
                    item.info.HeroId.ServerId == GlobalModule.SelfData.HeroId.ServerId)
                    {
                        myRank = item;
                        break;
                    }
                }
            }
            if (myRank != null)
            {
                GameObjectUtil.SetActive(component.emptyTxt, false);
                GameObjectUtil.SetActive(component.myRankInfo, true);
                GameObjectUtil.SetActive(component.star_Tm, true);
                GameObjectUtil.SetActive(component.rankIcon, true);
                // Visibility follows the server's Rank, while the sprite choice below follows the
                // place idx from GetLimitRankList.
                GameObjectUtil.SetActive(component.colorBg, myRank.info.Rank <= 3);
                if (myRank.idx <= 3)
                {
                    LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(myRank.idx), component.colorBg);
                }
                else
                {
                    // Places above 3 get the empty sprite instead of a colored background.
                    component.colorBg.sprite = UIStaticTemplate.EmptySprite;
                }
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(myRank.idx), component.rankIcon);
                string awakenTitleName = UIConfigure.GetAwakenTitleName(myRank.info.TitleId);
                component.name_Txt.text = awakenTitleName + myRank.info.Name;

                component.rankNum.text = $"<color={UIConfigure.GetRankingColor(myRank.idx)}>{myRank.idx}</color>";
                // The test reads RankingData.CurRankingInfo, but the badge below uses
                // myRank.info.WearTitle.
                if (ManagedSingleton<RankingData>.Ins.CurRankingInfo.WearTitle == 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(myRank.info.WearTitle);
                    LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                    component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }
                component.rankNum.transform.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(myRank.idx)));

                LoadTex2d(UIConfigure.GetHeadIcon(myRank.info.HeadId), component.headPhoto);
                // Shown for any VipLv of 0 or more.
                GameObjectUtil.SetActive(component.vIP_Icon, myRank.info.VipLv >= 0);
                LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(myRank.info.VipLv), component.vIP_Icon);

                component.star_Tm.text = myRank.info.VipLv.ToString();
                UIConfigure.SetHeadFrameIcon(myRank.info.FrameId, this, component.kuang);
                // Every value widget is hidden first so that the switch below shows exactly the
                // one for this rank type.
                GameObjectUtil.SetActive(component.dungeonItem, false);
                GameObjectUtil.SetActive(component.dungeon_Txt, false);
                GameObjectUtil.SetActive(component.qua_Txt, false);
                GameObjectUtil.SetActive(component.petQua_Txt, false);
                GameObjectUtil.SetActive(component.pet_Lv_Txt, false);
                GameObjectUtil.SetActive(component.propCount, false);
                GameObjectUtil.SetActive(component.otherCount, false);
                // Chooses the value shown beside the player. A prop ranking shows the count with
                // the event item's icon; a dungeon ranking shows layer-wave, such as "12-3"; an
                // awaken ranking shows stage and star; a power ranking shows power; every other
                // type shows Count.
                switch (myRank.info.Type)
                {
                    case RankingType.TopRankProp:
                        {
                            GameObjectUtil.SetActive(component.propCount, true);
                            RankingTopRankInfo topRank1 = myRank.info as RankingTopRankInfo;
                            component.propCount_Txt.text = topRank1.Count.ToString();
                            LoadTex2d(UIAssetDefine.AtLoadItem + DB.Get<ComitemDB>(topRank.GetItemId()).icon,
                                component.icon.GetComponent<Image>());
                        }
                        break;
                    case RankingType.Dungeon:
                        RankingDungeonInfo item = myRank.info as RankingDungeonInfo;

                        GameObjectUtil.SetActive(component.otherCount, true);
                        component.otherTitle_Txt.text = Lang.Ins.Get("主线关卡");
                        component.otherCount_Txt.text = $"{item.Layer}-{item.Wave}";
                        break;
                    case RankingType.TopRankAwakenLevel:
                        RankingTopRankInfo info = myRank.info as RankingTopRankInfo;

                        GameObjectUtil.SetActive(component.otherCount, true);
                        component.otherTitle_Txt.text = Lang.Ins.Get("觉醒阶段");
                        component.otherCount_Txt.text = string.Format(Lang.Ins.Get("{0}阶{1}星"), info.stage, info.star);
                        break;
                    case RankingType.TopRankPowerHistory:
                        RankingTopRankInfo info1 = myRank.info as RankingTopRankInfo;

                        GameObjectUtil.SetActive(component.otherCount, true);
                        component.otherTitle_Txt.text = Lang.Ins.Get("战力");
                        component.otherCount_Txt.text = info1.power.ToString(2, false);
                        break;
                    default:
                        GameObjectUtil.SetActive(component.otherCount, true);

                        RankingTopRankInfo info2 = myRank.info as RankingTopRankInfo;

                        // Types not listed here keep whatever label text was set before.
                        switch (myRank.info.Type)
                        {
                            case RankingType.TopRankGodCallHistory:
                            case RankingType.TopRankEquipCallHistory:
                            case RankingType.TopRankPetCallHistory:
                            case RankingType.TopRankCardCallHistory:
                            case RankingType.TopRankNeckCallHistory:
                            case RankingType.TopRankRingCallHistory:
                                component.otherTitle_Txt.text = Lang.Ins.Get("历史召唤次数");
                                break;
                            case RankingType.TopRankGodCall:
                            case RankingType.TopRankEquipCall:
                            case RankingType.TopRankPetCall:
                            case RankingType.TopRankCardCall:
                            case RankingType.TopRankNeckCall:
                            case RankingType.TopRankRingCall:
                                component.otherTitle_Txt.text = Lang.Ins.Get("召唤次数");
                                break;
                        }
                        component.otherCount_Txt.text = info2.Count.ToString();
                        break;
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.emptyTxt, true);
                GameObjectUtil.SetActive(component.myRankInfo, false);
                GameObjectUtil.SetActive(component.star_Tm, false);
                GameObjectUtil.SetActive(component.propCount, false);
                GameObjectUtil.SetActive(component.otherCount, false);
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }
        /// <summary>
        /// Uses the same owner match as RefreshMyRank. The player's place idx is then mapped back
        /// to its reward bracket. With no matching row or no bracket, the empty text is shown and
        /// the reward block is hidden.
        /// </summary>
        private void RefreshMyreward(List<LimitTopRankInfo> ls)
        {
            GameObjectUtil.SetActive(component.rankCommonItem, false);
            GameObjectUtil.SetActive(component.MyRankRewardColorBgI, true);

            LimitTopRankInfo myRank = null;
            foreach (var item in ls)
            {
                if (item.info != null)
                {
                    if (item.info.HeroId.Id == GlobalModule.SelfData.HeroId.Id &&
                    item.info.HeroId.ServerId == GlobalModule.SelfData.HeroId.ServerId)
                    {
                        myRank = item;
                        break;
                    }
                }
            }

            if (myRank != null)
            {
                TopRankInfoItem rankInfo = topRank.GetInfo(type).GetTopRankInfoItemFormRank(myRank.idx);
                if (rankInfo != null)
                {
                    GameObjectUtil.SetActive(component.MyRankRewardColorBgI, false);
                    GameObjectUtil.SetActive(component.RankCommonItemEmptyTxtT, false);
                    GameObjectUtil.SetActive(component.myRankReward, true);
                    GameObjectUtil.SetActive(component.MyRankRewardColorBgI, rankInfo.idx <= 3);
                    // This rank icon is shared with RefreshMyRank, so the reward tab also changes
                    // its visibility.
                    GameObjectUtil.SetActive(component.rankIcon, rankInfo.idx <= 3);
                    if (rankInfo.idx <= 3)
                    {
                        GameObjectUtil.SetActive(component.MyRankRewardRankIconI, true);
                        LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(rankInfo.idx), component.MyRankRewardColorBgI);
                        LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rankInfo.idx), component.MyRankRewardRankIconI);
                    }

                    string txt_rankingArea = null;
                    // A single-place bracket shows one number, such as "5"; a wider one shows a
                    // range, such as "4-10".
                    if (rankInfo.rankMax == rankInfo.rankMin)
                    {
                        txt_rankingArea = rankInfo.rankMax.ToString();
                    }
                    else
                    {
                        txt_rankingArea = $"{rankInfo.rankMin}-{rankInfo.rankMax}";
                    }
                    component.MyRankRewardRankNumT.text = @"<color=" + UIConfigure.GetTopRankingColor(rankInfo.idx) +
                                            ">" + txt_rankingArea + "</color>";
                    // The bracket's prize proto is converted into cell data for the prize list.
                    loopScrollCellList.SetDataList(CommonUtil.GetPrizeItemData(rankInfo.prizeProto));
                }
                else
                {
                    GameObjectUtil.SetActive(component.RankCommonItemEmptyTxtT, true);
                    GameObjectUtil.SetActive(component.myRankReward, false);
                }

            }
            else
            {
                GameObjectUtil.SetActive(component.RankCommonItemEmptyTxtT, true);
                GameObjectUtil.SetActive(component.myRankReward, false);
                GameObjectUtil.SetActive(component.MyRankRewardRankIconI, false);
            }
        }
        private void LoadBg()
        {
            SetBgImage();
        }
        /// <summary>
        /// Only redraws the reward brackets through OnRankingReward, which does nothing unless the
        /// reward tab is selected.
        /// </summary>
        private void LoadShopGroup()
        {
            OnRankingReward();
        }
        private void LoadShopBtn()
        {
            // Button data depends on both the entrance id and TimeId, so TimeId must be set before
            // this call.
            btnGroup.SetDataList(ManagedSingleton<EntranceData>.Ins.GetBottomData(TopRankEntranceId, TimeId));
        }

        /// <summary>
        /// Runs when new event data is pushed. It always switches to the first event, whatever
        /// TimeId selected, and closes the window if there is no event or it has no infos.
        /// curSystemId keeps its current value here, unlike in SwitchView.
        /// </summary>
        private void HotRefresh()
        {
            topRank = ManagedSingleton<TopRankData>.Ins.GetTopFirst();
            if (topRank == null)
            {
                Close();
                return;
            }
            if (topRank.GetInfos().Count == 0)
            {
                Close();
                return;
            }
            type = topRank.GetInfos()[0].rankType;
            LoadShopBtn();
            RefreshAll();
            labelToggleGroup.childs[0].isOn = true;
        }
        private void OnCurrencyChange(object data)
        {
            // Unboxes the payload as an int and does nothing else with it.
            int idx = (int)data;
        }
        /// <summary>
        /// Times are in milliseconds and are cut to whole seconds. For example, 90,061,000 ms left
        /// becomes 90,061 s, or 1 day 01:01:01, shown as the localized day text followed by
        /// ":01:01:01".
        /// </summary>
        private void Countdown()
        {
            var currentTime = Singleton<ServerTime>.Ins.Time;
            var endTime = topRank.EndTime;

            // Once the end time is reached, the window closes and its OnHide stops this loop.
            if (endTime <= currentTime)
            {
                Close();
                return;
            }

            var duration = endTime - currentTime;
            TimeSpan durationspan = TimeSpan.FromSeconds((int)(duration / 1000L));
            if (duration > 0L)
            {
                component.time.text = string.Format("{0}:{1:D2}:{2:D2}:{3:D2}", Singleton<Lang>.Ins.Get("{0}天", durationspan.Days), durationspan.Hours, durationspan.Minutes, durationspan.Seconds);
            }
        }

        /// <summary>
        /// Returns the first point with the smallest absolute distance, so a tie keeps the earlier
        /// point. For example, current 10 with points [4, 16, 12] gives distances 6, 6 and 2, and
        /// returns 12. An empty array throws on timePoints[0].
        /// </summary>
        private static int FindClosestTimePoint(int currentTime, int[] timePoints)
        {
            int closestTimePoint = timePoints[0];
            int minDifference = Math.Abs(currentTime - timePoints[0]);

            foreach (int point in timePoints)
            {
                int difference = Math.Abs(currentTime - point);
                if (difference < minDifference)
                {
                    closestTimePoint = point;
                    minDifference = difference;
                }
            }

            return closestTimePoint;
        }

        private void OnTipProp()
        {
            // Shows the tip for the event's own item, the same item whose icon appears in the
            // prop-count widget.
            TipsUtils.OpenCommonItemPop(topRank.GetItemId());
        }
        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(87);
        }
    }
}
