/*
 * Runs the high-arena team setup popup, keeping three player slots and the action buttons in step
 * with the shared TeamData and Arena3V3Data singletons. On show it either asks the team requester
 * for fresh team info, whose TeamInfoGetOk event later calls Refresh, or refreshes at once when
 * there is no team. Team membership events re-fill the slots and buttons, a matching event re-runs
 * SetBtnTxt, and a match-success event closes the window. While matching, a one-second looping
 * timer animates trailing dots on the match button; OnHide clears that timer and releases every
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf.WellKnownTypes;
using Random = UnityEngine.Random;
using HotUpdate.Event;
using Object = UnityEngine.Object;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// 游戏界面
    /// </summary>
    public class HighArenaChoosetPopWindow : DoWindow
    {
        /// <summary>
        /// Built in OnInited from the window's Transform; every handler below reads its buttons and
        /// texts, so none of them can run before initialisation.
        /// </summary>
        HighArenaChooseComponent component;
        LoopScrollCellList scrollView;
        ArenaData arenaData;
        /// <summary>
        /// Fixed at three slots; RefreshTeam and OnHide touch all three entries, so actorTeam needs
        /// exactly three children for every entry to be filled.
        /// </summary>
        HighArenaPlayer[] playerItems = new HighArenaPlayer[3];
        /// <summary>
        /// Dot-animation step for Settime, cycling 0, 1, 2; SetBtnTxt resets it to 0 on every call.
        /// </summary>
        int time = 0;
        int wuxing = 0;
        public HighArenaChoosetPopWindow()
        {
            LoadViewPrefab("HighArena/HighArenaChoose.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new HighArenaChooseComponent(Transform);
            scrollView = component.container.GetComponent<LoopScrollCellList>();
            // Each child of actorTeam is activated and wrapped as a slot at the same index, with
            // this window passed as the owner.
            for (int i = 0; i < component.actorTeam.transform.childCount; i++)
            {
                Transform child = component.actorTeam.transform.GetChild(i);
                GameObjectUtil.SetActive(child, true);
                playerItems[i] = new HighArenaPlayer(child, this);
            }
            arenaData = ManagedSingleton<ArenaData>.Ins;
            // Buttons are wired once here rather than on each show; the handlers read singleton
            // state at click time, so they act on current team and match flags.
            component.quitBtn.OnClickEvent = Close;
            component.quitTeamBtn.OnClickEvent = OnQuitBtn;
            component.startBtn.OnClickEvent = OnBtnChallenge;
            component.matchBtn.OnClickEvent = OnMatchBtn;
            component.tipbtn.OnClickEvent = OnAutoPutOn;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }
        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.tip, false);
            // With a team, the slots wait for the server reply, since TeamInfoGetOk is watched in
            // OnRegister and calls Refresh; without a team, Refresh fills the slots as empty right
            // away.
            if (ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                BaseRequester<TeamRequester>.Ins.TeamInfoGet();
            }
            else
            {
                Refresh();
            }
            // Button state is set now from the current flags even when the team slots are still
            // waiting on the reply.
            SetBtnTxt();
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Stops the dot animation so Settime no longer writes to the hidden window; the timer
            // is cleared by the same method group used to start it.
            Timer.Clear(Settime);
            foreach (var item in playerItems)
            {
                 item.Release();
            }
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Entering a team, a member joining and a member leaving all take the same path,
            // re-filling slots and buttons.
            Singleton<EventModule>.Ins.WatchEvent(EventId.TeamEnter, OnActorAddMember);
            Singleton<EventModule>.Ins.WatchEvent(EventId.TeamMemberAdd, OnActorAddMember);
            Singleton<EventModule>.Ins.WatchEvent(EventId.TeamMemberLeave, OnActorAddMember);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_MatchSuccse, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_Matching, SetBtnTxt);
            Singleton<EventModule>.Ins.WatchEvent(EventId.TeamInfoGetOk, Refresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Mirrors OnRegister with the same event and handler pairs.
            Singleton<EventModule>.Ins.RemoveEvent(EventId.TeamEnter, OnActorAddMember);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.TeamMemberAdd, OnActorAddMember);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.TeamMemberLeave, OnActorAddMember);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_MatchSuccse, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_Matching, SetBtnTxt);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.TeamInfoGetOk, Refresh);
        }
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Lang.Ins.Get("离开队伍");
            component.MatchBtnTxtT.text = Lang.Ins.Get("匹配中");
            component.tiptxt.text = Lang.Ins.Get("满员自动开启挑战");
        }
        void Refresh()
        {
            RefreshTeam();
            RefreshBtn();
        }
        void RefreshBtn()
        {
        }


        void RefreshLeader()
        {
        }
        void RefreshCom()
        {
        }
        /// <summary>
        /// With a team, slot i gets MemberList[i] and a last argument of 1; without one, every slot
        /// gets null and 0. Each slot also gets the fight team id and OnClickActor so a click can
        /// open the picker for its cell.
        /// </summary>
        void RefreshTeam()
        {
            if (ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                var playerDatas = ManagedSingleton<TeamData>.Ins.MemberList;
                for (int i = 0; i < playerItems.Length; i++)
                {
                    // MemberList is indexed for all three slots, so it must hold at least three
                    // entries whenever HasTeam is true.
                    playerItems[i].SetData(playerDatas[i], arenaData.ArenaMountainDB.fightTeamId,i, OnClickActor,1);
                }
            }
            else
            {
                for (int i = 0; i < playerItems.Length; i++)
                {
                    playerItems[i].SetData(null, arenaData.ArenaMountainDB.fightTeamId,i, OnClickActor,0);
                }
            }
        }
        public void OnAutoPutOn()
        {
        }
        void OnActorAddMember()
        {
            RefreshTeam();
            SetBtnTxt();
        }
        /// <summary>
        /// Matching hides quit and start and shows the match button, otherwise the reverse. The
        /// start label depends on the state: no team gives the create-team text, a team while
        /// matching gives the matching text, a leader gives start-matching, and any other member
        /// gets the minimise text, which OnBtnChallenge backs by closing this window and the
        /// entrance window.
        /// </summary>
        public void SetBtnTxt()
        {
            GameObjectUtil.SetActive(component.quitTeamBtn, !ManagedSingleton<Arena3V3Data>.Ins.isMatch);
            GameObjectUtil.SetActive(component.startBtn, !ManagedSingleton<Arena3V3Data>.Ins.isMatch);
            GameObjectUtil.SetActive(component.matchBtn, ManagedSingleton<Arena3V3Data>.Ins.isMatch);

            if (!ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                component.startBtnTxtT.text = Lang.Ins.Get("创建队伍");
            }
            else
            {
                if (ManagedSingleton<Arena3V3Data>.Ins.isMatch)
                {
                    component.startBtnTxtT.text = Lang.Ins.Get("匹配中...");
                }
                else
                {
                    if (ManagedSingleton<TeamData>.Ins.IsLeader)
                    {
                        component.startBtnTxtT.text = Lang.Ins.Get("开始匹配");
                       
                    }
                    else
                    {
                        component.startBtnTxtT.text = Lang.Ins.Get("最小化");
                    }
                }
            }
            // Each call restarts the dots from step 0; Settime runs once immediately so the label
            // is filled before the first one-second tick.
            if (ManagedSingleton<Arena3V3Data>.Ins.isMatch)
            {
                time = 0;
                Settime();
                Timer.Loop(1f, Settime);
            }
            else
            {
                time = 0;
                Timer.Clear(Settime);
            }
        }
        /// <summary>
        /// Writes the localised matching text with time+1 dots, then advances the step. Trace: time
        /// 0 gives one dot, 1 gives two, 2 gives three, and the 3 left behind wraps to 0 on the
        /// next call, so the label cycles every three seconds.
        /// </summary>
        void Settime()
        {
            if(time > 2)
                time = 0;
            switch (time)
            {
                case 0:
                    component.MatchBtnTxtT.text = $"{Lang.Ins.Get("匹配中")}.";
                    break;
                case 1:
                    component.MatchBtnTxtT.text = $"{Lang.Ins.Get("匹配中")}..";
                    break;
                case 2:
                    component.MatchBtnTxtT.text = $"{Lang.Ins.Get("匹配中")}...";
                    break;
            }

            time++;
        }
        /// <summary>
        /// Checks run in order, each returning early: team data not loaded, leader cancelling an
        /// active match after confirmation, inside an instance zone, scene transition underway.
        /// After those, no team creates one, a non-leader closes the windows, and only a leader
        /// with a team reaches TeamReady.
        /// </summary>
        void OnBtnChallenge()
        {
            if (!ManagedSingleton<TeamData>.Ins.Inited)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("组队模块还未加载完成"));
                return;
            }
            if (ManagedSingleton<TeamData>.Ins.IsLeader && ManagedSingleton<Arena3V3Data>.Ins.isMatch)
            {
                TipsUtils.OpenPopView(Lang.Ins.Get("是否取消高阶竞技场匹配"), () => {
                    BaseRequester<TeamRequester>.Ins.TeamReadyCancel();
                }, null, "确定", "取消", "提示");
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
            //都不是就是创建队伍
            if (!ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                // Creates the team with the id of the first entry in the Arena3V3MapDB table;
                // First throws if that table is empty.
                var db = DB.GetAll<Arena3V3MapDB>();
                BaseRequester<TeamRequester>.Ins.CreateTeam(db.First().Value.id);
                return;
            }
            //匹配中的队友/
            if (!ManagedSingleton<TeamData>.Ins.IsLeader)
            {
                Close();
                Singleton<WindowManager>.Ins.Close<HighArenaEntranceWindow>(true);
                return;
            }
            //都不是就开始挑战
            BaseRequester<TeamRequester>.Ins.TeamReady();
        }
        /// <summary>
        /// Leaving is blocked while matching. With a team the player confirms first, and the
        /// callback sends QuitTeam and closes; without a team the button just closes.
        /// </summary>
        void OnQuitBtn()
        {
            if (ManagedSingleton<Arena3V3Data>.Ins.isMatch)
            {
                TipsUtils.OpenTips("匹配中不可脱离队伍");
                return;
            }
            if (ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                TipsUtils.OpenPopView(Lang.Ins.Get("是否离开当前队伍?"), () =>
                {
                    BaseRequester<TeamRequester>.Ins.QuitTeam();
                    Close();
                }, null, "确定", "取消", "提示");
            }
            else
            {
                Close();
            }
        }

        void ArenaMatch()
        {
            Singleton<WindowManager>.Ins.Open<ArenaMatchWindow>();
        }
        /// <summary>
        /// Opens the actor picker on the top UI root for the clicked cell, passing the same fight
        /// team id the slots were given.
        /// </summary>
        void OnClickActor(int cell)
        {
            Singleton<WindowManager>.Ins.Open<DungeonActorPopWindow>(UIRootType.Top, new DungeonActorPopWindow.Data() { cell = cell, teamId = arenaData.ArenaMountainDB.fightTeamId });
        }

        /// <summary>
        /// Only a leader during a match gets the cancel confirmation; everyone else, including a
        /// leader with no active match, sees the leader-only tip.
        /// </summary>
        void OnMatchBtn()
        {
            if (ManagedSingleton<TeamData>.Ins.IsLeader && ManagedSingleton<Arena3V3Data>.Ins.isMatch)
            {
                TipsUtils.OpenPopView(Lang.Ins.Get("是否取消高阶竞技场匹配?"), () => {
                    BaseRequester<TeamRequester>.Ins.TeamReadyCancel();
                }, null, "确定", "取消", "提示");
                return;
            }
            TipsUtils.OpenTips(Lang.Ins.Get("只有队长可以取消匹配"));
        }
        /// <summary>
        /// The payload is unboxed as an int and compared with the fight team id before the leader
        /// area is refreshed.
        /// </summary>
        void OnLeaderChange(object data)
        {
            if ((int)data == arenaData.ArenaMountainDB.fightTeamId)
            {
                RefreshLeader();
            }
        }
    }


}
