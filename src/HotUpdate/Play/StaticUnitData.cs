/*
 * Base for map units that stand still, with a fixed position, trigger range and display flags.
 * ReleaseUnit hands the scene object back to UnitFactory, and Release restores the defaults of
 * those flags.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public abstract class StaticUnitData : UnitData
    {
        public Vector2 Position { get; protected set; }
        public Vector3 Position3d { get; protected set; }
        public bool DisplayEnabled { get; protected set; } = true;
        public float TriggerRang { get; protected set; } = 2f;
        public bool IgnoreVisibleCheck { get; protected set; }
        public virtual bool NearestShortcut { get; }

        /// <summary>
        /// Head info is released before the unit goes back to UnitFactory, and ActiveSelf is
        /// cleared even when there was no unit.
        /// </summary>
        public virtual void ReleaseUnit()
        {
            if (Unit != null)
            {
                Unit.ReleaseHeadInfo();
                Singleton<UnitFactory>.Ins.Recover(Unit);
                Unit = null;
            }

            ActiveSelf = false;
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // Static units never release assets on going inactive, whatever the caller passes.
            return base.ValidateActive(false, ignoreShielding);
        }

        public override void Release()
        {
            base.Release();
            IgnoreVisibleCheck = false;
            DisplayEnabled = true;
            TriggerRang = 2f;
        }
    }
}
