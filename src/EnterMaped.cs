/// <summary>
/// Published on FishingAquariumAct's aggregator once the aquarium's map scene has been entered, so
/// the detect panel can close.
/// </summary>
public class EnterMaped
{
}
