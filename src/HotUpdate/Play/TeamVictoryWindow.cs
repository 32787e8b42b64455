/*
 * Shows the team dungeon victory screen. SwitchView takes a list of VictoryData, fills the player
 * slots, reads the current stage and layer from the scene's map DB and plays an effect. If the
 * cleared layer is at or above the stage's max layer, the button row is hidden and an 8-second
 * countdown runs, after which the leader leaves the dungeon. Otherwise the leader can enter the
 * next layer, and a TeamAutoFightSet event with true starts a 6-second auto-next countdown, while
 * false cancels it. OnHide clears all timers and the effect, and the event watches are paired in
 * OnRegister and OnUnRegister.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamVictoryWindow : Window
    {
        private TeamVictoryComponent component;
        /// <summary>
        /// Seconds left in the auto-next countdown. ShowCountDown sets it from timer and OnTimerCd
        /// lowers it.
        /// </summary>
        private int NowTime;
        private TeamMountainDB db;
        /// <summary>
        /// Set by LoadCom. It picks the max-layer layout and is the condition that lets OnQuit act.
        /// </summary>
        private bool isMaxLayer;
        private Effect effect;
        /// <summary>
        /// Player slots, fixed at three. OnInited fills them from the group's children, and
        /// LoadPlayerItem gives null to slots that have no data.
        /// </summary>
        private TeamVictoryltem[] vcictoryltems = new TeamVictoryltem[3];
        /// <summary>
        /// Start value of the auto-next countdown. With a one-second loop, OnGoNextLevel fires on
        /// the sixth tick.
        /// </summary>
        private readonly int timer = 6;
        /// <summary>
        /// Seconds before the max-layer screen leaves automatically. LoadCom resets it to 8 each
        /// time the countdown starts.
        /// </summary>
        private int QuiTime = 8;

        public TeamVictoryWindow()
        {
            LoadViewPrefab("Team/TeamVictory.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data is expected to be a List<VictoryData>. Any other type becomes null here.
            List<VictoryData> dataList = data as List<VictoryData>;
            // db must be assigned before LoadCom and OnGoNextLevel read its stage and layer.
            db = SceneModule.Ins.MapDB as TeamMountainDB;
            LoadPlayerItem(dataList);
            LoadCom();
            PlayEffect();

        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamVictoryComponent(Transform);

            // Wraps each child of the group as a player slot, in child order.
            for (int i = 0; i < component.group.transform.childCount; i++)
            {
                vcictoryltems[i] = new TeamVictoryltem(component.group.transform.GetChild(i), this);
            }
            // A mark click only does something on a max layer inside an instance zone (see
            // OnQuit).
            component.mark.OnClickEvent = OnQuit;
            component.quitBtn.OnClickEvent = OnQuitChallenge;
            component.nextBtn.OnClickEvent = OnGoNextLevel;
            component.toggle.OnClickEvent = OnToggleChange;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.flag_txt.text = Lang.Ins.Get("胜利");
            component.nextBtnTxt.text = Lang.Ins.Get("下一关");
            component.autoTips.text = Lang.Ins.Get("自动下一关");
            component.maxTips.text = Lang.Ins.Get("已通关本阶段最高层");
        }
        protected override void OnHide()
        {
            base.OnHide();
            HideCountDown();
            Timer.Clear(ForbidOperation);
            Timer.Clear(OnTimerQuit);
            Timer.Clear(OnTimerCd);
            // The null check covers a window hidden before PlayEffect ran.
            effect?.Release();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform lightRect = component.light.GetComponent<RectTransform>();
            // Stretches the light down to the bottom edge, including the bottom inset: half the
            // window height, plus the light's anchored y, plus botHeight. For example, a 1920-high
            // window with anchored y 200 and botHeight 60 gives 960 + 200 + 60 = 1220.
            float height = RectTransform.rect.height / 2 + lightRect.anchoredPosition.y + botHeight;
            lightRect.sizeDelta = new Vector2(lightRect.sizeDelta.x, height);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // A scene change closes the window.
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close);
            EventModule.Ins.WatchEvent(EventId.TeamAutoFightSet, OnTeamAutoFightSet);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
            EventModule.Ins.RemoveEvent(EventId.TeamAutoFightSet, OnTeamAutoFightSet);
        }


        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effect.transform);
        }


        private void LoadCom()
        {
            component.stageTxt.text = string.Format(Lang.Ins.Get("{0}-{1}阶段"), Lang.Ins.DBGet(db.StageName),db.stage);
            component.layerTxt.text = string.Format(Lang.Ins.Get("第{0}层"), db.layer);
            // For example, if GetMaxLayer returns 10 for this stage, layer 10 counts as the max
            // layer and hides the button row.
            isMaxLayer = db.layer >= ManagedSingleton<TeamData>.Ins.GetMaxLayer(db.stage);
            GameObjectUtil.SetActive(component.buttons, !isMaxLayer);
            GameObjectUtil.SetActive(component.maxTips, isMaxLayer);

            // The toggle image starts hidden. ShowCountDown shows it while auto-next is counting
            // down.
            GameObjectUtil.SetActive(component.toggleIma, false);
            GameObjectUtil.SetActive(component.quitTxt, isMaxLayer);

            // Non-leaders see a grayed next button and the leave-team label. OnQuitChallenge
            // branches on the same leader check.
            if (ManagedSingleton<TeamData>.Ins.IsLeader)
            {
                component.nextBtn.SetDefault();
                component.quitBtnTxt.text = Lang.Ins.Get("退出副本");
            }
            else
            {
                component.nextBtn.SetGray(true);
                component.quitBtnTxt.text = Lang.Ins.Get("退出队伍");
            }

            // This only sends the auto-fight request. The countdown itself starts when a
            // TeamAutoFightSet event arrives with true.
            if (ManagedSingleton<TeamData>.Ins.IsAutoNext && !isMaxLayer)
            {
                BaseRequester<TeamUpRequester>.Ins.OnTeamUpAutoFightSet(true);
            }

            if(isMaxLayer)
            {
                QuiTime = 8;
                component.quitTxt.text = string.Format(Lang.Ins.Get("{0}秒后自动关闭界面"), QuiTime);
                // Ticks once per second: QuiTime 8 shows 7 down to 1, and the eighth tick runs the
                // leave logic in OnTimerQuit.
                Timer.Loop(1, OnTimerQuit);
            }
        }

        private void LoadPlayerItem(List<VictoryData> data)
        {
            for (int i = 0; i < vcictoryltems.Length; i++)
            {
                VictoryData victoryData = null;
                // With two players, slots 0 and 1 get their data and slot 2 gets SetData(null).
                if (data.Count > i)
                {
                    victoryData = data[i];
                }
                vcictoryltems[i].SetData(victoryData);
            }
        }

        private void OnQuit()
        {
            // The auto-next timer is stopped first, so it cannot enter the next layer while the
            // player is leaving.
            if (SceneModule.Ins.IsInstanceZones && isMaxLayer)
            {
                Timer.Clear(OnTimerCd);
                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
            }

        }
        private void OnQuitChallenge()
        {
            if (ManagedSingleton<TeamData>.Ins.IsLeader)
            {
                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
            }
            else
            {
                // Non-leaders must confirm. On confirm they quit the team and then leave the
                // dungeon.
                TipsUtils.OpenPopView(Lang.Ins.Get("是否离开当前队伍"), () =>
                {
                    BaseRequester<TeamRequester>.Ins.QuitTeam();
                    BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                });
            }

        }
        private void OnGoNextLevel()
        {
            // The next layer is layer + 1 in the same stage, and its DB id is sent with the enter
            // request.
            TeamMountainDB nextDB = ManagedSingleton<TeamData>.Ins.GetLayerDB(db.stage, db.layer + 1);
            BaseRequester<TeamUpRequester>.Ins.OnTeamUpDungeonEnter(nextDB.id);
        }

        private void OnToggleChange()
        {
            // Only the leader can flip auto-next. The new value is stored locally and then sent,
            // and clicks from other members are ignored.
            if (ManagedSingleton<TeamData>.Ins.IsLeader)
            {
                ManagedSingleton<TeamData>.Ins.IsAutoNext = !ManagedSingleton<TeamData>.Ins.IsAutoNext;
                BaseRequester<TeamUpRequester>.Ins.OnTeamUpAutoFightSet(ManagedSingleton<TeamData>.Ins.IsAutoNext);
            }
        }
        private void ShowCountDown()
        {
            NowTime = timer;
            // The label shows the countdown, for example next-level text followed by "(6s)".
            component.nextBtnTxt.text = string.Format("{0}({1}s)", Lang.Ins.Get("下一关"), NowTime);

            GameObjectUtil.SetActive(component.toggleIma, true);
            //开始3s之后必须等待操作才能关闭倒计时
            Timer.Once(3, ForbidOperation);
            Timer.Loop(1, OnTimerCd);
        }

        private void ForbidOperation()
        {
            // Runs three seconds into the countdown and grays out the quit button.
            // UnForbidOperation restores it.
            component.quitBtn.SetGray(true);
        }
        private void UnForbidOperation()
        {
            // Cancels a pending ForbidOperation, so hiding the countdown within its first three
            // seconds leaves the quit button active.
            Timer.Clear(ForbidOperation);
            component.quitBtn.SetDefault();
        }

        private void OnTimerQuit()
        {
            QuiTime--;
            if (QuiTime <= 0)
            {
                Timer.Clear(OnTimerQuit);
                // Only the leader leaves automatically. For other members the countdown just stops
                // at zero.
                if(ManagedSingleton<TeamData>.Ins.IsLeader)
                {
                    BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                }
            }
            else
            {
                component.quitTxt.text = string.Format(Lang.Ins.Get("{0}秒后自动关闭界面"), QuiTime);
            }
        }
        private void OnTimerCd()
        {
            // Starting from 6, ticks five down to one update the label, and the sixth tick reaches
            // 0, stops the loop and enters the next layer.
            NowTime--;
            if (NowTime <= 0)
            {
                Timer.Clear(OnTimerCd);
                OnGoNextLevel();
            }
            else
            {
                component.nextBtnTxt.text = string.Format("{0}({1}s)", Lang.Ins.Get("下一关"), NowTime);
            }
        }

        private void HideCountDown()
        {
            // Also runs from OnHide, which resets the quit button, toggle image and next-button
            // label whether or not a countdown was shown.
            UnForbidOperation();
            GameObjectUtil.SetActive(component.toggleIma, false);
            component.nextBtn.SetDefault();
            component.nextBtnTxt.text = Lang.Ins.Get("下一关");
            Timer.Clear(OnTimerCd);
        }

        private void OnTeamAutoFightSet(object data)
        {
            // The event payload is cast to bool: true starts the countdown and false cancels it.
            if ((bool)data)
            {
                ShowCountDown();
            }
            else
            {
                HideCountDown();
            }
        }


    }
}
