/*
 * Requests the full entrance data on module 74, sub-id 0. It sends once on Initialize and again
 * each time GetEntranceData is called, both through the same private send.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class EntranceRequester : BaseRequester<EntranceRequester>
    {
        private readonly int ModId = 74;

        public override void Initialize()
        {
            GetEnteranceData();
        }

        public void GetEntranceData()
        {
            GetEnteranceData();
        }

        private void GetEnteranceData()
        {
            InitSendBuf(ModId,0);

            DoSend();
        }
    }
}
