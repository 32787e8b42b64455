/*
 * Handles the server replies for module 47: the full training list, an upgrade error and an
 * upgrade success. Each handler writes levels into TrainData's TrainInfo objects, recomputes the
 * stage where needed and raises the events that the red-dot nodes and UI listen to.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    class TrainResponser : BaseResponser
    {
        public override int ModId => 47;

        protected override void OnInit()
        {
            handlers[0] = OnTrainGetOk;
            handlers[1]=OnTrainUpgradeErr;
            handlers[2]=OnTrainUpgradeOk;
        }
        
        protected override void OnInitPriority()
        {
            
        }

        /// <summary>
        /// 返回玩家所有训练
        /// </summary>
        /// <param name="buf"></param>
        private void OnTrainGetOk(ByteBuf buf)
        {
            var trainDBDict = DB.GetAll<TrainDB>();
            int idx = 0;
            // Records come in order with no id field, so a record's position is its training id,
            // e.g. the third record sets training 2. Each record is a bool, which is skipped,
            // followed by the level as int32.
            while (buf.ReadableCount > 0)
            {
                TrainInfo trainInfo = ManagedSingleton<TrainData>.Ins.GetTrainInfoById(idx);
                if (trainInfo != null)
                {
                    buf.ReadBool();
                    trainInfo.level = buf.ReadInt32();
                    trainInfo.ToLevel = trainInfo.level;
                }
                else
                {
                    // For an id the client does not know, both fields are still read so the
                    // following records stay aligned.
                    TipsUtils.ServerErrorCodeOpenTips("前端没有的训练id", idx);
                    buf.ReadBool();
                    buf.ReadInt32();
                }
                idx++;
            }
            //判定是否已达到阶段上限

            ManagedSingleton<TrainData>.Ins.Stage = ManagedSingleton<TrainData>.Ins.GetStageLevel();

            EventModule.Ins.TriggerEvent(EventId.Train_Get_OK);
            ManagedSingleton<TrainModule>.Ins.OnInitialize();
        }

        private void OnTrainUpgradeErr(ByteBuf buf)
        {
            var idx = buf.ReadInt32();
            var level = buf.ReadInt32();
            TrainInfo trainInfo = ManagedSingleton<TrainData>.Ins.GetTrainInfoById(idx);
            if (trainInfo != null)
            {
                trainInfo.level = level;
                trainInfo.ToLevel = level;
            }
            // The error code follows idx and level in the buffer, so it is read after them.
            var err = buf.ReadInt32();
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("训练位置非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("训练等级非法", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("训练金币不足，无法升级", err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("训练当前已满级，无法继续升级", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("训练升级失败未知错误", err);
                    break;
            }

            EventModule.Ins.TriggerEvent(EventId.TRAIN_UPGRADE_ERR,null,idx);
        }

        private void OnTrainUpgradeOk(ByteBuf buf)
        {
            var idx = buf.ReadInt32();
            var level = buf.ReadInt32();
            TrainInfo trainInfo = ManagedSingleton<TrainData>.Ins.GetTrainInfoById(idx);
            if (trainInfo != null)
            {
                trainInfo.level = level;
            }
            // Stage only moves up here, and the stage event fires before the per-training and
            // general upgrade events.
            int stage = ManagedSingleton<TrainData>.Ins.GetStageLevel();
            if (stage > ManagedSingleton<TrainData>.Ins.Stage)
            {
                ManagedSingleton<TrainData>.Ins.Stage = stage;
                EventModule.Ins.TriggerEvent(EventId.TRAIN_STAGE_UPGRADE);
            }
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.TrainUpgradeEventKey,idx));
            EventModule.Ins.TriggerEvent(EventId.TRAIN_UPGRADE_OK,null,idx);
        }
    }
}
