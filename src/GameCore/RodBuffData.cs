using System.Collections.Generic;

namespace GameCore
{
    /// <summary>FishingEvent types by game module (the rod duel's events are of type 5).</summary>
    public enum ModuleType
    {
        fishRodDuel = 5,
    }

    /// <summary>Sub-types of a module's events: Begin is the event the module starts with.</summary>
    public enum CustomEventType
    {
        Begin = 1,
    }

    /// <summary>Asks the common data server which rods carry the duel buff this round.</summary>
    public class GetRodBuffDataRequest
    {
    }

    public class GetRodBuffDataResp
    {
        public List<int> rodIds;
    }
}
