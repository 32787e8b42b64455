/*
 * Runs the diamond (material) dungeon screen. On show it reads the material dungeon info and
 * passes its entry level to MainDungeon. When the dungeon ends, the result is recorded and a
 * defeat or victory window opens. The window's callbacks request entry to the next level or the
 * same level again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class MainDiamondDungeonView : UIView
    {
        private DiamondDungeonComponent component;
        private MaterialDungeonInfo diamondDungeon;
        public MainDiamondDungeonView() {
            LoadViewPrefab("Main/Dungeon/DiamondDungeon.prefab");
        }
        protected override void OnInited() {
            base.OnInited();
            component = new DiamondDungeonComponent(Transform);
        }
        protected override void OnRegister() {
            Ins.Event.WatchEvent(EventId.Dungenon_Finished, DungenonEnd);
            Ins.Event.WatchEvent(EventId.Dungeon_Leave, Close);
            Ins.Event.WatchEvent(Events.Scene_Change, Close);
        }
        protected override void OnUnRegister() {
            Ins.Event.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            Ins.Event.RemoveEvent(EventId.Dungeon_Leave, Close);
            Ins.Event.RemoveEvent(Events.Scene_Change, Close);
        }
        protected override void OnShow() {
            base.OnShow();
            diamondDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<DiamondDungeonInfo>((int)DungeonType.Material);
            // The level shown by MainDungeon comes from the stored enterLevel, which ChallengeNext
            // changes.
            ViewManager.Ins.Get<MainDungeon>().SetDungeonLevel(diamondDungeon.enterLevel);
        }
        void DungenonEnd(object data) {
            // The payload is true on failure; UpdateData receives the success flag, and the defeat
            // title reads "name - level".
            bool failed = (bool)data;
            diamondDungeon.UpdateData(!failed);
            if(failed) {
                TipsUtils.OpenDungeonDefeatWindow((UITop)57, (int)DungeonType.Material, $"{Ins.Lang.DBGet(diamondDungeon.db.BaseName)} - {diamondDungeon.enterLevel}", diamondDungeon.db.BaseStrong.ToIntArr('='));
            }
            else {
                WindowManager.Ins.Open<DungeonVictoryWindow>(57, UIRootType.UI, new DungeonVictoryWindow.Data() {
                    dungeonInfo = diamondDungeon,
                    type = (int)DungeonType.Material,
                    nextAC = ChallengeNext,
                    aganstAC = ChallengeAganst
                });
            }
        }
        void ChallengeNext() {
            // The pre-increment moves the stored level up before the request. Example: level 7
            // requests 8, and MainDungeon is updated to 8.
            BaseRequester<DiamondDungeonRequester>.Ins.RequestEnter(++diamondDungeon.enterLevel);
            ViewManager.Ins.Get<MainDungeon>().SetDungeonLevel(diamondDungeon.enterLevel);
        }
        void ChallengeAganst() {
            // A retry keeps the level unchanged, so the level display is not updated.
            BaseRequester<DiamondDungeonRequester>.Ins.RequestEnter(diamondDungeon.enterLevel);
        }
    }
}
