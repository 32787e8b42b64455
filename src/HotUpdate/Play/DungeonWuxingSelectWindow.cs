/*
 * Drives the full-screen team setup screen for one five-element (wuxing) dungeon type before a
 * challenge. SwitchView stores the selected type's WuxingInfo, and Refresh then fills the three
 * main actor slots, three assist slots, leader marks, guardian-god bless area, auto-equip button
 * and bonus texts from the shared ActorData, EquipData and GodProtectAbsData singletons. OnInited
 * must run before SwitchView, because it builds the component and the slot arrays that every
 * refresh uses. Requests go out through the requester singletons, and the window waits for the
 * watched events, such as member added or god changed, to redraw only the parts affected. The
 * challenge path checks the team and the scene state, then asks TeamData to continue into
 * DungeonEnter.
 */
using HotUpdate.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using UnityEngine.EventSystems;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class DungeonWuxingSelectWindow : DoWindow
    {
        /// <summary>
        /// Used both to check whether the assist feature is open and to open its window with a
        /// TeamCell payload.
        /// </summary>
        private const int AssistActorSystemId = 150;
        private const int SweepBtnTipsEffectId = 2100043;

        private DungeonWuxingSelectComponent component;

        private WuxingInfo wuxingInfo;
        /// <summary>
        /// Sized for three main slots; OnInited fills it from the actorTeam children, and
        /// RefreshTeam, RefreshLeader and OnHide index every entry, so that parent is expected to
        /// hold exactly three children.
        /// </summary>
        private TeamActorItem[] actorItems = new TeamActorItem[3];
        private Transform[] assistActorItems = new Transform[3];

        private Vector3 endPosition = Vector3.zero;
        private Vector3 initialPosition = new Vector3(0, -3000, 0);
        

        public DungeonWuxingSelectWindow()
        {
            LoadViewPrefab("Dungeon/DungeonWuxingSelect.prefab");
        }

        /// <summary>
        /// data must be a boxed int naming the wuxing type; a null or non-int value makes the cast
        /// throw. The dungeon info is fetched by a fixed id, and wuxingInfo must be set before
        /// Refresh, because every refresh reads wuxingInfo.db.fightTeamId.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            int type = (int)data;
            WuxingDungeonInfo  dungeonInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<WuxingDungeonInfo>(13);
            wuxingInfo = dungeonInfo.GetWuxingInfo(type);
            Refresh();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new DungeonWuxingSelectComponent(Transform);
            // Each child is activated and wrapped once here; the wrappers are reused across
            // SwitchView calls and only refilled by RefreshTeam.
            for (int i = 0; i < component.actorTeam.transform.childCount; i++)
            {
                Transform cell = component.actorTeam.transform.GetChild(i);
                GameObjectUtil.SetActive(cell,true);
                actorItems[i] = new TeamActorItem(cell,this);
            }

            for (int i = 0; i < 3; i++)
            {
                assistActorItems[i] = component.assistTeam.transform.GetChild(i);
            }
            InitClickEvent();
        }

        /// <summary>
        /// Stretches the top panel so it reaches from its anchored position to the window's top
        /// edge. For example, a window 1920 high with anchoredPosition.y 200 gives a height of 960
        /// - 200 = 760.
        /// </summary>
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var rect = component.top.GetComponent<RectTransform>();
            var value = RectTransform.rect.height / 2 - rect.anchoredPosition.y;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, value);
            ImageAdapter.AdaptScreen(component.topIma.GetComponent<RectTransform>());
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch added here has a matching RemoveEvent in OnUnRegister with the same
            // handler; both assist events share RefreshAssist.
            EventModule.Ins.WatchEvent(EventId.Actor_AddMember_OK,OnActorAddMember,-1);
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero,DungeonDailyUpdate,-1);
            EventModule.Ins.WatchEvent(EventId.WeaponSpirit_PutOnOk,OnWeaponSpiritPutOnOk,-1);
            EventModule.Ins.WatchEvent(EventId.God_Protect_Together_Change,OnGodProtectChange,-1);
            EventModule.Ins.WatchEvent(EventId.Actor_Leader_Set_Ok,OnLeaderChange,-1);
            EventModule.Ins.WatchEvent(EventId.Actor_Assist_Up_Down,RefreshAssist,-1);
            EventModule.Ins.WatchEvent(EventId.Actor_Assist_Up_Ok,RefreshAssist,-1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Actor_AddMember_OK,OnActorAddMember);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero,DungeonDailyUpdate);
            EventModule.Ins.RemoveEvent(EventId.WeaponSpirit_PutOnOk,OnWeaponSpiritPutOnOk);
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Together_Change,OnGodProtectChange);
            EventModule.Ins.RemoveEvent(EventId.Actor_Leader_Set_Ok,OnLeaderChange);
            EventModule.Ins.RemoveEvent(EventId.Actor_Assist_Up_Down,RefreshAssist);
            EventModule.Ins.RemoveEvent(EventId.Actor_Assist_Up_Ok,RefreshAssist);
        }

        /// <summary>
        /// Releases each main slot item when the window hides; the wrappers themselves stay and are
        /// refilled on the next Refresh.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].Release();
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoMerge_Txt.text = Lang.Ins.Get("自动上阵");
            component.ChallengeBtnAutoMerge_TxtT.text = Lang.Ins.Get("挑战");
        }

        private void InitClickEvent()
        {
            component.quitBtn.OnClickEvent = Close;
            component.challengeBtn.OnClickEvent = OnBtnChallenge;
            component.autoWearBtn.OnClickEvent = OnAutoPutOn;
            component.godBless.OnClickEvent = OnOpenGodProtectPop;
        }

        /// <summary>
        /// Full redraw for the current wuxingInfo. RefreshAssist calls RefreshWearBtn again after
        /// the assist slots change, so the button ends up reflecting the assist state too.
        /// </summary>
        private void Refresh()
        {
            RefreshTeam();
            RefreshCost();
            RefreshGodProtect();
            RefreshWearBtn();
            RefreshCom();
            RefreshLeader();
            RefreshAssist();
        }

        /// <summary>
        /// Marks exactly the item whose index equals the leader cell returned for the team; if that
        /// cell matches none of 0 to 2, no item is marked.
        /// </summary>
        private void RefreshLeader()
        {
            int cell = ManagedSingleton<ActorData>.Ins.GetLeaderCell(wuxingInfo.db.fightTeamId);
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].SetLeader(cell==i);
            }
        }

        private void RefreshAssist()
        {
            // The returned array is read at indexes 0 to 2, and a null entry shows that slot as
            // empty.
            var assistActors = ManagedSingleton<ActorData>.Ins.GetAssistActorsByTeam(wuxingInfo.db.fightTeamId);
            for (int i = 0; i < 3; i++)
            {
                InitAssistView(i, assistActors[i]);
            }
            RefreshWearBtn();
        }

        #region 刷新
        private void RefreshTeam()
        {
            ActorInfo[] actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(wuxingInfo.db.fightTeamId);
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].SetData(actorInfos[i], wuxingInfo.db.fightTeamId, i, OnClickActor);
            }
        }

        /// <summary>
        /// Keeps the challenge button visible and the cost group and limit background hidden;
        /// DungeonDailyUpdate calls it again after the daily reset.
        /// </summary>
        private void RefreshCost()
        {
            GameObjectUtil.SetActive(component.challengeBtn.gameObject, true);
            GameObjectUtil.SetActive(component.costGroup, false);
            GameObjectUtil.SetActive(component.limitBg.gameObject, false);
        }

        private void RefreshGodProtect()
        {
            GodProtectTeamInfo teamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(wuxingInfo.db.fightTeamId);
            // A TogetherId of 0 means no guardian god is bound to this team, so the add button
            // shows instead of the bless icon, background and element icon. The arrow shows only
            // when the bound god's element equals this dungeon's type.
            if (teamInfo.TogetherId != 0)
            {
                GameObjectUtil.SetActive(component.addBtn,false);
                GameObjectUtil.SetActive(component.blessAttr,true);
                GameObjectUtil.SetActive(component.blessIma,true);
                GameObjectUtil.SetActive(component.blessBg,true);
                GodProtectInfo godInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(teamInfo.TogetherId);
                GameObjectUtil.SetActive(component.blessArrow,godInfo.GodProtectDB.wuxing==wuxingInfo.type);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingBg(godInfo.GodProtectDB.wuxing), component.blessBg);
                UIConfigure.SetWuXingIcon(godInfo.GodProtectDB.wuxing,this,component.blessAttr);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + godInfo.GodProtectDB.itemicon, component.blessIma);
            }
            else
            {
                GameObjectUtil.SetActive(component.addBtn, true);
                GameObjectUtil.SetActive(component.blessAttr,false);
                GameObjectUtil.SetActive(component.blessIma,false);
                GameObjectUtil.SetActive(component.blessBg,false);
            }
        }

        /// <summary>
        /// Starts from the default look with hD visible. It switches to SetGray(false) with hD
        /// hidden only when EquipData reports the team group as max for this type, the assist check
        /// returns false, and no better god exists: the best god is null or is already the bound
        /// one. OnAutoPutOn reads IsGray to decide whether to act.
        /// </summary>
        private void RefreshWearBtn()
        {
            component.autoWearBtn.SetDefault();
            GameObjectUtil.SetActive(component.hD, true);
            var isMaxGroup =
                ManagedSingleton<EquipData>.Ins.CheckIsMaxTeamGroup(wuxingInfo.db.fightTeamId, wuxingInfo.type) &&
                !ManagedSingleton<ActorData>.Ins.CheckIsMaxAssistTeamGroup(wuxingInfo.db.fightTeamId);
            if (isMaxGroup)
            {
                GodProtectTeamInfo teamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(wuxingInfo.db.fightTeamId);
                GodProtectInfo maxGodInfo =
                    ManagedSingleton<GodProtectAbsData>.Ins.GetMaxGodProtectInfo(wuxingInfo.type);
                if (maxGodInfo == null || maxGodInfo.Id==teamInfo.TogetherId)
                {
                    component.autoWearBtn.SetGray(false);
                    GameObjectUtil.SetActive(component.hD, false);
                }
            }
        }

        /// <summary>
        /// Looks up the slot's children by path ("Ui", "Actor", "Actor/Bg" and so on), so the
        /// prefab must keep those names. The click handler is assigned rather than added, so
        /// repeated refreshes replace it instead of stacking calls.
        /// </summary>
        private void InitAssistView(int cell,ActorInfo actorInfo)
        {
            Transform _this = assistActorItems[cell];
            GameObject ui = _this.Find("Ui").gameObject;
            Transform actor = _this.Find("Actor");
            int idx = cell;
            _this.GetComponent<S3Button>().OnClickEvent = () => { OnClickAssistAdd(idx); };
            if (actorInfo != null)
            {
                GameObjectUtil.SetActive(ui, false);
                GameObjectUtil.SetActive(actor,true);
                Text starTxt = _this.Find("Actor/StarGrp/StarTxt").GetComponent<Text>();
                Image actorBg  = _this.Find("Actor/Bg").GetComponent<Image>();
                Image actorIcon  = _this.Find("Actor/Icon").GetComponent<Image>();
                starTxt.text = string.Format("{0}",actorInfo.proto.Star);
                LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon,actorIcon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.db.quality),actorBg);
            }
            else
            {
                GameObjectUtil.SetActive(actor,false);
                GameObjectUtil.SetActive(ui,true);
                Image lockIma = _this.Find("Ui/LockIma").GetComponent<Image>();
                Text txt = _this.Find("Ui/AddBtn").GetComponent<Text>();
                txt.text = Lang.Ins.Get("辅助古神");
                // An empty slot shows the lock image while the assist feature is closed, and the
                // add text once it opens.
                bool isLock = !SystemOpener.Ins.IsOpened(AssistActorSystemId);
                GameObjectUtil.SetActive(lockIma,isLock);
                GameObjectUtil.SetActive(txt,!isLock);
            }
        }
        #endregion

        /// <summary>
        /// Matches the actor against this window's fight team, whose slots the items show, and
        /// stops at the first match.
        /// </summary>
        private void OnWeaponSpiritPutOnOk(object data)
        {
            int actorId = (int)data;
            for (int i = 0; i < 3; i++)
            {
                ActorInfo actorInfo = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(wuxingInfo.db.fightTeamId)[i];
                if (actorInfo != null && actorInfo.db.id == actorId)
                {
                    ItemEntity entity = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actorInfo.db.id);
                    actorItems[i].InitWeaponSpirit(entity);
                    return;
                }
            }
        }

        /// <summary>
        /// While the feature is closed, only the unopened-system tip is shown. Otherwise the assist
        /// window opens for this team and slot index.
        /// </summary>
        void OnClickAssistAdd(int cell)
        {
            if (!SystemOpener.Ins.IsOpened(AssistActorSystemId))
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(AssistActorSystemId));
                return;
            }
            TeamCell data = new TeamCell(wuxingInfo.db.fightTeamId,cell);
            SystemId.Open(AssistActorSystemId,data);
        }

        private void RefreshCom()
        {
            // 属性加成需求：选中阵容中，拥有对应属性的古神后，选中属性对应的属性箭头和文本显示取消置灰
            // 并添加文本颜色为对应色值，反之置灰箭头取消置灰
            ActorInfo[] actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(wuxingInfo.db.fightTeamId);
            // True if at least one placed main actor shares the dungeon's element; it drives the
            // first arrow, the icon gray state and the text color.
            bool hasAttr = false;
            for (int i = 0; i < actorInfos.Length; i++)
            {
                if (actorInfos[i] != null && actorInfos[i].db.wuxing == wuxingInfo.type)
                {
                    hasAttr = true;
                    break;
                }
            }
            GameObjectUtil.SetActive(component.attr1Arrow, hasAttr);
            GameObjectUtil.SetActive(component.attr2Arrow, false);

            component.name.text = Lang.Ins.DBGet(wuxingInfo.db.name);
            UIConfigure.SetWuXingIcon(wuxingInfo.type, this, component.attr1Icon);
            UIConfigure.SetWuXingIcon(wuxingInfo.type, this, component.attr2Icon);
            
            LoadTex2d(UIAssetDefine.AtLoadDungeon + wuxingInfo.db.mapBg, component.topIma);
            
            component.attr1Icon.Gray(!hasAttr);
            // For example, actorHurtPer 20 with an owned element gives
            // "<color=#823939>{actorDes}+20%</color>"; without one, the same text uses #757575.
            var color1 = hasAttr ? "#823939" : "#757575";
            component.describe1.text = string.Format("<color={0}>{1}+{2}%</color>", color1,
                Lang.Ins.DBGet(wuxingInfo.db.actorDes), wuxingInfo.db.actorHurtPer);

            var color2 = "#757575";
            var hasAttr2 = false;
            // The second bonus line turns active only when a god is bound (TogetherId not 0) and
            // its element matches the dungeon type.
            GodProtectTeamInfo teamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(wuxingInfo.db.fightTeamId);
            if (teamInfo.TogetherId != 0)
            {
                GodProtectInfo godInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(teamInfo.TogetherId);
                if (godInfo.GodProtectDB.wuxing == wuxingInfo.type)
                {
                    color2 = "#823939";
                    hasAttr2 = true;
                }
            }
            GameObjectUtil.SetActive(component.attr2Arrow, hasAttr2);
            component.attr2Icon.Gray(!hasAttr2);
            component.describe2.text = string.Format("<color={0}>{1}+{2}%</color>", color2,
                Lang.Ins.DBGet(wuxingInfo.db.godDes), wuxingInfo.db.godHurtPer);
        }

        /// <summary>
        /// Does nothing while the button is gray. For each open cell, EquipData proposes the best
        /// actor and equipment for this element. A request is sent only when the proposal is
        /// non-null and differs from what the slot holds now.
        /// </summary>
        public void OnAutoPutOn()
        {
            if (component.autoWearBtn.IsGray)
            {
                return;
            }
            EquipInfo[] equips = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(wuxingInfo.db.fightTeamId);
            ActorInfo[] mainActors = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(wuxingInfo.db.fightTeamId);
            // Collects the main actor id chosen for each open cell, either the newly requested one
            // or the one already placed. Empty cells with no proposal add nothing. The list is
            // passed to FastPutOnAssistActor.
            List<int> actorIds = new List<int>();
            // Worked case: cell 0 holds actor A and the best is B, so B is requested and B's id is
            // recorded; cell 1 is closed and skipped; cell 2 holds C, which is already the best,
            // so only C's id is recorded. The list is [B, C].
            for (int cell = 0; cell < 3; cell++)
            {
                bool createCell = ManagedSingleton<ActorData>.Ins.CellIsOpen(cell);
                if (createCell)
                {
                    ManagedSingleton<EquipData>.Ins.GetMaxGroupByCell(cell, out ActorInfo actorInfo, out EquipInfo
                        equipInfo, out BigInt maxGp, wuxingInfo.type);
                    bool isActor = actorInfo != null && mainActors[cell] == null ||
                                   actorInfo != null && actorInfo != mainActors[cell];
                    if (isActor)
                    {
                        BaseRequester<ActorRequester>.Ins.OnTeamAddMember(wuxingInfo.db.fightTeamId, cell, actorInfo.db.id);
                        actorIds.Add(actorInfo.db.id);
                    }else if (mainActors[cell] != null)
                    {
                        actorIds.Add(mainActors[cell].db.id);
                    }
                    bool isEquip = equipInfo != null && equips[cell] == null ||
                                   equipInfo != null && equipInfo != equips[cell];
                    if (isEquip)
                    {
                        BaseRequester<EquipRequester>.Ins.EquipPutOn(equipInfo, wuxingInfo.db.fightTeamId);
                    }
                }
            }

            GodProtectTeamInfo teamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(wuxingInfo.db.fightTeamId);
            GodProtectInfo maxGodInfo =
                ManagedSingleton<GodProtectAbsData>.Ins.GetMaxGodProtectInfo(wuxingInfo.type);
            // Rebinds the strongest god for this element only when one exists and it is not
            // already bound.
            if (maxGodInfo!=null && maxGodInfo.Id!=teamInfo.TogetherId)
            {
                BaseRequester<GodProtectRequester>.Ins.SetTogether(maxGodInfo.Id,wuxingInfo.db.fightTeamId);
            }
            // Runs right after the requests above are sent, using the collected ids rather than
            // waiting for the add-member events.
            ManagedSingleton<ActorData>.Ins.FastPutOnAssistActor(actorIds,wuxingInfo.db.fightTeamId);
        }

        /// <summary>
        /// data is the boxed cell index of the slot that changed. Only that item is refreshed and
        /// animated, then the button and bonus texts are redrawn, because element ownership may
        /// have changed.
        /// </summary>
        private void OnActorAddMember(object data)
        {
            int cell = (int)data;
            actorItems[cell].RefreshActor();
            actorItems[cell].PlayEffect();
            RefreshWearBtn();
            RefreshCom();
        }

        /// <summary>
        /// Blocks the challenge with a tip unless at least one main slot holds an actor.
        /// </summary>
        private void OnBtnChallenge()
        {
            ActorInfo[] mActor = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(wuxingInfo.db.fightTeamId);
            bool hasActor = false;
            foreach (ActorInfo actor in mActor)
            {
                if (actor != null)
                {
                    hasActor = true;
                    break;
                }
            }
            if (!hasActor)
            {
                TipsUtils.OpenLangTips("请先上阵古神");
                return;
            }
            OnEnterWuXingDungeon();
        }

        /// <summary>
        /// Refuses while already inside an instance zone or during a scene transition. Otherwise
        /// TeamData receives DungeonEnter as a callback and decides whether and when it runs.
        /// </summary>
        private void OnEnterWuXingDungeon()
        {
            if (SceneModule.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中");
                return;
            }

            if (LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }
            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(DungeonEnter);
        }

        private void DungeonEnter()
        {
            BaseRequester<WuxingDungeonRequester>.Ins.DungeonEnter(wuxingInfo.type);
        }

        /// <summary>
        /// Places the actor with the highest attribute for the race into the cell that ActorData
        /// maps to that race, or shows a tip if there is none.
        /// </summary>
        private void AddMaxActor(int race)
        {
            ActorInfo actorInfo = ManagedSingleton<ActorData>.Ins.GetMaxAttrActorByRace(race,out BigInt attr, wuxingInfo.type);
            if (actorInfo == null)
            {
                TipsUtils.OpenTips("没有上阵对应职业的演员");
                return;
            } 
            BaseRequester<ActorRequester>.Ins.OnTeamAddMember(wuxingInfo.db.fightTeamId,ManagedSingleton<ActorData>.Ins.GetCellIdByRace(race),actorInfo.proto.Id);
        }

        private void AddMaxEquip(int race)
        {
            EquipInfo equipInfo = ManagedSingleton<EquipData>.Ins.GetMaxEquipByRace(race, out BigInt attr);
            if (equipInfo == null)
            {
                return;
            }
            BaseRequester<EquipRequester>.Ins.EquipPutOn(equipInfo, wuxingInfo.db.fightTeamId);
        }

        /// <summary>
        /// Opens the actor picker for this team and cell, with this dungeon's type as exaltWuxing
        /// and with limitRace null and limitWuxing 0.
        /// </summary>
        private void OnClickActor(int cell)
        {
            var data = new DungeonActorPopWindow.Data()
            {
                cell = cell, teamId = wuxingInfo.db.fightTeamId, exaltWuxing = wuxingInfo.type, limitRace = null,limitWuxing = 0
            };
            WindowManager.Ins.Open<DungeonActorPopWindow>(UIRootType.Top,data);
        }

        private void OnOpenGodProtectPop()
        {
            var data = new DungeonGodProtectPopWindow.Data()
            {
                teamId = wuxingInfo.db.fightTeamId, wuxing = wuxingInfo.type
            };
            WindowManager.Ins.Open<DungeonGodProtectPopWindow>(UIRootType.PopUI,data);
        }
        

        private void DungeonDailyUpdate(object data)
        {
            RefreshCost();
        }

        /// <summary>
        /// data is a boxed team id, and events for other teams are ignored. The effect plays on the
        /// bless button only when a god is bound after the change.
        /// </summary>
        private void OnGodProtectChange(object data)
        {
            int teamId = (int)data;
            if (teamId == wuxingInfo.db.fightTeamId)
            {
                RefreshGodProtect();
                RefreshCom();
                RefreshWearBtn();
                GodProtectTeamInfo teamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(wuxingInfo.db.fightTeamId);
                if (teamInfo.TogetherId != 0)
                {
                    EffectUtils.PlayEffect(SweepBtnTipsEffectId, component.godBless.transform);
                }
            }
        }

        /// <summary>
        /// Only the leader marks are redrawn, and only for this window's team.
        /// </summary>
        private void OnLeaderChange(object data)
        {
            int teamId = (int) data;
            if (teamId == wuxingInfo.db.fightTeamId)
            {
                RefreshLeader();
            }
        }

        private void OpenItemPop(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }

    }
}
