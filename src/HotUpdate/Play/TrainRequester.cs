/*
 * Sends training requests on module id 47, the same id TrainResponser answers on: sub-id 0 fetches
 * all trainings and sub-id 1 asks to upgrade one.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class TrainRequester : BaseRequester<TrainRequester>
    {
        private readonly int ModId = 47;
        
        public override void Initialize()
        {
            OnTrainGet();
        }

        public void OnTrainGet()
        {
            InitSendBuf(ModId,0);
            DoSend();
        }//训练训练点升级

        public void OnTrainUpgrade(int idx,int toLevel)
        {
            var buf = InitSendBuf(ModId,1);
            buf.WriteInt32(idx);
            buf.WriteInt32(toLevel);
            // Records the requested level locally before sending; the error reply restores it.
            ManagedSingleton<TrainData>.Ins.GetTrainInfoById(idx).ToLevel = toLevel;
            DoSend();
        }
    }
}
