/*
 * Handles the weapon-spirit server replies for star-up, strengthening, putting on and taking off.
 * OnInit maps each command id to a handler that reads int fields from the ByteBuf in the order the
 * server writes them. Error handlers show a tip for the error id. Success handlers change the
 * weapon-spirit proto of the item held in BagData, refresh skills or close windows when needed,
 * and then fire an EventModule event so the UI can update from the new state.
 */
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    // WeaponSpirit.cs
    //WeaponSpirit.proto
    public class WeaponSpiritResponser : BaseResponser
    {
        public override int ModId => 88;

        /// <summary>
        /// Each error command uses an even id and its success command the next odd id, for example
        /// 4 for PutOnErr and 5 for PutOnOk.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add( 0, OnWeaponSpiritStarUpErr );
            handlers.Add( 1, OnWeaponSpiritStarUpOk );
            handlers.Add( 2, OnWeaponSpiritStrengthErr );
            handlers.Add( 3, OnWeaponSpiritStrengthOk );
            handlers.Add( 4, OnWeaponSpiritPutOnErr );
            handlers.Add( 5, OnWeaponSpiritPutOnOk );
            handlers.Add( 6, OnWeaponSpiritTakeOffErr );
            handlers.Add( 7, OnWeaponSpiritTakeOffOk );
        }

        protected override void OnInitPriority() => RegisterProtoPriority( 3, 0 );

        /// <summary>
        /// Reads one int error id. Ids 1 to 9 each show a fixed message with the same id. Any other
        /// id, such as 12, goes to the default branch, which passes the raw errorId along so an
        /// unlisted code still shows a tip.
        /// </summary>
        private void OnWeaponSpiritStarUpErr(ByteBuf buf)
        {
            int errorId = SocketByteUtil.ReadInt32( buf );

            switch( errorId )
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips( "格子位置非法", 1 );
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips( "星级已达上限", 2 );
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips( "没有选中武魂", 3 );
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips( "选中武魂位置非法", 4 );
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips( "数量非法", 5 );
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips( "穿戴中的武魂不能消耗", 6 );
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips( "重复选中武魂", 7 );
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips( "背包已满", 8 );
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips( "选中的消耗数量消耗不足", 9 );
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips( "武魂升星失败位置类型的错误Id", errorId );
                    break;
            }
        }

        //WeaponSpiritStarUpOk cmd : 1
        //[
        //  index, // 格子下标
        //  star, // 星级
        //]
        private void OnWeaponSpiritStarUpOk(ByteBuf buf)
        {
            // The fields are read as index and then star, which must match the server's write
            // order or both values are wrong.
            int index = SocketByteUtil.ReadInt32( buf ); //格子下标
            int star = SocketByteUtil.ReadInt32( buf ); //星级
            // Assumes index points to a weapon spirit in BagData, because the result is used with
            // no null check.
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetWeaponSpiritByIndex( index );
            item.weaponSpiritProto.Star = star;
            item.weaponSpiritProto.IsOperated = true;
            // The proto is updated before the window opens and before the event fires, so both see
            // the new star.
            AOT.Singleton<WindowManager>.Ins.Open<WeaponSpiritStarUpWindow>( UIRootType.UI, index );
            AOT.Singleton<EventModule>.Ins.TriggerEvent( EventId.WeaponSpirit_StarUpOk, null, index );
        }

        /// <summary>
        /// Known codes are 1 to 4. Any other code shows the generic message with the raw id.
        /// </summary>
        private void OnWeaponSpiritStrengthErr(ByteBuf buf)
        {
            int errorId = SocketByteUtil.ReadInt32( buf );

            switch( errorId )
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips( "格子位置非法", 1 );
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips( "强化等级已达上限", 2 );
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips( "消耗不足", 3 );
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips( "背包已满", 4 );
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips( "武魂强化失败未知类型的错误Id", errorId );
                    break;
            }
        }

        //WeaponSpiritStrengthOk cmd : 3
        //[
        //  index, // int 格子下标
        //  level, // int 强化等级
        //]
        private void OnWeaponSpiritStrengthOk(ByteBuf buf)
        {
            // Works like star-up, but it only fires an event and opens no window.
            int index = SocketByteUtil.ReadInt32( buf ); //格子下标
            int level = SocketByteUtil.ReadInt32( buf ); //强化等级
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetWeaponSpiritByIndex( index );
            item.weaponSpiritProto.Level = level;
            item.weaponSpiritProto.IsOperated = true;
            AOT.Singleton<EventModule>.Ins.TriggerEvent( EventId.WeaponSpirit_StrengtheOk, null, index );
        }

        private void OnWeaponSpiritPutOnErr(ByteBuf buf)
        {
            int errorId = SocketByteUtil.ReadInt32( buf );

            switch( errorId )
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips( "格子位置非法", 1 );
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips( "演员id非法", 2 );
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips( "穿戴条件不符", 3 );
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips( "背包已满", 4 );
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips( "武魂穿戴失败未知类型的错误Id", errorId );
                    break;
            }
        }

        //WeaponSpiritPutOnOk cmd : 5
        //[
        //  index, // int 格子下标
        //  actorId, // int 演员id
        //]
        private void OnWeaponSpiritPutOnOk(ByteBuf buf)
        {
            // If the actor already wears a weapon spirit, that one is released first. Its ActorId
            // becomes -1 and a TakeOffOk event fires for the actor before the new spirit is
            // assigned. For example, if actor 7 wears A and B at index 3 is put on, A gets -1,
            // TakeOffOk(7) fires, B gets 7, and then PutOnOk(7) fires.
            int index = SocketByteUtil.ReadInt32( buf ); // int 格子下标
            int actorId = SocketByteUtil.ReadInt32( buf ); // int 演员id
            ItemEntity weaponSpirit = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId( actorId );
            if( weaponSpirit != null )
            {
                // -1 is the "not worn" value here and in OnWeaponSpiritTakeOffOk.
                weaponSpirit.weaponSpiritProto.ActorId = -1;
                AOT.Singleton<EventModule>.Ins.TriggerEvent( EventId.WeaponSpirit_TakeOffOk, null, actorId );
            }

            ItemEntity item = ManagedSingleton<BagData>.Ins.GetWeaponSpiritByIndex( index );
            item.weaponSpiritProto.ActorId = actorId;

            //刷新主动技能
            if( ManagedSingleton<ActorData>.Ins.MainActor.db.id == actorId )
                ManagedSingleton<SkillModule>.Ins.RefreshSkillSpell();

            // Open selection windows are closed before PutOnOk fires, so listeners run after those
            // windows are gone.
            if( AOT.Singleton<WindowManager>.Ins.IsShowActiveSelf<WeaponSpiritSelectWindow>() )
                AOT.Singleton<WindowManager>.Ins.Close<WeaponSpiritSelectWindow>( true );


            if( AOT.Singleton<WindowManager>.Ins.IsShowActiveSelf<WeaponSpiritActorSelectWindow>() )
                AOT.Singleton<WindowManager>.Ins.Close<WeaponSpiritActorSelectWindow>( true );


            AOT.Singleton<EventModule>.Ins.TriggerEvent( EventId.WeaponSpirit_PutOnOk, null, actorId );
        }

        /// <summary>
        /// Known codes are 1 and 2. Any other code shows the generic message with the raw id.
        /// </summary>
        private void OnWeaponSpiritTakeOffErr(ByteBuf buf)
        {
            int errorId = SocketByteUtil.ReadInt32( buf );

            switch( errorId )
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips( "格子位置非法", 1 );
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips( "未穿戴", 2 );
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips( "武魂脱下失败未知类型的错误Id", errorId );
                    break;
            }
        }

        //WeaponSpiritTakeOffOk cmd : 7
        //[
        //  index, // int 格子下标
        //]
        private void OnWeaponSpiritTakeOffOk(ByteBuf buf)
        {
            // The message carries only the slot index, so the actor id comes from the item. It is
            // read before the field is reset to -1, so the skill check and the event both get the
            // previous wearer.
            int index = SocketByteUtil.ReadInt32( buf ); // 格子下标
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetWeaponSpiritByIndex( index );
            int actorId = item.weaponSpiritProto.ActorId;
            item.weaponSpiritProto.ActorId = -1;

            //刷新主动技能
            if( ManagedSingleton<ActorData>.Ins.MainActor.db.id == actorId )
                ManagedSingleton<SkillModule>.Ins.RefreshSkillSpell();

            AOT.Singleton<EventModule>.Ins.TriggerEvent( EventId.WeaponSpirit_TakeOffOk, null, actorId );
        }
    }
}
