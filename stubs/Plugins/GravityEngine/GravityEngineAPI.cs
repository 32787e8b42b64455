// Stand-in for the Gravity Engine (引力引擎) analytics SDK: event reporting. No analytics service here; reported events are kept in a list only.
using System.Collections.Generic;

namespace GravityEngine
{
    public static class GravityEngineAPI
    {
        /// <summary>Events reported so far (name and properties), in order.</summary>
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Tracked = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void Track(string eventName, Dictionary<string, object> properties = null)
        {
            Tracked.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, properties ?? new Dictionary<string, object>()));
        }

        /// <summary>Pay event: amount in cents, payType an ISO 4217 currency code.</summary>
        public static void TrackPayEvent(int payAmount, string payType, string orderId, string payReason, string payMethod)
        {
            Track("$PayEvent", new Dictionary<string, object>
            {
                { "$pay_type", payType },
                { "$pay_amount", payAmount },
                { "$order_id", orderId },
                { "$pay_reason", payReason },
                { "$pay_method", payMethod },
            });
        }
    }
}
