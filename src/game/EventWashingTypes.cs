namespace game
{
    /// <summary>The stage of a boat-washing tool's or stuff's action.</summary>
    public enum EventWashingActionStatus
    {
        Invalid,
        Preparing,
        Executing,
        Stopping,
        Ending,
    }

    public enum EventWashingCameraMoveDirection
    {
        Forward,
        Backward,
    }

    /// <summary>The kinds of stuff on a boat to wash, unload or put together.</summary>
    public enum EventWashingStuffType
    {
        Trash,
        Barnacle,
        CleaningArea,
        Unload,
        UnloadGlass,
        Assembling,
    }

    /// <summary>
    /// FishingEvent types of the home screen's fishing games (the same number as
    /// TriggerEvent.EventType.FishingGame; the boat washing is its sub-type 4).
    /// </summary>
    public enum EFishingSchemeType
    {
        FishingSchemaHomeWashBoat = 4,
    }

    /// <summary>Whose fish (aquarium), bank (heist) or island (bomb) a mini game raids.</summary>
    public enum EnemyType
    {
        Bomb,
        Heist,
        Aquarium,
    }
}
