/*
 * Sends encounter requests on module 84, the same id EncounterResponser uses: sub id 0 asks for
 * the current encounter and 1 starts it. Initialize sends the info request at once.
 */
namespace HotUpdate.Play
{
    public class EncounterRequester : BaseRequester<EncounterRequester>
    {
        private readonly int ModId = 84;
        public override void Initialize()
        {
            OnAdventureInfoGet();
        }
        /// <summary>
        ///  请求探险信息
        /// </summary>
        public void OnAdventureInfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }
        /// <summary>
        ///  开始探险
        /// </summary>
        public void OnAdventureStart()
        {
            InitSendBuf(ModId, 1);
            DoSend();
        }
    }

}
