/*
 * Handles server replies for module 63, dispatching each sub-id to a handler registered in OnInit.
 * Success handlers read fields in a fixed order and update the shared CultivateData singleton:
 * current type, end time and per-type levels. They also schedule or clear the one-shot timer that
 * calls CultivateTimeOut, then trigger an event. Error handlers read one int code and show a tip.
 * The fetch-all reply also initializes CultivateModule once the data is loaded.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CultivateResponser : BaseResponser
    {
        public override int ModId => 63;
        protected override void OnInit()
        {
            // Sub-ids come in error/success pairs for start, direct complete, sub-time and
            // complete; only the fetch-all reply has no error handler.
            handlers.Add(0, OnGetAllOk);
            handlers.Add(1, OnCultivateStartErr);
            handlers.Add(2, OnCultivateStartOk);
            handlers.Add(3, OnCultivateDirectCompleteErr);
            handlers.Add(4, OnCultivateDirectCompleteOk);
            handlers.Add(5, OnCultivateSubTimeErr);
            handlers.Add(6, OnCultivateSubTimeOk);
            handlers.Add(7, OnCultivateCompleteErr);
            handlers.Add(8, OnCultivateCompleteOk);
        }

        /// <summary>
        /// 返回所有修炼信息
        /// </summary>
        /// <param name="buf"></param>
        private void OnGetAllOk(ByteBuf buf)
        {
            //当前修炼类型修
            ManagedSingleton<CultivateData>.Ins.CurCultivateType = SocketByteUtil.ReadInt32(buf);
            //结束时间
            ManagedSingleton<CultivateData>.Ins.EndTime = SocketByteUtil.ReadInt64(buf);
            // The timeout is scheduled only if the end time is still ahead of server time. The
            // difference is scaled by 0.001 and padded by 2, so an end 10000 ahead gives a delay
            // of 12.
            if (ManagedSingleton<CultivateData>.Ins.EndTime > Singleton<ServerTime>.Ins.Time)
            {
                Timer.Once((ManagedSingleton<CultivateData>.Ins.EndTime - Singleton<ServerTime>.Ins.Time) * 0.001f + 2f,
                    ManagedSingleton<CultivateData>.Ins.CultivateTimeOut);
            }

            // The rest of the buffer is type/level pairs, read until no bytes remain; an empty
            // tail leaves the stored levels unchanged.
            while (buf.ReadableCount > 0)
            {
                //类型
                int type = SocketByteUtil.ReadInt32(buf);
                //等级
                int level = SocketByteUtil.ReadInt32(buf);

                ManagedSingleton<CultivateData>.Ins.SetCultivateLevel(type, level);
            }

            // The event fires before CultivateModule.OnInitialize runs, so listeners see the
            // loaded data before the module has initialized.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.CultivateGetAllOk, null, null, false);
            ManagedSingleton<CultivateModule>.Ins.OnInitialize();
        }



        /// <summary>
        /// 提升修炼请求失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateStartErr(ByteBuf buf)
        {
            //1不存在这个修炼类型 
            //2条件不满足 
            //3没有提升空间了 
            //4消耗不足 
            //5修炼中

            int err = SocketByteUtil.ReadInt32(buf);
            // Codes 1–5 get specific text; any other code falls to the default message, and the
            // code is always passed along to the tip.
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("type非法",err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足",err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满级了",err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足",err);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("修炼中",err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("开始修炼失败未知错误ID",err);
                    break;
            }
        }



        /// <summary>
        /// 开始修炼
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateStartOk(ByteBuf buf)
        {
            //修炼类型
            ManagedSingleton<CultivateData>.Ins.CurCultivateType = SocketByteUtil.ReadInt32(buf);
            //结束时间
            ManagedSingleton<CultivateData>.Ins.EndTime = SocketByteUtil.ReadInt64(buf);
            // Unlike the fetch-all and sub-time replies, this delay has no 2 added and is not
            // checked against the current server time.
            Timer.Once((ManagedSingleton<CultivateData>.Ins.EndTime - Singleton<ServerTime>.Ins.Time) * 0.001f, ManagedSingleton<CultivateData>.Ins.CultivateTimeOut);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.CultivateStartOk, null, null, false);
        }


        
        /// <summary>
        /// 立即完成修炼请求失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateDirectCompleteErr(ByteBuf buf)
        {
            //1不存在这个修炼类型 
            //2没有提升空间了
            //3消耗不足
            //4不在修炼中
            int err = SocketByteUtil.ReadInt32(buf);
            // This request's codes mean something different from the start codes: here 2 is max
            // level, 3 is cost and 4 is not cultivating.
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("type非法",err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips( "已经到达满级了",err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足",err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("不在修炼中",err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("立即完成失败未知错误ID",err);
                    break;
            }
        }
        

        /// <summary>
        /// 修炼立即完成
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateDirectCompleteOk(ByteBuf buf)
        {
            // The payload is the type followed by its new level.
            int type = SocketByteUtil.ReadInt32(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<CultivateData>.Ins.SetCultivateLevel(type, level);
            // After the new level is stored, the current type is reset to 0 and the pending
            // timeout is removed, so CultivateTimeOut does not fire for this finished run.
            ManagedSingleton<CultivateData>.Ins.CurCultivateType = 0;
            Timer.Clear(ManagedSingleton<CultivateData>.Ins.CultivateTimeOut);

            // The popup is opened with the type inside the blink-mask callback; the event below is
            // triggered on this call whatever the timing of that callback.
            TipsUtils.OpenBlinkMask(() =>
            {
                Singleton<WindowManager>.Ins.Open<CultivateCompleteWindow>(UIRootType.PopUI, type);
            });

            Singleton<EventModule>.Ins.TriggerEvent(EventId.CultivateDirectCompleteOk, null, type, false);
        }



        /// <summary>
        /// 减少等待时间失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateSubTimeErr(ByteBuf buf)
        {
            //1不存在这个修炼类型 
            //2没有提升空间了
            //3不在修炼中
            int err = SocketByteUtil.ReadInt32(buf);
            // For sub-time, code 3 means not cultivating; codes 1 and 2 keep the same meaning as
            // in the direct-complete reply.
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("type非法",err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满级了",err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在修炼中",err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("减少修炼时间失败未知错误ID",err);
                    break;
            }
        }
        

        /// <summary>
        /// 减少等待时间成功返回
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateSubTimeOk(ByteBuf buf)
        {
            // The reduced time is read first and sent only as the event payload; the new end time
            // follows it.
            int time = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<CultivateData>.Ins.EndTime = SocketByteUtil.ReadInt64(buf);
            // The old timer is cleared before the new one is scheduled, so only one timeout stays
            // pending, again padded by 2.
            Timer.Clear(ManagedSingleton<CultivateData>.Ins.CultivateTimeOut);
            Timer.Once((ManagedSingleton<CultivateData>.Ins.EndTime - Singleton<ServerTime>.Ins.Time) * 0.001f + 2f, ManagedSingleton<CultivateData>.Ins.CultivateTimeOut);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.CultivateSubTimeOk, null, time, false);
        }



        /// <summary>
        /// 完成修炼失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateCompleteErr(ByteBuf buf)
        {
            //1不存在这个修炼类型 
            //2没有提升空间了
            //3修炼时间不够
            int err = SocketByteUtil.ReadInt32(buf);
            // For complete, code 3 means the cultivation time has not yet run out.
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("type非法",err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满级了",err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("修炼时间不够",err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("完成修炼失败未知错误ID",err);
                    break;
            }
        }



        /// <summary>
        /// 完成修炼请求成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnCultivateCompleteOk(ByteBuf buf)
        {
            // The payload matches the direct-complete reply: type then level.
            int type = SocketByteUtil.ReadInt32(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            // Here the current type is cleared before the level is stored, and the timer is not
            // cleared.
            ManagedSingleton<CultivateData>.Ins.CurCultivateType = 0;
            ManagedSingleton<CultivateData>.Ins.SetCultivateLevel(type, level);

            TipsUtils.OpenBlinkMask(() => 
            {
                Singleton<WindowManager>.Ins.Open<CultivateCompleteWindow>(UIRootType.PopUI, type);                        
            });

            Singleton<EventModule>.Ins.TriggerEvent(EventId.CultivateCompleteOk, null, type, false);
        }
    }
}
