/// <summary>
/// Event payload for which attractor centers compete, ending up holding the highest-priority
/// matching center.
/// </summary>
public class ParticleAttractorData
{
    public int Type;
    public int SubType;
    public int ParticleCount;
    public int Priority;

    public UIParticleAttractorCenter uIParticleAttractorCenter;
}
