/*
 * Builds the end-of-match screen for a 3v3 high arena dungeon. SwitchView takes the win flag from
 * its Data argument. It fills the player's tier, stars, status lines and prizes from the
 * Arena3V3Data singleton and loads the six-row scoreboard. Then PlayAnie runs a DOTween timeline
 * that reveals the pieces: the banner at 0.2s, the tier panel at 0.6s, the scoreboard at 2s and
 * the rows from 2.2s. OnInited must run first, because it creates the component wrapper and the
 * prize list that every other method writes to. Quitting either leaves the dungeon and reopens
 * arena UI once the next scene initialises, or resumes the window queue and closes.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Apart from the win flag passed to SwitchView, everything this window shows is read from
    /// ManagedSingleton&lt;Arena3V3Data&gt; at the time each method runs, so that data must already
    /// describe the finished match.
    /// </summary>
    public class HighArenaDungeonVictoryWindow : Window
    {

        private List<GameObject> prizePool = new List<GameObject>();
        /// <summary>
        /// Wrapper over the prefab's Transform, created in OnInited; every widget access goes
        /// through it, so no display method can run before initialisation.
        /// </summary>
        private HighArenaDungeonEndComponent component;

        private readonly int timer = 5;

        private readonly int OutTimer = 10;
        /// <summary>
        /// Remaining seconds for OnTimerQuit; each tick takes one off and the window quits once it
        /// reaches zero or below.
        /// </summary>
        private int QuiTime;
        /// <summary>
        /// Remaining seconds for OnTimerCd, which advances to the next level when it runs out.
        /// </summary>
        private int NowTime;
        /// <summary>
        /// Type ids that CheckNextBtn searches; OnHide resets it to null.
        /// </summary>
        private int[] active;
        /// <summary>
        /// Handle returned by PlayEffect, kept so OnHide can release the effect; it stays null if
        /// PlayEffect never ran, hence the null-conditional release.
        /// </summary>
        private Effect effect;
        private int systemId;
        /// <summary>
        /// Source of the nextAC and aganstAC callbacks invoked by OnGoNextLevel and
        /// OnAgainChallenge.
        /// </summary>
        private Data data;
        private GameObject[] dungeonGroups;
        /// <summary>
        /// Recycling list on the prize content node; its cells are built by the TopRankCellItem
        /// factory set in OnInited and filled by SetPrize.
        /// </summary>
        private LoopScrollCellList prizegroup;
        /// <summary>
        /// Reveal timeline built by PlayAnie; SetAutoKill(false) keeps it alive after completion,
        /// so PlayAnie has to kill it explicitly before building a new one.
        /// </summary>
        private Sequence Sequence;
        public HighArenaDungeonVictoryWindow()
        {
            // Binds the window to its prefab; the resulting view Transform is what OnInited wraps
            // in the component.
            this.LoadViewPrefab("HighArena/HighArenaDungeonEnd.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            // The base call runs before any widget is touched, so the view is switched in before
            // its fields are written.
            base.SwitchView(systemId, data);
            // Restores the static close prompt, because OnTimerQuit overwrites this same label
            // with a countdown.
            component.quitTxt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
            Data userData = null;
            if (data != null)
            {
                // The as cast yields null when the payload is some other type. Both banners are
                // hidden here so neither shows before the timeline picks one at 0.2s.
                userData = data as Data;
                GameObjectUtil.SetActive(component.vic, false);
                GameObjectUtil.SetActive(component.def, false);
            }
            // Order matters here: ShowMySelf fills the tier, stars, status and prizes, and SetRank
            // fills the scoreboard and hides its rows. The two panels are then hidden so that
            // PlayAnie can reveal them in turn.
            ShowMySelf(userData.IsWin);
            SetRank();
            GameObjectUtil.SetActive(component.victory, false);
            GameObjectUtil.SetActive(component.rank, false);
            PlayAnie(userData.IsWin);
        }


        /// <summary>
        /// Refreshes the static labels from localisation keys; the dynamic labels are written later
        /// by SetStatus, SetScore and the timeline.
        /// </summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.flag_txt.text = Singleton<Lang>.Ins.Get("胜利");
            component.ImageFlag_txtT.text= Singleton<Lang>.Ins.Get("失败");
            component.quitTxt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
            component.kill.text= Singleton<Lang>.Ins.Get("击败");
            component.die.text= Singleton<Lang>.Ins.Get("被击败");
            component.help.text = Singleton<Lang>.Ins.Get("助攻");
            component.topLevelT.text= Singleton<Lang>.Ins.Get("段位");
            component.name.text = Singleton<Lang>.Ins.Get("玩家");
            component.prizetxt.text = Singleton<Lang>.Ins.Get("获得奖励");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Drops any auto-close tick left registered from an earlier display, so an old
            // countdown cannot close the window as soon as it reopens.
            Timer.Clear(OnTimerQuit);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Teardown also closes the BossInfoGroupView, stops the quit countdown and releases
            // the stored effect, so that nothing from this run outlives the window.
            active = null;
            Singleton<ViewManager>.Ins.Close<BossInfoGroupView>();
            Timer.Clear(OnTimerQuit);
            effect?.Release();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Leaving the dungeon from elsewhere closes this window; OnUnRegister removes the same
            // handler, so the pair must stay symmetric.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Leave, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Created once per window instance; every later method assumes component and
            // prizegroup are non-null.
            component = new Play.HighArenaDungeonEndComponent(Transform);
            prizegroup = component.prizecontent.GetComponent<LoopScrollCellList>();
            // Each cell the recycling list creates gets its own TopRankCellItem bound to this
            // window.
            prizegroup.SetItemLogicDelegate(() => { return new TopRankCellItem(this); });
            // The mask and the scoreboard panel both quit. A click on the tier panel jumps
            // straight to the scoreboard, ahead of the 2s timeline step.
            component.mark.OnClickEvent = OnQuit;
            component.victory.OnClickEvent = OnShowRank;
            component.rank.OnClickEvent = OnQuit;
        }



        /// <summary>
        /// Shows only the group at index and hides all others. For example, index 1 with three
        /// groups leaves group 1 visible and groups 0 and 2 hidden; an index outside the range
        /// hides every group.
        /// </summary>
        private void SetDungeonGroup(int index)
        {
            for (int i = 0; i < dungeonGroups.Length; i++)
            {
                if (i == index)
                {
                    GameObjectUtil.SetActive(dungeonGroups[i], true);
                }
                else
                {
                    GameObjectUtil.SetActive(dungeonGroups[i], false);
                }
            }
        }

        /// <summary>
        /// Performs the same panel swap as the 2s timeline step, but without the side-bar and
        /// score-label animations.
        /// </summary>
        private void OnShowRank()
        {
            GameObjectUtil.SetActive(component.victory, false);
            GameObjectUtil.SetActive(component.rank, true);
        }

        private void PlayEffect()
        {

            // Stores the returned handle so OnHide can release the effect when the window hides.
            effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero);
        }



        private void OnQuit()
        {
            // Inside an instance zone, quitting means leaving the dungeon. It raises
            // MainView_FightEnable, stops the next-level countdown and sends the leave request. It
            // then waits for the next Scene_Inited to open the arena choice popup (skipped during
            // a forced guide) and the MainTeam view.
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false, true);
                Timer.Clear(OnTimerCd);
                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                // The follow-up UI is opened from the scene-init event, not right away, so that it
                // appears in the scene loaded after leaving and not in the one being torn down.
                Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                {
                    if (!Singleton<GuideMgr>.Ins.IsForceGuideing)
                    {
                        Singleton<WindowManager>.Ins.Open<HighArenaChoosetPopWindow>();
                    }

                    Singleton<ViewManager>.Ins.Open<MainTeam>(UIRootType.MainUI);
                }, 1);
            }
            else
            {
                // Outside an instance, the paused window queue is resumed before this window
                // closes, so queued windows continue after it.
                Singleton<QueueWindowModule>.Ins.Resume();
                Close();
            }
        }

        private void OnAgainChallenge()
        {
            // The null-conditional invoke means a missing callback still closes the window.
            data.aganstAC?.Invoke();
            Close();
        }

        private void OnGoNextLevel()
        {
            data.nextAC?.Invoke();
            Close();
        }

        private void BossGoRefresh()
        {
            // Sends the enter request for the god-protect dungeon and closes without waiting for
            // the reply.
            BaseRequester<GodProtectDungeonRequester>.Ins.RequestEnter();
            Close();
        }

        private bool CheckNextBtn(int type)
        {
            // Linear search that returns true on the first id equal to type, and false if none
            // matches.
            for (int i = 0; i < active.Length; i++)
            {
                if (type == active[i]) return true;
            }

            return false;
        }

        private void OnTimerQuit()
        {
            // One tick per call. For example, with QuiTime at 3 the first two ticks show 2 and 1,
            // and the third reaches 0 and quits.
            QuiTime--;

            if (QuiTime <= 0)
            {
                // The timer is cleared before OnQuit runs, so no further tick can call OnQuit
                // again while the quit is in progress.
                Timer.Clear(OnTimerQuit);
                OnQuit();
                return;
            }

            component.quitTxt.text = string.Format(Singleton<Lang>.Ins.Get("{0}秒后自动关闭界面"), QuiTime);
        }

        private void OnTimerCd()
        {
            // Same countdown pattern as OnTimerQuit, but when it expires it advances to the next
            // level.
            NowTime--;

            if (NowTime <= 0)
            {
                Timer.Clear(OnTimerCd);
                OnGoNextLevel();
            }
        }

        /// <summary>
        /// Payload passed to SwitchView. Of its fields, SwitchView reads only IsWin; the callbacks
        /// are run through the window's data field.
        /// </summary>
        public class Data
        {
            public bool IsWin;
            public IDungeonInfo dungeonInfo;
            public int level;
            public int type;
            public HeroId heroId;
            public Action nextAC;
            public Action aganstAC;
            public Action quitAC;
        }
        /// <summary>
        /// Sums kills per team for the two score labels and loads the team rows. Children 0 to 2 of
        /// the row container take the left team and children 3 and up take the right team. If
        /// either team list is null, the labels and rows are left unchanged.
        /// </summary>
        public void SetRank()
        {
            List<Arena3V3BattleRecordData> left = ManagedSingleton<Arena3V3Data>.Ins.GetDungeonEndLeft();
            List<Arena3V3BattleRecordData> right = ManagedSingleton<Arena3V3Data>.Ins.GetDungeonEndRight();
            if (left == null || right == null)
            {
                return;
            }
            // Worked example: left kills 3, 2 and 0 give a score of 5, and right kills 1, 4 and 2
            // give 7.
            int leftScore = 0;
            int rightScore = 0;
            foreach (var one in left)
            {
                leftScore += one.kill;
            }
            foreach (var one in right)
            {
                rightScore += one.kill;
            }
            component.txt.text = leftScore.ToString();
            component.rightTxtT.text = rightScore.ToString();
            // With six rows, child 4 maps to right[1] through i - 3, and a team with only two
            // records passes null for its third row.
            int count = component.rankcontent.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform tran = component.rankcontent.transform.GetChild(i);
                if (i < 3)
                {
                    if (left != null && left.Count > i)
                    {
                        LoadPlayer(left[i], tran);
                    }
                    else
                    {
                        LoadPlayer(null, tran);
                    }
                }
                else
                {
                    if (right != null && right.Count > (i - 3))
                    {
                        LoadPlayer(right[i - 3], tran);
                    }
                    else
                    {
                        LoadPlayer(null, tran);
                    }
                }
                // Each row is left transparent and inactive so that the 2.2s timeline step can
                // fade it in; the OnStart reset also squashes its X scale.
                tran.GetComponent<CanvasGroup>().alpha = 0;
                GameObjectUtil.SetActive(tran, false);
            }
        }
        /// <summary>
        /// Fills one scoreboard row from a battle record. The row prefab must contain every one of
        /// these child paths. A null record changes nothing, so the row keeps whatever it showed
        /// before.
        /// </summary>
        public void LoadPlayer(Arena3V3BattleRecordData data, Transform transform)
        {
            var headIcon = transform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            var titileIcon = transform.Find("HeadBg/TitleIcon").GetComponent<Image>();
            var rankIcon = transform.Find("rankicon/icon").GetComponent<Image>();
            var levelbg = transform.Find("rankicon/levelbg").GetComponent<Image>();
            var levelnum = transform.Find("rankicon/levelbg/level").GetComponent<Image>();
            var frame = transform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            var name = transform.Find("Name_Txt").GetComponent<Text>();
            var title = transform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            var kill = transform.Find("kill").GetComponent<Text>();
            var die = transform.Find("die").GetComponent<Text>();
            var help = transform.Find("help").GetComponent<Text>();
            var effe1 = transform.Find("SelectEff").gameObject;
            var effe2 = transform.Find("SelectEff1").gameObject;
            var select = transform.Find("Select").gameObject;
            if (data != null)
            {
                // The two selection effects and the Select marker are switched on only in the row
                // whose hero id matches the local player's.
                GameObjectUtil.SetActive(effe1, GlobalModule.SelfData.HeroId.Id == data.heroID.Id);
                GameObjectUtil.SetActive(effe2, GlobalModule.SelfData.HeroId.Id == data.heroID.Id);
                GameObjectUtil.SetActive(select, GlobalModule.SelfData.HeroId.Id == data.heroID.Id);
                var playData = ManagedSingleton<Arena3V3Data>.Ins.GetHeroData(data.heroID);
                // The head icon and frame come from the hero's proto when one is present;
                // otherwise the fallback headid and frameID fields on the hero data are used.
                if (playData.proto != null)
                {
                    LoadTex2d(UIConfigure.GetHeadIcon(playData.proto.HeadID), headIcon);
                    UIConfigure.SetHeadFrameIcon(playData.proto.FrameID, this, frame);
                }
                else
                {
                    LoadTex2d(UIConfigure.GetHeadIcon(playData.headid), headIcon);
                    UIConfigure.SetHeadFrameIcon(playData.frameID, this, frame);
                }

                // The record's sectionId selects the tier art: the section's image gives the rank
                // icon, the section number gives the level background and subImageName gives the
                // level number.
                Arena3V3SectionDB db = DB.Get<Arena3V3SectionDB>(data.sectionId);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + db.imageName, rankIcon);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + UIConfigure.GetLevelBg(db.section), levelbg);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + db.subImageName, levelnum);
                name.text = data.name;
                kill.text = data.kill.ToString();
                die.text = data.beKilled.ToString();
                help.text = data.assist.ToString();
            }
        }

        /// <summary>
        /// Shows the tier. After a promotion (old section lower than new) in a series with games
        /// recorded, the old tier's art is shown first, and SetVictory, which runs only then, swaps
        /// in the new tier at 0.7s. The top section has no level badge or stars and shows win
        /// points instead.
        /// </summary>
        public void ShowMySelf(bool iswin)
        {
            Arena3V3SectionDB mySevtionDB = ManagedSingleton<Arena3V3Data>.Ins.GetSectionDB();
            // The top section has no level badge or stars, so all three are hidden; in every other
            // section they are switched back on.
            if (ManagedSingleton<Arena3V3Data>.Ins.IsMaxSecton(mySevtionDB))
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
            }
            Arena3V3SectionDB old = DB.Get<Arena3V3SectionDB>(ManagedSingleton<Arena3V3Data>.Ins.oldSectionId);
            // The promotion check needs three things: a rise in section since oldSectionId, the
            // isJinJi flag, and at least one recorded game in the series.
            if (old.section < mySevtionDB.section && ManagedSingleton<Arena3V3Data>.Ins.isJinJi && ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winCount + ManagedSingleton<Arena3V3Data>.Ins.mySectionData.loseCount > 0)
            {
                LoadTex2d(UIAssetDefine.AtLoadHighArena + old.imageName, component.icon);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + UIConfigure.GetLevelBg(old.section), component.levelbg);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + old.subImageName, component.level);
                component.name.text = old.name;
            }
            else
            {
                LoadTex2d(UIAssetDefine.AtLoadHighArena + mySevtionDB.imageName, component.icon);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + UIConfigure.GetLevelBg(mySevtionDB.section), component.levelbg);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + mySevtionDB.subImageName, component.level);
                component.name.text = mySevtionDB.name;
            }
            // When the player's stars equal the section's star cap and the section defines a
            // nonzero winCount, the stars are hidden and the name is replaced by a localised label
            // tinted with the section's hex colour.
            if (ManagedSingleton<Arena3V3Data>.Ins.mySectionData.star == mySevtionDB.star && mySevtionDB.winCount != 0)
            {
                GameObjectUtil.SetActive(component.stars, false);
                component.name.text = Singleton<Lang>.Ins.Get("晋级赛");
                component.name.color = ColorUtil.HexToColor(mySevtionDB.color);
            }
            else if (!ManagedSingleton<Arena3V3Data>.Ins.IsMaxSecton(mySevtionDB))
            {
                GameObjectUtil.SetActive(component.stars, true);
            }
            // SetStars sets the star slots, SetStatus hides the status panels so the timeline can
            // pick one, and SetPrize loads the reward list.
            SetStars(iswin);
            SetStatus();
            SetPrize();
        }
        private void SetPrize()
        {
            // The win or loss branch comes from Arena3V3Data.isWin, not from the window's win
            // flag. Items are added before currencies, and a null table is skipped, so both tables
            // being null gives an empty list.
            Arena3V3SectionDB db = ManagedSingleton<Arena3V3Data>.Ins.GetSectionDB();
            List<CommonItemData> datas = new List<CommonItemData>();
            if (ManagedSingleton<Arena3V3Data>.Ins.isWin)
            {
                var itemStruct = db.WIN_PRIZE_ItemStruct;
                if (itemStruct != null)
                {
                    foreach (var one in itemStruct)
                    {
                        datas.Add(new CommonItemData(one.Key, one.Value));
                    }
                }
                if (db.WIN_PRIZE_CurrencyStruct != null)
                {
                    foreach (var one in db.WIN_PRIZE_CurrencyStruct)
                    {
                        datas.Add(new CommonItemData(one.Key, one.Value));
                    }
                }
            }
            else
            {
                if (db.LOSE_PRIZE_ItemStruct != null)
                {
                    foreach (var one in db.LOSE_PRIZE_ItemStruct)
                    {
                        datas.Add(new CommonItemData(one.Key, one.Value));
                    }
                }
                if (db.LOSE_PRIZE_CurrencyStruct != null)
                {
                    foreach (var one in db.LOSE_PRIZE_CurrencyStruct)
                    {
                        datas.Add(new CommonItemData(one.Key, one.Value));
                    }
                }
            }
            prizegroup.SetDataList(datas);
        }
        private void SetStars(bool iswin)
        {
            // The star count of the player's section decides which of the five star slots are
            // used. Five uses all slots, four skips the middle slot 2, and three uses the centre
            // slots 1 to 3 and hides 0 and 4.
            int total = DB.Get<Arena3V3SectionDB>(ManagedSingleton<Arena3V3Data>.Ins.mySectionData.sectionId).star;
            int curStar = ManagedSingleton<Arena3V3Data>.Ins.mySectionData.star;
            int childCount = component.stars.transform.childCount;
            // oldindex is the star count before this match: one less than the current count, or
            // two less when resultType is 2, and never below zero. For example, 3 stars with
            // resultType 2 gives 1.
            int oldindex = curStar;
            if (ManagedSingleton<Arena3V3Data>.Ins.resultType == 2)
            {
                oldindex = oldindex - 2;
            }
            else
            {
                oldindex--;
            }
            if (oldindex < 0)
            {
                oldindex = 0;
            }
            List<int> index = null;
            if (total == 5)
            {
                index = new List<int>() { 0, 1, 2, 3, 4 };
            }
            else if (total == 4)
            {
                index = new List<int>() { 0, 1, 3, 4 };
                GameObjectUtil.SetActive(component.stars.transform.GetChild(2), false);
            }
            else if (total == 3)
            {
                index = new List<int>() { 1, 2, 3 };
                GameObjectUtil.SetActive(component.stars.transform.GetChild(0), false);
                GameObjectUtil.SetActive(component.stars.transform.GetChild(4), false);
            }
            // After a win only the stars held before the match are lit, so that SetStarEff can
            // animate the gained ones at 0.6s plus 0.2s. After a loss the current count is shown
            // as it is.
            if (iswin)
            {
                ManagedSingleton<Arena3V3Data>.Ins.ShowStars(index, component.stars.transform, oldindex);
            }
            else
            {
                ManagedSingleton<Arena3V3Data>.Ins.ShowStars(index, component.stars.transform, curStar);
            }
        }
        private void SetStatus()
        {
            // All four status panels start hidden; the 0.6s timeline step turns on whichever one
            // applies.
            GameObjectUtil.SetActive(component.protectScore, false);
            GameObjectUtil.SetActive(component.totalScore, false);
            GameObjectUtil.SetActive(component.victorys, false);
            GameObjectUtil.SetActive(component.noDownStar, false);
        }
        /// <summary>
        /// Writes the status line for the no-star-loss panel. resultType 1 and 3 each give a
        /// protection message, 2 gives a blessing message, and any other value shows win points or
        /// nothing. Each branch also places the rank label vertically with a zero-length tween.
        /// </summary>
        private void SetNoDowmStar()
        {
            if (ManagedSingleton<Arena3V3Data>.Ins.resultType == 1 || ManagedSingleton<Arena3V3Data>.Ins.resultType == 3)
            {
                if (ManagedSingleton<Arena3V3Data>.Ins.resultType == 1)
                {
                    component.blessTxt.text = Singleton<Lang>.Ins.Get("触发段位保护，本次落败不扣除段位星级");
                }
                else
                {
                    component.blessTxt.text = Singleton<Lang>.Ins.Get("触发段位保护，本次落败不降至前一段位");
                }

                // With a protection or blessing message showing, the win-point label is hidden and
                // the rank label moves down to y = -19 to take its place.
                GameObjectUtil.SetActive(component.pointnum, false);
                component.ranknum.transform.DOLocalMoveY(-19, 0);
            }
            else if (ManagedSingleton<Arena3V3Data>.Ins.resultType == 2)
            {
                component.blessTxt.text = Singleton<Lang>.Ins.Get("触发段位祝福，本次胜利将连升2星");
                GameObjectUtil.SetActive(component.pointnum, false);
                component.ranknum.transform.DOLocalMoveY(-19, 0);
            }
            else
            {
                component.blessTxt.text = "";

                if (ManagedSingleton<Arena3V3Data>.Ins.IsMaxSecton(ManagedSingleton<Arena3V3Data>.Ins.GetSectionDB()))
                {
                    GameObjectUtil.SetActive(component.pointnum, true);
                    component.pointnum.text = string.Format(Singleton<Lang>.Ins.Get("胜点：{0}"), ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winPoint);
                    // The win-point change is measured against oldpoint. Equal values show 0 with
                    // no arrow. A rise from 40 to 52 shows 12 with the up arrow, and a fall from
                    // 52 to 40 shows 12 in red rich text with the down arrow.
                    if (ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winPoint == ManagedSingleton<Arena3V3Data>.Ins.oldpoint)
                    {
                        GameObjectUtil.SetActive(component.pointupUpI, false);
                        GameObjectUtil.SetActive(component.pointupDownI, false);
                        component.pointup.text = "0";
                    }
                    else if (ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winPoint > ManagedSingleton<Arena3V3Data>.Ins.oldpoint)
                    {
                        GameObjectUtil.SetActive(component.pointupUpI, true);
                        GameObjectUtil.SetActive(component.pointupDownI, false);
                        component.pointup.text = (ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winPoint - ManagedSingleton<Arena3V3Data>.Ins.oldpoint).ToString();
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.pointupUpI, false);
                        GameObjectUtil.SetActive(component.pointupDownI, true);
                        component.pointup.text = string.Format("<color=#f13e2a>{0}</color>", (ManagedSingleton<Arena3V3Data>.Ins.oldpoint - ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winPoint));
                    }
                    component.ranknum.transform.DOLocalMoveY(-19, 0);
                }
                else
                {
                    // Below the top section there are no win points, so the rank label stays at y
                    // = -1.9 and the point label is hidden.
                    component.ranknum.transform.DOLocalMoveY(-1.9f, 0);
                    GameObjectUtil.SetActive(component.pointnum, false);
                }
            }

            component.ranknum.text = string.Format(Singleton<Lang>.Ins.Get("排名：{0}"), ManagedSingleton<Arena3V3Data>.Ins.nowrank);

            // A lower number is a better rank. An oldrank of 0 counts as newly ranked, so a new
            // rank of 25 shows 25 with the up arrow. A move from 10 to 7 shows 3 up, and a move
            // from 7 to 10 shows 3 down.
            if (ManagedSingleton<Arena3V3Data>.Ins.nowrank == ManagedSingleton<Arena3V3Data>.Ins.oldrank)
            {
                GameObjectUtil.SetActive(component.up, false);
                GameObjectUtil.SetActive(component.down, false);
                component.rankup.text = Singleton<Lang>.Ins.Get("未变动");
            }
            else if (ManagedSingleton<Arena3V3Data>.Ins.oldrank == 0 && ManagedSingleton<Arena3V3Data>.Ins.nowrank != ManagedSingleton<Arena3V3Data>.Ins.oldrank)
            {
                GameObjectUtil.SetActive(component.up, true);
                GameObjectUtil.SetActive(component.down, false);
                component.rankup.text = (ManagedSingleton<Arena3V3Data>.Ins.nowrank - ManagedSingleton<Arena3V3Data>.Ins.oldrank).ToString();
            }
            else if (ManagedSingleton<Arena3V3Data>.Ins.nowrank < ManagedSingleton<Arena3V3Data>.Ins.oldrank)
            {
                GameObjectUtil.SetActive(component.up, true);
                GameObjectUtil.SetActive(component.down, false);
                component.rankup.text = (ManagedSingleton<Arena3V3Data>.Ins.oldrank - ManagedSingleton<Arena3V3Data>.Ins.nowrank).ToString();
            }
            else
            {
                GameObjectUtil.SetActive(component.up, false);
                GameObjectUtil.SetActive(component.down, true);
                component.rankup.text = (ManagedSingleton<Arena3V3Data>.Ins.nowrank - ManagedSingleton<Arena3V3Data>.Ins.oldrank).ToString();
            }
        }
        /// <summary>
        /// Shows the blessing bar as a fraction of maxBless. The bar starts at the old value and
        /// animates to the new one; it returns early when both are zero, because the bar is already
        /// empty.
        /// </summary>
        private void SetScore()
        {

            Arena3V3SectionDB db = ManagedSingleton<Arena3V3Data>.Ins.GetSectionDB();
            component.score.text = string.Format(Singleton<Lang>.Ins.Get("祝福：{0}/{1}"), ManagedSingleton<Arena3V3Data>.Ins.mySectionData.bless, db.maxBless);
            float oldvalue = (float)ManagedSingleton<Arena3V3Data>.Ins.oldBless / db.maxBless;
            component.value.fillAmount = oldvalue;
            float vla = (float)ManagedSingleton<Arena3V3Data>.Ins.mySectionData.bless / db.maxBless;
            if (oldvalue == vla && vla == 0) return;
            // A rise tweens straight up over 0.2s. Any other change first fills to full in 0.1s,
            // then resets to zero and fills to the new value. For example, with a maximum of 10,
            // going from 8 to 3 runs 0.8 to 1, then 0 to 0.3.
            if (vla > oldvalue)
            {
                component.value.DOFillAmount(vla, 0.2f);
            }
            else
            {
                component.value.DOFillAmount(1, 0.1f);
                Timer.Once(0.1f, () =>
                {
                    component.value.fillAmount = 0;
                    component.value.DOFillAmount(vla, 0.1f);
                });
            }
        }
        private void SetVictory()
        {
            // The record list is copied so that sorting does not reorder the shared list in
            // Arena3V3Data. Only the first wins-plus-losses records of the sorted copy are kept,
            // and their order is then reversed.
            List<Arena3V3RecordData> list = new List<Arena3V3RecordData>(ManagedSingleton<Arena3V3Data>.Ins.recordDataList);
            list.Sort(ManagedSingleton<Arena3V3Data>.Ins.Sort);
            int count = ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winCount + ManagedSingleton<Arena3V3Data>.Ins.mySectionData.loseCount;
            list = list.GetRange(0, count);
            list.Reverse();
            // The final element after reversing is held back and revealed on its own later. For
            // example, with count 3 and sorted records a, b, c, the kept list becomes c, b, a.
            // Slots 0 and 1 show c and b, and slot 2 shows a after 0.2s.
            var last = list[list.Count - 1];
            bool iswin = last.isWin;
            list.RemoveAt(list.Count - 1);
            int childCount = component.victorys.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform victory = component.victorys.transform.GetChild(i);
                // Child 0 of each slot is the win mark and child 1 the loss mark. Slots past the
                // already-known results are blanked until the delayed reveal fills slot count - 1.
                if (count - 1 > i)
                {
                    GameObjectUtil.SetActive(victory.GetChild(0), list[i].isWin);
                    GameObjectUtil.SetActive(victory.GetChild(1), !list[i].isWin);
                }
                else
                {
                    GameObjectUtil.SetActive(victory.GetChild(0), false);
                    GameObjectUtil.SetActive(victory.GetChild(1), false);
                }
            }
            Timer.Once(0.2f, () =>
            {
                Transform victory = component.victorys.transform.GetChild(count - 1);
                GameObjectUtil.SetActive(victory.GetChild(0), iswin);
                GameObjectUtil.SetActive(victory.GetChild(1), !iswin);
                if (iswin)
                {
                    EffectUtils.PlayEffect(2100147, victory, Vector3.zero);
                }
                else
                {
                    EffectUtils.PlayEffect(2100148, victory, Vector3.zero);
                }
            });


            Arena3V3SectionDB db = ManagedSingleton<Arena3V3Data>.Ins.GetSectionDB();
            Arena3V3SectionDB old = DB.Get<Arena3V3SectionDB>(ManagedSingleton<Arena3V3Data>.Ins.oldSectionId);
            // On a section rise, the tier icon, badge and name are hidden behind an effect at
            // 0.4s. At 0.7s they return showing the new section's art and name, replacing the old
            // tier that ShowMySelf drew.
            if (old.section < db.section)
            {
                Timer.Once(0.4f, () =>
                {
                    EffectUtils.PlayEffect(2100146, component.icon.transform, Vector3.zero);
                    component.icon.enabled = false;
                    GameObjectUtil.SetActive(component.levelbg, false);
                    GameObjectUtil.SetActive(component.name, false);
                });
                Timer.Once(0.7f, () =>
                {
                    component.icon.enabled = true;
                    GameObjectUtil.SetActive(component.levelbg, true);
                    GameObjectUtil.SetActive(component.name, true);
                    LoadTex2d(UIAssetDefine.AtLoadHighArena + db.imageName, component.icon);
                    LoadTex2d(UIAssetDefine.AtLoadHighArena + UIConfigure.GetLevelBg(db.section), component.levelbg);
                    LoadTex2d(UIAssetDefine.AtLoadHighArena + db.subImageName, component.level);
                    component.name.text = db.name;
                });
            }
        }
        private void PlayAnie(bool isWin)
        {
            // Any earlier timeline is killed first, so replaying the screen does not stack
            // callbacks from two sequences.
            if (Sequence != null)
            {
                Sequence.Kill();
                Sequence = null;
            }

            if (Sequence == null)
            {
                Sequence = DOTween.Sequence().SetAutoKill(false);
                // OnStart puts every animated piece back in its starting state. Panels and banners
                // are hidden, and rows are squashed to an X scale of 0.1 and hidden. The mask is
                // made unclickable and fades in from alpha 0 over 0.3s.
                Sequence.OnStart(() =>
                {
                    GameObjectUtil.SetActive(component.victory, false);
                    GameObjectUtil.SetActive(component.rank, false);
                    GameObjectUtil.SetActive(component.vic, false);
                    GameObjectUtil.SetActive(component.def, false);
                    int count = component.rankcontent.transform.childCount;
                    for (int i = 0; i < count; i++)
                    {
                        Transform tran = component.rankcontent.transform.GetChild(i);
                        tran.DOScaleX(0.1f, 0);
                        GameObjectUtil.SetActive(tran, false);
                    }
                    component.mark.image.raycastTarget = false;
                    var image = component.mark.image.color;
                    image.a = 0;
                    component.mark.GetComponent<Image>().color = image;

                    component.mark.GetComponent<Image>().DOFade(1, 0.3f);
                });


                // At 0.2s the win or defeat banner appears, snapping to a scale of 1.3 with a
                // zero-length tween and shrinking back to 1 over 0.2s. Its light stays hidden
                // until the next step.
                Sequence.InsertCallback(0.2f, () =>
                {
                    if (isWin)
                    {
                        GameObjectUtil.SetActive(component.vic, true);
                        GameObjectUtil.SetActive(component.light, false);
                        component.vic.transform.DOScale(1.3f, 0);
                        component.vic.transform.DOScale(1, 0.2f);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.def, true);
                        GameObjectUtil.SetActive(component.defLightI, false);
                        component.def.transform.DOScale(1.3f, 0);
                        component.def.transform.DOScale(1, 0.2f);
                    }
                });
                // At 0.4s the banner light stretches in from an X scale of 0.8, and the prize and
                // status panels are forced off ahead of the 0.6s step.
                Sequence.InsertCallback(0.4f, () =>
                {
                    if (isWin)
                    {
                        GameObjectUtil.SetActive(component.light, true);
                        component.light.transform.DOScaleX(0.8f, 0);
                        component.light.transform.DOScale(1, 0.2f);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.defLightI, true);
                        component.defLightI.transform.DOScaleX(0.8f, 0);
                        component.defLightI.transform.DOScale(1, 0.2f);
                    }
                    GameObjectUtil.SetActive(component.vic, true);
                    GameObjectUtil.SetActive(component.prize, false);
                    GameObjectUtil.SetActive(component.totalScore, false);
                    GameObjectUtil.SetActive(component.protectScore, false);
                    GameObjectUtil.SetActive(component.victorys, false);
                    GameObjectUtil.SetActive(component.noDownStar, false);
                });
                // At 0.6s the tier panel and prizes appear. The top section shows total win
                // points. A section at its star cap with a nonzero winCount shows no blessing
                // panel; otherwise the blessing bar runs and the star gain plays 0.2s later.
                Sequence.InsertCallback(0.6f, () =>
                {
                    GameObjectUtil.SetActive(component.victory, true);
                    GameObjectUtil.SetActive(component.prize, true);
                    GameObjectUtil.SetActive(component.totalScore, false);
                    GameObjectUtil.SetActive(component.protectScore, false);
                    GameObjectUtil.SetActive(component.victorys, false);
                    GameObjectUtil.SetActive(component.noDownStar, false);
                    int nowStar = ManagedSingleton<Arena3V3Data>.Ins.mySectionData.star;
                    Arena3V3SectionDB db = ManagedSingleton<Arena3V3Data>.Ins.GetSectionDB();
                    if (ManagedSingleton<Arena3V3Data>.Ins.IsMaxSecton(db))
                    {
                        GameObjectUtil.SetActive(component.totalScore, true);
                        component.totalScore.text = string.Format(Singleton<Lang>.Ins.Get("{0}胜点"), ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winPoint);
                        component.totalScore.transform.DOScale(0.8f, 0);
                        component.totalScore.transform.DOScale(1, 0.2f);
                    }
                    else
                    {
                        if (nowStar == db.star && db.winCount != 0)
                        {
                            GameObjectUtil.SetActive(component.protectScore, false);
                        }
                        else
                        {
                            GameObjectUtil.SetActive(component.protectScore, true);
                            SetScore();
                            Timer.Once(0.2f, () =>
                            {
                                SetStarEff(isWin);
                            });
                        }
                    }
                    // A promotion series with games recorded shows the win and loss marks through
                    // SetVictory. In every other case the no-star-loss panel fades in and
                    // SetNoDowmStar writes its text.
                    if (ManagedSingleton<Arena3V3Data>.Ins.isJinJi)
                    {
                        if (ManagedSingleton<Arena3V3Data>.Ins.mySectionData.winCount + ManagedSingleton<Arena3V3Data>.Ins.mySectionData.loseCount > 0)
                        {
                            GameObjectUtil.SetActive(component.victorys, true);
                            SetVictory();
                        }
                        else
                        {
                            GameObjectUtil.SetActive(component.noDownStar, true);
                            var image = component.noDownStar.GetComponent<Image>().color;
                            image.a = 0;
                            component.noDownStar.GetComponent<Image>().color = image;
                            component.noDownStar.GetComponent<Image>().DOFade(1, 0.3f);
                            SetNoDowmStar();
                        }
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.noDownStar, true);
                        var image = component.noDownStar.GetComponent<Image>().color;
                        image.a = 0;
                        component.noDownStar.GetComponent<Image>().color = image;
                        component.noDownStar.GetComponent<Image>().DOFade(1, 0.3f);
                        SetNoDowmStar();
                    }


                });
                // At 2s the tier panel gives way to the scoreboard. Both team sides snap to half
                // their Y scale and grow back after a 0.01s delay.
                Sequence.InsertCallback(2f, () =>
                {

                    GameObjectUtil.SetActive(component.victory, false);
                    GameObjectUtil.SetActive(component.rank, true);
                    component.left.transform.DOScaleY(0.5f, 0);
                    Timer.Once(0.01f, () =>
                    {
                        component.left.transform.DOScaleY(1, 0.2f);
                    });
                    component.right.transform.DOScaleY(0.5f, 0);
                    Timer.Once(0.01f, () =>
                    {
                        component.right.transform.DOScaleY(1, 0.2f);
                    });
                    // The score labels are Text components. Their alpha is reset on the Text, and
                    // then they fade with DOFade on the Text itself.
                    var Image = component.txt.color;
                    Image.a = 0;
                    component.txt.color = Image;
                    Timer.Once(0.1f, () =>
                    {
                        component.txt.DOFade(1, 0.1f);
                    });
                    var otherImage = component.rightTxtT.color;
                    otherImage.a = 0;
                    component.rightTxtT.color = otherImage;
                    Timer.Once(0.1f, () =>
                    {
                        component.rightTxtT.DOFade(1, 0.1f);
                    });

                    // The header and rows are hidden here so that the 2.2s step can bring them in.
                    GameObjectUtil.SetActive(component.top, false);
                    GameObjectUtil.SetActive(component.rankcontent, false);
                });
                // At 2.2s the header fades in and each row follows 0.1s after the one before. Row
                // i starts at 0.01 + 0.1 × i seconds, so the sixth row (i = 5) starts 0.51s after
                // this step.
                Sequence.InsertCallback(2.2f, () =>
                {
                    GameObjectUtil.SetActive(component.top, true);
                    GameObjectUtil.SetActive(component.rankcontent, true);
                    var color = component.top.color;
                    color.a = 0;
                    component.top.color = color;
                    component.top.DOFade(1, 0.1f);
                    int count = component.rankcontent.transform.childCount;
                    for (int i = 0; i < count; i++)
                    {
                        Transform tran = component.rankcontent.transform.GetChild(i);
                        Timer.Once(0.01f + (0.1f * i), () =>
                        {
                            GameObjectUtil.SetActive(tran, true);
                            tran.DOScaleX(1, 0.3f);
                            tran.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
                        });
                    }
                });
                // The mask accepts clicks again only once the timeline finishes, so it cannot quit
                // the window part-way through the reveal.
                Sequence.onComplete = () =>
                {
                    component.mark.image.raycastTarget = true;
                };

            }
        }

        /// <summary>
        /// Animates the stars gained this match. It uses the same slot mapping and pre-match index
        /// as SetStars, and count is the number of stars gained. A loss animates nothing.
        /// </summary>
        private void SetStarEff(bool iswin)
        {
            int total = DB.Get<Arena3V3SectionDB>(ManagedSingleton<Arena3V3Data>.Ins.mySectionData.sectionId).star;
            int curStar = ManagedSingleton<Arena3V3Data>.Ins.mySectionData.star;
            int childCount = component.stars.transform.childCount;
            int index = curStar;
            if (ManagedSingleton<Arena3V3Data>.Ins.resultType == 2)
            {
                index = index - 2;
            }
            else
            {
                index--;
            }
            if (index < 0)
            {
                index = 0;
            }
            List<int> indexList = null;
            if (total == 5)
            {
                indexList = new List<int>() { 0, 1, 2, 3, 4 };
            }
            else if (total == 4)
            {
                indexList = new List<int>() { 0, 1, 3, 4 };
            }
            else if (total == 3)
            {
                indexList = new List<int>() { 1, 2, 3 };
            }
            // Normally count is 1, or 2 when resultType is 2. For example, five slots, 4 stars and
            // resultType 2 give index 2 and count 2, which lights slots 2 and 3; with 0 stars,
            // count is 0.
            int count = curStar - index;
            if (iswin)
            {
                for (int i = 0; i < count; i++)
                {
                    int index1 = index + i;
                    Transform tran = component.stars.transform.GetChild(indexList[index1]);
                    // Each gained star snaps to half scale, turns on its fill child (child 0),
                    // grows back to full size over 0.2s and plays an effect on its slot.
                    tran.DOScale(0.5f, 0);
                    GameObjectUtil.SetActive(tran.GetChild(0), true);
                    tran.DOScale(1, 0.2f);
                    EffectUtils.PlayEffect(2100145, tran.transform, Vector3.zero);
                }
            }
        }
    }
}
