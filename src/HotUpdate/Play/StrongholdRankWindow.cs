/*
 * Shows the stronghold battle rankings along two axes: type picks the guild or the personal
 * ranking, and curSubId picks the ranking list or the reward table. The data passed to SwitchView
 * picks the previous or the current season. SwitchView sets isLast, starts a one-second countdown
 * while the activity runs, then calls the guild or person toggle handler. That handler sets type,
 * relabels the tabs, and either turns the first tab on (OnChildSwitch then sets curSubId and calls
 * LoadData) or calls LoadData directly. LoadData fetches a RankInfo and fills the top three slots,
 * the scroll list and the player's own row, and the three watched events re-run it.
 */
using UnityEngine;
using UnityEngine.UI;
 using HotUpdate.UIExtern;
 using System.Collections.Generic;
 using System.Linq;
 using AOT;
 using HotUpdate.Event;
 using System;
 using HotUpdate.UI;
namespace HotUpdate.Play
{
    public partial class StrongholdRankWindow : DoWindow
    {
        StrongholdRankComponent component;
        /// <summary>
        /// Three podium slots, filled in OnInited one per child of topGuildGroup with ranks 1 to 3,
        /// so the prefab is expected to hold at most three children; personItems works the same
        /// way.
        /// </summary>
        private StrongholdGuildItem[] guildItems = new StrongholdGuildItem[3];
        private StrongholdPersonItem[] personItems = new StrongholdPersonItem[3];
        // 0门派排行 1个人排行
        public int type;
        // 0表示排行榜 1表示奖励内容
        public int curSubId = -1;
        private ToggleGroupEX toggleGroup;
        private LoopScrollCellList guildGroup;
        private LoopScrollCellList personGroup;
        private LoopScrollCellList prizeGroup;
        /// <summary>
        /// True when the previous season is shown; it picks the data source in LoadData and the
        /// title text in the toggle handlers.
        /// </summary>
        public bool isLast;
        /// <summary>
        /// Reusable reward icon objects for the player's own row; entry 0 is the prefab's own
        /// template item, added in OnInited, and LoadPrizeItem appends clones after it.
        /// </summary>
        List<GameObject> pool = new List<GameObject>();
        /// <summary>
        /// The rank data last loaded by the list tab; the reward tab has no fetch of its own and
        /// reads selfRank from here to find the player's reward bracket.
        /// </summary>
        private RankInfo rankInfo;
        public StrongholdRankWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdRank.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdRankComponent(Transform);
            for (int i = 0; i < component.topGuildGroup.transform.childCount; i++)
            {
                // Children are taken in hierarchy order and i + 1 gives each slot its 1-based
                // rank.
                guildItems[i] = new StrongholdGuildItem(this, component.topGuildGroup.transform.GetChild(i), i + 1);
            }
            for (int i = 0; i < component.topPresonGroup.transform.childCount; i++)
            {
                personItems[i] = new StrongholdPersonItem(this, component.topPresonGroup.transform.GetChild(i), i + 1);
            }
            guildGroup = component.guildRankGroup.GetComponent<LoopScrollCellList>();
            // Each LoopScrollCellList builds its cell logic through this factory, and each cell
            // gets a reference to this window.
            guildGroup.SetItemLogicDelegate(() => { return new StrongholdGuildRankItem(this); });
            personGroup = component.personRankGroup.GetComponent<LoopScrollCellList>();
            personGroup.SetItemLogicDelegate(() => { return new StrongholdPersonRankItem(this); });
            prizeGroup = component.prizeRankGroup.GetComponent<LoopScrollCellList>();
            prizeGroup.SetItemLogicDelegate(() => { return new StrongholdPrizeItem(this); });
            toggleGroup = component.toggleGroup.GetComponent<ToggleGroupEX>();
            // The tab group sets curSubId through OnChildSwitch, while the guild and person
            // toggles set type.
            toggleGroup.onChildSwitch = OnChildSwitch;
            component.guildToggle.GetComponent<Toggle>().onValueChanged.AddListener(OnGuildToggle);
            component.personToggle.GetComponent<Toggle>().onValueChanged.AddListener(OnPersonToggle);
            component.quitBtn.OnClickEvent = Close;
            // Registers the template as pool[0] so the first reward reuses it instead of a clone.
            pool.Add(component.prizeItem.gameObject);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.emptyTxt.text = Singleton<Lang>.Ins.Get("未上榜");
            component.selfGuildScoreTxt.text = Singleton<Lang>.Ins.Get("据点战战绩");
            component.selfGuildLevel.text = Singleton<Lang>.Ins.Get("门派等级：");
            component.personScoreTxt.text = Singleton<Lang>.Ins.Get("个人战绩");
            component.personDefeatTxt.text = Singleton<Lang>.Ins.Get("击败人数");
            component.selfGuildOccupyTxt.text = Singleton<Lang>.Ins.Get("占领据点");
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The unboxing cast requires data to be a bool; null or any other type throws here.
            isLast = (bool)data;
            var isStart = ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.Start;
            // The settlement timer is only shown for the current season while the activity state
            // is Start.
            component.timer.SetActive(!isLast && isStart);
            if (!isLast && isStart)
            {
                // Called once right away so the text is filled before the first one-second tick.
                Countdown();
                Timer.Loop(1, Countdown);
            }
            // type is not reset in OnHide, so the window reopens on the ranking kind last viewed;
            // the field starts at 0, which gives the guild ranking.
            if (type == 0)
            {
                OnGuildToggle(true);
            }
            else
            {
                OnPersonToggle(true);
            }
        }
        protected override void OnHide()
        {
            Timer.Clear(Countdown);
            toggleGroup.SetAllToggleExOff();
            // Resetting curSubId to -1 makes the next toggle handler turn the first tab on again
            // instead of calling LoadData straight away.
            curSubId = -1;
            base.OnHide();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnLastRankGetOk, OnLastRankGet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnCurrentRankGetOk, OnCurrentRankGet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdBattleGuildRankGet, OnStrongholdRankGet);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnLastRankGetOk, OnLastRankGet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnCurrentRankGetOk, OnCurrentRankGet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdBattleGuildRankGet, OnStrongholdRankGet);
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Re-selecting the tab that is already current does nothing.
            if (curSubId == index && isOn) return;
            if (isOn)
            {
                curSubId = index;
                LoadData();
            }
            else
            {
                // curSubId still holds the tab being left, so the list for that tab is cleared;
                // for example, type 1 with curSubId 1 falls through to the reward list.
                if (type == 0 && curSubId == 0)
                {
                    guildGroup.Clear(true);
                }
                else if (type == 1 && curSubId == 0)
                {
                    personGroup.Clear(true);
                }
                else
                {
                    prizeGroup.Clear(true);
                }
            }
        }
        private void LoadData()
        {
            // Nothing loads until both a ranking kind and a tab are chosen.
            if (type == -1 || curSubId == -1) return;
            // The top three slots for the chosen kind stay visible on both the list and the reward
            // tab.
            GameObjectUtil.SetActive(component.topGuildGroup, type == 0);
            GameObjectUtil.SetActive(component.topPresonGroup,type == 1);
            // Header rows: tabInfo1 is for the guild list, tabInfo2 for the person list, and
            // tabInfo3 for the reward tab of either kind.
            GameObjectUtil.SetActive(component.tabInfo1, type == 0 && curSubId == 0);
            GameObjectUtil.SetActive(component.tabInfo2, type == 1 && curSubId == 0);
            GameObjectUtil.SetActive(component.tabInfo3, curSubId == 1);
            if (curSubId == 0)
            {
                if (type == 0)
                {
                    // Guild data comes from three places: last season from StrongholdData, the
                    // live RankingData rank while the activity is in Start, and otherwise
                    // StrongholdData's current guild info.
                    if (isLast)
                    {
                        rankInfo = ManagedSingleton<StrongholdData>.Ins.GetLastGuildRankInfo();
                    }
                    else
                    {
                        var data = ManagedSingleton<StrongholdData>.Ins.ActivityItem;
                        // With no activity item, rankInfo keeps whatever value it had before.
                        if (data != null)
                        {
                            if (data.State == EActivityState.Start)
                            {
                                rankInfo = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdGuild);
                            }
                            else
                            {
                                rankInfo = ManagedSingleton<StrongholdData>.Ins.GetCurGuildRankInfo();
                            }
                        }
                    }
                    // A null result means nothing is available yet; the rank events call LoadData
                    // again once data arrives.
                    if (rankInfo != null) LoadGuildData();
                }
                else
                {
                    if (isLast)
                    {
                        rankInfo = ManagedSingleton<RankingData>.Ins.GetLastRank(RankingType.StrongholdPerson);
                    }
                    else
                    {
                        rankInfo = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdPerson);
                    }
                    if (rankInfo != null) LoadPersonData();
                }
            }
            else
            {
                // The reward tab depends on rankInfo left by an earlier list load; with none, the
                // tab stays as it was.
                if (rankInfo == null) return;
                bool hasRank = rankInfo != null && rankInfo.selfRank != null;
                StrongpointBaseRankAwardDB db = null;
                if (type == 0)
                {
                    // The whole award table is listed, and FindDb picks the row whose rank range
                    // holds the player's rank.
                    List<StrongpointGuildRankAwardDB> dbs = DB.GetAll<StrongpointGuildRankAwardDB>().Values.ToList();
                    prizeGroup.SetDataList(dbs);
                    db = hasRank ? dbs.Find(FindDb) : null;
                }
                else
                {
                    List<StrongpointPersonalRankAwardDB> dbs = DB.GetAll<StrongpointPersonalRankAwardDB>().Values.ToList();
                    prizeGroup.SetDataList(dbs);
                    db = hasRank ? dbs.Find(FindDb) : null;
                }
                component.emptyListTxt.text = Singleton<Lang>.Ins.Get("暂无奖励");
                // The player's reward row is shown only when a bracket matched.
                LoadSelfPrize(hasRank && db != null, db);
            }
        }
        private void LoadGuildData()
        {
            for (int i = 0; i < guildItems.Length; i++)
            {
                // Slot i gets the i-th list entry, or null when the list is shorter; with two
                // entries, the third slot gets null.
                guildItems[i].SetData(rankInfo.rankList.Count > i ? rankInfo.rankList[i] : null);
            }
            // The scroll list gets the full list, including the top three.
            guildGroup.SetDataList(rankInfo.rankList);
            component.emptyListTxt.text = Singleton<Lang>.Ins.Get("暂无门派排名");
            LoadSelfGuild();
        }
        private void LoadPersonData()
        {
            for (int i = 0; i < personItems.Length; i++)
            {
                personItems[i].SetData(rankInfo.rankList.Count > i ? rankInfo.rankList[i] : null);
            }
            personGroup.SetDataList(rankInfo.rankList);
            component.emptyListTxt.text = Singleton<Lang>.Ins.Get("暂无个人排名");
            LoadSelfPerson();
        }
        private bool FindDb(StrongpointBaseRankAwardDB db)
        {
            // ranks holds a range written as "low=high" and is expected to have two numbers;
            // "4=10" gives [4, 10], and a rank of 7 matches because both ends are inclusive.
            var ranks = StringExtensions.ToIntArr(db.ranks, '=');
            if (rankInfo.selfRank.Rank >= ranks[0] && rankInfo.selfRank.Rank <= ranks[1]) return true;
            return false;
        }
        private void OnGuildToggle(bool isOn)
        {
            if (!isOn) return;
            type = 0;
            if (isLast)
            {
                component.title.text = Singleton<Lang>.Ins.Get("上届据点战门派排行榜");
            }
            else
            {
                component.title.text = Singleton<Lang>.Ins.Get("据点战门派排行榜");
            }
            // The two tab labels depend on the ranking kind, so they are rewritten on every
            // switch.
            toggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("门派排行");
            toggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("排行奖励");
            // On first open, or coming from the reward tab, turning the first tab on sends the
            // switch through OnChildSwitch. When the list tab is already on, setting isOn would
            // change nothing, so LoadData is called directly.
            if (curSubId == -1 || curSubId == 1)
            {
                toggleGroup.childs[0].isOn = true;
            }
            else
            {
                LoadData();
            }
        }
        private void OnPersonToggle(bool isOn)
        {
            if (!isOn) return;
            type = 1;
            if (isLast)
            {
                component.title.text = Singleton<Lang>.Ins.Get("上届据点战个人排行榜");
            }
            else
            {
                component.title.text = Singleton<Lang>.Ins.Get("据点战个人排行榜");
            }
            toggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("个人排行");
            toggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("排行奖励");
            if (curSubId == -1 || curSubId == 1)
            {
                toggleGroup.childs[0].isOn = true;
            }
            else
            {
                LoadData();
            }
        }
        private void LoadSelfGuild()
        {
            // The empty text replaces the player's guild row when the guild has no rank.
            component.emptyTxt.SetActive(rankInfo.selfRank == null);
            component.selfGuildInfo.SetActive(rankInfo.selfRank != null);
            component.rankIcon.SetActive(rankInfo.selfRank != null);
            if (rankInfo.selfRank != null)
            {
                // Ranks 1 to 3 get a coloured background; higher ranks hide it.
                component.colorBg.SetActive(rankInfo.selfRank.Rank <= 3);
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rankInfo.selfRank.Rank), component.rankIcon);
                // The rank number is wrapped in a rich-text colour tag chosen by rank.
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(rankInfo.selfRank.Rank), rankInfo.selfRank.Rank);
                if (rankInfo.selfRank.Rank <= 3)
                {
                    LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(rankInfo.selfRank.Rank), component.colorBg);
                }

                // selfRank is expected to be the guild subtype here; the totem row supplies both
                // the flag and the logo.
                RankingStrongholdGuildInfo info = rankInfo.selfRank as RankingStrongholdGuildInfo;
                var gang = DB.Get<GangtotemDB>(info.totem);
                LoadTex2d(UIAssetDefine.AtLoadGuild + gang.flag, component.selfTotem);
                LoadTex2d(UIAssetDefine.AtLoadGuild + gang.icon, component.selfLogo);
                // The guild name is prefixed with its server: server 12 and guild "Abc" give
                // "s12.Abc".
                component.selfGuildName.text = $"s{info.guildId.ServerId}." + info.GuildName;
                component.selfGuildLevelTxt.text = info.level.ToString();
                component.selfGuildScoreCount.text = info.score.ToString();
                component.selfGuildOccupyCount.text = info.count.ToString();
            }
            else
            {
                component.colorBg.SetActive(false);
            }
        }
        private void LoadSelfPerson()
        {
            // The person view reuses the same empty text, rank icon and background as the guild
            // view.
            component.emptyTxt.SetActive(rankInfo.selfRank == null);
            component.selfPersonRank.SetActive(rankInfo.selfRank != null);
            component.rankIcon.SetActive(rankInfo.selfRank != null);
            if (rankInfo.selfRank != null)
            {
                component.colorBg.SetActive(rankInfo.selfRank.Rank <= 3);
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rankInfo.selfRank.Rank), component.rankIcon);
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(rankInfo.selfRank.Rank), rankInfo.selfRank.Rank);
                if (rankInfo.selfRank.Rank <= 3)
                {
                    LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(rankInfo.selfRank.Rank), component.colorBg);
                }

                // selfRank is expected to be the person subtype; the awaken title name is prefixed
                // to the player name.
                RankingStrongholdPersonInfo info = rankInfo.selfRank as RankingStrongholdPersonInfo;
                LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), component.selfHeadIcon);
                UIConfigure.SetHeadFrameIcon(info.FrameId, this, component.selfKuang);
                component.personGuildName.text = info.GuildName;
                component.personName.text = UIConfigure.GetAwakenTitleName(info.TitleId) + info.Name;
                component.personScoreCount.text = info.score.ToString();
                component.personDefeatCount.text = info.count.ToString();
                // A WearTitle of 0 means no title is worn, so the title icon is hidden.
                if (info.WearTitle != 0)
                {
                    component.selfTitleIcon.SetActive(true);
                    var title = DB.Get<TitleDB>(info.WearTitle);
                    LoadTex2d(UIAssetDefine.AtLoadTitle + title.icon, component.selfTitleIcon);
                    component.selfTitleTxt.text = Singleton<Lang>.Ins.DBGet(title.colorname);
                    component.selfTitleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(title.OutLineColor));
                }
                else
                {
                    component.selfTitleIcon.SetActive(false);
                }
            }
            else
            {
                component.colorBg.SetActive(false);
            }
        }
        private void LoadSelfPrize(bool hasRank, StrongpointBaseRankAwardDB db)
        {
            // The reward row reuses the selfPersonRank object for both ranking kinds.
            component.emptyTxt.SetActive(!hasRank);
            component.selfPersonRank.SetActive(hasRank);
            if (hasRank)
            {
                var prize1 = db.PRIZE_CurrencyStruct;
                var prize2 = db.PRIZE_ItemStruct;
                var ranks = StringExtensions.ToIntArr(db.ranks, '=');
                // Brackets starting in the top three show the coloured background and icon for
                // their first rank; others show text instead. For example, "1=1" shows the rank-1
                // icon, and "4=10" fills the "第{0}-{1}名" format with 4 and 10.
                component.colorBg.SetActive(ranks[0] <= 3);
                component.rankIcon.SetActive(ranks[0] <= 3);
                component.prizeRankTxt.SetActive(ranks[0] > 3);
                if (ranks[0] <= 3)
                {
                    LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(ranks[0]), component.colorBg);
                    component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(ranks[0]), ranks[0]);
                    LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(ranks[0]), component.rankIcon);
                }
                else
                {
                    component.prizeRankTxt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}-{1}名"), ranks[0], ranks[1]);
                }
                // All pooled icons are hidden first, so leftovers from a longer earlier reward
                // list disappear.
                foreach (var item in pool)
                {
                    item.SetActive(false);
                }
                // One index runs across currency rewards and then item rewards, so items follow
                // currencies: two currencies and one item use pool indexes 0, 1 and 2.
                int index = 0;
                if (prize1 != null)
                {
                    foreach (var kv in prize1)
                    {
                        LoadPrizeItem(index, kv.Key, ManagedSingleton<BagData>.Ins.GetItemValueStr(kv.Key, kv.Value));
                        index++;
                    }
                }
                if (prize2 != null && prize2 != null)
                {
                    foreach (var kv in prize2)
                    {
                        LoadPrizeItem(index, kv.Key, ManagedSingleton<BagData>.Ins.GetItemValueStr(kv.Key, kv.Value));
                        index++;
                    }
                }
            }
            else
            {
                component.colorBg.SetActive(false);
                component.rankIcon.SetActive(false);
            }
        }
        private void LoadPrizeItem(int index, int itemId, string num)
        {
            // The pool grows by one clone when index reaches its count, which relies on indexes
            // arriving in order from 0.
            if (pool.Count < index + 1)
            {
                pool.Add(GameObject.Instantiate(component.prizeItem.gameObject, component.prizeGroup.transform));
            }
            pool[index].SetActive(true);
            ItemBaseDB db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            // The quality sets the frame image, the item icon goes in PrizeIcon, and the formatted
            // amount goes in PrizeTxt.
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(db.quality), pool[index].transform.GetComponent<Image>());
            LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, pool[index].transform.Find("PrizeIcon").GetComponent<Image>());
            pool[index].transform.Find("PrizeTxt").GetComponent<Text>().text = num;
            // The click handler is replaced on every fill so a reused object opens the tip for its
            // current itemId.
            pool[index].GetComponent<S3Button>().OnClickEvent = () =>
            {
                OnOpenItemPop(itemId);
            };
        }
        private void Countdown()
        {
            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.Start)
            {
                // endTime[0] and the server time are in milliseconds; the difference divided by
                // 1000 gives whole seconds, so 90,500 ms shows as 90 seconds.
                var time = (int)(ManagedSingleton<StrongholdData>.Ins.ActivityItem.endTime[0] - Singleton<ServerTime>.Ins.Time) / 1000;
                component.timer.text = string.Format(Singleton<Lang>.Ins.Get("结算时间：{0}"), TimeUtil.FormatTime3(time));
            }
            else
            {
                // Once the activity leaves Start, the timer hides itself and stops its own loop.
                component.timer.SetActive(false);
                Timer.Clear(Countdown);
            }
        }
        private void OnLastRankGet(object data)
        {
            // The payload is a RankingType, and only the two stronghold rankings trigger a reload.
            if ((RankingType)data == RankingType.StrongholdGuild || (RankingType)data == RankingType.StrongholdPerson)
            {
                LoadData();
            }
        }
        private void OnCurrentRankGet(object data)
        {
            if ((RankingType)data == RankingType.StrongholdGuild || (RankingType)data == RankingType.StrongholdPerson)
            {
                LoadData();
            }
        }
        private void OnStrongholdRankGet()
        {
            LoadData();
        }
        private void OnOpenItemPop(int prizeId)
        {
            TipsUtils.OpenCommonItemPop(prizeId);
        }
    }
}
