/*
 * Drives the high arena lobby window. The buttons open the record, ranking, shop, daily reward and
 * help pop-ups, and the enter button checks season and activity timing before it opens the chooser
 * pop-up. Display refresh starts at ShowLevel, which writes the season header and then calls
 * ShowMyLevel. ShowMyLevel fans out to the rank icon, stars, reward labels, status widgets, team
 * slots and open-time text. Showing the window and the HighArena_GetData event run the whole
 * chain, team events re-run only the slot display, and HighArena_GetEveryReward re-runs only the
 * reward labels. Displayed values are read from the Arena3V3Data, TeamData and ActivityData
 * singletons each time.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Proto;

namespace HotUpdate.Play
{
    public class HighArenaEntranceWindow : DoWindow
    {
        HighArenaEntranceComponent component;

        int countDown;
        bool isMatching = true;
        int waitTime = 2;

        bool isMatched;

        bool hadTouch;

        ArenaProto arenaProto;

        Vector3 v1 = new Vector3(0, 0, 1);

        float starPosX = 550;

        float endPosX = 30;

        CanvasGroup tempCanvasGroup;

        List<Vector2> posList = new List<Vector2>(3);

        List<Image> imageList = new List<Image>(2);

        List<int> indexList = new List<int>(2);

        Tweener[] tweenerList = new Tweener[2];

        float offset;

        GameObject[] letterObjects = new GameObject[100];

        List<string> pathList;

        string fullText;

        public HighArenaEntranceWindow()
        {
            // The prefab path is set at construction, and OnInited later wraps the view's
            // Transform, so the component exists only after initialisation.
            LoadViewPrefab("HighArena/HighArenaEntrance.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            // Every later handler dereferences component, so none of them may run before OnInited
            // has built it.
            component = new(Transform);

            component.recordBtn.OnClickEvent = OnRecordBtn;
            component.rankBtn.OnClickEvent = OnRankBtn;
            component.shopBtn.OnClickEvent = OnShopBtn;
            component.rewardBtn.OnClickEvent = OnFightRewardBtn;
            component.rewardBtn2.OnClickEvent = OnFightRewardTenBtn;
            component.helpBtn.OnClickEvent = OnHelpBtn;
            component.rankRewardBtn.OnClickEvent = OnRankRwardBtn;
            component.levelRewardBtn.OnClickEvent = OnLevelRewardBtn;

            // Entering goes through OnClickEnter's checks, while quitting closes the window
            // directly with no confirmation.
            component.enterBtn.OnClickEvent = OnClickEnter;
            component.quitBtn.OnClickEvent = Close;
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Only the container is registered as the main area, not the whole window transform.
            areas.Add(AreaType.MainArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnShow()
        {
            base.OnShow();

            // ShowLevel runs on every show, so data that changed while the window was hidden is
            // redrawn before it is seen.
            ShowLevel();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("高阶竞技场");
            component.txt.text = Lang.Ins.Get("赛季战报");
            component.RankBtnTxtT.text = Lang.Ins.Get("排行榜");
            component.ShopBtnTxtT.text = Lang.Ins.Get("威望商店");
            component.rewardBtnTxtT.text = Lang.Ins.Get("参赛1场");
            component.rewardBtn2TxtT.text = Lang.Ins.Get("参赛10场");
            component.EnterBtnTxtT.text = Lang.Ins.Get("进入对局");
            component.RankRewardBtnTxtT.text = Lang.Ins.Get("排名奖励");
            component.LevelRewardBtnTxtT.text = Lang.Ins.Get("段位奖励");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // A fresh data push rebuilds the full display, but the four team events only redraw
            // the member slots through SetPlayer.
            EventModule.Ins.WatchEvent(EventId.HighArena_GetData, ShowLevel);
            EventModule.Ins.WatchEvent(EventId.TeamEnter, SetPlayer);
            EventModule.Ins.WatchEvent(EventId.TeamMemberAdd, SetPlayer);
            EventModule.Ins.WatchEvent(EventId.TeamMemberLeave, SetPlayer);
            EventModule.Ins.WatchEvent(EventId.TeamLeave, SetPlayer);
            EventModule.Ins.WatchEvent(EventId.HighArena_GetEveryReward, SetGetToDayStatus);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Each removal uses the same event id and handler as its watch in OnRegister, so the
            // two lists must be kept in step when events are added.
            EventModule.Ins.RemoveEvent(EventId.HighArena_GetData, ShowLevel);
            EventModule.Ins.RemoveEvent(EventId.TeamEnter, SetPlayer);
            EventModule.Ins.RemoveEvent(EventId.TeamMemberAdd, SetPlayer);
            EventModule.Ins.RemoveEvent(EventId.TeamMemberLeave, SetPlayer);
            EventModule.Ins.RemoveEvent(EventId.TeamLeave, SetPlayer);
            EventModule.Ins.RemoveEvent(EventId.HighArena_GetEveryReward, SetGetToDayStatus);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Links the hD object to the indicator id built from AdvancedArena and Score, and
            // OnUnRegisterHD releases that same id and object.
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID((long)AuxFunType.AdvancedArena, (long)AuxFunConditinGrp.Score), component.hD.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID((long)AuxFunType.AdvancedArena, (long)AuxFunConditinGrp.Score), component.hD.gameObject);
        }

        void ShowLevel()
        {
            // Without season info the title and time texts are not written and keep what they
            // showed before, but the rest of the chain still runs.
            if (Arena3V3Data.Ins.SeasonTimeInfo != null)
            {
                component.title.text = string.Format(Lang.Ins.Get("第{0}赛季"), Arena3V3Data.Ins.SeasonTimeInfo.season);
                // Start and end times are divided by 1000 before formatting, so a stored value of
                // 5000 is passed on as 5, and both ends are joined by a dash.
                component.time.text = (TimeUtil.FormatTimeTODayOfYear((int)(Arena3V3Data.Ins.SeasonTimeInfo.startTime / 1000), '-') + "-" + TimeUtil.FormatTimeTODayOfYear((int)(Arena3V3Data.Ins.SeasonTimeInfo.endTime / 1000), '-'));
            }
            ShowMyLevel();
        }

        void ShowMyLevel()
        {
            // The current section row drives the icon, the level visuals and the promotion check
            // below.
            var dB = Arena3V3Data.Ins.GetSectionDB();
            LoadTex2d(UIAssetDefine.AtLoadHighArena + dB.imageName, component.iconbgIconI);
            // In the max section the level background, level badge and stars are all hidden.
            // Otherwise they are shown and reloaded from the section number and the row's sub
            // image.
            if (Arena3V3Data.Ins.IsMaxSecton(dB))
            {
                GameObjectUtil.SetActive(component.levelbg, false);
                GameObjectUtil.SetActive(component.level, false);
                GameObjectUtil.SetActive(component.stars, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.levelbg, true);
                GameObjectUtil.SetActive(component.level, true);
                GameObjectUtil.SetActive(component.stars, true);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + UIConfigure.GetLevelBg(dB.section), component.levelbg);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + dB.subImageName, component.level);
            }

            component.name.text = dB.name;

            // When the player's stars equal the section's star cap and the row has a nonzero win
            // count, the player is in a promotion series, so the stars are hidden and the name is
            // replaced by a localized label in the row's color.
            if (Arena3V3Data.Ins.mySectionData.star == dB.star && dB.winCount != 0)
            {
                GameObjectUtil.SetActive(component.stars, false);
                component.name.text = Lang.Ins.Get("晋级赛");
                component.name.color = ColorUtil.HexToColor(dB.color);
            }
            else
            {
                // Outside the promotion series the stars come back, except in the max section,
                // where the earlier branch has already hidden them.
                if (!Arena3V3Data.Ins.IsMaxSecton(dB))
                {
                    GameObjectUtil.SetActive(component.stars, true);
                }
            }

            // Each of these reads the shared data on its own, so this is the single place that
            // redraws everything below the rank icon.
            SetGetToDayStatus();
            SetStars();
            SetStatus();
            SetPlayer();
            SetTime();
        }

        public void SetTime()
        {
            // If no limited-activity row is returned, the open-time text is left unchanged.
            var dB = ManagedSingleton<ActivityData>.Ins.GetLimitDbByFuncId(8);
            if (dB != null)
            {
                string timeDes = null;
                // The weekday part is taken only from the first start-time entry, even when
                // several times are listed.
                string weekDes = ActivityUtils.GetDes(ActivityUtils.GetEveryDayByWeek(dB.startTime[0]));
                // Each non-empty entry that parses to a nonzero time adds a space, its start and
                // its end computed from duration. Two valid entries give weekDes + " A-B" + "
                // C-D".
                for (int i = 0, length = dB.startTime.Length; i < length; i++)
                {
                    if (dB.startTime[i] != null && !string.IsNullOrEmpty(dB.startTime[i]))
                    {
                        int time = ActivityUtils.GetOneTimeInt(dB.startTime[i]);
                        if (time != 0)
                        {
                            string currentTimeDes = ActivityUtils.GetOneTime(dB.startTime[i]) + '-' + ActivityUtils.GetStringTime(time, dB.duration);
                            // timeDes starts as null, and C# concatenation treats null as empty.
                            // With no valid entry the final text is just weekDes.
                            timeDes += ' ';
                            timeDes += currentTimeDes;
                        }
                    }
                }

                component.enterTime.text = weekDes + timeDes; ;
            }
        }

        public void SetPlayer()
        {
            // Without a team the count stays 0 and every slot is shown empty.
            int count = 0;
            if (TeamData.Ins.HasTeam)
            {
                count = TeamData.Ins.MemberCount;
            }
            var img = component.players.transform;
            int childCount = img.childCount;
            for (int i = 0; i < childCount; i++)
            {
                // Slot i shows its first child only while i is below the member count, so 2
                // members across 3 slots light slots 0 and 1.
                GameObjectUtil.SetActive(img.transform.GetChild(i).GetChild(0), count > i);
            }
        }

        public void SetGetToDayStatus()
        {
            // Assumes both the award rows and the status list have at least two entries, since
            // indices 0 and 1 are read directly.
            var dB = Arena3V3Data.Ins.GetFightAwards();
            var status = Arena3V3Data.Ins.fightAwardStatus;
            if (status[0])
            {
                component.rewardBtnTxtT.text = "<color=#fe6947>" + Lang.Ins.Get("已领取") + "</color>";
            }
            else if (HDManager.Ins.GetState(HDManager.GetHDID((long)AuxFunType.AdvancedArena, (long)AuxFunConditinGrp.Num, dB[0].id)))
            {
                component.rewardBtnTxtT.text = Lang.Ins.Get("可领取");
            }
            if (status[1])
            {
                component.rewardBtn2TxtT.text = "<color=#fe6947>" + Lang.Ins.Get("已领取") + "</color>";
            }
            else if (HDManager.Ins.GetState(HDManager.GetHDID((long)AuxFunType.AdvancedArena, (long)AuxFunConditinGrp.Num, dB[1].id)))
            {
                component.rewardBtn2TxtT.text = Lang.Ins.Get("可领取");
            }
            else
            {
                // An unclaimed and unready second tier shows the fights still needed. A threshold
                // of 10 with 3 fights played shows 7.
                component.rewardBtn2TxtT.text = string.Format(Lang.Ins.Get("参赛{0}场"), (dB[1].fightCount - Arena3V3Data.Ins.FightCount));
            }
        }

        void SetStars()
        {
            // The star cap of the player's section picks which of the five star children are used.
            // Caps other than 5, 4 or 3 leave the stars untouched here.
            int star = DB.Get<Arena3V3SectionDB>(Arena3V3Data.Ins.mySectionData.sectionId).star;
            int cur = Arena3V3Data.Ins.mySectionData.star;
            int childCount = component.stars.transform.childCount;
            if (star == 5)
            {
                List<int> index = new List<int> { 0, 1, 2, 3, 4 };
                Arena3V3Data.Ins.ShowStars(index, component.stars.transform, cur);
            }
            else if (star == 4)
            {
                List<int> index = new List<int> { 0, 1, 3, 4 };
                // With four stars the middle child (index 2) is hidden so the rest stay symmetric.
                GameObjectUtil.SetActive(component.stars.transform.GetChild(2), false);
                Arena3V3Data.Ins.ShowStars(index, component.stars.transform, cur);
            }
            else if (star == 3)
            {
                List<int> index = new List<int> { 1, 2, 3 };
                // With three stars the outer children 0 and 4 are hidden and the middle three are
                // used.
                GameObjectUtil.SetActive(component.stars.transform.GetChild(0), false);
                GameObjectUtil.SetActive(component.stars.transform.GetChild(4), false);
                Arena3V3Data.Ins.ShowStars(index, component.stars.transform, cur);
            }
        }

        void SetStatus()
        {
            // All three status widgets are hidden first, so exactly one is shown after the
            // branches below.
            GameObjectUtil.SetActive(component.protectScore, false);
            GameObjectUtil.SetActive(component.totalScore, false);
            GameObjectUtil.SetActive(component.victorys, false);
            var dB = Arena3V3Data.Ins.GetSectionDB();
            if (Arena3V3Data.Ins.IsMaxSecton(dB))
            {
                GameObjectUtil.SetActive(component.totalScore, true);
                // The max section has no stars or bless, so only the total win points are shown.
                component.totalScore.text = string.Format(Lang.Ins.Get("{0}胜点"), Arena3V3Data.Ins.mySectionData.winPoint);
            }
            else
            {
                // Uses the same promotion test as ShowMyLevel, showing win/loss pips in a
                // promotion series and the bless bar otherwise.
                if (Arena3V3Data.Ins.mySectionData.star == dB.star && dB.winCount != 0)
                {
                    GameObjectUtil.SetActive(component.victorys, true);
                    SetVictory();
                }
                else
                {
                    GameObjectUtil.SetActive(component.protectScore, true);
                    SetScore();
                }
            }
        }

        void SetScore()
        {
            var dB = Arena3V3Data.Ins.GetSectionDB();
            component.score.text = string.Format(Lang.Ins.Get("祝福：{0}/{1}"), Arena3V3Data.Ins.mySectionData.bless, dB.maxBless);
            // The bar fill is the bless ratio, so 30 bless of 120 gives 0.25.
            component.value.fillAmount = (float)Arena3V3Data.Ins.mySectionData.bless / (float)dB.maxBless;
        }

        void SetVictory()
        {
            // Sorts a copy so the shared record list keeps its own order.
            List<Arena3V3RecordData> recordDataList = new List<Arena3V3RecordData>(Arena3V3Data.Ins.recordDataList);
            recordDataList.Sort(Arena3V3Data.Ins.Sort);
            int count = (Arena3V3Data.Ins.mySectionData.winCount + Arena3V3Data.Ins.mySectionData.loseCount);
            // Keeps the first wins+losses records after sorting and then reverses them. This
            // requires at least that many records, because GetRange throws otherwise.
            recordDataList = recordDataList.GetRange(0, count);
            recordDataList.Reverse();
            var victorys = component.victorys.transform;
            int childCount = victorys.childCount;
            for (int i = 0; i < childCount; i++)
            {
                var tran = victorys.GetChild(i);
                // Pip i shows its win child or its loss child for record i. Pips beyond the series
                // played show neither, so 2 wins and 1 loss fill pips 0 to 2.
                if (count > i)
                {
                    GameObjectUtil.SetActive(tran.GetChild(0), recordDataList[i].isWin);
                    GameObjectUtil.SetActive(tran.GetChild(1), !recordDataList[i].isWin);
                }
                else
                {
                    GameObjectUtil.SetActive(tran.GetChild(0), false);
                    GameObjectUtil.SetActive(tran.GetChild(1), false);
                }
            }
        }

        void OnRecordBtn()
        {
            WindowManager.Ins.Open<HighArenaRecordPopWindow>();
        }

        void OnRankBtn()
        {
            WindowManager.Ins.Open<HighArenaRankingWindow>();
        }

        void OnShopBtn()
        {
            WindowManager.Ins.Open<HighArenaShopWindow>();
        }

        void OnFightRewardBtn()
        {
            // The 0 passed as data becomes the reward window's tier index, matched against each
            // row's idx.
            WindowManager.Ins.Open<HighArenaEveryDayReward>(UIRootType.PopUI, 0);
        }

        void OnFightRewardTenBtn()
        {
            // Passes tier index 1 to the same reward window.
            WindowManager.Ins.Open<HighArenaEveryDayReward>(UIRootType.PopUI, 1);
        }
        void OnHelpBtn()
        {
            TipsUtils.OpenCommonRulePop(100);
        }

        void OnRankRwardBtn()
        {
            // Opens the ranking window with data 1, while the plain rank button passes no data.
            WindowManager.Ins.Open<HighArenaRankingWindow>(UIRootType.PopUI, 1);
        }

        void OnLevelRewardBtn()
        {
            // Opens the ranking window with data 2.
            WindowManager.Ins.Open<HighArenaRankingWindow>(UIRootType.PopUI, 2);
        }

        void OnClickEnter()
        {
            // The checks run in order and each failure shows a tip and returns. A missing season,
            // a time before the start, a time after the end, a limited activity that has not
            // started, and a team of another match type all block entry.
            if (Arena3V3Data.Ins.SeasonTimeInfo == null)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("非活动期间，无法进入对局"));
                return;
            }
            // The bounds are inclusive, so a server time exactly equal to startTime or endTime
            // passes.
            if (ServerTime.Ins.Time < Arena3V3Data.Ins.SeasonTimeInfo.startTime)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("非活动期间，无法进入对局"));
                return;
            }
            if (ServerTime.Ins.Time > Arena3V3Data.Ins.SeasonTimeInfo.endTime)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进入对局"));
                return;
            }

            if (ActivityData.Ins.GetLimitActivityItem(8).State != EActivityState.Start)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("非活动期间，无法进入对局"));
                return;
            }
            // Players without a team, or with an Arena3V3 team, go on to the chooser.
            if (TeamData.Ins.HasTeam)
            {
                if (TeamData.Ins.CurMatchType != MatchType.Arena3V3)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("已有其他副本类型的队伍"));
                    return;
                }
            }

            WindowManager.Ins.Open<HighArenaChoosetPopWindow>(UIRootType.PopUI);
        }
    }
}
