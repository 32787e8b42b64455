/*
 * Holds a map portal built from a PortalDB record: SetDB fixes its id, name, trigger radius and
 * map position, CreateUnit builds a selectable item unit facing the record's rotation and loads
 * its effect prefab, and selecting it moves the leader to the portal.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class PortalData : StaticUnitData
    {
        public override int Type => UnitType.PORTAL;

        public PortalDB Db { get; private set; }

        public void SetDB(PortalDB db)
        {
            Db = db;
            Name = db.name;
            Init(db.id);
            // The record's radius is converted into client distance for the trigger range.
            TriggerRang = MapTools.GetClientDistance(db.fromRadius);
            var item1 = new Point(db.fromX, db.fromY );
            Position = MapTools.CoordToPosition(item1);
        }

        public override void Release()
        {
            base.Release();
            Db = null;
        }

        public override bool CreateUnit()
        {
            if (Unit != null) return true;
            if (Db == null)
            {
                return false;
            }
            Unit = AOT.Singleton<UnitFactory>.Ins.Take<UnitItem>(this);
            var body = Unit.Body;
            body.SetPostion(Position);
            body.SetForward(Db.rotation);
            body.SelectEnabled = true;
            SetActive(true);
            ValidateAsset();
            return true;
        }

        public override bool DoSelect()
        {
            LeaderUtils.MoveToPortal(this);
            return true;
        }

        private void ValidateAsset()
        {
            // Without an asset name the unit loads no prefab; the effect loads with an empty
            // controller path.
            if (!string.IsNullOrEmpty(Db.asset))
            {
                Unit.Body.Load("Effect/Prefab/" + Db.asset, string.Empty);
            }
        }
    }
}
