/*
 * Runs the sale gift system as a singleton. Once opened, it initializes EntrancePackageData,
 * registers SaleGiftResponser, and then runs SaleGiftRequester's Initialize. Data is null until
 * the system is opened. SaleGiftSend asks for sale data again.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SaleGiftModule : SystemSingleton<SaleGiftModule>
    {

        public bool HDINIT = false;
        public EntrancePackageData Data
        {
            get
            {
                if (!systemOpened)
                    return null;
                return ManagedSingleton<EntrancePackageData>.Ins;
            }
        }
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.SaleGift;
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
            ManagedSingleton<EntrancePackageData>.Ins.Initialize();
            // The responser is registered before the requester is initialized, the same order
            // EntranceModule uses for its own pairs.
            Singleton<SocketModule>.Ins.AddResponser<SaleGiftResponser>();
            BaseRequester<SaleGiftRequester>.Ins.Initialize();
        }
        
        public void SaleGiftSend()
        {
            BaseRequester<SaleGiftRequester>.Ins.GetSaleData();
        }

    }
}
