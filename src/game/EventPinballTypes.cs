namespace game
{
    /// <summary>A pinball pellet's life: waiting to be fired, rolling, done.</summary>
    public enum EventPinballState
    {
        Prepare,
        Running,
        Ended,
    }

    /// <summary>What a scoring widget gives: points, added points, or a multiplier.</summary>
    public enum EventPinballBonusType
    {
        TypeScore,
        TypeAdd,
        TypeMultiple,
    }

    /// <summary>A track node where a pellet enters or leaves a track.</summary>
    public enum EventPinballTrackType
    {
        TypeEnter,
        TypeExit,
    }

    public enum EventPinballSwitcherState
    {
        Close,
        Open,
    }
}
