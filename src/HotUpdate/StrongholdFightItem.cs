/*
 * Draws a compact fight entry in the stronghold view. It shows attacker and defender icons with
 * backgrounds chosen by relation, a countdown to fightEndTime redrawn every second, and a VS
 * effect. OnClear clears the countdown and releases the effect when the cell is recycled.
 * Otherwise the countdown stops itself once server time passes the end.
 */
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 据点战-战斗信息
    /// </summary>
    internal class StrongholdFightItem : UIExtern.LoopScrollCellItemDelegate
    {
        private Play.StrongholdFightItemComponent component;
        private UI.BaseView view;
        private Play.StrongholdFightInfo fightInfo;
        /// <summary>
        /// Handle from PlayEffect, released in OnClear.
        /// </summary>
        private Effect effect;
        
        public StrongholdFightItem(UI.BaseView view)
        {
            this.view = view;
        }
        
        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new Play.StrongholdFightItemComponent(transform);
        }
        
        public override void OnClear()
        {
            base.OnClear();
            effect?.Release();
            Timer.Clear(OnCdTimer);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            fightInfo = data as Play.StrongholdFightInfo;
            //攻击者
            ManagedSingleton<Play.StrongholdData>.Ins.UpdateHeroInfo(fightInfo.attackInfo);
            bool isGuildTransfer = ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(fightInfo.attackInfo.Gid);
            // The attacker's background depends on the attacker's own guild id. The local player
            // gets a distinct asset ahead of the guild check.
            string asset = Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, fightInfo.attackInfo.Id) ? "icon_jdz_41.png" : (isGuildTransfer ? "icon_jdz_56.png" : "icon_jdz_42.png");
            view.LoadTex2d(Play.UIAssetDefine.AtLoadStronghold + asset, component.attack);
            view.LoadTex2d(Play.UIConfigure.GetHeadIcon(fightInfo.attackInfo.HeadID), component.attackHead);
            //守卫
            if (!fightInfo.isGuard)
            {
                ManagedSingleton<Play.StrongholdData>.Ins.UpdateHeroInfo(fightInfo.guardInfo);
                view.LoadTex2d(Play.UIConfigure.GetHeadIcon(fightInfo.guardInfo.HeadID), component.guardHead);
                // The defender's background depends on whether the stronghold is the player's own
                // (info.IsSelf), not on the defender's guild id; the local player still gets their
                // own asset first.
                asset = Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, fightInfo.guardInfo.Id) ? "icon_jdz_41.png" : (fightInfo.info.IsSelf ? "icon_jdz_56.png" : "icon_jdz_42.png");
                view.LoadTex2d(Play.UIAssetDefine.AtLoadStronghold + asset, component.guard);
            }
            else
            {
                // A guard defender shows the guard icon, and its background follows only
                // info.IsSelf.
                view.LoadTex2d(Play.UIAssetDefine.AtLoadStronghold + "icon_tousb.png", component.guardHead);
                asset = fightInfo.info.IsSelf ? "icon_jdz_56.png" : "icon_jdz_42.png";
                view.LoadTex2d(Play.UIAssetDefine.AtLoadStronghold + asset, component.guard);
            }
            //倒计时
            float time = (fightInfo.fightEndTime - AOT.Singleton<Play.ServerTime>.Ins.Time) * 0.001f;
            component.timer.text = TimeUtil.FormatTime3((int)time);
            Timer.Loop(1, OnCdTimer);
            //播放特效
            PlayEffect();
        }
        
        //播放特效
        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100142, component.vs.transform);
        }
        
        private void OnCdTimer()
        {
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
    }
}
