using cfg;

/// <summary>
/// The loaded act is ready; the transition screen may close. Global: its callers name it from
/// game, GameCore, HotUpdate and the global namespace.
/// </summary>
public class EndTransition
{
}

namespace game
{
    /// <summary>Progress toward a task or achievement condition: count more of type (one when not given).</summary>
    public class ConditionTypeEvent
    {
        public ConditionType type;
        public int count;

        public ConditionTypeEvent() { }

        public ConditionTypeEvent(ConditionType type, int count = 1)
        {
            this.type = type;
            this.count = count;
        }
    }

    /// <summary>The reward popup has closed.</summary>
    public class RewardPanelClose
    {
    }

    /// <summary>The server refused the player's session.</summary>
    public class UnauthorizedEvt
    {
    }
}

namespace game
{
    /// <summary>The player's level has changed to lvl.</summary>
    public class OnLvChangeEvent
    {
        public int lvl;

        public OnLvChangeEvent(int lvl)
        {
            this.lvl = lvl;
        }
    }

    /// <summary>How many fish the player has caught so far.</summary>
    public class ExchangeFishCount
    {
        public int FishCount;

        public ExchangeFishCount(int fishCount)
        {
            FishCount = fishCount;
        }
    }

    /// <summary>Asks for the title news: the handler gives the cached item at once, and the fresh one through titleNewsItemAwait.</summary>
    public class TitleNewsEvent
    {
        public bool show;
        public PlayFab.ClientModels.TitleNewsItem titleNewsItem;
        public System.Threading.Tasks.TaskCompletionSource<PlayFab.ClientModels.TitleNewsItem> titleNewsItemAwait = new System.Threading.Tasks.TaskCompletionSource<PlayFab.ClientModels.TitleNewsItem>();
    }
}
