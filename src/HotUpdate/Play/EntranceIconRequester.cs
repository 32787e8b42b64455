/*
 * Builds a send buffer for module 103 with sub-id 0 and sends it, once when the requester is
 * initialized and again each time GetEnteranceIcon is called.
 */
namespace HotUpdate.Play
{
    public class EntranceIconRequester : BaseRequester<EntranceIconRequester>
    {
        private readonly int ModId = 103;

        public override void Initialize()
        {
            GetEnteranceIcon();
        }

        public void GetEnteranceIcon()
        {
            InitSendBuf(ModId,0);

            DoSend();
        }
    }
}
