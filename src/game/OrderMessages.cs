using System.Collections.Generic;
using Newtonsoft.Json;

namespace game
{
    /// <summary>
    /// The order server's messages about purchases (CS_: sent by the client, SC_: sent by the
    /// server, as JSON over HTTP or the realtime hub).
    /// </summary>
    public abstract class OrderMessage
    {
        public string ToJson() => JsonConvert.SerializeObject(this);

        public override string ToString() => ToJson();
    }

    /// <summary>Asks whether the order has been paid and delivered.</summary>
    public class CS_OrderConfirmEvt : OrderMessage
    {
        public string orderId;
        public string sdkUserId;
    }

    /// <summary>The server has settled an order (isSuccess when it was paid).</summary>
    public class SC_OrderConfirmEvt : OrderMessage
    {
        public bool isSuccess;
        public string orderId;
        public string productId;
    }

    /// <summary>Asks for the player's paid orders whose goods have not been received.</summary>
    public class CS_OrderUnreceived : OrderMessage
    {
        public string sdkUserId;
        public bool customData;
    }

    /// <summary>The player's unreceived orders: order id to its data.</summary>
    public class SC_OrderUnreceived : OrderMessage
    {
        public Dictionary<string, string> orders;
    }

    /// <summary>Tells the server the goods of these orders have been received.</summary>
    public class CS_OrdersConfirmEvt : OrderMessage
    {
        public List<string> orderIds;
        public string sdkUserId;
    }
}
