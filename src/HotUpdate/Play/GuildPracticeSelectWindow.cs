/*
 * Team-setup screen for a guild practice challenge. OnInited reads the current GuildPracticeInfo
 * once, and its MountainDB.fightTeamId is the key for every query to actor, equipment and
 * god-protect data. SwitchView calls Refresh, which redraws the team slots, challenge counts, god
 * protect, auto-equip button, element bonus, leader mark and assist slots. Events after that
 * redraw only the affected parts. The auto-equip and challenge buttons only send requests; results
 * come back through the events watched in OnRegister, which OnUnRegister removes with the same
 * handlers.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildPracticeSelectWindow : DoWindow
    {
        private GuildPracticeSelectComponent component;
        private GuildPracticeInfo practiceInfo;
        /// <summary>
        /// Three main-team slot views, filled in order from the children of actorTeam.
        /// </summary>
        private TeamActorItem[] actorItems = new TeamActorItem[3];
        /// <summary>
        /// Transforms of the three assist slots; InitAssistView looks up their child objects by
        /// path.
        /// </summary>
        private Transform[] assistActorItems = new Transform[3];

        public GuildPracticeSelectWindow()
        {
            LoadViewPrefab("Guild/GuildPractice/GuildPracticeSelect.prefab");
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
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
            component = new GuildPracticeSelectComponent(Transform);
            // Each child of actorTeam becomes a TeamActorItem at the same index and is switched
            // active.
            for (int i = 0; i < component.actorTeam.transform.childCount; i++)
            {
                var item = component.actorTeam.transform.GetChild(i);
                GameObjectUtil.SetActive(item, true);
                actorItems[i] = new TeamActorItem(item, this);
            }
            for (int i = 0; i < 3; i++)
            {
                assistActorItems[i] = component.assistTeam.transform.GetChild(i);
            }

            //设置数据
            practiceInfo = ManagedSingleton<GuildPracticeData>.Ins.PracticeInfo;
            InitClickEvent();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform toprectTransform = component.top.GetComponent<RectTransform>();
            // The top panel height is half the window height minus its anchored y. Example: a
            // window 1920 high with the top anchored at y = 200 gives 960 - 200 = 760.
            float height = RectTransform.rect.height / 2 - toprectTransform.anchoredPosition.y;
            toprectTransform.sizeDelta = new Vector2(toprectTransform.sizeDelta.x, height);
            ImageAdapter.AdaptScreen(component.topIma.GetComponent<RectTransform>());
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoMerge_Txt.text = Lang.Ins.Get("自动上阵");
            component.ChallengeBtnAutoMerge_TxtT.text = Lang.Ins.Get("挑战");
        }
        
        protected override void OnHide()
        {
            base.OnHide();
            for (int i = 0; i < this.actorItems.Length; i++)
            {
                // Each team slot view is released on hide; SwitchView fills it with data again
                // through Refresh.
                this.actorItems[i].Release();
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Actor_AddMember_OK, OnActorAddMember);
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            EventModule.Ins.WatchEvent(EventId.God_Protect_Together_Change, OnGodProtectChange);
            // When a practice scene ends, only the challenge counts are redrawn.
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Scene_End, RefreshCost);
            EventModule.Ins.WatchEvent(EventId.WeeklyReset_Hero, DungeonDailyUpdate);
            EventModule.Ins.WatchEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange);
            // The same handler serves both assist events, so it redraws all three assist slots
            // whether an actor is added or removed.
            EventModule.Ins.WatchEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist);
            EventModule.Ins.WatchEvent(EventId.Actor_Assist_Up_Down, RefreshAssist);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Actor_AddMember_OK, OnActorAddMember);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Together_Change, OnGodProtectChange);
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Scene_End, RefreshCost);
            EventModule.Ins.RemoveEvent(EventId.WeeklyReset_Hero, DungeonDailyUpdate);
            EventModule.Ins.RemoveEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange);
            EventModule.Ins.RemoveEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist);
            EventModule.Ins.RemoveEvent(EventId.Actor_Assist_Up_Down, RefreshAssist);
        }

        private void InitClickEvent()
        {
            component.quitBtn.OnClickEvent = this.OnBtnClose;
            component.challengeBtn.OnClickEvent = OnBtnChallenge;
            component.autoWearBtn.OnClickEvent = OnAutoPutOn;
            component.godBless.OnClickEvent = OnOpenGodProtectPop;
        }

        /// <summary>
        /// Full redraw, run on every SwitchView. RefreshWearBtn runs here and again at the end of
        /// RefreshAssist.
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

        private void RefreshAssist()
        {
            // The assist list is indexed directly at 0 to 2, so it must hold three entries; a null
            // entry means an empty slot.
            var assists = ManagedSingleton<ActorData>.Ins.GetAssistActorsByTeam(this.practiceInfo.MountainDB.fightTeamId);
            for (int i = 0; i < 3; i++)
            {
                InitAssistView(i, assists[i]);
            }
            // The assist lineup is part of the check that greys the auto-equip button, so that
            // button is redrawn too.
            RefreshWearBtn();
        }

        private void InitAssistView(int cell, ActorInfo actorInfo)
        {
            var go = this.assistActorItems[cell];
            var add = go.Find("Ui").gameObject;
            var actor = go.Find("Actor");
            // The cell index is copied into a local so that each slot's click handler keeps its
            // own index.
            var idx = cell;
            go.GetComponent<S3Button>().OnClickEvent = () => OnClickAssistAdd(idx);
            if (actorInfo != null)
            {
                GameObjectUtil.SetActive(add, false);
                GameObjectUtil.SetActive(actor, true);
                var starTxt = go.Find("Actor/StarGrp/StarTxt").GetComponent<Text>();
                var bgIma = go.Find("Actor/Bg").GetComponent<Image>();
                var iconIma = go.Find("Actor/Icon").GetComponent<Image>();
                // A filled slot shows the actor's star count, its head icon and a quality frame
                // chosen from the actor's db quality.
                starTxt.text = $"{actorInfo.proto.Star}";
                LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon, iconIma);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.db.quality), bgIma);
            }
            else        
            {
                GameObjectUtil.SetActive(actor, false);
                GameObjectUtil.SetActive(add, true);
                var limitIma = go.Find("Ui/LockIma").GetComponent<Image>();
                var addIma = go.Find("Ui/AddBtn").GetComponent<Text>();
                addIma.text = Lang.Ins.Get("辅助古神");
                // An empty slot shows either a lock image or the add text, depending on whether
                // system 150 is open.
                bool isLimit = !SystemOpener.Ins.IsOpened(150, false);
                GameObjectUtil.SetActive(limitIma, isLimit);
                GameObjectUtil.SetActive(addIma, !isLimit);
            }
        }

        private void OnClickAssistAdd(int cell)
        {
            // While system 150 is closed, a tip shows the unlock message and nothing opens.
            if (!SystemOpener.Ins.IsOpened(150, false))
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(150));
                return;
            }
            // Opens system 150 aimed at this team and the clicked assist cell.
            TeamCell param = new TeamCell(this.practiceInfo.MountainDB.fightTeamId, cell);
            SystemId.Open(150, param);
        }

        private void RefreshLeader()
        {
            var leaderCell = ManagedSingleton<ActorData>.Ins.GetLeaderCell(this.practiceInfo.MountainDB.fightTeamId);
            for (int i = 0; i < this.actorItems.Length; i++)
            {
                // Only the slot whose index equals the leader cell is marked; if no index matches,
                // no slot is marked.
                this.actorItems[i].SetLeader(leaderCell == i);
            }
        }

        //刷新布阵
        private void RefreshTeam()
        {
            var actors = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(this.practiceInfo.MountainDB.fightTeamId);

            for (int i = 0; i < this.actorItems.Length; i++)
            {
                // Each slot gets its actor (null for empty), the team id, its cell index, the
                // click callback that opens the actor picker, and the mountain's element, which is
                // used as wuxing.
                this.actorItems[i].SetData(actors[i], this.practiceInfo.MountainDB.fightTeamId, i, this.OnClickActor,
                    practiceInfo.MountainDB.wuxing);
            }
        }

        //刷新挑战次数
        private void RefreshCost()
        {
            // All three widgets are hidden first, so at most one of the branches below shows its
            // widgets again, and the challenge button stays hidden when neither branch matches.
            GameObjectUtil.SetActive(component.challengeBtn.gameObject, false);
            GameObjectUtil.SetActive(component.limitBg.gameObject, false);
            GameObjectUtil.SetActive(component.freeCount.gameObject, false);
            // Limit case. Example: challengeMax 5 and ChallengeTimes 5 shows the limit text. A
            // ChallengeTimes of 0 never reaches this branch.
            if (practiceInfo.ChallengeTimes != 0 && practiceInfo.ChallengeTimes >= practiceInfo.MountainDB.challengeMax)
            {
                GameObjectUtil.SetActive(component.limitBg.gameObject, true);
                component.limitTxt.text = Lang.Ins.Get("今日已达上限") ?? "";
            }
            else if (practiceInfo.Times > 0)
            {
                GameObjectUtil.SetActive(component.freeCount.gameObject, true);
                GameObjectUtil.SetActive(component.challengeBtn.gameObject, true);
                component.freeTxt.text = Lang.Ins.Get("剩余免费次数");
                // Shown as remaining/free. Example: Times 1 and free 3 show "1/3".
                component.countTxt.text = $"{practiceInfo.Times}/{practiceInfo.MountainDB.free}";
            }
        }

        private void RefreshGodProtect()
        {
            var teamGodProtectInfo =
                ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(practiceInfo.MountainDB.fightTeamId);
            // A TogetherId of 0 means no god protect is assigned to the team, so the add button
            // shows in place of the bless widgets.
            if (teamGodProtectInfo != null && teamGodProtectInfo.TogetherId != 0)
            {
                GameObjectUtil.SetActive(component.addBtn, false);
                GameObjectUtil.SetActive(component.blessAttr, true);
                GameObjectUtil.SetActive(component.blessIma, true);
                GameObjectUtil.SetActive(component.blessBg, true);
                var info =
                    ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(teamGodProtectInfo.TogetherId);
                // The arrow shows only when the god protect's element equals the mountain's
                // element.
                GameObjectUtil.SetActive(component.blessArrow,
                    info.GodProtectDB.wuxing == practiceInfo.MountainDB.wuxing);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingBg(info.GodProtectDB.wuxing),
                    component.blessBg);
                UIConfigure.SetWuXingIcon(info.GodProtectDB.wuxing, this, component.blessAttr);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + info.GodProtectDB.itemicon, component.blessIma);
            }
            else
            {
                GameObjectUtil.SetActive(component.addBtn, true);
                GameObjectUtil.SetActive(component.blessAttr, false);
                GameObjectUtil.SetActive(component.blessIma, false);
                GameObjectUtil.SetActive(component.blessBg, false);
            }
        }

        public void OnAutoPutOn()
        {
            // A grey button means RefreshWearBtn found nothing to change, so the click does
            // nothing.
            if (component.autoWearBtn.IsGray)
            {
                return;
            }

            var equipInfos = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(practiceInfo.MountainDB.fightTeamId);
            var actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(practiceInfo.MountainDB.fightTeamId);

            List<int> assists = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                // Only cells that CellIsOpen accepts are processed; for each, GetMaxGroupByCell
                // gives the best actor and equipment for the mountain type.
                if (ManagedSingleton<ActorData>.Ins.CellIsOpen(i, false, false, false))
                {
                    ManagedSingleton<EquipData>.Ins.GetMaxGroupByCell(i, out var maxActor, out var maxEquip, out var
                        maxDps, practiceInfo.MountainDB.type);
                    // Both parts need a best actor that differs from the current one, where an
                    // empty cell also counts as different. Example: cell 1 is empty and the best
                    // actor exists, so a join request is sent for that actor and its id is
                    // recorded.
                    if ((maxActor != null && actorInfos[i] == null) ||
                        (maxActor != null && maxActor != actorInfos[i]))                        
                    {
                        BaseRequester<ActorRequester>.Ins.OnTeamAddMember(practiceInfo.MountainDB.fightTeamId, i,
                            maxActor.db.id);
                        // Ids gathered here, the new best actor or the actor kept in the cell, are
                        // what FastPutOnAssistActor receives at the end.
                        assists.Add(maxActor.db.id);
                    }
                    else if(actorInfos[i] != null)
                    {
                        assists.Add(actorInfos[i].db.id);
                    }
                    if ((maxEquip != null && equipInfos[i] == null) ||
                        (maxEquip != null && maxEquip != equipInfos[i]))
                    {
                        // Equipment is sent by the same rule: when the best item exists and
                        // differs from what the cell holds now.
                        BaseRequester<EquipRequester>.Ins.EquipPutOn(maxEquip, practiceInfo.MountainDB.fightTeamId);
                    }
                }
            }

            var teamGodProtect =
                ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(practiceInfo.MountainDB.fightTeamId);
            var maxGodProtect = ManagedSingleton<GodProtectAbsData>.Ins.GetMaxGodProtectInfo(practiceInfo.MountainDB.type);
            if (maxGodProtect != null)
            {
                // A set request is sent only when the best god protect for the mountain type
                // differs from the one now assigned to the team.
                if (maxGodProtect.Id != teamGodProtect.TogetherId)
                {
                    BaseRequester<GodProtectRequester>.Ins.SetTogether(maxGodProtect.Id,
                        practiceInfo.MountainDB.fightTeamId);
                }
            }

            // Runs after every join request has been sent; the requests are not awaited, so the
            // views update later through events.
            ManagedSingleton<ActorData>.Ins.FastPutOnAssistActor(assists, practiceInfo.MountainDB.fightTeamId);
        }

        // 刷新上阵武将
        private void OnActorAddMember(object data)
        {
            // The event data is the changed cell index, and only that slot is redrawn and given
            // its effect.
            int cell = (int) data;
            actorItems[cell].RefreshActor();
            actorItems[cell].PlayEffect();
            RefreshWearBtn();
            RefreshCom();
        }

        private void RefreshWearBtn()
        {
            // The button is first reset to its default look with hD shown; only the nested checks
            // below can make it un-grey and hide hD.
            component.autoWearBtn.SetDefault();
            GameObjectUtil.SetActive(component.hD, true);
            if (ManagedSingleton<EquipData>.Ins.CheckIsMaxTeamGroup(practiceInfo.MountainDB.fightTeamId, 0, null))
            {
                var teamGodProtect =
                    ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(practiceInfo.MountainDB.fightTeamId);
                var maxGodProtect = ManagedSingleton<GodProtectAbsData>.Ins.GetMaxGodProtectInfo(0);
                // The next check runs only if the team group passes CheckIsMaxTeamGroup and the
                // best god protect is absent or already assigned.
                if (maxGodProtect == null || maxGodProtect.Id == teamGodProtect.TogetherId)
                {
                    // The button is un-greyed and hD hidden only when all three checks pass: team
                    // group, god protect, and CheckIsMaxAssistTeamGroup returning false.
                    if (!ManagedSingleton<ActorData>.Ins.CheckIsMaxAssistTeamGroup(practiceInfo.MountainDB.fightTeamId))
                    {
                        component.autoWearBtn.SetGray(false);
                        GameObjectUtil.SetActive(component.hD, false);
                    }
                }
            }
            
        }

        private void RefreshCom()
        {
            var actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(practiceInfo.MountainDB.fightTeamId);
            bool re = false;
            // Checks whether any placed actor's element matches the mountain's element; one match
            // is enough.
            for (int i = 0; i < actorInfos.Length; i++)
            {
                if (actorInfos[i] != null)
                {
                    if (actorInfos[i].db.wuxing == practiceInfo.MountainDB.wuxing)
                    {
                        re = true;
                        break;
                    }
                }
            }

            GameObjectUtil.SetActive(component.attr1Arrow, re);
            component.name.text = practiceInfo.MountainDB.name;
            UIConfigure.SetWuXingIcon(practiceInfo.MountainDB.wuxing, this, component.attr1Icon);
            // The element icon is greyed and the arrow hidden when no placed actor matches.
            component.attr1Icon.Gray(!re); 
            component.describe1.text =
                Lang.Ins.DBGet(practiceInfo.MountainDB.actorDes, practiceInfo.MountainDB.actorHurtPer);
        }

        private void OnBtnChallenge()
        {
            // Checks run in order: already in an instance zone, then an empty team, then the
            // challenge limit, then free times.
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中");
                return;
            }

            bool teamIsOk = false;
            var actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(practiceInfo.MountainDB.fightTeamId);
            foreach (var VARIABLE in actorInfos)
            {
                if (VARIABLE != null)
                {
                    teamIsOk = true;
                    break;
                }
            }

            if (teamIsOk)
            {
                if (practiceInfo.ChallengeTimes != 0 && practiceInfo.ChallengeTimes >= practiceInfo.MountainDB.challengeMax)
                {
                    TipsUtils.OpenLangTips("今日已达到挑战上限");
                    return;
                }
                else if (practiceInfo.Times > 0)
                {
                    OnEnterWuXingDungeon();
                }
            }
            else
            {
                TipsUtils.OpenLangTips("请先上阵古神");
            }
        }

        private void OnEnterWuXingDungeon()
        {
            // The enter request is sent only if EnterDungeonChestHasTeam invokes the callback.
            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam((() =>
            {
                BaseRequester<GuildPracticeRequester>.Ins.RequestEnter();
            }));
        }

        private void OnClickActor(int cell)
        {
            DungeonActorPopWindow.Data data = new DungeonActorPopWindow.Data();
            data.cell = cell;
            data.teamId = practiceInfo.MountainDB.fightTeamId;
            // The picker gets the mountain's element as the one to favour, no race limit, and 0 as
            // the element limit.
            data.exaltWuxing = practiceInfo.MountainDB.wuxing;
            data.limitRace = null;
            data.limitWuxing = 0;
            Singleton<WindowManager>.Ins.Open<DungeonActorPopWindow>(UIRootType.Top, data);
        }

        private void OnBtnClose()
        {
            // Before closing, the GuildPracticeWindow behind it is refreshed if it is showing.
            var backWindow = Singleton<WindowManager>.Ins.GetShowed<GuildPracticeWindow>();
            if (backWindow != null)
            {
                backWindow.Refresh(); 
            }
            Close();
        }

        private void OnOpenGodProtectPop()
        {
            DungeonGodProtectPopWindow.Data data = new DungeonGodProtectPopWindow.Data();
            data.teamId = practiceInfo.MountainDB.fightTeamId;
            data.wuxing = practiceInfo.MountainDB.wuxing;
            Singleton<WindowManager>.Ins.Open<DungeonGodProtectPopWindow>(UIRootType.PopUI, data);
        }

        /// <summary>
        /// Handles both daily and weekly resets; only the challenge counts depend on them.
        /// </summary>
        private void DungeonDailyUpdate(object data)
        {
            RefreshCost();
        }

        private void OnGodProtectChange(object data)
        {
            // The event data is a team id; changes for other teams are ignored.
            int teamId = (int) data;
            if (teamId == practiceInfo.MountainDB.fightTeamId)
            {
                RefreshGodProtect();
                RefreshCom();
                RefreshWearBtn();
                var info = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(practiceInfo.MountainDB.fightTeamId);
                // The effect plays only when the team has a god protect assigned after the change.
                if (info.TogetherId != 0)
                {
                    EffectUtils.PlayEffect(2100043, component.godBless.transform);
                }
            }
        }

        private void OnLeaderChange(object data)
        {
            // As with god protect changes, only leader changes for this window's team are redrawn.
            int teamId = (int) data;
            if (teamId == practiceInfo.MountainDB.fightTeamId)
            {
                RefreshLeader();
            }
        }
    }
}
