// Notices between screens that carry nothing but the fact itself.

/// <summary>The battle pass experience has grown: its bars and reward slots refresh.</summary>
public class BpGetExp
{
}

/// <summary>The battle pass's paid track has been unlocked.</summary>
public class BpVipUnlock
{
}

/// <summary>Every reward of the battle pass reached has been collected.</summary>
public class GetAllBPRewards
{
}

/// <summary>A fish card has been upgraded: the map's card list refreshes.</summary>
public class SRefreshFishCardEvent
{
}

/// <summary>The reward popup of a multi-draw has closed: the wheel draws the next one.</summary>
public class FishingTurnTableContinueMultiDraw
{
}

/// <summary>The partner event's spin multiplier has changed.</summary>
public class EventPartnerMultiplierChange
{
}

/// <summary>The diamond shop has been unlocked.</summary>
public class SUnlockDiamondShopEvent
{
}
