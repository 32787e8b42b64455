/*
 * Registers the exchange shop system. systemId is set before InitSystem, whose OnInitSystem adds
 * the socket responser, then initializes the data and the requester, which sends the first data
 * request.
 */
namespace HotUpdate.Play
{
    public class ExchangeModule : SystemSingleton<ExchangeModule>
    {
    
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int) SystemId.EXCHANGE_SHOP;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            AOT.Singleton<HotUpdate.Socket.SocketModule>.Ins.AddResponser<ExchangeShopResponser>();
            ManagedSingleton<ExchangeData>.Ins.Initialize();
            ExchangeShopRequester.Ins.Initialize();
        }
    }
}
