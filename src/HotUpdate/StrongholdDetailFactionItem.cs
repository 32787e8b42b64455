/*
 * Renders one row of a stronghold's roster in the queue-detail window. A row holds either a player
 * profile or, when the data is null, the stronghold's guard. SetData takes the window's current
 * StrongholdInfo and calls Refresh. Refresh sets the action button from the window type and from
 * whether the stronghold is the player's own, then fills name, guild, power and title. A button
 * click runs a chain of checks (activity ended, either side already fighting, player not in place,
 * energy short). After those checks it either sends a guard fight request at once or opens the
 * team-select window.
 */
using Proto;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 据点战
    /// </summary>
    internal class StrongholdDetailFactionItem : UIExtern.LoopScrollCellItemDelegate
    {
        private Play.StrongholdDetailFactionItemComponent component;
        private Play.StrongholdQueueDetailWindow view;
        /// <summary>
        /// Mirrors hero.Id and is null on the guard row. OnPowerGet, the energy cost in OnClick and
        /// OnClickHead all branch on it.
        /// </summary>
        private HeroIDProto heroId;
        private HeroProfileProto hero;
        /// <summary>
        /// Re-read from view.info on every SetData, so each row uses the window's current
        /// stronghold.
        /// </summary>
        private Play.StrongholdInfo info;
        
        public StrongholdDetailFactionItem(Play.StrongholdQueueDetailWindow view)
        {
            this.view = view;
        }

        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new Play.StrongholdDetailFactionItemComponent(transform);
            // Click handlers are wired once per cell here; SetData only swaps the data behind
            // them.
            component.attackBtn.OnClickEvent = OnClick;
            component.headBg.OnClickEvent = OnClickHead;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(Play.EventId.StrongholdGuildTransfer, OnGuildTransfer);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(Play.EventId.StrongholdTeamMaxPowerGet, OnPowerGet);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(Play.EventId.StrongholdGuildTransfer, OnGuildTransfer);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(Play.EventId.StrongholdTeamMaxPowerGet, OnPowerGet);
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // The as-cast turns null or any non-profile data into null, and Refresh draws a null
            // hero as the guard row.
            hero = data as HeroProfileProto;
            heroId = hero?.Id;
            info = view.info;
            Refresh();
        }

        private void Refresh()
        {
            //攻打按钮
            bool isGuildTransfer = false;
            // Window type 2 hides the button on the player's own stronghold and labels it for
            // attack otherwise. On any other type, an own stronghold always shows the
            // counterattack label.
            if (view.type == 2)
            {
                // The label is only written when the button is visible.
                GameObjectUtil.SetActive(component.attackBtn, !info.IsSelf);
                if (info.IsSelf == false)component.attackTxt.text = AOT.Singleton<Lang>.Ins.Get("攻打");
            }
            else if(info.IsSelf)
            {
                GameObjectUtil.SetActive(component.attackBtn, true);
                component.attackTxt.text = AOT.Singleton<Lang>.Ins.Get("反击");
            }
            else
            {
                // A guard row (null hero) is not treated as our guild here; its button is set
                // again by the guard rule below.
                isGuildTransfer = hero != null && ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(hero.Gid);
                GameObjectUtil.SetActive(component.attackBtn, !isGuildTransfer);
                if(isGuildTransfer)component.attackTxt.text = AOT.Singleton<Lang>.Ins.Get("攻打");
            }
            
            //基本信息
            GameObjectUtil.SetActive(component.hot, hero != null);
            if (hero != null)
            {
                // The profile is handed to StrongholdData on every refresh, before the row reads
                // max power.
                ManagedSingleton<Play.StrongholdData>.Ins.UpdateHeroInfo(hero);
                isGuildTransfer = ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(hero.Gid);
                // Players from other guilds get their name and guild name wrapped in a rich-text
                // color tag; members of the player's own guild are shown plain.
                string name = isGuildTransfer ? hero.Name.ToStringUtf8() : "<color=#fa3336>" + hero.Name.ToStringUtf8() + "</color>";
                string gildName = isGuildTransfer ? hero.GuildName.ToStringUtf8() : "<color=#fa3336>" + hero.GuildName.ToStringUtf8() + "</color>";
                component.name.text = Play.UIConfigure.GetAwakenTitleName(hero.TitleID) + name;
                component.guildName.text = gildName;
                // Max power is looked up by one long built from the hero, platform and server ids
                // through Play.HeroId.ToLong.
                component.hotNum.text = ManagedSingleton<Play.StrongholdData>.Ins.GetMaxPower(Play.HeroId.ToLong(heroId.HeroID, heroId.PlatformID, heroId.ServerID));
                view.LoadTex2d(Play.UIConfigure.GetHeadIcon(hero.HeadID), component.headIcon);
                Play.UIConfigure.SetHeadFrameIcon(hero.FrameID, view, component.kuang);
                // WearTitle 0 means no title. Otherwise the TitleDB row supplies the icon, the
                // localized name and the outline color.
                if (hero.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    Play.TitleDB db = DB.Get<Play.TitleDB>(hero.WearTitle);
                    view.LoadTex2d(Play.UIAssetDefine.AtLoadTitle + db.icon, component.titleIcon);
                    component.title_Txt.text = AOT.Singleton<Lang>.Ins.DBGet(db.colorname);
                    component.title_Txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(Play.ColorUtil.HexToColor(db.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }
            }
            else
            {
                // On the guard row the name and icon are fixed and the guild slot shows the
                // stronghold's name. The button visibility set below overrides whatever the first
                // block chose: it appears only when the stronghold has no garrison and every
                // attacker belongs to the player's guild.
                component.name.text = AOT.Singleton<Lang>.Ins.Get("守卫");
                view.LoadTex2d(Play.UIAssetDefine.AtLoadStronghold + "icon_tousb.png", component.headIcon);
                component.guildName.text = ManagedSingleton<Play.StrongholdData>.Ins.GetStrongholdName(info);
                GameObjectUtil.SetActive(component.titleIcon, false);
                //攻打按钮
                if (info.garrisonList.Count == 0 && !info.attackList.Exists(x => !ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(x.Gid)))
                    GameObjectUtil.SetActive(component.attackBtn, true);
                else
                    GameObjectUtil.SetActive(component.attackBtn, false);
            }
        }
        
        //公会转移
        private void OnGuildTransfer(object data)
        {
            int id = (int)data;
            // The payload is a stronghold id; only rows showing that stronghold redraw.
            if (id == info.db.id)
                Refresh();
        }

        //能力值刷新
        private void OnPowerGet()
        {
            // Guard rows have no hero id, so they have no power to refresh.
            if (heroId != null)
                component.hotNum.text = ManagedSingleton<Play.StrongholdData>.Ins.GetMaxPower(Play.HeroId.ToLong(heroId.HeroID, heroId.PlatformID, heroId.ServerID));
        }

        //发起攻击
        private void OnClick()
        {
            // The checks run in order and each one returns after showing its tip, so at most one
            // tip appears per click.
            if (ManagedSingleton<Play.StrongholdData>.Ins.ActivityItem.State == Play.EActivityState.End)
            {
                Play.TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("活动已结束"));
                return;
            }
            
            //是否是自己
            if (info.fightList.Exists(x => Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, x.attackInfo.Id) || (x.isGuard == false && Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, x.guardInfo.Id))))
            {
                Play.TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("您的队伍正在战斗中"));
                return;
            }
            // The opponent-busy check is skipped for the guard row, which has no hero id to match.
            if (hero != null && info.fightList.Exists(x => Play.HeroId.IsSame(hero.Id, x.attackInfo.Id) || (x.isGuard == false && Play.HeroId.IsSame(hero.Id, x.guardInfo.Id))))
            {
                Play.TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("对方的队伍正在战斗中"));
                return;
            }
            //筛选
            Play.StrongholdTeamSelectWindow.TeamType type;
            // This picks the team type the same way Refresh picks the button. Type 2 needs the
            // player in attackList and gives AttackTeam. An own stronghold needs the player in
            // garrisonList and gives ResistTeam. Any other stronghold needs the player in
            // attackList and gives StrikeTeam.
            if (view.type == 2)
            {
                if (!info.attackList.Exists(x => Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, x.Id)))
                {
                    Play.TipsUtils.OpenTips("请先行军到据点");
                    return;
                }
                type = Play.StrongholdTeamSelectWindow.TeamType.AttackTeam;
            }
            else if (info.IsSelf)
            {
                if (!info.garrisonList.Exists(x => Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, x.Id)))
                {
                    Play.TipsUtils.OpenTips("请先驻军");
                    return;
                }
                type = Play.StrongholdTeamSelectWindow.TeamType.ResistTeam;
            }
            else
            {
                if (!info.attackList.Exists(x => Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, x.Id)))
                {
                    Play.TipsUtils.OpenTips("请先行军到该据点");
                    return;
                }
                type = Play.StrongholdTeamSelectWindow.TeamType.StrikeTeam;
            }
            
            //消耗
            long have = ManagedSingleton<Play.BagData>.Ins.GetValues(Play.CurrencyType.StrongholdEnergy).ToInt();
            // The cost comes from the stronghold config: the guard cost when heroId is null, the
            // hero cost otherwise. For example, having 3 energy against a need of 5 shows the
            // shortage tip and stops.
            long need = heroId == null ? ManagedSingleton<Play.StrongholdData>.Ins.Db.atk_guard_energy : ManagedSingleton<Play.StrongholdData>.Ins.Db.atk_hero_energy;
            if(have < need)
            {
                Play.TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("您的体力不足，无法攻打"));
                return;
            }
            //自动攻击守卫
            if (hero == null)
            {
                // This is the negation of Refresh's guard-button rule. It returns in either
                // branch, so the team-select window never opens for a guard; the fight request
                // carries a null target.
                if (info.garrisonList.Count > 0 || info.attackList.Exists(x => !ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(x.Gid)))
                {
                    Play.TipsUtils.OpenLangTips("消灭所有其他门派成员才可攻打守卫");
                }
                else
                {
                    Play.BaseRequester<Play.StrongholdRequester>.Ins.OnStrongholdFight(info.db.id, null);
                }
                return;
            }
            //打开编队界面
            AOT.Singleton<Play.WindowManager>.Ins.Open<Play.StrongholdTeamSelectWindow>(UIRootType.PopUI, new Play.StrongholdTeamSelectWindow.Data(){type = type, strongholdId = info.db.id, hero = heroId});
        }

        //查看信息
        private void OnClickHead()
        {
            if (heroId != null)
            {
                // The third argument is true only when the window type is 0.
                Play.BaseRequester<Play.StrongholdRequester>.Ins.OnStrongholdBattleHeroInfo(info.db.id, heroId, view.type == 0 ? true : false);
            }
        }
    }
}
