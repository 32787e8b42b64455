// Stand-in for tysdk (the publisher's account, store and attribution SDK): a store product and a payment's outcome.
namespace tysdk
{
    public class SKUDetail
    {
        public string productId;
        public string title;
        /// <summary>The price as the store shows it, with its currency.</summary>
        public string price;
        public string price_currency_code;
        public long price_amount_micros;

        public string ProdKey { get { return productId; } }
        public string ProdID { get { return productId; } }
        public float ProdPrice { get { return price_amount_micros / 1000000f; } }
    }

    public class PaymentInfo
    {
        /// <summary>"0" when the order went through.</summary>
        public string code;
        public string msg;
        public bool isSuccessFromSdk;
        public string orderId;
        public string productId;
        public int count;

        public bool isSuccess { get { return code == "0"; } }

        /// <summary>True when a server confirmation names this payment's order and product.</summary>
        public bool Check(string orderId, string productId)
        {
            return !string.IsNullOrEmpty(this.orderId) && this.orderId == orderId && this.productId == productId;
        }
    }
}
