/*
 * A map trigger zone. SetDB copies name, radius and position from its table row, and CreateUnit
 * places an effect at that position. The name label shows only while the focus point is within 20
 * units. SetDB needs x and y set first and must run before CreateUnit, which reads Position3d and
 * Db.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TriggerData : StaticUnitData
    {
        public TriggerDB Db { get; private set; }

        public override int Type => 13;

        public void SetDB(TriggerDB db)
        {
            Db = db;
            Name = db.name;
            // radius is divided by 50 and scaled by 0.9, so radius 100 gives 1.8; a radius of 0 or
            // less falls back to 3.6.
            TriggerRang = db.radius > 0 ? db.radius / 50f * 0.9f : 3.6f;
            Position = MapTools.CoordToPosition(new Point(x, y));
            Position3d = MapTools.ToPosition3D(Position);
        }

        public override void Release()
        {
            base.Release();
            Db = null;
        }

        public override bool CreateUnit()
        {
            if (Unit != null)
            {
                return true;
            }

            Unit = Unit = Singleton<UnitFactory>.Ins.Take<UnitItem>(this);
            Unit.Body.SetPostion(Position3d);
            SetActive(true, true);
            ValidateAsset();
            return true;
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // The head info is refreshed only when the active state changes; ignoreShielding is
            // not passed on.
            if (base.ValidateActive(releaseAssetAtInactive))
            {
                ValidateHeadInfo(Singleton<SceneController>.Ins.FocusedPosition);
                return true;
            }

            return false;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null || string.IsNullOrEmpty(Name))
            {
                return;
            }

            // Example: at 25 units away the label is released; at 15 units it is created or moved.
            if (Actived && (focusedPosition - Position3d).magnitude < 20)
            {
                if (Unit.HeadInfo == null)
                {
                    Unit.SetHeadInfo(HeadInfo.Take<GeneralHead>());
                }
                else
                {
                    Unit.HeadInfo.ValidatePosition();
                }
            }
            else if (Unit.HeadInfo != null)
            {
                Unit.ReleaseHeadInfo();
            }
        }

        private void ValidateAsset()
        {
            // With no asset name the trigger has no visual; otherwise the effect loads without an
            // animator controller.
            if (string.IsNullOrEmpty(Db.asset))
            {
                return;
            }

            Unit.Body.Load("Effect/Prefab/" + Db.asset, string.Empty, null, false);
        }
    }
}
