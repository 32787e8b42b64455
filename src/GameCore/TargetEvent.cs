namespace GameCore
{
    /// <summary>A game event (type and sub-type, see FishingEventData) with this id has begun.</summary>
    public class TargetEvent
    {
        public int id;
        public int type;
        public int subType;

        public TargetEvent(int id, int type, int subType)
        {
            this.id = id;
            this.type = type;
            this.subType = subType;
        }
    }
}
