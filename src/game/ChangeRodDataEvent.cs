/*
 * Event payload carrying the id of a rod whose data changed.
 */
namespace Game
{
    public struct ChangeRodDataEvent
    {
        public int RodId;

        public ChangeRodDataEvent(int rodId)
        {
            RodId = rodId;
        }
    }
}
