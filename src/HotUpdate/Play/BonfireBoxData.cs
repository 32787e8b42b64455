/*
 * Keeps the client-side record of a collectable map object. CreateUnit looks up the object's
 * CollectionDB row by collection, takes a UnitItem from the factory and puts it on the collision
 * layer at (x, y). It then registers the record with CollectHelper and activates it.
 * ValidateActive switches the body and reloads the model through ValidateAsset when the body
 * dropped its assets while inactive. Release undoes the CollectHelper registration and resets
 * Picker.
 */
namespace HotUpdate.Play
{
    public class BonfireBoxData : UnitData
    {
        public int collection;
        /// <summary>
        /// 采集延时
        /// </summary>
        public int pickDelay;

        public CollectionDB Db { get; private set; }

        /// <summary>
        /// 拾取者
        /// 为避免重新出现时又要重置，不用 ServerCharPropStruct的type，而另加一个字段
        /// </summary>
        public long Picker { get; set; } = -1;

        public override int Type { get { return 12; } }

        public override bool CreateUnit()
        {
            if (Unit != null)
            {
                return true;
            }

            // An id with no row makes CreateUnit return false with Unit still null, so a later
            // call will try the lookup again.
            Db = DB.Get<CollectionDB>(collection);
            if (Db == null)        //服务端不会发没有的，除非有客户端坏可以这么做，所以不查服务端是否存在，不存在就不生存了
            {
                return false;
            }
            Unit = UnitFactory.Ins.Take<UnitItem>(this);
            var unit = (UnitItem)Unit;
            unit.InitAnimator();
            var body = Unit.Body;
            body.SetLayer((int)LayerEnum.Collision);
            body.SetCoord(new Point(x, y));
            body.SelectEnabled = true;
            CollectHelper.Ins.AddCollection(this);
            SetActive(true, true);
            return true;
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            if (Unit == null) return false;
            bool actived = ActiveSelf;
            if (!ignoreShielding)
            {
                actived &= ActiveManager.Ins.GetActive(this);
            }
            // The body is changed, and true returned, only on a transition; with ignoreShielding
            // false, a false ActiveManager result keeps the unit inactive even when ActiveSelf is
            // true.
            if (actived != Actived)
            {
                Unit.Body.SetActive(actived, releaseAssetAtInactive);
                if (actived && Unit.Body.ReleaseAssetAtInactive)
                {
                    ValidateAsset();
                }
                return true;
            }
            return false;
        }
        public override void Release()
        {
            Db = null;
            Picker = -1;
            CollectHelper.Ins.RemoveCollection(this);
            base.Release();
        }

        private void ValidateAsset()
        {
            if (Db != null)
            {
                var mdb = DB.Get<ModelDB>(Db.asset);
                if (mdb != null)
                {
                    Unit.Body.Load("Model/Prefab/" + mdb.model, AnimatorController.GetBaseControllerPath(mdb), null, mdb.isSpine);
                }
            }
        }
    }
}
