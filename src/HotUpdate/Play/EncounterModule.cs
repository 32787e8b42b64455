/*
 * Runs the encounter feature as system 112. Startup loads the dungeon, adventure and prize tables.
 * Only after they load does it register the socket responser, initialize EncounterData and the
 * requester, and subscribe to events. The requester's Initialize sends the info request, so the
 * responser is in place before a reply arrives. The module then shows the floating system icon
 * with the current encounter's icon and localized name, and hides it on Encounter_AdventureEnd.
 */
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class EncounterModule : SystemSingleton<EncounterModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 112;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            // The responser also calls this after each info reply, which refreshes the icon.
            OnShowIcon();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void LoadDB()
        {
            LoadGroupDB<MapBaseDB, JiuLiMountainDB>("Db/jiuLiMountain.bytes", false);
            LoadGroupDB<MapBaseDB, MoneyMouseMountainDB>("Db/moneyMouseMountain.bytes", false);
            LoadDB<AdventureDB>("Db/adventure.bytes", false);
            LoadDB<JiuLiPrizeDB>("Db/jiuLiPrize.bytes", true);  
        }

        protected override void FinishDBLoaded()
        {
            Singleton<HotUpdate.Socket.SocketModule>.Ins.AddResponser<EncounterResponser>();
            ManagedSingleton<EncounterData>.Ins.Initialize();
            BaseRequester<EncounterRequester>.Ins.Initialize();

            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Encounter_AdventureEnd, OnCloseIcon);
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Encounter_AdventureInfoGet, OnShowIcon);
            // A language change reruns OnShowIcon so the name is translated again.
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnShowIcon);
        }

        private void OnCloseIcon()
        {
            FlySystemItem systemItem = Singleton<SystemOpener>.Ins.GetSystemItemBySystemId(112) as FlySystemItem;
            if (systemItem == null) return;
            systemItem.Close();
        }

        private void OnShowIcon()
        {
            FlySystemItem systemItem = Singleton<SystemOpener>.Ins.GetSystemItemBySystemId(112) as FlySystemItem;
            if (systemItem == null) return;
            // Nothing is shown when the system item is not a FlySystemItem or when no current
            // encounter is found.
            EncounterInfo encounterInfo = ManagedSingleton<EncounterData>.Ins.GetCurInfo();
            if (encounterInfo == null) return;
            systemItem.InitCom(encounterInfo.Db.icon, Singleton<Lang>.Ins.DBGet(encounterInfo.Db.name));
            systemItem.Show();
        }
    }
}
