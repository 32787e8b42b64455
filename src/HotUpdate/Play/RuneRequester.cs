/*
 * Sends rune requests to the server under the Rune module id, and RuneResponser handles the
 * replies. Each method writes one opcode, plus the rune id for a single upgrade. Initialize asks
 * for all runes at once, and that reply fills RuneData.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RuneRequester : BaseRequester<RuneRequester>
    {
        private readonly int ModId = (int)ModuleId.Rune;
        
        public override void Initialize()
        {
            OnRuneGetAll();
        }

        /// <summary>
        /// 获取所有符印
        /// </summary>
        public void OnRuneGetAll()
        {
            InitSendBuf(ModId, (int)RuneOpcode.getAll);
            DoSend();
        }

        /// <summary>
        /// 升级符印
        /// </summary>
        public void OnRuneUpgrade(int id)
        {
            // Only the single-rune upgrade carries a payload: the rune id as a 32-bit int.
            InitSendBuf(ModId, (int)RuneOpcode.upgrade).WriteInt32(id);
            DoSend();
        }

        /// <summary>
        /// 符印一键升级
        /// </summary>
        public void OnRuneAllUpgrade()
        {
            InitSendBuf(ModId, (int)RuneOpcode.allUpgrade);
            DoSend();
        }

        /// <summary>
        /// 符印升品质
        /// </summary>
        public void OnRuneQualityUpgrade()
        {
            InitSendBuf(ModId, (int)RuneOpcode.qualityUpgrade);
            DoSend();
        }
    }
}
