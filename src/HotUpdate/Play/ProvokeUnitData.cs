/*
 * Abstract base adding a walk speed and a current target to living units.
 */
namespace HotUpdate.Play
{
    public abstract class ProvokeUnitData : LivingData
    {
        public abstract float WalkSpeed { get; }
        public abstract UnitBase Targeter { get; }
    }
}
