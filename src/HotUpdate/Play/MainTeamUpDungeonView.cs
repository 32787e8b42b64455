/*
 * Drives the team mountain dungeon HUD. It shows up to two slots for teammates other than the
 * local player. SwitchView caches the map's TeamMountainDB, which provides stage text and
 * strong-way ids for the defeat window. OnShow and member-leave events rebuild the slot list from
 * TeamData. HP events are forwarded to every slot, and a loading start resets all bars to full.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MainTeamUpDungeonView : UIView
    {
        private TeamUpDungeonComponent component;
        private TeamMountainDB db;

        /// <summary>
        /// Two slots, filled in order with the team members other than the local hero.
        /// </summary>
        private MainTeamPlayerItem[] playerItems = new MainTeamPlayerItem[2];

        public MainTeamUpDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/TeamUpDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamUpDungeonComponent(Transform);
            for (int i = 0; i < component.teamGroup.transform.childCount; i++)
            {
                playerItems[i] = new MainTeamPlayerItem(component.teamGroup.transform.GetChild(i), this);
            }
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // The cast gives null when the map is not a TeamMountainDB; DungenonEnd reads db on
            // defeat.
            db = Singleton<SceneModule>.Ins.MapDB as TeamMountainDB;
        }

        protected override void OnShow()
        {
            base.OnShow();

            LoadPlayer();
        }

        protected override void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.WatchEvent(Events.Scene_UpdateHp, OnHpChange);
            EventModule.Ins.WatchEvent(LoadEvent.Load_Start, ResetData);
            EventModule.Ins.WatchEvent(EventId.TeamMemberLeave, OnTeamMemberLeave);
        }

        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.RemoveEvent(Events.Scene_UpdateHp, OnHpChange);
            EventModule.Ins.RemoveEvent(LoadEvent.Load_Start, ResetData);
            EventModule.Ins.RemoveEvent(EventId.TeamMemberLeave, OnTeamMemberLeave);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        #region private function

        private void LoadPlayer()
        {
            // The panel is shown only when there is at least one teammate besides the player.
            GameObjectUtil.SetActive(component.top, ManagedSingleton<TeamData>.Ins.MemberCount > 1);
            GameObjectUtil.SetActive(component.teamGroup, ManagedSingleton<TeamData>.Ins.MemberCount > 1);
            // The group height is set by team size, 173 for two members and 340 for three, so the
            // layout holds one or two teammate slots.
            if (ManagedSingleton<TeamData>.Ins.MemberCount == 2)
            {
                (component.teamGroup.transform as RectTransform).sizeDelta = new Vector2(175, 173);
                GameObjectUtil.SetActive(component.teamGroup, true);
            }
            else if (ManagedSingleton<TeamData>.Ins.MemberCount == 3)
            {
                (component.teamGroup.transform as RectTransform).sizeDelta = new Vector2(175, 340);
                GameObjectUtil.SetActive(component.teamGroup, true);
            }
            int index = 0;
            for (int i = 0; i < ManagedSingleton<TeamData>.Ins.MemberList.Length; i++)
            {
                // The local hero is skipped and does not take a slot; for members [self, B, null],
                // slot 0 gets B and slot 1 gets null.
                if (ManagedSingleton<TeamData>.Ins.MemberList[i] != null &&
                    GlobalModule.SelfData.HeroId.IsSame(ManagedSingleton<TeamData>.Ins.MemberList[i].proto.Id)) continue;
                // Null entries are still passed on, so SetPlayer hides the slots that have no
                // member.
                playerItems[index].SetPlayer(ManagedSingleton<TeamData>.Ins.MemberList[i]);
                index++;
            }
        }

        #endregion

        #region event handler

        private void OnHpChange(object data)
        {
            HeroData hero = data as HeroData;
            // Payloads that are not HeroData are dropped; each slot then checks the guid itself.
            if (hero != null)
            {
                foreach (var item in playerItems)
                {
                    item.UnitHpChange(hero);
                }
            }
        }

        private void DungenonEnd(object data)
        {
            bool isDefeat = (bool)data;
            if (isDefeat)
            {
                // Only defeat is handled here; the victory flag is cleared, and the window gets
                // the stage name, stage, layer and strong-way ids from db.
                ManagedSingleton<TeamData>.Ins.IsVictory = false;
                string str = string.Format(Singleton<Lang>.Ins.Get("{0}-{1}阶段"), Singleton<Lang>.Ins.DBGet(db.StageName), db.stage);
                Singleton<WindowManager>.Ins.Open<TeamDefeatWindow>(UIRootType.UI,
                    new TeamDefeatWindow.Data {stageTxt = str, layer = db.layer, strongWayIds = db.strong.ToIntArr()});
            }
        }

        private void ResetData()
        {
            foreach (var item in playerItems)
            {
                // Runs on load start so that bars left from the previous stage go back to 100% and
                // the masks are cleared.
                item.SetFillAmount(1);
            }
        }

        private void OnTeamMemberLeave()
        {
            LoadPlayer();
        }

        #endregion
    }
}
