/// <summary>
/// An idle fishing state that does nothing on entry, update or exit. It only stores a fish move
/// speed, which starts at 1.
/// </summary>
public class FishingStateMove : IFishingState
{
    public FishingStateName fishingState => FishingStateName.Move;
    public FishingBehaviorB fishingBehavior { get; set; }

    private float speed = 1;
    public float fishMoveSpeed
    {
        get => speed;
        set => speed = value;
    }
    public void InState(FishingBehaviorB fishingBehavior, FishingData fishingData)
    {
    }
    public void OutState()
    {
    }

    public void UpdateState()
    {
    }
}
