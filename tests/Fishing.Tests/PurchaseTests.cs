using System.Threading.Tasks;
using asap.core;
using game;
using GameCore;
using tysdk;
using Xunit;

namespace Fishing.Tests
{
    public class PurchaseTests
    {
        /// <summary>
        /// The billing service the login stage registers (AggIAPService): the store list can't be
        /// had, and a payment, with the store settings read and the store open, comes back from
        /// the store unpaid: the game never calls the paid-order callback that grants the goods,
        /// lifts its waiting block and stops keeping the connection alive for the payment.
        /// </summary>
        [Fact]
        public void APurchaseIsNotGranted()
        {
            Session.LoggedIn();
            var iap = GContext.container.Resolve<IIAPService>();
            Assert.IsType<AggIAPService>(iap);

            Assert.Null(Session.Run(() => iap.GetSKUs()));

            bool granted = false;
            var sku = new SKUDetail { productId = "fishing.pack.1", price = "0.99", price_currency_code = "USD", price_amount_micros = 990000 };
            var paid = Session.Run(() => iap.Pay(_ => granted = true, "{}", sku, 1, 0.99f, null));

            Assert.DoesNotContain(paid.code, new[] { "10001", "10002" });
            Assert.False(granted);
            Assert.False(UIManager.IsShowingWaitingBlock("AggIAPService::Pay"));
            Assert.False(RTServiceBgFgManager.keepAlive);
        }
    }
}
