/*
 * Full-screen ring dungeon ranking view that shows the top 50 entries, the player's own row and a
 * countdown to the season's end. Registration resets to the current season, clears cached ranking
 * data and subscribes to the rank-loaded and daily-reset events. Unregistration removes both
 * subscriptions and stops the countdown timer. OnShow requests ranks 1 to 50 and starts the
 * countdown; the list is filled later, when the rank-loaded event calls OnShowRankList. The season
 * button clears the cache and requests again with the season flag, so the answer reuses that same
 * event path.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class DungeonRingRankWindow : DoWindow
    {
        private DungeonRingRankComponent component;
        /// <summary>
        /// Milliseconds left until the season ends. It goes negative after that point, and the
        /// display shows absolute values.
        /// </summary>
        private double ActTime;
        private RingDungeonInfo dungeonInfo;
        /// <summary>
        /// True while the previous season's ranking is requested. Each registration resets it to
        /// false.
        /// </summary>
        private bool isShowUp;

        private Text rankText;
        private LoopScrollCellList RankList;
        private List<RankingRingInfo> ListData;
        public DungeonRingRankWindow()
        {
            LoadViewPrefab("Dungeon/DungeonRingRank.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new DungeonRingRankComponent(Transform);

            // Title text, found by a fixed path under the prefab root.
            rankText = component.mTransform.Find("MainArea/Container/Top_Grp/RanTxt").GetComponent<Text>();
            // Read once here. OnShowInfo uses its start time, season number and season-length
            // setting.
            dungeonInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RingDungeonInfo>((int)DungeonType.Ring);
            RankList = component.rankList.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            RankList.SetItemLogicDelegate(() => { return new DungeonRingRankItem(this); });
            GameObjectUtil.SetActive(component.warnTxt, false);
            OnIntEvent();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Requests ranks 1 to 50. The answer arrives through OnRankGetOk.
            BaseRequester<RankingRequester>.Ins.GetTypeRank(RankingType.Ring, 1, 50);
            OnShowInfo();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            isShowUp = false;
            // Clears cached ranking data left from an earlier opening.
            ManagedSingleton<RankingData>.Ins.Clear();
            EventModule.Ins.WatchEvent(EventId.OnRankGetOk, OnShowRankList);
            // A daily reset recomputes the countdown.
            EventModule.Ins.WatchEvent(EventId.DailyReset_System, OnShowInfo);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.OnRankGetOk, OnShowRankList);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_System, OnShowInfo);
            // Stops the per-second countdown when the window unregisters.
            Timer.Clear(StartTime);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.returnDesTxt.text = Lang.Ins.Get("上一赛季");
            component.group_Txt.text = Lang.Ins.Get("戒指副本排名");
            component.timeDesTxt.text = Lang.Ins.Get("排名倒计时");
            component.rankTitleTxt1.text = Lang.Ins.Get("排行");
            component.rankTitleTxt2.text = Lang.Ins.Get("角色");
            component.rankTitleTxt3.text =Lang.Ins.Get("总累计伤害");
            rankText.text = Lang.Ins.Get("排名奖励");
            component.warnTxt.text = Lang.Ins.Get("暂无排名");
        }
        private void OnIntEvent()
        {
            component.quiBtn.OnClickEvent = Close;
            component.rankBtn.OnClickEvent = OnOpenRankRewardWin;
            component.check_Btn.OnClickEvent = OnOpenRankRewardWin;
            component.help_Btn.OnClickEvent = OnOpenHelp;
            component.returnBtn.OnClickEvent = OnShowUpRankInfo;
        }


        protected override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// 显示赛季倒计时
        /// </summary>
        private void OnShowInfo()
        {
            // Clears any running loop first, because this runs on every show and on every daily
            // reset.
            Timer.Clear(StartTime);
            // The third "="-separated field of BaseSeasonTimes is taken as the season length in
            // days and converted to milliseconds. For example, 7 days adds 7 × 86,400,000 =
            // 604,800,000 ms to the start time.
            long tempTime = long.Parse(dungeonInfo.db.BaseSeasonTimes.Split("=")[2]);
            ActTime = dungeonInfo.startTime + (tempTime * 24 * 60 * 60 * 1000) - ServerTime.Ins.Time;
            // The season toggle button and its label appear only from season 2 onward.
            GameObjectUtil.SetActive(component.returnBtn, dungeonInfo.Season > 1);
            GameObjectUtil.SetActive(component.returnDesTxt.gameObject, dungeonInfo.Season > 1);
            // Called once immediately so the text is filled before the first tick. The loop is
            // started only while the season has time left.
            StartTime();
            if (ActTime >= 0)
            {
                Timer.Loop(1f, StartTime);
            }
        }
        private void OnShowRankList()
        {
            // Entries that are not RankingRingInfo become null through the as cast.
            ListData = ManagedSingleton<RankingData>.Ins.RankingList.ConvertAll(x =>
                {
                    return x as RankingRingInfo;
                }
            );
            if (ListData == null || ListData.Count ==0)
            {
                GameObjectUtil.SetActive(component.warnTxt, true);
                GameObjectUtil.SetActive(component.rank_Grp, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.warnTxt, false);
                GameObjectUtil.SetActive(component.rank_Grp, true);
                RankList.SetDataList(ListData);
            }
            // The player's own row is shown whether or not the list is empty.
            GameObjectUtil.SetActive(component.myRank_Grp, true);
            OnShowMyRank();
        }
        /// <summary>
        /// 显示玩家自己的排名和伤害
        /// </summary>
        private void OnShowMyRank()
        {
            RankingRingInfo info = ManagedSingleton<RankingData>.Ins.CurRankingInfo as RankingRingInfo;
            if (info != null)
            {
                GameObjectUtil.SetActive(component.rankImg, true);
                GameObjectUtil.SetActive(component.valueImg, true);
                GameObjectUtil.SetActive(component.emptyRank.gameObject, false);
                // Ranks 1 to 3 show only the matching one of the first three texts, and rank 4 and
                // up show only otherRankTxt. For example, rank 2 shows rankTxt2, and rank 7 shows
                // otherRankTxt with "7". A rank below 1 shows none of them.
                Text[] ranks = new Text[]{component.rankTxt1, component.rankTxt2, component.rankTxt3, component.otherRankTxt};
                for (int i = 0; i < ranks.Length; i++)
                {
                    bool isShow = false;
                    if (i < 3 && info.Rank <= 3)
                    {
                        isShow = (i+1) == info.Rank;
                    }
                    else if (i >= 3 && info.Rank >= 4)
                    {
                        isShow = true;
                    }

                    GameObjectUtil.SetActive(ranks[i].gameObject, isShow);
                    if (isShow)
                    {
                        ranks[i].text = info.Rank.ToString();
                    }
                }
                // The top three get a background whose file name ends in the rank, for example
                // ...di01.png for rank 1.
                GameObjectUtil.SetActive(component.gradientImg, info.Rank <= 3);
                if (info.Rank <= 3)
                {
                    LoadTex2d($"{UIAssetDefine.AtLoadRank}framebg_paihangbang_di0{info.Rank}.png", component.gradientImg);
                }
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rankImg);
                component.nameTxt.text = info.Name;
                component.valueTxt.text = info.Hurt.ToString(2);
            }
            else
            {
                component.emptyRank.text = Lang.Ins.Get("未上榜");
                GameObjectUtil.SetActive(component.rankTxt1.gameObject, false);
                GameObjectUtil.SetActive(component.rankTxt2.gameObject, false);
                GameObjectUtil.SetActive(component.rankTxt3.gameObject, false);
                GameObjectUtil.SetActive(component.otherRankTxt.gameObject, false);
                GameObjectUtil.SetActive(component.emptyRank.gameObject, true);
                GameObjectUtil.SetActive(component.rankImg, false);
                // When the player is not ranked, the row still shows the player's own name and
                // head icon, with no rank image or value image.
                component.nameTxt.text = GlobalModule.SelfData.Name;
                
                GameObjectUtil.SetActive(component.valueImg, false);
                GameObjectUtil.SetActive(component.gradientImg, false);
            }
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.headImg);
            // Ranks above 3 use a frame image whose file name carries the rank. The top three and
            // unranked players get their own head frame instead.
            if (info != null && info.Rank > 3)
            {
                LoadTex2dAndSetNative($"{UIAssetDefine.AtLoadRank}frame_paihangbang_touxiangkuang{info.Rank}.png", component.head_BgImg.image);
            }
            else
            {
                UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.head_BgImg.image);
            }
        }

        /// <summary>
        /// 显示倒计时
        /// </summary>
        private void StartTime()
        {
            // Each call takes one second off before formatting, including the immediate call in
            // OnShowInfo. For example, 90,061,000 ms becomes 90,060,000, shown as 1天 01:01:00.
            ActTime = ActTime - 1000;
            TimeSpan ts = TimeSpan.FromMilliseconds(ActTime);
            // Math.Abs keeps every part positive once ActTime goes negative.
            component.timeTxt.text = string.Format("{0}天 {1:00}:{2:00}:{3:00}",
                Math.Abs(ts.Days), Math.Abs(ts.Hours), Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
        }

        /// <summary>
        /// 打开排名奖励窗口
        /// </summary>
        private void OnOpenRankRewardWin()
        {
            WindowManager.Ins.Open<DungeonRingRankRewardWindow>(UIRootType.UI);
        }
        private void OnOpenHelp()
        {
            TipsUtils.OpenCommonRulePop(53);
        }
        /// <summary>
        /// 显示本赛季和上赛季
        /// </summary>
        private void OnShowUpRankInfo()
        {
            // Flips between the seasons. The new list arrives through OnRankGetOk, like the
            // initial one.
            isShowUp = !isShowUp;
            ManagedSingleton<RankingData>.Ins.Clear();
            BaseRequester<RankingRequester>.Ins.GetTypeRank(RankingType.Ring, 1, 50, isShowUp);
            // The label names the season that the next press will switch to.
            component.returnDesTxt.text = Lang.Ins.Get(!isShowUp ? "上一赛季" : "当前赛季");
        }
    }
}
