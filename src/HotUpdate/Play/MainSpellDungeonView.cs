/*
 * Drives the heads-up display for the spell material dungeon. It shows the player's HP bar and
 * text, the prize and head icons, and a countdown bar. A dungeon task event closes windows, fills
 * the display from spellDungeon, and starts a frame loop that updates the countdown bar. HP
 * updates come from Scene_UpdateHp events for players and heroes. At the end the timers are
 * cleared and a defeat or victory window opens, with callbacks that re-enter the next level or the
 * same level.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainSpellDungeonView : UIView
    {
        private SpellDungeonComponent component;
        private Slider timerBar;
        private MaterialDungeonInfo spellDungeon;

        private float timer;

        public MainSpellDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/SpellDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SpellDungeonComponent(Transform);
            // The Slider is cached once so that OnCdTimer, which runs every few frames, does not
            // look it up each time.
            timerBar = component.timerBar.GetComponent<Slider>();
        }

        protected override void OnShow()
        {
            base.OnShow();

            // RefreshCom, OnCdTimer and DungenonEnd read spellDungeon, so they depend on this
            // lookup in OnShow.
            spellDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<SpellDungeonInfo>(MaterialDungeonType.Spell);
        }

        protected override void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close);
            EventModule.Ins.WatchEvent(EventId.Actor_Change_Ok, OnActorChangeOk);
            EventModule.Ins.WatchEvent(Events.Scene_UpdateHp, OnHpChange);
        }

        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.RemoveEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
            EventModule.Ins.RemoveEvent(EventId.Actor_Change_Ok, OnActorChangeOk);
            EventModule.Ins.RemoveEvent(Events.Scene_UpdateHp, OnHpChange);
        }

        protected override void OnHide()
        {
            base.OnHide();

            // Both timer callbacks are cleared on hide so that no loop keeps writing to the view's
            // widgets after it is gone.
            Timer.Clear(Update);
            Timer.Clear(OnCdTimer);
        }

        private void Update()
        {
            // The HP values are converted to long and then divided as floats, so the fill lands
            // between 0 and 1 instead of being cut to 0 by integer division.
            component.lightBar.fillAmount = (float)GlobalModule.SelfData.Hp.ToLong() / GlobalModule.SelfData.MaxHp.ToLong();
            component.hpTxt.text = GlobalModule.SelfData.Hp.ToString(2, false) + " / " + GlobalModule.SelfData.MaxHp.ToString(2, false);
        }

        #region private function

        private void RefreshCom()
        {
            Singleton<ViewManager>.Ins.Get<MainDungeon>().SetDungeonLevel(spellDungeon.enterLevel);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(spellDungeon.prizeId).icon,
                component.prizeIcon);
            LoadTex2d(UIAssetDefine.AtLoadHead + ManagedSingleton<ActorData>.Ins.MainActor.db.headIcon, component.headIcon);
            component.hpTxt.text = GlobalModule.SelfData.Hp.ToString(2, false) + " / " + GlobalModule.SelfData.MaxHp.ToString(2, false);
            component.lightBar.fillAmount = (float)GlobalModule.SelfData.Hp.ToLong() / (float)GlobalModule.SelfData.MaxHp.ToLong();
        }

        private void StartTimer()
        {
            // Runs OnCdTimer every 2 frames until OnHide or DungenonEnd clears it.
            Timer.FrameLoop(2, OnCdTimer);
        }

        private void OnCdTimer()
        {
            // The remaining time and the level's BaseTimeLimit are both scaled by 0.001, so the
            // bar value is remaining over limit; for example, 15000 left of a 60000 limit gives
            // 0.25.
            timer = (ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - Singleton<ServerTime>.Ins.Time) *
                    0.001f;
            timerBar.value = timer / (spellDungeon.db.BaseTimeLimit * 0.001f);
        }

        #endregion

        #region event handler

        private void ReceivedDungeonTask()
        {
            // Unlike the silver view, every add or switch of a dungeon task is handled here, with
            // no check on the target type.
            Singleton<WindowManager>.Ins.CloseAll(false);
            RefreshCom();
            StartTimer();
        }

        private void DungenonEnd(object data)
        {
            bool isDefeat = (bool)data;
            // UpdateData receives the win flag, which is the negation of the boxed isDefeat
            // payload.
            spellDungeon.UpdateData(!isDefeat);
            if (isDefeat)
            {
                TipsUtils.OpenDungeonDefeatWindow(41, 12,
                    $"{Singleton<Lang>.Ins.DBGet(spellDungeon.db.BaseName)} - {spellDungeon.enterLevel}",
                    spellDungeon.db.BaseStrong.ToIntArr());
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<DungeonVictoryWindow>(41, UIRootType.UI,
                    new DungeonVictoryWindow.Data
                    {
                        dungeonInfo = spellDungeon,
                        type = 12,
                        nextAC = ChallengeNext,
                        aganstAC = ChallengeAganst
                    });
            }
            // The countdown stops on both outcomes, so the bar freezes at its last value while the
            // result window is open.
            Timer.Clear(Update);
            Timer.Clear(OnCdTimer);
        }

        private void ChallengeNext()
        {
            // The pre-increment raises the stored enterLevel before the request, so RefreshCom
            // later shows the new level.
            SpellDungeonRequester.Ins.RequestEnter(++spellDungeon.enterLevel);
        }

        private void ChallengeAganst()
        {
            SpellDungeonRequester.Ins.RequestEnter(spellDungeon.enterLevel);
        }

        private void OnActorChangeOk(object data)
        {
            LoadTex2d(UIAssetDefine.AtLoadHead + ManagedSingleton<ActorData>.Ins.MainActor.db.headIcon, component.headIcon);
        }

        private void OnHpChange(object data)
        {
            if (data == null) return;
            LivingData livingData = data as LivingData;
            // Only player and hero units update this bar; HP events for other unit types are
            // ignored.
            if (livingData.Type == UnitType.Player || livingData.Type == UnitType.HERO)
            {
                component.lightBar.fillAmount = (float)livingData.Hp.ToLong() / (float)livingData.MaxHp.ToLong();
                component.hpTxt.text = livingData.Hp.ToString(2, false) + " / " + livingData.MaxHp.ToString(2, false);
            }
        }

        #endregion
    }
}
