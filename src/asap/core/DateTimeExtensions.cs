using System;
using cfg;

namespace asap.core
{
    /// <summary>
    /// The game's clock: days, sign-ins and event ends are counted on UTC moved by the
    /// GlobalTimeOffset setting (hours), so the game's day can begin at another hour than UTC's.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>time (a UTC time, usually ZZTimeHelper.UtcNow()) on the game's clock.</summary>
        public static DateTime UtcNowOffset(this DateTime time)
        {
            var tables = GContext.container.Resolve<Tables>();
            int hours = tables != null ? tables.TbGlobalConfig.GlobalTimeOffset : 0;
            return time.AddHours(hours);
        }
    }
}
