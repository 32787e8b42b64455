/*
 * Drives the climb-tower selection screen for dungeon 15: it shows the three-actor fight team,
 * three assist slots, god-protect blessing, per-layer restrictions, a scrolling tower of layers
 * with a reward preview, and the challenge, auto-deploy and fast-kill buttons. SwitchView fetches
 * the ClimbDungeonInfo into climbDungeon and then runs InitView, whose Refresh methods all read
 * that shared field. OnInited must run before any of them, because it builds the component, the
 * actor slot items and the click handlers. Events registered in OnRegister re-run single refresh
 * methods, and the dungeon's own dynamic event re-fetches climbDungeon and redraws everything.
 */
using UnityEngine;
using HotUpdate.UI;
using System.Collections.Generic;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;
using System.Linq;

namespace HotUpdate.Play
{
    public class DungeonClimbSelectWindow : DoWindow
    {
        /// <summary>
        /// Generated wrapper for the prefab's child widgets; created in OnInited and read by every
        /// refresh method.
        /// </summary>
        DungeonClimbSelectComponent component;
        /// <summary>
        /// Pool of restriction rows cloned from limitItemObj; rows are hidden and reused rather
        /// than destroyed between refreshes.
        /// </summary>
        List<Transform> limitItems = new List<Transform>();
        /// <summary>
        /// One slot item per child of actorTeam, indexed by team cell, so index i matches
        /// actorInfos[i] from GetActorsByTeam.
        /// </summary>
        TeamActorItem[] actorItems = new TeamActorItem[3];
        /// <summary>
        /// Raw transforms of the first three assistTeam children, indexed by assist cell.
        /// </summary>
        Transform[] assistActorItems = new Transform[3];
        LoopScrollCellList towerPack;
        Transform limitItemObj;
        /// <summary>
        /// Current climb dungeon state; replaced in SwitchView and RefreshAllL, so every method
        /// reads the latest layer and config through it.
        /// </summary>
        ClimbDungeonInfo climbDungeon;
        public int FightTeamId => climbDungeon.db.fightTeamId;
        /// <summary>
        /// Shared scratch value that ComputePower overwrites; callers compare it to the player's
        /// power straight after each call.
        /// </summary>
        BigInt power;

