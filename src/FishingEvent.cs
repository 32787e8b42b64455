/*
 * Marker events, plus an HP payload whose values default to -1.
 */
using cfg;

public class OnFishChangeEvent
{
}

public class OnEatEndEvent
{
}

public class FishHPEvent
{ 
    public float HPPercent = -1;
    public float MaxDelay = -1;
    public FishSkill fishSkill;
}
