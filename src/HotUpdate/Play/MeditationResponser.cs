/*
 * Turns server replies for the meditation module into client state and UI feedback. OnInit maps
 * each reply type to a handler that reads a ByteBuf. Success handlers copy fields into the shared
 * MeditationData singleton, then fire an EventModule event or open a window. Error handlers read
 * one int32 code and only show a tip, changing no state. Every handler reads fields in the exact
 * order the server writes them, so an added or reordered read shifts all later values.
 */
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MeditationResponser : BaseResponser
    {
        public override int ModId { get { return (int)ModuleId.Meditation; } }

        protected override void OnInit()
        {
            // Base setup runs before the handlers are added; each handler is keyed by the int
            // value of a MeditationResponserType.
            base.OnInit();
            handlers.Add((int)MeditationResponserType.MeditationGetInfoOK, OnMeditationGetOK);
            handlers.Add((int)MeditationResponserType.AddMeditationChallengeTimesError, OnStartGameError);
            handlers.Add((int)MeditationResponserType.AddMeditationChallengeTimesOk, OnStartGameOK);
            handlers.Add((int)MeditationResponserType.PauseMeditationError, OnPauseGameError);
            handlers.Add((int)MeditationResponserType.PauseMeditationOk, OnPauseGameOk);
            handlers.Add((int)MeditationResponserType.MeditationShootLayoutError, OnMeditationShootLayoutErr);
            handlers.Add((int)MeditationResponserType.MeditationShootSubItemError, OnShootSubItemErr);
            handlers.Add((int)MeditationResponserType.MeditationShootError, OnMeditationShootErr);
            handlers.Add((int)MeditationResponserType.MeditationShootOk, OnMeditationShootOk);
            handlers.Add((int)MeditationResponserType.AddMeditationChallengeTimesNotify, OnMeditationTimeUpdate);
            handlers.Add((int)MeditationResponserType.MeditationEndError, MeditationEndErr);
            handlers.Add((int)MeditationResponserType.MeditationResultNotify, OnMeditationResult);
        }

        //冥想获取信息成功
        void OnMeditationGetOK(ByteBuf buf)
        {
            //游戏状态
            bool isPause = SocketByteUtil.ReadBool(buf);
            // Only a true paused flag changes GameStatus here; when the flag is false, the status
            // keeps whatever value it already had.
            if (isPause)
            {
                ManagedSingleton<MeditationModule>.Ins.GameStatus = MeditationGameState.Pause;
            }
            //当前积分
            ManagedSingleton<MeditationData>.Ins.Score = SocketByteUtil.ReadInt32(buf);
            //当前最大连击数
            ManagedSingleton<MeditationData>.Ins.Combo = SocketByteUtil.ReadInt32(buf);
            //个人最大积分
            ManagedSingleton<MeditationData>.Ins.MaxScore = SocketByteUtil.ReadInt32(buf);
            //剩余游戏次数
            ManagedSingleton<MeditationData>.Ins.Times = SocketByteUtil.ReadInt32(buf);
            //次数恢复间隔
            ManagedSingleton<MeditationData>.Ins.RecoverTime = SocketByteUtil.ReadInt64(buf);
            //验证码
            ManagedSingleton<MeditationData>.Ins.RandomCode = SocketByteUtil.ReadInt32(buf);

            //布局信息
            ManagedSingleton<MeditationData>.Ins.Layout = SocketByteUtil.ReadString(buf);

            // The event fires only after every field is stored, so listeners read a complete
            // MeditationData; the module is initialized last, after the event.
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.OnMeditationGetOK, null, null, false);

            ManagedSingleton<MeditationModule>.Ins.OnInitialize();
        }

        //开始游戏错误码 1.不应该开始游戏 2.游戏中 3.没有挑战次数 4.渠道不对 5.未实名认证
        void OnStartGameError(ByteBuf buf)
        {
            // Reads the single int32 error code. Codes 1 to 3 get specific tips, and any other
            // code, such as 4 or 5, gets the generic start-failure tip.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不应该开始游戏", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("游戏中", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("挑战次数不足", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("开始游戏失败未知错误", errCode);
                    break;
            }
        }

        //开始游戏成功
        void OnStartGameOK(ByteBuf buf)
        {
            // Times (int32) comes before RecoverTime (int64) in the reply, the same layout
            // OnMeditationTimeUpdate reads.
            ManagedSingleton<MeditationData>.Ins.Times = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<MeditationData>.Ins.RecoverTime = SocketByteUtil.ReadInt64(buf);
            // Both values are stored before the event fires, so listeners see the new Times and
            // RecoverTime.
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.OnMeditationTimeUpdate, null, null, false);
        }

        //暂停游戏错误 1.不在游戏中 2.暂停中 3.正在进行中 4.渠道不对 5.未实名认证
        void OnPauseGameError(ByteBuf buf)
        {
            // Follows the same pattern as the start errors: codes 1 to 3 map to their own tips,
            // and everything else falls to the default branch.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不在游戏中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("暂停中", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("正在进行中", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("发射增加积分失败未知错误", errCode);
                    break;
            }
        }

        //暂停游戏成功 不需要处理
        void OnPauseGameOk(ByteBuf buf)
        {
        }

        //更新格子布局 错误码 1.不在游戏中 2.功能未开启 3.数据量过大 4.渠道不对 5.未实名认证
        void OnMeditationShootLayoutErr(ByteBuf buf)
        {
            // Only codes 1 to 3 have their own tips; a reply with code 4 or 5 takes the default
            // branch, which still passes the code along.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不在游戏中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("功能未开启", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("数据量过大", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips(" 发射更新布局失败未知错误", errCode);
                    break;
            }
        }

        //发射（只针对部分物品） 错误码 1.不在游戏中 2.功能未开启 3.道具不存在 4.道具不足 5.渠道不对 6.未实名认证
        void OnShootSubItemErr(ByteBuf buf)
        {
            // Handles codes 1 to 4, one more than most error handlers here; code 5, 6 or any
            // higher code uses the default text.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不在游戏中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("功能未开启", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("道具不存在", errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("发射增加积分失败未知错误", errCode);
                    break;
            }
        }

        //发射 错误码 1.不在游戏中 2.功能未开启 3.最大积分限制 4.最大连击限制 5.参数错误 6.验证码错误 7.渠道不对 8.未实名认证
        void OnMeditationShootErr(ByteBuf buf)
        {
            // Covers codes 1 to 6, including the verification-code mismatch at 6. RandomCode is
            // not touched on any of these errors.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不在游戏中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("功能未开启", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("最大积分限制", errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("最大连击限制", errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误", errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("验证码错误", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("发射扣道具失败未知错误", errCode);
                    break;
            }
        }

        //发射成功 增加积分
        void OnMeditationShootOk(ByteBuf buf)
        {
            // The reward score comes first in the reply and must be read to reach the verification
            // code behind it. Each successful shoot replaces the stored RandomCode with the value
            // from the reply.
            int rewardScore = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<MeditationData>.Ins.RandomCode = SocketByteUtil.ReadInt32(buf);
        }


        //资源追回通知成功
        void OnMeditationTimeUpdate(ByteBuf buf)
        {
            // A server-pushed update of the remaining play times, with the same int32-then-int64
            // layout as the start-game reply, followed by the same event.
            ManagedSingleton<MeditationData>.Ins.Times = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<MeditationData>.Ins.RecoverTime = SocketByteUtil.ReadInt64(buf);
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.OnMeditationTimeUpdate, null, null, false);
        }

        //结束游戏错误 1.不在游戏中 2.游戏状态不对 3.暂停中 4.渠道不对 5.未实名认证  
        void MeditationEndErr(ByteBuf buf)
        {
            // Reads the end-game error code; codes 1 to 3 get their own tip, and anything else
            // gets the default end-game text.
            int errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不在游戏中", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("功能未开启", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("暂停中", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("结束游戏错误未知错误", errCode);
                    break;
            }
        }

        //结算通知
        void OnMeditationResult(ByteBuf buf)
        {
            //本次积分
            ManagedSingleton<MeditationData>.Ins.Score = SocketByteUtil.ReadInt32(buf);
            //耗时
            //最大连击数
            long playTime = SocketByteUtil.ReadInt64(buf);
            // The reply carries Score, then play time as int64, then max combo as int32. Reading
            // them in any other order would misinterpret the bytes.
            int maxCombo = SocketByteUtil.ReadInt32(buf);
            bool isMax = false;
            // The comparison is strict. With MaxScore 120, a Score of 150 raises MaxScore to 150
            // and sets isMax, while a Score of exactly 120 leaves both unchanged.
            if (ManagedSingleton<MeditationData>.Ins.Score > ManagedSingleton<MeditationData>.Ins.MaxScore)
            {
                //个人最大积分
                ManagedSingleton<MeditationData>.Ins.MaxScore = ManagedSingleton<MeditationData>.Ins.Score;
                isMax = true;
            }

            // The window data is built while Score still holds this round's value and before
            // GetStage sees any reset, so the reset below must stay after this call.
            AOT.Singleton<WindowManager>.Ins.Open<MeditationOverWindow>(UIRootType.PopUI, new MeditationOverWindow.Data()
            {
                stage = ManagedSingleton<MeditationData>.Ins.GetStage(),
                score = ManagedSingleton<MeditationData>.Ins.Score,
                maxCombo = maxCombo,
                playTime = playTime,
                isMax = isMax,
            }, null, null);

            // Clearing Score and Combo after the summary makes the next round start from zero,
            // while MaxScore keeps the personal best.
            ManagedSingleton<MeditationData>.Ins.Score = 0;
            ManagedSingleton<MeditationData>.Ins.Combo = 0;
        }
    }
}
