/*
 * Invite picker for a team-dungeon stage: three tabs choose friends, guild members or recommended
 * players. Switching tabs sends the matching request, and each reply event fills the one shared
 * loop list of TeamMemberItem cells. SwitchView stores the stage record and turns the first tab
 * on, which passes through OnChildSwitch and requests the friend list. OnHide forgets the active
 * tab and turns every toggle off, so the next opening sends a request again.
 */
using System.Linq;
using AOT;
using HotUpdate.UIExtern;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamInviteMemberWindow : DoWindow
    {
        private TeamInviteMemberComponent component;
        private NormalLoopScrollCellList memberGroup;
        private TeamMountainDB db;
        /// <summary>
        /// Index of the active tab; -1 means none, so the first tab turned on after opening always
        /// sends a request.
        /// </summary>
        private int curSubId = -1;

        public TeamInviteMemberWindow()
        {
            LoadViewPrefab("Team/TeamInviteMember.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamInviteMemberComponent(Transform);
            memberGroup = component.memberGroup.GetComponent<NormalLoopScrollCellList>();
            memberGroup.SetItemLogicDelegate(() => { return new TeamMemberItem(this); });
            component.toggleGroup.GetComponent<ToggleGroupEX>().onChildSwitch = OnChildSwitch;
            component.closeBtn.OnClickEvent = Close;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.TeamMemberListGetOK, OnTeamMemberListGet);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Guild_Get_Ok, OnGuildMemberListGet);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Friend_Get, OnFriendListGet);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.TeamMemberListGetOK, OnTeamMemberListGet);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Guild_Get_Ok, OnGuildMemberListGet);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Friend_Get, OnFriendListGet);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("邀请玩家");
            component.txt.text = Singleton<Lang>.Ins.Get("好友");
            component.ToggleEx2TxtT.text = Singleton<Lang>.Ins.Get("门派成员");
            component.ToggleEx3TxtT.text = Singleton<Lang>.Ins.Get("其他玩家");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Store the stage first: its name is shown now, and db.id is sent later by the
            // recommended-players tab.
            db = data as TeamMountainDB;
            component.stageTxt.text = db.StageName;
            component.toggleGroup.childs[0].isOn = true; //主动调用
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Reset before the toggles go off, so the first tab on the next opening is not taken
            // as already active.
            curSubId = -1;
            component.toggleGroup.SetAllTogglesOff(true); //目标：必须silent
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.rectTransform);
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // A repeated "on" for the current tab is ignored, and "off" callbacks fall through and
            // do nothing.
            if (index == curSubId && isOn) return;
            if (isOn)
            {
                curSubId = index;
                // Index 0 requests friends, 1 the guild, and any other index the recommended list
                // for this stage id.
                if (index == 0) BaseRequester<FriendRequester>.Ins.Get();
                else if (index == 1) BaseRequester<GuildRequester>.Ins.OnGuildGet();
                else BaseRequester<TeamUpRequester>.Ins.OnTeamMemberRecommendListGet(db.id);
            }
        }
        
        private void OnTeamMemberListGet(object data)
        {
            // Recommended players arrive in the event payload itself.
            List<TeamInviteInfo> list = data as List<TeamInviteInfo>;
            memberGroup.SetDataList(list);
        }

        private void OnFriendListGet(object data)
        {
            // Friends come from FriendData rather than the payload, and only online friends are
            // listed.
            List<FriendInfo> list = ManagedSingleton<FriendData>.Ins.GetFriends().Where(x => x.online).ToList();
            memberGroup.SetDataList(list);
        }

        private void OnGuildMemberListGet(object data)
        {
            // Keep guild members whose offlineTime is 0, and leave out the player's own hero.
            List<GuildMemberInfo> list = ManagedSingleton<GuildInfoData>.Ins.GuildMemberList
                .Where(x => x.offlineTime == 0 && x.heroId.Id != GlobalModule.SelfData.HeroId.Id).ToList();

            memberGroup.SetDataList(list);
        }
    }
}
