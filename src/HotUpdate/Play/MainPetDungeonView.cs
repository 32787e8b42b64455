/*
 * Shows the pet dungeon HUD: the player's HP bar and text, the head and prize icons, and a
 * countdown slider, and it opens the end-of-dungeon windows. Each dungeon task event closes all
 * windows, refreshes the icons and HP, and starts the countdown callback. HP events for living
 * types 1 and 2 update the same bar that RefreshCom fills. DungenonEnd passes the negated result
 * to UpdateData, opens the defeat window for a true result or the victory window for false, and
 * stops the timers. OnHide stops them too.
 */
using System;
using AOT;
using HotUpdate;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class MainPetDungeonView : UIView
    {
        private PetDungeonComponent component;
        private Slider timerBar;
        MaterialDungeonInfo petDungeon;
        /// <summary>
        /// Holds the remaining time in seconds, as computed by OnCdTimer.
        /// </summary>
        float timer;
        public MainPetDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/PetDungeon.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new PetDungeonComponent(Transform);
            timerBar = component.timerBar.GetComponent<Slider>();
        }
        protected override void OnShow()
        {
            base.OnShow();
            petDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<PetDungeonInfo>(20);
        }
        protected override void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, DungenonEnd, -1);
            EventModule.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask, -1);
            EventModule.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask, -1);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close, -1);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close, -1);
            EventModule.Ins.WatchEvent(EventId.Actor_Change_Ok, OnActorChangeOk, -1);
            EventModule.Ins.WatchEvent(Events.Scene_UpdateHp, OnHpChange, -1);
        }
        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.RemoveEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
            EventModule.Ins.RemoveEvent(EventId.Actor_Change_Ok, OnActorChangeOk);
            EventModule.Ins.RemoveEvent(Events.Scene_UpdateHp, OnHpChange);
        }
        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(Update);
            Timer.Clear(OnCdTimer);
        }

        private void Update()
        {
            // The HP ratio is converted with ToLong before the division, so it is correct only
            // while both values fit in a long.
            component.lightBar.fillAmount = (float)GlobalModule.SelfData.Hp.ToLong() / (float)GlobalModule.SelfData.MaxHp.ToLong();
            component.hpTxt.text = GlobalModule.SelfData.Hp.ToString(2) + " / " + GlobalModule.SelfData.MaxHp.ToString(2);
        }
        private void RefreshCom()
        {
            // The head icon is loaded from the configured head id and then again from the main
            // actor's head. The later load is the one that finishes the setup here.
            LoadTex2d(UIConfigure.GetHeadIcon(GlobalModule.SelfData.headId) ?? "", component.headIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(petDungeon.prizeId).icon, component.prizeIcon);
            LoadTex2d(UIAssetDefine.AtLoadHead + ManagedSingleton<ActorData>.Ins.MainActor.db.headIcon, component.headIcon);
            component.hpTxt.text = component.hpTxt.text = GlobalModule.SelfData.Hp.ToString(2) + " / " + GlobalModule.SelfData.MaxHp.ToString(2);
            component.lightBar.fillAmount = (float)GlobalModule.SelfData.Hp.ToLong() / (float)GlobalModule.SelfData.MaxHp.ToLong();
            // Sets the level display on MainDungeon to the level that is being entered.
            Singleton<ViewManager>.Ins.Get<MainDungeon>().SetDungeonLevel(petDungeon.enterLevel);
        }
        private void StartTimer()
        {
            // Registers OnCdTimer as a frame-based repeating callback with an interval argument of
            // 2. It runs until OnHide or DungenonEnd clears it.
            Timer.FrameLoop(2, OnCdTimer);
        }
        private void OnCdTimer()
        {
            // The distance from the server time to the dungeon deadline, scaled by 0.001. The
            // limit used on the next line is scaled the same way, so the ratio does not depend on
            // the unit. Example: 15000 left of a 60000 limit gives 15 / 60, so the slider shows
            // 0.25.
            timer = ((ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - Singleton<ServerTime>.Ins.Time) * 0.001f);
            timerBar.value = timer / (petDungeon.db.BaseTimeLimit * 0.001f);
        }

        private void ReceivedDungeonTask()
        {
            // Each task event refreshes the HUD and starts the timer again. No check on the target
            // type is made here.
            Singleton<WindowManager>.Ins.CloseAll(false);
            RefreshCom();
            StartTimer();
        }

        private void OnActorChangeOk(object data)
        {
            // The actor id from the event is not used. The icon always comes from the current main
            // actor.
            int actorId = (int)data;
            LoadTex2d(UIAssetDefine.AtLoadHead + ManagedSingleton<ActorData>.Ins.MainActor.db.headIcon, component.headIcon);
        }

        private void OnHpChange(object data)
        {
            if (data == null) return;
            LivingData livingData = data as LivingData;
            // Only living data of types 1 and 2 move this bar. Other types are ignored.
            if (livingData.Type == 2 || livingData.Type == 1)
            {
                component.lightBar.fillAmount = (float)livingData.Hp.ToLong() / (float)livingData.MaxHp.ToLong();
                component.hpTxt.text = livingData.Hp.ToString(2) + " / " + livingData.MaxHp.ToString(2);
            }
        }

        private void DungenonEnd(object data)
        {
            var result = (bool)data;
            petDungeon.UpdateData(!result);

            if (result)
            {
                TipsUtils.OpenDungeonDefeatWindow(100, 20, string.Format("{0} - {1}", Singleton<Lang>.Ins.DBGet(petDungeon.db.BaseName), petDungeon.enterLevel), petDungeon.db.BaseStrong.ToIntArr('='));
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<DungeonVictoryWindow>(100, UIRootType.UI, new DungeonVictoryWindow.Data
                {
                    dungeonInfo = petDungeon,
                    type = 20,
                    nextAC = ChallengeNext,
                    aganstAC = ChallengeAganst,
                });
            }
            Timer.Clear(Update);
            Timer.Clear(OnCdTimer);
        }

        private void ChallengeNext()
        {
            // Moves the stored enterLevel up one before sending the request, so the retry callback
            // then refers to the new level.
            BaseRequester<PetDungeonRequester>.Ins.RequestEnter(++petDungeon.enterLevel);
        }
        private void ChallengeAganst()
        {
            BaseRequester<PetDungeonRequester>.Ins.RequestEnter(petDungeon.enterLevel);
        }
    }
}
