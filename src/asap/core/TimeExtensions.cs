using UnityEngine;

namespace asap.core
{
    public static class TimeExtensions
    {
        /// <summary>A wait of seconds seconds for a coroutine: <c>yield return 0.5f.Seconds();</c></summary>
        public static WaitForSeconds Seconds(this float seconds)
        {
            return new WaitForSeconds(seconds);
        }
    }
}