        public DungeonClimbSelectWindow()
        {
            LoadViewPrefab("Dungeon/DungeonClimbSelect.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Must be set before InitView below, since every refresh reads climbDungeon.
            climbDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>(15);
            component.autoMerge_Txt.text = Singleton<Lang>.Ins.Get("自动上阵");
            component.challengeMerge_Txt.text = Singleton<Lang>.Ins.Get("挑战");
            component.fastKillMerge_Txt.text = Singleton<Lang>.Ins.Get("一键秒杀");
            component.title.text = Singleton<Lang>.Ins.Get("登龙塔");
            component.txt.text = Singleton<Lang>.Ins.Get("最高层");
            InitView();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The whole window is registered as the main area.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            // Must come before everything else here, because the later lookups go through
            // component.
            component = new DungeonClimbSelectComponent(Transform);
            limitItemObj = component.conditon.transform.Find("LimitItem");
            towerPack = component.tower.GetComponent<LoopScrollCellList>();
            // The tower list builds one DungeonLayerItem per visible cell and passes this window
            // as its owner.
            towerPack.SetItemLogicDelegate(() =>
            {
                return new DungeonLayerItem(this);
            });

            // One TeamActorItem per child of actorTeam; the array holds three entries, matching
            // the three cells GetActorsByTeam returns.
            for (int i = 0; i < component.actorTeam.transform.childCount; i++)
            {
                Transform actor = component.actorTeam.transform.GetChild(i);
                GameObjectUtil.SetActive(actor, true);
                actorItems[i] = new TeamActorItem(actor, this);
            }
            // Only the first three assist children are used, matching the three entries read in
            // RefreshAssist.
            for (int i = 0; i < 3; i++)
            {
                assistActorItems[i] = component.assistTeam.transform.GetChild(i);
            }
            InitClickEvent();
        }

        /// <summary>
        /// Stretches the tower list's height so it fills the screen from its anchor to the top safe
        /// area.
        /// </summary>
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform trans = component.tower.transform as RectTransform;
            Vector2 size = trans.sizeDelta;
            float screenHeight = RectTransform.rect.height;
            // Height is half the screen, minus the anchor offset, plus topHeight; e.g. a 1920
            // screen, anchoredPosition.y 200 and topHeight 100 give 960 - 200 + 100 = 860.
            size.y = screenHeight / 2 - trans.anchoredPosition.y+ topHeight;
            trans.sizeDelta = size;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.prizeTxt.text = Singleton<Lang>.Ins.Get("奖励预览");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule eventModule = Singleton<EventModule>.Ins;
            // Each watch below is matched by a RemoveEvent with the same handler in OnUnRegister,
            // and the two lists must be kept in step.
            eventModule.WatchEvent(EventId.Actor_AddMember_OK, OnActorAddMember);
            eventModule.WatchEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            eventModule.WatchEvent(EventId.WeaponSpirit_PutOnOk, OnWeaponSpiritPutOnOk);
            eventModule.WatchEvent(EventId.God_Protect_Together_Change, OnGodProtectChange);
            eventModule.WatchEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange);
            eventModule.WatchEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist);
            eventModule.WatchEvent(EventId.Actor_Assist_Up_Down, RefreshAssist);
            // The key is built from the same id 15 that SwitchView passes to GetDungeonInfo, so
            // only this dungeon's updates trigger a full redraw.
            eventModule.WatchEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, 15), RefreshAllL);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule eventModule = Singleton<EventModule>.Ins;
            eventModule.RemoveEvent(EventId.Actor_AddMember_OK, OnActorAddMember);
            eventModule.RemoveEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            eventModule.RemoveEvent(EventId.WeaponSpirit_PutOnOk, OnWeaponSpiritPutOnOk);
            eventModule.RemoveEvent(EventId.God_Protect_Together_Change, OnGodProtectChange);
            eventModule.RemoveEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange);
            eventModule.RemoveEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist);
            eventModule.RemoveEvent(EventId.Actor_Assist_Up_Down, RefreshAssist);
            // The dynamic key is rebuilt here so that it equals the one watched in OnRegister.
            eventModule.RemoveEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, 15), RefreshAllL);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clears the pooled layer cells and releases the actor slots so the next SwitchView
            // starts from fresh data.
            towerPack.Clear(true);

            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].Release();
            }
        }

        protected override void Close()
        {
            base.Close();
            // Refreshes the entry window underneath, if it is showing, so it reflects any progress
            // made here.
            Singleton<WindowManager>.Ins.GetShowed<DungeonWuxingEnterWindow>()?.Refresh();
        }

        private void InitClickEvent()
        {
            component.quitBtn.OnClickEvent = Close;
            component.challengeBtn.OnClickEvent = OnBtnChallenge;
            component.autoWearBtn.OnClickEvent = OnAutoPutOn;
            component.infoBtn.OnClickEvent= OnOpenRulePop;
            component.godBless.OnClickEvent = OnOpenGodProtectPop;
            // Fast kill reacts on press-down, unlike the other buttons, which use OnClickEvent.
            component.fastKillBtn.OnClickDownEvent = OnFastBtn;
        }

        /// <summary>
        /// The order matters: SetChallengeBtn runs after RefreshTower so that at max layer it can
        /// hide the prize preview that RefreshTower may have shown. RefreshAssist also re-runs
        /// RefreshWearBtn at the end.
        /// </summary>
        private void InitView()
        {
            RefreshTeam();
            RefreshTower();
            RefreshGodProtect();
            RefreshLimit();
            RefreshWearBtn();
            RefreshLeader();
            SetFastBtn();
            SetChallengeBtn();
            RefreshAssist();
        }

        private void SetChallengeBtn()
        {
            // The else branch leaves prizePreview alone, so its visibility stays as RefreshTower
            // set it.
            if (climbDungeon.IsMaxLayer)
            {
                GameObjectUtil.SetActive(component.lvMaxImg, true);
                GameObjectUtil.SetActive(component.prizePreview, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.lvMaxImg, false);
            }
        }

        private void RefreshLeader()
        {
            // GetLeaderCell returns a cell index; exactly the matching slot gets the leader mark
            // and the others are cleared.
            int leaderCell = ManagedSingleton<ActorData>.Ins.GetLeaderCell(climbDungeon.db.fightTeamId);
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].SetLeader(leaderCell == i);
            }
        }

        private void RefreshTeam()
        {
            ActorInfo[] actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(climbDungeon.db.fightTeamId);
            for (int i = 0; i < actorItems.Length; i++)
            {
                // Entries of actorInfos may be null for empty cells; the slot item receives them
                // as they are, with OnClickActor as its tap handler.
                actorItems[i].SetData(actorInfos[i], climbDungeon.db.fightTeamId, i, OnClickActor, 0);
            }
        }

        private void RefreshTower()
        {
            List<ClimbMountainDB> dbs = climbDungeon.allDB;
            // Start index is the count minus the current layer; e.g. 100 configs at layer 30 focus
            // cell 70, centred.
            towerPack.OnlySetData(dbs, dbs.Count - climbDungeon.Layer, Alignment.Center);
            if (climbDungeon.IsMaxLayer)
            {
                // At the top layer the list is scrolled back to cell 0 and aligned to the top
                // instead.
                towerPack.MoveToCell(0, Alignment.Top);
            }
            int prizeId = 0;
            int prizeNum = 0;
            ClimbMountainDB _config = null;
            bool existPrize = false;
            // Scans allDB from its last index backwards and stops at the first config that is
            // flagged for preview and whose layer is at or above the current layer.
            for (int i = dbs.Count - 1; i >= 0; i--)
            {
                _config = dbs[i];
                if (_config.isPreview && _config.layer >= climbDungeon.Layer)
                {
                    existPrize = true;
                    // Item rewards take priority; only when PRIZE_ItemStruct is null is the first
                    // currency entry used. Only the first pair of either dictionary is shown.
                    if (_config.PRIZE_ItemStruct != null)
                    {
                        prizeId = _config.PRIZE_ItemStruct.First().Key;
                        prizeNum = _config.PRIZE_ItemStruct.First().Value;
                    }
                    else
                    {
                        prizeId = _config.PRIZE_CurrencyStruct1.First().Key;
                        prizeNum = _config.PRIZE_CurrencyStruct1.First().Value;
                    }
                    break;
                }
            }

            GameObjectUtil.SetActive(component.prizePreview, existPrize);
            if (existPrize)
            {
                var itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId);
                component.prizePreview.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(prizeId); };
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(itemBaseDB.quality), component.prizeBg);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.prizeIcon);
                component.prizeNum.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(prizeId, prizeNum);
                // _config still holds the matched config after the break, so its layer number
                // labels the preview.
                component.prizeLayerTxt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}层"), _config.layer);
            }
        }

        private void RefreshGodProtect()
        {
            GodProtectTeamInfo godProtectTeamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(climbDungeon.db.fightTeamId);
            // A TogetherId of 0 is treated the same as no team info: the add button shows and the
            // blessing visuals are hidden.
            if (godProtectTeamInfo != null && godProtectTeamInfo.TogetherId != 0)
            {
                GameObjectUtil.SetActive(component.addBtn, false);
                GameObjectUtil.SetActive(component.blessAttr, true);
                GameObjectUtil.SetActive(component.blessIma, true);
                GameObjectUtil.SetActive(component.blessBg, true);
                GodProtectInfo godProtectInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(godProtectTeamInfo.TogetherId);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingBg(godProtectInfo.GodProtectDB.wuxing), component.blessBg);
                UIConfigure.SetWuXingIcon(godProtectInfo.GodProtectDB.wuxing, this, component.blessAttr);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + godProtectInfo.GodProtectDB.itemicon, component.blessIma);
            }
            else
            {
                GameObjectUtil.SetActive(component.addBtn, true);
                GameObjectUtil.SetActive(component.blessAttr, false);
                GameObjectUtil.SetActive(component.blessIma, false);
                GameObjectUtil.SetActive(component.blessBg, false);
            }
            // This check runs after the branch above and overrides it: on layers that forbid
            // special spells, the blessing visuals are hidden and the add button is shown, even
            // when a blessing is equipped.
            GameObjectUtil.SetActive(component.blessLimit, climbDungeon.db.forbidSpecialSpell);
            if (climbDungeon.db.forbidSpecialSpell)
            {
                GameObjectUtil.SetActive(component.blessAttr, false);
                GameObjectUtil.SetActive(component.addBtn, true);
                GameObjectUtil.SetActive(component.blessIma, false);
                GameObjectUtil.SetActive(component.blessBg, false);
            }
        }

        private void RefreshLimit()
        {
            // Hides every pooled row first, so rows from a previous layer that have no matching
            // restriction now stay hidden.
            foreach (var item in limitItems)
            {
                GameObjectUtil.SetActive(item.gameObject, false);
            }
            // index counts only the rows actually shown, so the active restrictions fill rows 0,
            // 1, 2 and so on without gaps.
            int index = 0;
            // Only the first entry of BaseForbidRace is checked; a zero means there is no race
            // restriction. The race icon badge is shown or hidden with it.
            if (climbDungeon.db.BaseForbidRace[0] != 0)
            {
                LoadLimitItem(index, string.Format(Singleton<Lang>.Ins.Get("无法使用{0}职业"), Singleton<Lang>.Ins.DBGet(DB.Get<RaceDB>(climbDungeon.db.BaseForbidRace[0]).name)));
                GameObjectUtil.SetActive((component.raceBg).gameObject, true);
                UIConfigure.SetRaceIcon(climbDungeon.db.BaseForbidRace[0], this, component.raceIma);
                index++;
            }
            else
            {
                GameObjectUtil.SetActive((component.raceBg).gameObject, false);
            }
            if (climbDungeon.db.forbidWuxing != 0)
            {
                LoadLimitItem(index, string.Format(Singleton<Lang>.Ins.Get("无法使用{0}属性的古神"), WuXing.GetNameByWuxing(climbDungeon.db.forbidWuxing)));
                index++;
            }
            if (climbDungeon.db.forbidSpecialSpell)
            {
                LoadLimitItem(index, Singleton<Lang>.Ins.Get("无法使用神佑技能"));
                index++;
            }
            // Unlike the other checks, this one treats 0 as a real spell type; only negative
            // values disable the restriction.
            if (climbDungeon.db.forbidSpellType >= 0)
            {
                LoadLimitItem(index, string.Format(Singleton<Lang>.Ins.Get("无法使用{0}技能"), climbDungeon.db.forbidSpellType));
                index++;
            }
            if (climbDungeon.db.actorChangeCd != 0)
            {
                LoadLimitItem(index, string.Format(Singleton<Lang>.Ins.Get("切换演员的冷却时间增加{0}秒"), climbDungeon.db.actorChangeCd));
                index++;
            }
            if (climbDungeon.db.forbidPetSpell)
            {
                LoadLimitItem(index, Singleton<Lang>.Ins.Get("无法使用宠物技能"));
                index++;
            }
        }

        private void LoadLimitItem(int index, string text)
        {
            // Because callers step index by one, at most one new row is cloned per call; e.g. with
            // two pooled rows, index 2 clones a third.
            if (index > limitItems.Count - 1)
            {
                Transform limitItem = Object.Instantiate(limitItemObj, component.limitGroup.transform);
                limitItems.Add(limitItem);
            }
            GameObjectUtil.SetActive(limitItems[index].gameObject, true);
            // Each row needs a child named "Txt" that has a Text component.
            limitItems[index].Find("Txt").GetComponent<Text>().text = text;
        }

        /// <summary>
        /// Decides whether the auto-deploy button is active or grayed; it is hidden entirely at max
        /// layer.
        /// </summary>
        private void RefreshWearBtn()
        {
            if (climbDungeon.IsMaxLayer)
            {
                GameObjectUtil.SetActive(component.autoWearBtn, false);
                return;
            }
            // Resets the button to active and shows hD; the checks below are the only path that
            // grays it.
            component.autoWearBtn.SetDefault();
            GameObjectUtil.SetActive(component.hD, true);
            // The button is grayed only when CheckIsMaxTeamGroup is true,
            // CheckIsMaxAssistTeamGroup is false, and either GetMaxGodProtectInfo(0) returns null
            // or its Id equals the team's TogetherId. Race and wuxing limits are the same ones
            // passed to OnAutoPutOn and OnClickActor.
            if (ManagedSingleton<EquipData>.Ins.CheckIsMaxTeamGroup(climbDungeon.db.fightTeamId, 0, new int[1] { climbDungeon.db.BaseForbidRace[0] }, climbDungeon.db.forbidWuxing)
                && !ManagedSingleton<ActorData>.Ins.CheckIsMaxAssistTeamGroup(climbDungeon.db.fightTeamId))
            {
                GodProtectTeamInfo godProtectTeamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(climbDungeon.db.fightTeamId);
                GodProtectInfo godProtect = ManagedSingleton<GodProtectAbsData>.Ins.GetMaxGodProtectInfo(0);
                if (godProtect == null || (godProtectTeamInfo != null && godProtect.Id == godProtectTeamInfo.TogetherId))
                {
                    component.autoWearBtn.SetGray(false);
                    GameObjectUtil.SetActive(component.hD, false);
                }
            }
        }

        private void OnAutoPutOn()
        {
            // The gray state set by RefreshWearBtn doubles as the guard against running
            // auto-deploy.
            if (component.autoWearBtn.IsGray)
            {
                return;
            }
            List<int> itemIds = ManagedSingleton<ActorModule>.Ins.AutoPutOn(climbDungeon.db.fightTeamId, 0, new int[1] { climbDungeon.db.BaseForbidRace[0] }, climbDungeon.db.forbidWuxing);
            // Read after AutoPutOn, so this is the team as it stands after the deploy call.
            ActorInfo[] actors = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(climbDungeon.db.fightTeamId);
            int lastLeader = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.ClimbLeaderSet);
            // -1 means no saved leader; DungeonEnter saves the leader cell under this key before
            // each challenge.
            if (lastLeader != -1)
            {
                if (actors.All(item => item == null))
                {
                    // The saved leader is re-sent only when every cell is still empty after the
                    // deploy call.
                    BaseRequester<ActorRequester>.Ins.OnActorLeaderSet(climbDungeon.db.fightTeamId, lastLeader);
                }
            }
            // The item ids returned by AutoPutOn go on to the assist deployment.
            ManagedSingleton<ActorData>.Ins.FastPutOnAssistActor(itemIds, climbDungeon.db.fightTeamId);
        }

        private void OnActorAddMember(object data)
        {
            // The event payload is the team cell index of the slot that changed.
            int cell = (int)data;
            actorItems[cell].RefreshActor();
            actorItems[cell].PlayEffect();
            RefreshWearBtn();
        }

        /// <summary>
        /// Guards run in order: top layer, already in an instance, main scene still transitioning,
        /// then at least one deployed actor. Only when all pass does the team check go ahead, with
        /// DungeonEnter as its continuation.
        /// </summary>
        void OnBtnChallenge()
        {
            if (climbDungeon.IsMaxLayer)
            {
                TipsUtils.OpenTips("已通过最高层");
                return;
            }
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中");
                return;
            }
            if (LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }
            ActorInfo[] actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(climbDungeon.db.fightTeamId);
            bool actorExist = false;
            foreach (ActorInfo actorInfo in actorInfos)
            {
                if (actorInfo != null)
                {
                    actorExist = true;
                    break;
                }
            }
            if (!actorExist)
            {
                TipsUtils.OpenLangTips("请先上阵古神");
                return;
            }
            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(DungeonEnter);
        }

        void DungeonEnter()
        {
            // Stores the current leader cell so that OnAutoPutOn can restore it later; it is saved
            // before the enter request is sent.
            ManagedSingleton<SettingData>.Ins.Set(SettingType.ClimbLeaderSet, ManagedSingleton<ActorData>.Ins.GetLeaderCell(climbDungeon.db.fightTeamId), true);
            BaseRequester<CilmbDungeonRequester>.Ins.DungeonEnter(climbDungeon.Layer);
        }

        private void OpenItemPop(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }

        void OnClickActor(int cell)
        {
            // The popup gets the same race and wuxing limits that auto-deploy uses, so manual
            // picks follow the layer's restrictions.
            Singleton<WindowManager>.Ins.Open<DungeonActorPopWindow>(UIRootType.PopUI, new DungeonActorPopWindow.Data { cell = cell, teamId = climbDungeon.db.fightTeamId, 
                exaltWuxing = 0,
                limitRace = new int[1] { climbDungeon.db.BaseForbidRace[0]},
                limitWuxing = climbDungeon.db.forbidWuxing
            });
        }

        private void OnWeaponSpiritPutOnOk(object data)
        {
            // The payload is an actor id, not a cell; the loop finds which of the three cells
            // holds that actor.
            int actorId = (int)data;
            for (int i = 0; i < 3; i++)
            {
                // The team is fetched again on each pass; the first matching cell is updated and
                // the loop exits.
                ActorInfo actorInfo = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(climbDungeon.db.fightTeamId)[i];
                if (actorInfo != null && actorInfo.db.id == actorId)
                {
                    ItemEntity spiritEntity = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actorInfo.db.id);
                    actorItems[i].InitWeaponSpirit(spiritEntity);
                    return;
                }
            }
        }

        private void DungeonDailyUpdate(object data)
        {
        }

        private void OnGodProtectChange(object data)
        {
            // The payload is a team id; changes to other teams are ignored.
            if ((int)data == climbDungeon.db.fightTeamId)
            {
                RefreshGodProtect();
                RefreshWearBtn();
                // The effect plays only when a blessing is now equipped, not when one is removed.
                if (ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(climbDungeon.db.fightTeamId).TogetherId != 0)
                {
                    EffectUtils.PlayEffect(2100043, component.godBless.transform, Vector2.zero);
                }
            }
        }

        private void RefreshAssist()
        {
            // Draws all three assist cells, then re-checks the auto-deploy button, since assist
            // changes feed into its gray condition.
            ActorInfo[] assistActorInfos = ManagedSingleton<ActorData>.Ins.GetAssistActorsByTeam(climbDungeon.db.fightTeamId);
            for (int i = 0; i < 3; i++)
            {
                InitAssistView(i, assistActorInfos[i]);
            }
            RefreshWearBtn();
        }

        private void InitAssistView(int cell, ActorInfo actorInfo)
        {
            Transform trans = assistActorItems[cell];
            GameObject ui = trans.Find("Ui").gameObject;
            Transform actor = trans.Find("Actor");
            // Copies cell so that the closure keeps this slot's index.
            int idx = cell;
            // The handler is assigned, not added, so repeated refreshes replace it rather than
            // stacking handlers.
            trans.GetComponent<S3Button>().OnClickEvent = () => { OnClickAssistAdd(idx); };
            if (actorInfo != null)
            {
                GameObjectUtil.SetActive(ui, false);
                GameObjectUtil.SetActive(actor, true);
                Text starTxt = trans.Find("Actor/StarGrp/StarTxt").GetComponent<Text>();
                Image bg = trans.Find("Actor/Bg").GetComponent<Image>();
                Image icon = trans.Find("Actor/Icon").GetComponent<Image>();
                // A filled cell shows star count, head icon and quality background, and hides the
                // empty-slot UI.
                starTxt.text = string.Format("{0}", actorInfo.proto.Star);
                LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon, icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.db.quality), bg);
            }
            else
            {
                GameObjectUtil.SetActive(actor, false);
                GameObjectUtil.SetActive(ui, true);
                Image lockIma = trans.Find("Ui/LockIma").GetComponent<Image>();
                Text addBtn = trans.Find("Ui/AddBtn").GetComponent<Text>();
                addBtn.text = Singleton<Lang>.Ins.Get("辅助古神");
                // An empty cell shows either the lock icon or the add label, depending on whether
                // the assist system is open.
                bool isLock = !Singleton<SystemOpener>.Ins.IsOpened((int)SystemOpener.SystemIndex.Assist, false);
                GameObjectUtil.SetActive(lockIma, isLock);
                GameObjectUtil.SetActive(addBtn, !isLock);
            }
        }

        private void OnClickAssistAdd(int cell)
        {
            // Assist cells ignore taps once the top layer is reached.
            if (climbDungeon.IsMaxLayer)
            {
                return;
            }
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemOpener.SystemIndex.Assist, false))
            {
                TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip((int)SystemOpener.SystemIndex.Assist));
                return;
            }
            // Opens the assist system for this team and cell.
            TeamCell teamCell = new TeamCell(climbDungeon.db.fightTeamId, cell);
            SystemId.Open((int)SystemOpener.SystemIndex.Assist, teamCell);
        }

        private void OnOpenGodProtectPop()
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened((int)SystemOpener.SystemIndex.God_Protect, false))
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("神佑功能未开"));
                return;
            }
            // The popup opens only on layers that allow special spells; otherwise a tip explains
            // the restriction.
            if (!climbDungeon.db.forbidSpecialSpell)
            {
                Singleton<WindowManager>.Ins.Open<DungeonGodProtectPopWindow>(UIRootType.PopUI, new DungeonGodProtectPopWindow.Data { teamId = climbDungeon.db.fightTeamId });
            }
            else
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前层限制神佑上场"));
            }
        }

        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(RuleDescribeId.CLIMB_DUNGEON);
        }

        private void OnLeaderChange(object data)
        {
            int id = (int)data;
            // The payload is a team id; only this dungeon's fight team triggers a redraw.
            if (id == climbDungeon.db.fightTeamId)
            {
                RefreshLeader();
            }
        }

        /// <summary>
        /// Shows fast kill only below the top layer, when the system is open or the player has the
        /// privilege, and when MainMaxActorAttrPower is at least the power required by the current
        /// layer.
        /// </summary>
        private void SetFastBtn()
        {
            if (climbDungeon.IsMaxLayer)
            {
                GameObjectUtil.SetActive(component.fastKillBtn, false);
                return;
            }
            if (Singleton<SystemOpener>.Ins.IsOpened((int)SystemOpener.SystemIndex.Fastkill) || GlobalModule.SelfData.FastkillPrivilege)
            {
                ClimbMountainDB db = DB.Get<ClimbMountainDB>(ClimbMountainDB.GetId(climbDungeon.Layer));
                bool compute = ComputePower(db, climbDungeon.Layer);
                // If no config exists for the current layer, the button is hidden.
                if (!compute) { LogUtil.LogError("一键秒杀获取当前关卡失败，疑似循环关卡最大值问题"); GameObjectUtil.SetActive(component.fastKillBtn, false); return; }
                GameObjectUtil.SetActive(component.fastKillBtn, GlobalModule.SelfData.MainMaxActorAttrPower >= power);
            }
            else
            {
                GameObjectUtil.SetActive(component.fastKillBtn, false);
            }
        }

        private void OnFastBtn()
        {
            // Holders of the privilege get the confirmation popup; others are sent to the
            // fast-kill system screen.
            if (GlobalModule.SelfData.FastkillPrivilege)
            {
                OpenFastKillPop();
            }
            else
            {
                SystemId.Open((int)SystemOpener.SystemIndex.Fastkill);
            }
        }

        /// <summary>
        /// Finds the highest layer the player's power clears, starting from the current one.
        /// </summary>
        private void OpenFastKillPop()
        {
            int max = DB.GetAll<ClimbMountainDB>().Count;
            int maxLayer = climbDungeon.Layer;
            // Tests Layer + 1 upwards and stops at the first layer with no config or with more
            // required power than the player has, or when the config count is reached. E.g. at
            // layer 10 with power enough for 11 and 12 but not 13, maxLayer ends at 12.
            do
            {
                ClimbMountainDB db = DB.Get<ClimbMountainDB>(ClimbMountainDB.GetId(maxLayer + 1));
                bool compute = ComputePower(db, maxLayer + 1);
                if (!compute || GlobalModule.SelfData.MainMaxActorAttrPower < power)
                    break;
                maxLayer++;
            } while (maxLayer < max);
            // The result is stored on the main dungeon data for use after confirmation.
            ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLevel = maxLayer;
            string descText = null;
            // With no step taken, only the current layer is named; otherwise the text covers the
            // current layer through maxLayer, e.g. 10 to 12.
            if (maxLayer - climbDungeon.Layer == 0)
            {
                descText = string.Format(Singleton<Lang>.Ins.Get("您的战力远远超过当前关卡，可直接秒杀第{0}关"), maxLayer);
            }
            else
            {
                descText = string.Format(Singleton<Lang>.Ins.Get("您的战力远远超过当前关卡，可直接秒杀第{0}至{1}关"), (climbDungeon.Layer), maxLayer);
            }
            TipsUtils.OpenPopView(descText, GofastKill, null, Singleton<Lang>.Ins.Get("一键秒杀"), Singleton<Lang>.Ins.Get("取消"),
               Singleton<Lang>.Ins.Get("一键秒杀"), true);
        }

        private void GofastKill()
        {
            // Sends the fast-kill request and hides the button at once, so it cannot be sent twice
            // from this screen.
            BaseRequester<DungeonRequester>.Ins.FastkillGet(1);
            GameObjectUtil.SetActive(component.fastKillBtn, false);
        }

        /// <summary>
        /// 计算战力，防止Power为null
        /// </summary>
        private bool ComputePower(ClimbMountainDB db, int layer)
        {
            // A missing config returns false and leaves power unchanged; callers treat false as
            // "no further layer".
            if (db == null)
            {
                LogUtil.LogError("一键秒杀循环关卡出错，达到循环关卡最大值之外了");
                return false;
            }
            // The config power is two integers joined by "=", which become the two parts of the
            // BigInt.
            string[] powerArr = db.power.Split('=');
            // Reuses the shared BigInt after the first call, so callers must compare it before
            // calling again.
            if (power == null)
            {
                power = new BigInt(powerArr[0].ToInt(), powerArr[1].ToInt());
            }
            else
            {
                power.Set(powerArr[0].ToInt(), powerArr[1].ToInt());
            }
            return true;
        }

        private void RefreshAllL()
        {
            // Re-fetches dungeon state after the dungeon's dynamic event, then redraws the whole
            // view with it.
            climbDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>(15);
            InitView();
        }
    }
}
