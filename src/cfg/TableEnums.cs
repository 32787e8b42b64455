namespace cfg
{
// Enums of the config tables that no file held. The tables carry them as integers; the members
// are those the game names, numbered in their order (None first as 0 where it is named).

public enum EventWashingTool
{
    None = 0,
    Shovel = 1,
    Spanner = 2,
    WaterSprayer = 3,
    FoamSprayer = 4,
    Cleaner = 5,
}

public enum FishGeneralType
{
    EventFish = 0,
    SpMapFish = 1,
}

public enum FishWaterType
{
}

public enum VerticalDistributionType
{
}

public enum FishHPEventType
{
}

public enum FishBasicStats
{
    Power = 0,
    Speed = 1,
    Vigilance = 2,
}

public enum FishHPEventTypeAdvanced
{
    None = 0,
    HPRecover = 1,
    Escape = 2,
    BarDisable = 3,
    ComboZoneShift = 4,
    StrugglingReverse = 5,
}

public enum FishPerformanceType
{
    Jump = 0,
    Dash = 1,
    Struggle = 2,
}

public enum SceneBrightness
{
}

public enum SceneWaterType
{
}

public enum RodType
{
}

public enum RodPerkType
{
    EnhancedComboZoneScale = 0,
    EnhancedWaitingTime = 1,
    ExtraCashQuality_all = 2,
    ExtraPointQuality_all = 3,
    FishComboScaleResist = 4,
    FishDistanceResist = 5,
    FishEscapeChargingDelay = 6,
    FishEscapeSpeedResist = 7,
    FishPowerResist = 8,
    FishShakeResist = 9,
    FishSkillChargingDelay = 10,
    FishSpeedResist = 11,
    NewPiercingZone = 12,
}

/// <summary>
/// Kinds of packs in the pack tables (EventPackManager, the shop's pack rows): which offer logic a
/// row's PackType column selects.
/// </summary>
public enum PackType
{
    ThreeChoseOne = 1,
    PiggyBank = 2,
    Barrgin = 3,
    RodSelection = 4,
    CustomSelection = 5,
    Pack1A1 = 6,
    Chain = 7,
}

}
