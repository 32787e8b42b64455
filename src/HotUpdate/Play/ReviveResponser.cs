/*
 * Turns revive-module server messages into client state, tips and events. A death message stops
 * Escrower and fills the shared ReviveData conformity that the gods-fight revive window shows. A
 * hero-revived message restores position and hp on the matching hero data and plays the relive
 * behaviour; for the own hero it restarts Escrower a little later. Monster and boss replies either
 * show a tip for an error code or raise Monster_BossRevive with the monster id.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

#region s2c

namespace HotUpdate.Play
{
    public class ReviveResponser : BaseResponser
    {
        public override int ModId => (int)ModuleID.Revive;

        /// <summary>
        /// Requests and replies pair up as follows: monster revive uses 8 for error and 9 for
        /// success; hero revive uses 1 for error and 2 for success, with 0 for the hero's death;
        /// boss revive uses 10 for error and 11 for success.
        /// </summary>
        protected override void OnInit() {
            handlers.Add(8, OnReviveMonsterErr);        // 复活怪物错误
            handlers.Add(9, OnReviveMonsterOk); 		// 复活怪物成功
            handlers.Add(0, OnYouWereKilled);			// 英雄被杀了
            handlers.Add(1, OnHeroReviveErr);			// 英雄复活错误
            handlers.Add(2, OnHeroRevived);				// 英雄复活成功
            handlers.Add(11, OnBossRevived);            // boss已经刷新
            handlers.Add(10, OnBossRevivedErr);         // boss复活失败
        }

        /// <summary>
        /// The first int is the error code. Codes 1 to 4 show their fixed message, and any other
        /// code, such as 7, falls to the unknown-error text.
        /// </summary>
        private void OnReviveMonsterErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("当前不在副本中", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("目标不在场景中", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("目标没有死亡", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("不能手动复活", code);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("怪物复活未知错误", code);
                    break;
            }
        }

        private void OnReviveMonsterOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            // The monster-revive success raises the same event as a boss refresh, so
            // Monster_BossRevive listeners also update after a monster revive.
            EventModule.Ins.TriggerEvent(Events.Monster_BossRevive, null, id);
            TipsUtils.OpenLangTips("成功复活");
        }
        
        // 被杀
        private void OnYouWereKilled(ByteBuf buf) {
            // Escrower is stopped first so that it halts even on maps where hero death counts as
            // failure, where the rest of the packet is skipped.
            Escrower.Ins.Stop();
            // On such maps the handler returns before reading the buffer, so the conformity keeps
            // whatever values it held before.
            if (SceneModule.Ins.MapDB.BaseFailHeroDeath) {
                return;
            }
            // The conformity is looked up by the own hero id and then filled in the order the
            // fields arrive: revive time, optional killer, free flag, and then three counters.
            var conformity = ManagedSingleton<ReviveData>.Ins.GetReviveConformity(GlobalModule.SelfData.HeroId.ToLong());
            conformity.helpId = GlobalModule.SelfData.HeroId;
            conformity.reviveTime = SocketByteUtil.ReadInt64(buf);
            // A true flag means killer data follows, first a scene object and then a name. When
            // the flag is false, those bytes are absent and the next read is the free flag.
            if (SocketByteUtil.ReadBool(buf)) {
                SceneObject.Ins.Read(buf);
                conformity.killer = SceneObject.Ins.Guid;
                conformity.killerName = SocketByteUtil.ReadString(buf);;
            }
            conformity.isFree = SocketByteUtil.ReadBool(buf);
            conformity.yuanDiRevivedTimes = SocketByteUtil.ReadInt32(buf);
            conformity.reviveBuffAddTimes = SocketByteUtil.ReadInt32(buf);
            conformity.usedFreeCount = SocketByteUtil.ReadInt32(buf);
            // Only GODS_FIGHT sends an extra revive count. Only there does the handler clear the
            // selection and open the revive window. On other maps the conformity is filled but no
            // window opens here.
            if (SceneModule.Ins.MapType == MapType.GODS_FIGHT) {
                var count = SocketByteUtil.ReadInt32(buf);
                conformity.revivedCount = count;
                SceneController.Ins.SelectedUnit = null;
                WindowManager.Ins.Open<GodsWarReviveWindow>(UIRootType.PopUI, conformity);
            }
            
        }
        
        /// <summary>
        /// Most codes only show a tip or popup. NoHp instead marks the own hero alive and, if the
        /// unit still has a Dead or DeadMonster state, runs the relive behaviour. It then returns
        /// without any tip.
        /// </summary>
        private void OnHeroReviveErr(ByteBuf buf)
        {
            var err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case (int)ReviveRequestResult.ProhibitReviveInSpace:
                    TipsUtils.OpenPopSimpleView(Lang.Ins.Get("提示"), null, Lang.Ins.Get("该场景不能免费复活"), null, true, UIRootType.AfficheUI);
                    break;
                case (int)ReviveRequestResult.ItemNotEnough:
                    TipsUtils.OpenTips(Lang.Ins.Get("道具不足")); 
                    break;
                case (int)ReviveRequestResult.NotInReviveTime:
                    TipsUtils.OpenPopSimpleView(Lang.Ins.Get("提示"), null, Lang.Ins.Get("您可以进入免费复活，真的!"), null, true, UIRootType.AfficheUI); 
                    break;
                case (int)ReviveRequestResult.NoHp:
                    GlobalModule.SelfData.IsDead = false;
                    if (GlobalModule.SelfData.Unit.State.HasEffective((int)UnitStateType.DeadMonster) || GlobalModule.SelfData.Unit.State.HasEffective((int)UnitStateType.Dead)) {
                        GlobalModule.SelfData.Unit.Behavior.Execute(BehaviorFactory.Ins.TakeData<ReliveData>());
                    }
                    return;
                default:
                    TipsUtils.OpenPopSimpleView(Lang.Ins.Get("提示"), null, Lang.Ins.Get("复活失败"), null, true, UIRootType.AfficheUI);
                    break;
            }
        }
        
        /// <summary>
        /// The payload order is hero id, x, y, hp and max hp. If the guid equals the own guid, the
        /// own data is used. Otherwise the hero is looked up among scene units, and an unknown guid
        /// logs an error and stops before anything changes.
        /// </summary>
        private void OnHeroRevived(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            var x = SocketByteUtil.ReadInt32(buf);
            var y = SocketByteUtil.ReadInt32(buf);
            Point p = new Point(x, y);
            
            var hp = BigInt.Decode(buf);
            var maxHealth = BigInt.Decode(buf);
            HeroData hero;
            long guid = heroId.ToLong();
            if (guid == GlobalModule.SelfData.Guid) {
                hero = GlobalModule.SelfData;
            } else {
                hero = UnitManager.Ins.GetUnit(guid, UnitType.HERO) as HeroData;
                if (hero == null) {
                    LogUtil.LogError($"英雄复活成功：未找到角色，角色Guid={guid}");
                    return;
                }
            }
            // The position is written both to the data and to the body coordinate before the hp
            // bar and view are refreshed.
            hero.x = x;
            hero.y = y;
            hero.IsDead = false;
            hero.Hp.Set(hp);
            hero.MaxHp.Set(maxHealth);
            hero.Unit.Body.SetCoord(p);
            hero.Unit.HeadInfo?.ValidateHp();
            // The view is revalidated only when this hero is the focused unit, because its
            // coordinates just changed.
            if (hero.Focused) {
                SceneController.Ins.ValidateView();
            }
            hero.Unit.Behavior.Execute(BehaviorFactory.Ins.TakeData<ReliveData>());
            // For the own hero, focus returns to its unit and selection clears. Escrower, stopped
            // in OnYouWereKilled, is restarted through Timer.FrameOnce rather than straight away.
            if (hero.IsSelf) {
                SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(GlobalModule.SelfData.Unit.Guid, UnitType.HERO);
                SceneController.Ins.SelectedUnit = null;
                Timer.FrameOnce(2, StartEscrower);
            }
            // 复活特效；
            var effectId = 1092;
            // The revive effect plays at the body's transform and position. Hero_Revive is then
            // raised with the hero data, after all state is updated.
            EffectUtils.PlayEffect(effectId, hero.Unit.Body.Trans, hero.Unit.Body.Position3D);
            EventModule.Ins.TriggerEvent(Events.Hero_Revive, null, hero);
        }

        private void StartEscrower()
        {
            Escrower.Ins.Start();
        }

        /// <summary>
        /// A boss refresh carries only the monster id and raises Monster_BossRevive. Unlike
        /// OnReviveMonsterOk, it shows no tip.
        /// </summary>
        private void OnBossRevived(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            EventModule.Ins.TriggerEvent(Events.Monster_BossRevive, null, id);
        }

        /// <summary>
        /// This uses the same codes 1 to 4 as the monster error, plus 5 and 6. There is no default
        /// branch, so any other code shows nothing.
        /// </summary>
        private void OnBossRevivedErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("当前不在副本中", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("目标不在场景中", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("目标没有死亡", code);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("不能手动复活", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("次数已用完", code);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("cd中", code);
                    break;
            }
        }
    }
}

#endregion
