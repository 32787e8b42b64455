/*
 * Event payload carrying an overall ad count and a daily ad count.
 */
namespace game
{
    public class AdsCountEvent
    {
        public int allCount;
        public int dailyCount;
    }
}
