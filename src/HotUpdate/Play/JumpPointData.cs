/*
 * Holds one jump point's config record and spawns a selectable scene unit for it. SetDB must run
 * before CreateUnit; the unit is placed at the record's first point, turned by its rotation, and
 * given the record's effect prefab when one is named. Selecting it sends the leader to the point.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 跳转点数据。
    /// </summary>
    public class JumpPointData : StaticUnitData
    {
        public override int Type => (int)UnitType.JumpPoint;

        public JumpDB Db { get; private set; }

        /// <summary>
        /// Copies the position and initialises the id from the record; CreateUnit fails while no
        /// record is set.
        /// </summary>
        public void SetDB(JumpDB db)
        {
            Db = db;
            Position = db.position;
            Init(db.id);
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
                LogUtil.LogError("JumpPoint 没有db，无法创建");
                return false;
            }
            Unit = UnitFactory.Ins.Take<UnitItem>(this);
            IUnitBody body = Unit.Body;
            // Uses the first entry of pointsArray as the spawn position, so the record needs at
            // least one point.
            body.SetPostion(Db.pointsArray[0], false);
            body.SetForward(Db.rotation);
            body.SelectEnabled = true;
            SetActive(active: true, releaseAssetAtInactive: false);
            ValidateAsset();

            return true;
        }

        public override bool DoSelect()
        {
            LeaderUtils.MoveToJumpPoint(this);
            return true;
        }

        /// <summary>
        /// Loads the named effect prefab with an empty controller path; an empty asset name leaves
        /// the body without a model.
        /// </summary>
        private void ValidateAsset()
        {
            if (string.IsNullOrEmpty(Db.asset))
                return;

            Unit.Body.Load("Effect/Prefab/" + Db.asset, string.Empty);
        }
    }
}
