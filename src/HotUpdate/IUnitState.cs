/*
 * Contract for a unit state: CanExecute checks a unit against behavior data, and Effective and
 * Ineffective apply the state to a unit and take it off again.
 */
namespace HotUpdate
{
    public interface IUnitState
    {
        bool Accrued { get; }

        int Type { get; }

        bool CanExecute(UnitBase unit, IBehaviorData data);

        void Effective(UnitBase unit);

        void Ineffective(UnitBase unit);
    }
}
