/*
 * Shows one ongoing fight in the stronghold queue-detail window. Side 1 is always the attacker.
 * Side 2 is the defending player, or the stronghold guard when isGuard is set. SetData fills both
 * sides, starts a one-second countdown to fightEndTime and plays a VS effect. OnClear clears the
 * countdown and releases the effect when the cell is recycled. Tapping a player's head requests
 * that hero's battle info, and the max-power event redraws both power labels.
 */
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 据点战-Item
    /// </summary>
    internal class StrongholdDetailFightItem : UIExtern.LoopScrollCellItemDelegate
    {
        private Play.StrongholdDetailFightItemComponent component;
        private Play.StrongholdQueueDetailWindow view;
        private Play.StrongholdFightInfo fightInfo;
        /// <summary>
        /// Handle returned by PlayEffect, kept so OnClear can release it. It is replaced on each
        /// SetData.
        /// </summary>
        private Effect effect;

        public StrongholdDetailFightItem(Play.StrongholdQueueDetailWindow view)
        {
            this.view = view;
        }

        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new Play.StrongholdDetailFightItemComponent(transform);
            component.headBg1.OnClickEvent = OnClickHead1;
            component.headBg2.OnClickEvent = OnClickHead2;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(Play.EventId.StrongholdTeamMaxPowerGet, OnPowerGet);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(Play.EventId.StrongholdTeamMaxPowerGet, OnPowerGet);
        }

        public override void OnClear()
        {
            base.OnClear();
            Timer.Clear(OnCdTimer);
            effect?.Release();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // There is no null branch here: the lines below dereference fightInfo straight away,
            // so the data must be a StrongholdFightInfo.
            fightInfo = data as Play.StrongholdFightInfo;
            //攻击者
            ManagedSingleton<Play.StrongholdData>.Ins.UpdateHeroInfo(fightInfo.attackInfo);
            // A guild match leaves the names plain; any other guild gets them wrapped in a
            // rich-text color tag.
            bool isGuildTransfer = ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(fightInfo.attackInfo.Gid);
            string name = isGuildTransfer ? fightInfo.attackInfo.Name.ToStringUtf8() : "<color=#fa3336>" + fightInfo.attackInfo.Name.ToStringUtf8() + "</color>";
            string gildName = isGuildTransfer ? fightInfo.attackInfo.GuildName.ToStringUtf8() : "<color=#fa3336>" + fightInfo.attackInfo.GuildName.ToStringUtf8() + "</color>";
            component.name1.text = Play.UIConfigure.GetAwakenTitleName(fightInfo.attackInfo.TitleID) + name;
            component.guildName1.text = gildName;
            // Power is looked up by the attacker's hero, platform and server ids packed into one
            // long.
            component.powerNum1.text = ManagedSingleton<Play.StrongholdData>.Ins.GetMaxPower(Play.HeroId.ToLong(fightInfo.attackInfo.Id.HeroID, fightInfo.attackInfo.Id.PlatformID, fightInfo.attackInfo.Id.ServerID));
            view.LoadTex2d(Play.UIConfigure.GetHeadIcon(fightInfo.attackInfo.HeadID), component.headIcon1);
            Play.UIConfigure.SetHeadFrameIcon(fightInfo.attackInfo.FrameID, view, component.kuang1);
            // WearTitle 0 means no title is worn, so the title icon is hidden.
            if (fightInfo.attackInfo.WearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon1, true);
                Play.TitleDB db = DB.Get<Play.TitleDB>(fightInfo.attackInfo.WearTitle);
                view.LoadTex2d(Play.UIAssetDefine.AtLoadTitle + db.icon, component.titleIcon1);
                component.title_Txt1.text = AOT.Singleton<Lang>.Ins.DBGet(db.colorname);
                component.title_Txt1.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(Play.ColorUtil.HexToColor(db.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon1, false);
            }
            //守卫者
            if (fightInfo.isGuard == false)
            {
                // A player defender gets the same treatment as the attacker, and the power block
                // is made visible for it.
                ManagedSingleton<Play.StrongholdData>.Ins.UpdateHeroInfo(fightInfo.guardInfo);
                isGuildTransfer = ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(fightInfo.guardInfo.Gid);
                name = isGuildTransfer ? fightInfo.guardInfo.Name.ToStringUtf8() : "<color=#fa3336>" + fightInfo.guardInfo.Name.ToStringUtf8() + "</color>";
                gildName = isGuildTransfer ? fightInfo.guardInfo.GuildName.ToStringUtf8() : "<color=#fa3336>" + fightInfo.guardInfo.GuildName.ToStringUtf8() + "</color>";
                component.name2.text = Play.UIConfigure.GetAwakenTitleName(fightInfo.guardInfo.TitleID) + name;
                component.guildName2.text = gildName;
                component.powerNum2.text = ManagedSingleton<Play.StrongholdData>.Ins.GetMaxPower(Play.HeroId.ToLong(fightInfo.guardInfo.Id.HeroID, fightInfo.guardInfo.Id.PlatformID, fightInfo.guardInfo.Id.ServerID));
                view.LoadTex2d(Play.UIConfigure.GetHeadIcon(fightInfo.guardInfo.HeadID), component.headIcon2);
                Play.UIConfigure.SetHeadFrameIcon(fightInfo.guardInfo.FrameID, view, component.kuang2);
                if (fightInfo.guardInfo.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon2, true);
                    Play.TitleDB db = DB.Get<Play.TitleDB>(fightInfo.guardInfo.WearTitle);
                    view.LoadTex2d(Play.UIAssetDefine.AtLoadTitle + db.icon, component.titleIcon2);
                    component.title_Txt2.text = AOT.Singleton<Lang>.Ins.DBGet(db.colorname);
                    component.title_Txt2.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(Play.ColorUtil.HexToColor(db.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon2, false);
                }
                GameObjectUtil.SetActive(component.power2, true);
            }
            else
            {
                // The guard side has a fixed localized name, the guard icon, the stronghold's name
                // in the guild slot, and no title or power.
                component.name2.text = AOT.Singleton<Lang>.Ins.Get("据点守卫");
                view.LoadTex2d(Play.UIAssetDefine.AtLoadStronghold + "icon_tousb.png", component.headIcon2);
                component.guildName2.text = ManagedSingleton<Play.StrongholdData>.Ins.GetStrongholdName(fightInfo.info);
                GameObjectUtil.SetActive(component.titleIcon2, false);
                GameObjectUtil.SetActive(component.power2, false);
            }
            //倒计时
            float time = (fightInfo.fightEndTime - AOT.Singleton<Play.ServerTime>.Ins.Time) * 0.001f;
            component.timer.text = TimeUtil.FormatTime3((int)time);
            // The loop is keyed by the OnCdTimer method, which is how OnCdTimer and OnClear find
            // it to clear it.
            Timer.Loop(1, OnCdTimer);
            PlayEffect();
        }

        private void OnCdTimer()
        {
            // Once server time reaches fightEndTime the loop clears itself, and the last drawn
            // text stays.
            if (fightInfo.fightEndTime > AOT.Singleton<Play.ServerTime>.Ins.Time)
            {
                float time = (fightInfo.fightEndTime - AOT.Singleton<Play.ServerTime>.Ins.Time) * 0.001f;
                component.timer.text = TimeUtil.FormatTime3((int)time);
            }
            else
            {
                Timer.Clear(OnCdTimer);
            }
        }
        
        //查看信息
        private void OnClickHead1()
        {
            // isOccupy is true when the attacker's guild differs from the guild occupying the
            // stronghold.
            bool isOccupy = fightInfo.info.occupyGuildId.IsSame(fightInfo.attackInfo.Gid) == false;
            Play.BaseRequester<Play.StrongholdRequester>.Ins.OnStrongholdBattleHeroInfo(fightInfo.info.db.id, fightInfo.attackInfo.Id, isOccupy);
        }

        private void OnClickHead2()
        {
            // The guard side has no hero, so tapping it requests nothing.
            if(fightInfo.isGuard == false)
            {
                bool isOccupy = fightInfo.info.occupyGuildId.IsSame(fightInfo.guardInfo.Gid) == false;
                Play.BaseRequester<Play.StrongholdRequester>.Ins.OnStrongholdBattleHeroInfo(fightInfo.info.db.id, fightInfo.guardInfo.Id, isOccupy);
            }
        }
        
        //播放特效
        private void PlayEffect()
        {
            // Effect id 2100142 is played under the vs node's transform.
            effect = EffectUtils.PlayEffecting(2100142, component.vs.transform);
        }
        
        private void OnPowerGet()
        {
            // The defender's power is redrawn only when the defender is a player.
            component.powerNum1.text = ManagedSingleton<Play.StrongholdData>.Ins.GetMaxPower(Play.HeroId.ToLong(fightInfo.attackInfo.Id.HeroID, fightInfo.attackInfo.Id.PlatformID, fightInfo.attackInfo.Id.ServerID));
            if (!fightInfo.isGuard)
                component.powerNum2.text = ManagedSingleton<Play.StrongholdData>.Ins.GetMaxPower(Play.HeroId.ToLong(fightInfo.guardInfo.Id.HeroID, fightInfo.guardInfo.Id.PlatformID, fightInfo.guardInfo.Id.ServerID));
        }
    }
}
