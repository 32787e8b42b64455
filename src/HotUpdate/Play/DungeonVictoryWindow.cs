/*
 * Shows the result panel after a won dungeon fight. SwitchView receives a Data object, picks one
 * child layout of dungeon_group by systemId, and fills it from the dungeon info and the game's
 * data singletons. The buttons run the callbacks carried in Data, or leave the dungeon. Two
 * one-second timers run alongside: one counts down to an automatic "next level" and one to an
 * automatic quit. Prize icons come from one shared pool of item objects, and the set of dungeon
 * types with auto-next enabled is stored as an int array in SettingData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// Victory window shared by every dungeon kind; OnInited must run before SwitchView, because
    /// the view code reads component, dungeonGroups and prizePool.
    /// </summary>
    public class DungeonVictoryWindow : Window
    {
        /// <summary>
        /// Typed handles to the prefab's children, created in OnInited.
        /// </summary>
        private DungeonVictoryComponent component;
        /// <summary>
        /// Seconds left before OnTimerQuit calls OnQuit; set from OutTimer by CloseCountDown.
        /// </summary>
        private int QuiTime;
        /// <summary>
        /// Seconds left before OnTimerCd moves to the next level; set from timer by ShowCountDown.
        /// </summary>
        private int NowTime;

        public DungeonVictoryWindow()
        {
            LoadViewPrefab("Dungeon/DungeonVictory.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Resets the quit hint each time, since OnTimerQuit overwrites this text with a
            // countdown.
            component.quitTxt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
            // With null data nothing is rebuilt, and the view keeps whatever the previous call
            // filled in.
            if (data != null)
            {
                this.systemId = systemId;
                this.data = data as Data;
                if (this.data.dungeonInfo != null)
                {
                    // The auto-next list must be loaded here, before CheckNextBtn and before
                    // SetShowViewData, because both read the active field.
                    active = ManagedSingleton<SettingData>.Ins.GetIntArray(SettingType.AutoNextBtn);
                    component.autoSelectImg.gameObject.SetActive(CheckNextBtn(this.data.dungeonInfo.Type));
                }
                SetShowViewData();
            }
        }

        /// <summary>
        /// Writes the labels that do not depend on the dungeon; OnTimerCd later overwrites the two
        /// "next level" labels, and HideCountDown restores them.
        /// </summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.flag_txt.text = Singleton<Lang>.Ins.Get("胜利");
            component.quitTxt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
            component.againBtnTxt.text = Singleton<Lang>.Ins.Get("再次挑战");
            component.nextBtnTxt.text = Singleton<Lang>.Ins.Get("下一关");
            component.autoTips.text = Singleton<Lang>.Ins.Get("自动下一关");

            component.climbNextBtnTxt.text = Singleton<Lang>.Ins.Get("下一关");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Stops any quit countdown still running from an earlier showing before the effect
            // starts.
            Timer.Clear(OnTimerQuit);
            PlayEffect();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Drops the cached auto-next list, so the next SwitchView reads it again from
            // settings.
            active = null;
            // Stops the auto-next timer; the quit timer is cleared just below.
            HideCountDown();
            Singleton<ViewManager>.Ins.Close<BossInfoGroupView>();
            Timer.Clear(OnTimerQuit);
            // Releases the effect started by PlayEffect in OnShow, if one was created.
            effect?.Release();
            if (systemId == (int)OpenId.EncounterDungeon || systemId == (int)OpenId.EncounterShaDungeon)
            {
                ManagedSingleton<EncounterData>.Ins.ReSetEncounter();
            }
        }

        /// <summary>
        /// Changes only the height of the light image. Example: a window 1600 high, light at
        /// anchored y -300 and botHeight 40 gives 800 - 300 + 40 = 540.
        /// </summary>
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);

            var light = component.light.GetComponent<RectTransform>();
            float height = RectTransform.rect.height / 2 + light.anchoredPosition.y + botHeight;
            light.sizeDelta = new Vector2(light.sizeDelta.x, height);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // A dungeon-leave event closes the window, and the encounter-end event refreshes the
            // encounter prizes.
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Dungeon_Leave, Close);
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Encounter_DungeonEnd, OnEncounterDungeonEnd);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Removes the same delegates OnRegister added, so no handler outlives the
            // registration.
            Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Encounter_DungeonEnd, OnEncounterDungeonEnd);
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Every other method goes through this component, so it must be built first.
            component = new DungeonVictoryComponent(Transform);
            RankGroup = component.godscontent.GetComponent<UIExtern.LoopScrollCellList>();
            // The loop list creates a GodsFightCommonItem for each cell; the rows are supplied
            // later by OnGodsFightDungeon.
            RankGroup.SetItemLogicDelegate(() =>
            {
                return new GodsFightCommonItem(this);
            });
            // The background mark and the GodsFight close button both quit; nextBtn and
            // climbNextBtn both go to the next level.
            component.mark.OnClickEvent = OnQuit;
            component.godsFightClose.OnClickEvent = OnQuit;
            component.againBtn.OnClickEvent = OnAgainChallenge;
            component.nextBtn.OnClickEvent = OnGoNextLevel;
            component.climbNextBtn.OnClickEvent = OnGoNextLevel;
            component.autoSelectBtn.OnClickEvent = AutoChooseChange;
            component.bossAgainBtn.OnClickEvent = BossGoRefresh;
            // The template prize item is hidden and becomes pool slot 0, so LoadPrizeItem reuses
            // it as the first prize before it creates any clones.
            component.prizeItem.SetActive(false);
            prizePool.Add(component.prizeItem.gameObject);
            // Caches the layout groups in hierarchy order; the indices used in SetShowViewData
            // refer to this order.
            dungeonGroups = new GameObject[component.dungeon_group.transform.childCount];
            for (int index = 0; index < dungeonGroups.Length; index++)
            {
                dungeonGroups[index] = component.dungeon_group.transform.GetChild(index).gameObject;
            }
        }

        /// <summary>
        /// Maps the opening system to a layout index and a fill method. Gold and God dungeons share
        /// group 1, and the encounter dungeons share group 0 with the default material-dungeon
        /// view.
        /// </summary>
        private void SetShowViewData()
        {
            switch (systemId)
            {
                case (int)OpenId.Arena:
                    SetDungeonGroup(2);
                    OnShowArenaInfo();
                    break;
                case (int)OpenId.Conquer:
                    SetDungeonGroup(5);
                    ConquerInfo();
                    break;
                case (int)OpenId.AwakenDungeon:
                    SetDungeonGroup(3);
                    OnShowAwakenDungeon();
                    break;
                case (int)OpenId.ClimbGame:
                    SetDungeonGroup(7);
                    OnShowClimbDungeon();
                    break;
                case (int)OpenId.GoldDungeon:
                case (int)OpenId.GodDungeon:
                    SetDungeonGroup(1);
                    OnShowRingInfo();
                    break;
                case (int)OpenId.WuxingDungeon:
                    SetDungeonGroup(6);
                    OnShowWuxingDungeon();
                    break;
                case (int)OpenId.GuildPractice:
                    SetDungeonGroup(4);
                    OnShowGuildPracticeDeungeon();
                    break;
                case (int)OpenId.EncounterDungeon:
                case (int)OpenId.EncounterShaDungeon:
                    SetDungeonGroup(0);
                    OnShowEncounterDungeon();
                    break;
                case (int)OpenId.GodsFight:
                    SetDungeonGroup(8);
                    OnGodsFightDungeon();
                    break;
                default:
                    SetDungeonGroup(0);
                    OnShowDefaultInfo();
                    break;
            }
        }

        /// <summary>
        /// Shows only the child at index and hides the rest; an index outside the array hides all
        /// of them.
        /// </summary>
        void SetDungeonGroup(int index)
        {
            for (int i = 0; i < dungeonGroups.Length; i++)
            {
                if (i == index)
                {
                    dungeonGroups[i].SetActive(true);
                }
                else
                {
                    dungeonGroups[i].SetActive(false);
                }
            }
        }

        private void OnShowWuxingDungeon()
        {
            // Requires dungeonInfo to be a WuxingDungeonInfo; with any other type the as-cast
            // yields null and the member access throws.
            var wuxingInfo = (data.dungeonInfo as WuxingDungeonInfo).WuxingInfo;
            component.wuxing_state_txt.text = Singleton<Lang>.Ins.Get("完成阶段");
            component.wuxing_state_level_txt.text = wuxingInfo.curLevel.ToString();
            component.wuxing_current_hurt_groupPersonal_current_hurt_txtT.text = Singleton<Lang>.Ins.Get("本次伤害");
            component.wuxing_current_hurt_txt.text = wuxingInfo.curHurt.ToString(2);
            component.new_record_imgNew_record_txtT.text = Singleton<Lang>.Ins.Get("新纪录");
            // The new-record badge follows the flag on the info object.
            component.WuxingGroupNew_record_imgI.gameObject.SetActive(wuxingInfo.IsNewRecord);
        }

        /// <summary>
        /// Dungeon type ids with auto-next enabled, read from the AutoNextBtn setting. A 0 entry
        /// marks a slot freed by SetAutoBtnStatusfalse.
        /// </summary>
        int[] active;

        private void OnShowEncounterDungeon()
        {
            EncounterDungeonInfo encounterInfo = (data.dungeonInfo as EncounterDungeonInfo);
            // Encounter results have no retry or next buttons, so the bottom group is hidden.
            component.botGtoup.SetActive(false);
            component.name.text = Singleton<Lang>.Ins.DBGet(encounterInfo.Db.BaseName);
            List<CommonItemData> items = encounterInfo.GetPrize();
            // A null prize list leaves the pool as it was; LoadPrizeItem cannot take null.
            if (items != null)
            {
                LoadPrizeItem(items, component.prizeGroup.transform);
            }
        }

        /// <summary>
        /// Runs when the encounter-end event arrives, and redraws the prize list into the same
        /// group. LoadPrizeItem first hides the pooled items that were shown earlier.
        /// </summary>
        private void OnEncounterDungeonEnd()
        {
            EncounterDungeonInfo encounterInfo = (data.dungeonInfo as EncounterDungeonInfo);
            List<CommonItemData> items = encounterInfo.GetPrize();
            if (items != null)
            {
                LoadPrizeItem(items, component.prizeGroup.transform);
            }
        }


        private void OnGodsFightDungeon()
        {
            // Hides the template so it does not show beside the ranking list.
            component.prizeItem.SetActive(false);
            RankGroup.SetDataList(ManagedSingleton<GodsFightData>.Ins.GetPlayerList());
        }

        /// <summary>
        /// Pooled prize objects shared by every prize group; LoadPrizeItem moves each one under
        /// whichever parent it is filling.
        /// </summary>
        List<GameObject> prizePool = new List<GameObject>();

        /// <summary>
        /// Every value comes from the GuildPracticeData singleton rather than from
        /// data.dungeonInfo.
        /// </summary>
        private void OnShowGuildPracticeDeungeon()
        {
            component.state_txt.text = Singleton<Lang>.Ins.Get("阶段");
            component.state_level_txt.text = ManagedSingleton<GuildPracticeData>.Ins.CurLevel.ToString();
            component.guild_cumulative_hurt_txt.text = Singleton<Lang>.Ins.Get("门派累计伤害：") + ManagedSingleton<GuildPracticeData>.Ins.TrainRoomHurt.ToString(2);
            component.personal_cumulative_hurt_txt.text = Singleton<Lang>.Ins.Get("个人累计伤害：") + ManagedSingleton<GuildPracticeData>.Ins.Hurt.ToString(2);
            component.personal_current_hurt_txt.text = Singleton<Lang>.Ins.Get("本次个人伤害");
            component.person_current_hurt_txt.text = ManagedSingleton<GuildPracticeData>.Ins.personCurHurt.ToString(2);
            component.new_record_img.gameObject.SetActive(ManagedSingleton<GuildPracticeData>.Ins.IsNewRecord);
            component.new_record_txt.text = Singleton<Lang>.Ins.Get("新纪录");
            component.personal_reward_txt.text = Singleton<Lang>.Ins.Get("个人奖励");
            // Personal prizes go into their own group, under the same pool.
            LoadPrizeItem(ManagedSingleton<GuildPracticeData>.Ins.GetPersonalResultPrize(), component.person_current_reward_group.transform);
        }

        void OnShowClimbDungeon()
        {
            var climbInfo = data.dungeonInfo as ClimbDungeonInfo;
            // The cleared level is one below the stored layer, e.g. Layer 8 shows "name - 7" and
            // looks up the climb entry for 7.
            int level = climbInfo.Layer - 1;
            //爬塔层数
            var climbDb = DB.Get<ClimbMountainDB>(ClimbMountainDB.GetId(level));

            component.climbName.text = $"{Singleton<Lang>.Ins.DBGet(climbInfo.db.name)} - {level}";
            component.autoTips.SetActive(true);
            // autoTips is shared with the default view, which moves it under botGtoup, so here it
            // is moved back under the climb button and placed at its own offset.
            component.autoTips.transform.SetParent(component.climbNextBtn.transform);
            (component.autoTips.transform as RectTransform).anchoredPosition = new Vector2(26, -72);
            // The countdown starts only if auto-next is on for this dungeon type.
            if (CheckNextBtn(data.dungeonInfo.Type))
            {
                ShowCountDown();
            }
            //奖励掉落
            var rewards = new List<CommonItemData>();
            // A climb victory shows a single reward, wrapped in a list for LoadPrizeItem.
            rewards.Add(climbInfo.GetPrize(climbDb));
            LoadPrizeItem(rewards, component.climbPrizeGroup.transform);
        }

        private void OnShowDefaultInfo()
        {
            //资源本不再显示下一关
            var isOver = false;
            // For the spell, rune and card dungeons, isOver is true only when the stored flag is
            // still 0, and the flag is then set to 1. So the bottom buttons are hidden just on
            // that showing, and every later showing of the same type keeps them.
            if (data.dungeonInfo.Type == (int)OpenId.SpellDungeon)
            {
                isOver = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.SpellDungeon) == 0;
                if (isOver)
                {
                    ManagedSingleton<SettingData>.Ins.Set(SettingType.SpellDungeon, 1);
                }
            }
            else if (data.dungeonInfo.Type == (int)OpenId.RuneDungeon)
            {
                isOver = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.RuneDungeon) == 0;
                if (isOver)
                {
                    ManagedSingleton<SettingData>.Ins.Set(SettingType.RuneDungeon, 1);
                }
            }
            else if (data.dungeonInfo.Type == (int)OpenId.CardlDungeon)
            {
                isOver = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.CardlDungeon) == 0;
                if (isOver)
                {
                    ManagedSingleton<SettingData>.Ins.Set(SettingType.CardlDungeon, 1);
                }
            }
            component.botGtoup.SetActive(!isOver);
            // The rest of the method requires dungeonInfo to be a MaterialDungeonInfo.
            var mat = data.dungeonInfo as MaterialDungeonInfo;
            List<CommonItemData> prize = mat.GetPrize(mat.enterLevel);
            component.name.text = $"{Singleton<Lang>.Ins.DBGet(mat.db.BaseName)} - {mat.enterLevel}";
            // At or above the table's maximum level there is no next level.
            var isMax = mat.enterLevel >= mat.db.BaseMaxLevel;
            if (!isOver)
            {
                // Moves the shared autoTips back under the bottom group, where the climb view may
                // have taken it.
                component.autoTips.transform.SetParent(component.botGtoup.transform);
                (component.autoTips.transform as RectTransform).anchoredPosition = new Vector2(153, -99);
                if (isMax)
                {
                    // At the maximum level the next button goes, the retry button moves to the
                    // centre, and a 10-second auto-quit starts in place of auto-next.
                    component.nextBtn.SetActive(false);
                    component.autoTips.SetActive(false);
                    HideCountDown();
                    CloseCountDown();
                    component.againBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -29);
                }
                else
                {
                    component.nextBtn.SetActive(true);
                    component.autoTips.SetActive(true);
                    if (data.dungeonInfo != null && CheckNextBtn(data.dungeonInfo.Type))
                    {
                        ShowCountDown();
                    }
                    // With a next level available, the retry button moves left to make room for
                    // the next button.
                    component.againBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-127, -29);
                }
                // Free attempts take priority, and both branches also require challengeTimes under
                // the table's cap.
                if (mat.times > 0 && mat.challengeTimes < mat.db.BaseChallengeMax)
                {
                    component.free.gameObject.SetActive(true);
                    component.againCost.gameObject.SetActive(false);
                    component.nextCost.gameObject.SetActive(false);
                    component.buttons.SetActive(true);
                    // The free count turns red once times reaches BaseAddMax. Example: 3 free of 3
                    // with BaseAddMax 3 shows "3/" then a red "3".
                    var colorRet = mat.times >= mat.db.BaseAddMax ? "#c74834" : "#FFFFFF";
                    component.freeTxt.text = $"{Singleton<Lang>.Ins.Get("剩余免费次数")}{mat.times}/<color={colorRet}>{mat.db.BaseFree}</color>";
                }
                else if (ManagedSingleton<BagData>.Ins.GetBagItemCount(mat.costId) >= mat.costNum && mat.challengeTimes < mat.db.BaseChallengeMax)
                {
                    component.free.gameObject.SetActive(false);
                    component.againCost.gameObject.SetActive(true);
                    component.nextCost.gameObject.SetActive(true);
                    component.buttons.SetActive(true);
                    // Shows owned versus needed, e.g. 2 owned and 1 needed gives "2/1"; the same
                    // text and icon go on both cost labels.
                    component.againCostNum.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(mat.costId)}/{mat.costNum}";
                    component.nextCostNum.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(mat.costId)}/{mat.costNum}";
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(mat.costId).icon, component.againCostIcon);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(mat.costId).icon, component.nextCostIcon);
                }
                else
                {
                    // With no free attempt and too few cost items, or with the cap reached, all
                    // buttons are hidden and the window quits by itself after the countdown.
                    component.free.gameObject.SetActive(false);
                    component.buttons.SetActive(false);
                    component.autoTips.SetActive(false);
                    HideCountDown();
                    CloseCountDown();
                }
            }
            // Prizes are loaded in every branch, including the isOver case.
            LoadPrizeItem(prize, component.prizeGroup.transform);
        }

        /// <summary>
        /// Layout children of dungeon_group, indexed by SetDungeonGroup.
        /// </summary>
        GameObject[] dungeonGroups;
        /// <summary>
        /// Fills the boss layout shared by the Gold and God dungeons; data.level is the boss level
        /// reached and selects the prize list.
        /// </summary>
        private void OnShowRingInfo()
        {
            var bossInfo = data.dungeonInfo as BossDungeonInfoBase;
            var myLevel = data.level;
            component.titleImgNameT.text = Singleton<Lang>.Ins.DBGet(bossInfo.db.BaseName);
            component.bossTitle.text = Singleton<Lang>.Ins.Get("本次记录");
            component.bossLvTxt.text = "Boss Lv";
            component.bossLvValue.text = myLevel.ToString();
            component.maxLvTxt.text = string.Format(Singleton<Lang>.Ins.Get("最佳记录"), bossInfo.GetLayer());
            component.bossPrizeTxt.text = Singleton<Lang>.Ins.Get("本次伤害奖励");
            // The retry button is shown if the player has enough cost items, or still has a free
            // attempt under the challenge cap.
            component.bossAgainBtn.gameObject.SetActive(ManagedSingleton<BagData>.Ins.GetBagItemCount(bossInfo.costId) >= bossInfo.costNum
                || (bossInfo.times > 0 && bossInfo.challengeTimes < bossInfo.db.BaseChallengeMax));
            // The free count turns red once times reaches BaseAddMax.
            var bossAgainTimes = bossInfo.times >= bossInfo.db.BaseAddMax ? "#c74834" : "#FFFFFF";
            if (bossInfo.times > 0 && bossInfo.challengeTimes < bossInfo.db.BaseChallengeMax)
            {
                component.BossAgainBtnAgainBtnTxtT.transform.position.Set(0, -1.4f, 0);
                // With a free attempt available, the label shows the free count instead of an item
                // cost.
                component.AgainCostAgainCostNumT.text = $"{Singleton<Lang>.Ins.Get("剩余免费次数")}{bossInfo.times}/<color={bossAgainTimes}>{bossInfo.db.BaseFree}</color>";
            }
            else
            {
                component.BossAgainBtnAgainBtnTxtT.transform.position.Set(21, -1.4f, 0);
                component.AgainCostAgainCostNumT.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(bossInfo.costId)}/{bossInfo.costNum}";
            }
            // The cost icon is shown only when no free attempt applies, which is the exact
            // negation of the condition above.
            component.AgainCostAgainCostIconI.gameObject.SetActive(bossInfo.times <= 0 || !(bossInfo.challengeTimes < bossInfo.db.BaseChallengeMax));
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(bossInfo.costId).icon, component.AgainCostAgainCostIconI);
            LoadPrizeItem(bossInfo.GetPrizeList(myLevel), component.bossPrizeGroup.transform);
        }

        /// <summary>
        /// Looks up the current awaken stage, then the mountain entry named by that stage's
        /// dungeonId, and joins both names for the title.
        /// </summary>
        private void OnShowAwakenDungeon()
        {
            AwakenStageDB awakenStageDb = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
            LoadTex2d(UIAssetDefine.AtLoadAwaken + awakenStageDb.titleBg, component.stage_bg_img);
            LoadTex2d(UIAssetDefine.AtLoadAwaken + awakenStageDb.titleIcon, component.stage_icon_img);
            LoadTex2d(UIAssetDefine.AtLoadAwaken + awakenStageDb.titleNameBg, component.stage_name_bg_img);
            component.stage_name_txt.text = Singleton<Lang>.Ins.DBGet(awakenStageDb.titleColorName);
            AwakenMountainDB awakenMountainDB = DB.Get<AwakenMountainDB>(awakenStageDb.dungeonId);
            component.name_txt.text = Singleton<Lang>.Ins.DBGet(awakenMountainDB.name) + " " + Singleton<Lang>.Ins.DBGet(awakenStageDb.titleName);
        }

        void OnShowArenaInfo()
        {
            component.playerName.text = GlobalModule.SelfData.Name;

            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.headIcon);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.kuang);

            // The score icon comes from the item table entry for id 204.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.scoreIcon);
            // Shows the current score followed by the change from this fight in green.
            component.scoreTxt.text = string.Format("{0}（<color=#35E228>+{1}</color>）", ManagedSingleton<ArenaData>.Ins.Score, ManagedSingleton<ArenaData>.Ins.ChangeScore);
            int titleId;
            // The daily-prize row appears only when the arena holds prize items.
            if (ManagedSingleton<ArenaData>.Ins.ItemDatas.Count > 0)
            {
                component.challengeTxt.text = Singleton<Lang>.Ins.Get("每日挑战奖励：");
                component.prizeInfo.SetActive(true);
                // Remaining prized challenges are clamped at zero. Example: a limit of 5 with 7
                // challenges gives "0/5", and with 2 challenges gives "3/5".
                var todayCount = Math.Max((ManagedSingleton<ArenaData>.Ins.ArenaDB.challengePrizeCount - ManagedSingleton<ArenaData>.Ins.ChallengeTimes), 0);
                component.challengeCount.text = string.Format("{0}/{1}", todayCount, ManagedSingleton<ArenaData>.Ins.ArenaDB.challengePrizeCount);
                LoadPrizeItem(ManagedSingleton<ArenaData>.Ins.ItemDatas, component.arenaPrizeGroup.transform);
            }
            else
            {
                component.prizeInfo.SetActive(false);
            }
            // A worn title id of 0 means none, and the title icon is hidden.
            titleId = ManagedSingleton<RoleTitleData>.Ins.GetWearId();
            if (titleId != 0)
            {
                component.titleIcon.SetActive(true);
                var titleDB = DB.Get<TitleDB>(titleId);
                LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                component.titleIcon.SetActive(false);
            }
        }


        void ConquerInfo()
        {
            component.title.text = Singleton<Lang>.Ins.Get("征服玩家");
            // The tip shows the share percentage from the conquer table.
            component.tip_txt.text = string.Format(Singleton<Lang>.Ins.Get("该玩家的挂机和离线收益的{0}%将上缴于你"), ManagedSingleton<ConquerData>.Ins.db.prizePer);
            ConquerInfo info = null;
            // The rest of the method requires info to be set by one of these two status branches.
            if (ManagedSingleton<ConquerData>.Ins.NowStatus == (int)ConquerStatus.ChallengeBoss)
            {
                if (ManagedSingleton<ConquerData>.Ins.TempTarge != null)
                {
                    //临时宗主
                    info = ManagedSingleton<ConquerData>.Ins.TempTarge;
                }
                else
                {
                    info = ManagedSingleton<ConquerData>.Ins.GetOther();
                }
            }
            else if (ManagedSingleton<ConquerData>.Ins.NowStatus == (int)ConquerStatus.Bossed)
            {
                //释放
                info = ManagedSingleton<ConquerData>.Ins.GetTempBoss();
                // After a release, the tip text is replaced with the released-lord message.
                component.tip_txt.text = string.Format(Singleton<Lang>.Ins.Get("他已不再是你的宗主"));
            }
            component.name_Txt.text = info.name;
            LoadTex2d(UIConfigure.GetHeadIcon(info.headId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.FramId, this, component.HeadPhotoKuangI);
            // A WearId of 0 means the target wears no title.
            if (info.WearId != 0)
            {
                component.HeadBgTitleIconI.gameObject.SetActive(true);
                var titleDB = DB.Get<TitleDB>(info.WearId);
                LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.HeadBgTitleIconI);
                component.TitleIconTitle_TxtT.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                component.TitleIconTitle_TxtT.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                component.HeadBgTitleIconI.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Hides every pooled item, then fills one slot per entry, cloning the template when the
        /// pool is short. Example: a pool of 3 and 5 prizes clones 2 more, and a later call with 2
        /// prizes leaves slots 2 to 4 hidden. itemDatas must not be null.
        /// </summary>
        void LoadPrizeItem(List<CommonItemData> itemDatas, Transform parent)
        {
            foreach (var item in prizePool)
            {
                item.gameObject.SetActive(false);
            }
            for (int i = 0; i < itemDatas.Count; i++)
            {
                if (prizePool.Count <= i)
                {
                    GameObject obj = GameObject.Instantiate(component.prizeItem.gameObject, parent);
                    prizePool.Add(obj);
                }
                // The pool is shared between groups, so each used item is moved under this call's
                // parent.
                prizePool[i].transform.SetParent(parent);
                prizePool[i].gameObject.SetActive(true);
                // The frame image follows the item quality, and the icon goes on the PrizeIcon
                // child.
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDatas[i].ItemBaseDB.quality), prizePool[i].transform.GetComponent<Image>());
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDatas[i].ItemBaseDB.icon, prizePool[i].transform.Find("PrizeIcon").GetComponent<Image>());
                prizePool[i].transform.Find("PrizeNum").GetComponent<Text>().text = itemDatas[i].GetNumStr();
                var jieTxt = prizePool[i].transform.Find("QuaTxt").GetComponent<Text>();
                // The QuaTxt label is shown only when the item has a JieLevel string.
                if (!string.IsNullOrEmpty(itemDatas[i].JieLevel))
                {
                    jieTxt.text = UIConfigure.NumToSprite(itemDatas[i].JieLevel, itemDatas[i].ItemBaseDB.quality);
                    jieTxt.gameObject.SetActive(true);
                }
                else
                {
                    jieTxt.gameObject.SetActive(false);
                }
                // Plays the prize effect on every shown slot each time the list is loaded.
                EffectUtils.PlayEffect(2100009, prizePool[i].transform);
            }
        }

        /// <summary>
        /// Victory effect handle from PlayEffect, released in OnHide.
        /// </summary>
        Effect effect = null;
        private int systemId;
        private Data data;
        /// <summary>
        /// Seconds before auto-next goes to the next level; the first tick shows 4 because
        /// OnTimerCd decrements before it displays.
        /// </summary>
        private readonly int timer = 5;
        /// <summary>
        /// Seconds before the automatic quit; the first tick shows 9.
        /// </summary>
        private readonly int OutTimer = 10;
        /// <summary>
        /// Scrolling ranking list used only by the GodsFight layout.
        /// </summary>
        private UIExtern.LoopScrollCellList RankGroup;

        void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effect.transform);
        }

        /// <summary>
        /// Inside an instance zone, this re-enables fighting on the main view, runs the quit
        /// callback, stops auto-next and leaves the dungeon. The follow-up is deferred until
        /// Scene_Inited fires. This branch does not call Close; the Dungeon_Leave watch from
        /// OnRegister closes the window when that event is raised.
        /// </summary>
        void OnQuit()
        {
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false, true);
                data.quitAC?.Invoke();
                Timer.Clear(OnTimerCd);
                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                switch (data.type)
                {
                    case (int)DungeonType.WUXING:
                        // Wuxing reopens its system with systemId as both arguments unless a
                        // forced guide is running, then resumes the queued windows in a second
                        // handler.
                        Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(HotUpdate.Event.CoreEventCode.Scene_Inited, () =>
                        {
                            if (!Singleton<GuideMgr>.Ins.IsForceGuideing)
                            {
                                SystemId.Open(systemId, systemId);
                            }
                        }, 1);
                        Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(HotUpdate.Event.CoreEventCode.Scene_Inited, () =>
                        {
                            Singleton<QueueWindowModule>.Ins.Resume();
                        }, 1);
                        break;
                    case (int)DungeonType.GOD_PROTECT:
                    case (int)DungeonType.GODSFIGHT:
                        // God-protect and GodsFight only resume the queued windows and open no
                        // system.
                        Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(HotUpdate.Event.CoreEventCode.Scene_Inited, () =>
                        {
                            Singleton<QueueWindowModule>.Ins.Resume();
                        }, 1);
                        break;
                    default:
                        Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(HotUpdate.Event.CoreEventCode.Scene_Inited, () =>
                        {
                            // Other dungeon types reopen the system with the dungeon type from
                            // data, then resume the queue.
                            SystemId.Open(systemId, data.type);
                            Singleton<QueueWindowModule>.Ins.Resume();
                        }, 1);
                        break;
                }
            }
            else
            {
                // Outside an instance, there is nothing to leave, so the window resumes the queue
                // and closes.
                Singleton<QueueWindowModule>.Ins.Resume();
                Close();
            }
        }

        void OnAgainChallenge()
        {
            // The caller's retry callback runs before the window closes.
            data.aganstAC?.Invoke();
            Close();
        }

        /// <summary>
        /// Reached from both next buttons and from the expired auto-next countdown.
        /// </summary>
        void OnGoNextLevel()
        {
            data.nextAC?.Invoke();
            Close();
        }

        void BossGoRefresh()
        {
            // The boss retry sends its own enter request instead of using data.aganstAC.
            BaseRequester<GodProtectDungeonRequester>.Ins.RequestEnter();
            Close();
        }

        /// <summary>
        /// Linear search of the auto-next list for the dungeon type; needs active to be loaded.
        /// </summary>
        bool CheckNextBtn(long type)
        {
            for (int i = 0; i < active.Length; i++)
            {
                if (type == active[i])
                {
                    return true;
                }
            }
            return false;
        }

        void AutoChooseChange()
        {
            // The checkbox image's active state is the toggle's state, read before it is flipped.
            var ret = component.autoSelectImg.IsActive();
            component.autoSelectImg.gameObject.SetActive(!ret);
            // Turning it off removes this type from the setting and stops the countdown; turning
            // it on adds the type and starts a fresh 5-second countdown.
            if (ret)
            {
                SetAutoBtnStatusfalse();
            }
            else
            {
                SetAutoBtnStatusOK();
            }

            if (!ret)
            {
                ShowCountDown();
            }
            else
            {
                HideCountDown();
            }
        }

        /// <summary>
        /// Zeroes the first entry equal to the current type in place and saves the array, keeping
        /// its length so SetAutoBtnStatusOK can reuse the slot.
        /// </summary>
        void SetAutoBtnStatusfalse()
        {
            for (int i = 0; i < active.Length; i++)
            {
                if (active[i] == data.dungeonInfo.Type)
                {
                    active[i] = 0;
                    break;
                }
            }
            ManagedSingleton<SettingData>.Ins.Set(SettingType.AutoNextBtn, active);
        }
        /// <summary>
        /// Puts the current type into the first 0 slot, or appends it, and saves the result.
        /// Example: [3,0,7] becomes [3,5,7] for type 5, and [3,7] becomes [3,7,5].
        /// </summary>
        void SetAutoBtnStatusOK()
        {
            var isHave = false;
            var actives = active.ToList();
            for (int i = 0; i < actives.Count; i++)
            {
                if (actives[i] == 0)
                {
                    actives[i] = data.dungeonInfo.Type;
                    isHave = true;
                    break;
                }
            }
            if (!isHave)
            {
                actives.Add(data.dungeonInfo.Type);
            }

            ManagedSingleton<SettingData>.Ins.Set(SettingType.AutoNextBtn, actives.ToArray());
        }

        /// <summary>
        /// Calls the tick once at once, so the label updates without waiting a second, then repeats
        /// it every second.
        /// </summary>
        void ShowCountDown()
        {
            NowTime = timer;
            OnTimerCd();
            Timer.Loop(1, OnTimerCd);
        }

        /// <summary>
        /// Same pattern as ShowCountDown, for the automatic quit.
        /// </summary>
        void CloseCountDown()
        {
            QuiTime = OutTimer;
            OnTimerQuit();
            Timer.Loop(1, OnTimerQuit);
        }

        void OnTimerQuit()
        {
            QuiTime--;
            // When it reaches zero, the timer stops before OnQuit, so a quit runs only once.
            if (QuiTime <= 0)
            {
                Timer.Clear(OnTimerQuit);
                OnQuit();
            }
            else
            {
                // Until then, the close hint shows the seconds left.
                component.quitTxt.text = string.Format(Singleton<Lang>.Ins.Get("{0}秒后自动关闭界面"), QuiTime);
            }
        }


        void OnTimerCd()
        {
            NowTime--;
            // When it reaches zero, the timer stops and the window moves on through the same path
            // as the next button.
            if (NowTime <= 0)
            {
                Timer.Clear(OnTimerCd);
                OnGoNextLevel();
            }
            else
            {
                // The climb layout has its own next button, so the label is chosen by systemId.
                if (systemId == (int)OpenId.ClimbGame)
                {
                    component.climbNextBtnTxt.text = $"{Singleton<Lang>.Ins.Get("下一关")}({NowTime}s)";
                }
                else
                {
                    component.nextBtnTxt.text = $"{Singleton<Lang>.Ins.Get("下一关")}({NowTime}s)";
                }
            }
        }


        /// <summary>
        /// Restores the plain "next level" label and stops only the auto-next timer; the quit
        /// countdown keeps running.
        /// </summary>
        void HideCountDown()
        {

            if (systemId == (int)OpenId.ClimbGame)
            {
                component.climbNextBtnTxt.text = Singleton<Lang>.Ins.Get("下一关");
            }
            else
            {
                component.nextBtnTxt.text = Singleton<Lang>.Ins.Get("下一关");
            }
            Timer.Clear(OnTimerCd);
        }
        /// <summary>
        /// Input handed to SwitchView. The concrete dungeonInfo type has to match the layout chosen
        /// by systemId, level is the boss level for the ring view, and type selects the OnQuit
        /// follow-up.
        /// </summary>
        public class Data
        {
            public IDungeonInfo dungeonInfo;
            public int level;
            public int type;
            public HeroId heroId;

            /// <summary>
            /// Callbacks for the next-level, retry and quit actions; each is optional and invoked
            /// with a null check.
            /// </summary>
            public Action nextAC;
            public Action aganstAC;
            public Action quitAC;
        }
    }
}
