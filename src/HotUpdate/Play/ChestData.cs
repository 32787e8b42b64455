/*
 * Represents a chest on the map as a static scene unit. SetData looks up the chest's config in the
 * current map chapter's chest table by template id and places it on a grid cell. CreateUnit then
 * takes a pooled UnitItem, orients, layers and positions its body, starts the model load and
 * raises the enter-view event; the load callback attaches an effect to the body. ValidateActive
 * and ValidateHeadInfo show a ChestHead while the focus point is inside the configured radius and
 * hide it otherwise. DoSelect sends a fight-status check for the chest's group, and ReleaseUnit
 * raises the leave-view event before the base teardown.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.Playables;

namespace HotUpdate.Play
{
    public class ChestData : StaticUnitData
    {
        public override int Type
        {
            get { return 20; }
        }

        public SavageLandChestDB Db { get; private set; }
        public int templateId;
        private Effect effect;

        public override void Init(long guid)
        {
            base.Init(guid);
        }

        public void SetData(int templateId, int x, int y)
        {
            // On a miss, Db keeps its previous value (null after Release) and only an error is
            // logged; the position below is still set.
            if (ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(Singleton<SceneModule>.Ins.MapId).chestDb.TryGetValue(templateId, out var chest))
            {
                Db = chest;
            }
            else
            {
                LogUtil.LogError($"宝箱未找到对应DB，无法创建：{Singleton<SceneModule>.Ins.MapId} {templateId}");
            }

            // The grid cell is converted to a 2D position first and then to 3D; CreateUnit places
            // the body at Position3d.
            Position = MapTools.CoordToPosition(new Point(x, y));
            Position3d = MapTools.ToPosition3D(Position);
        }

        public override bool CreateUnit()
        {
            // A second call keeps the unit it already has and still reports success.
            if (Unit != null)
            {
                return true;
            }

            // 使用对象池创建单位对象
            Unit = Singleton<UnitFactory>.Ins.Take<UnitItem>(this);
            (Unit as UnitItem).InitAnimator();
            var body = Unit.Body;

            //设置位置、层级
            if (Db != null && Db.initialDirection>0)
            {
                body.SetForward(Db.initialDirection);
            }
            body.SetLayer(25);
            body.SetPostion(Position3d, false);
            SetActive(true, true);
            // The model load needs Unit, so it runs only after the body is set up; OnAssetLoaded
            // attaches the effect once loading finishes.
            ValidateAsset();
            Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_Chest_Enter_View, null, this);
            return true;
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // When the base check returns false, the head info is left as it is.
            if (!base.ValidateActive(releaseAssetAtInactive))
            {
                return false;
            }

            ValidateHeadInfo(Singleton<SceneController>.Ins.FocusedPosition);
            return true;
        }

        public override void Release()
        {
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
            Db = null;
            Singleton<CollectHelper>.Ins.RemoveCollection(this);
            base.Release();
        }

        public override void ReleaseUnit()
        {
            Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_Chest_Leave_View, null, this, true);
            base.ReleaseUnit();
        }

        /// <summary>
        /// 点击操作
        /// </summary>
        public override bool DoSelect()
        {
            BaseRequester<SavageLandRequester>.Ins.SavageLandChestFightStatusCheck(Db.groupId);
            return true;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null)
            {
                return;
            }
     
            if (Actived)
            {
                // The configured radius is scaled by 0.01. For example, a radius of 1500 means the
                // head shows while the focus point is closer than 15 units.
                if ((focusedPosition - Unit.Body.Position3D).magnitude < Db.radius*0.01f)
                {
                    if (Unit.HeadInfo == null)
                    {
                        Unit.SetHeadInfo(HeadInfo.Take<ChestHead>());
                    }
                    else
                    {
                        Unit.HeadInfo.ValidatePosition(false);
                    }
                    return;
                }
            }

            // The Hiding check keeps a second hide from starting while one is running; the head is
            // released only in the hide callback.
            if (Unit.HeadInfo != null&& !(Unit.HeadInfo as ChestHead).Hiding)
            {
                (Unit.HeadInfo as ChestHead).Hide(()=> { Unit.ReleaseHeadInfo(); });
            }
        }

        private void ValidateAsset()
        {
            if (Db != null)
            {
                ModelDB db = DB.Get<ModelDB>(Db.asset);
                if (db != null)
                {
                    Unit.Body.Scale = db.sceneScale;
                    Unit.Body.Load("Model/Prefab/" + db.model, AnimatorController.GetBaseControllerPath(db)
                        , OnAssetLoaded, db.isSpine);
                }
            }
        }

        private void OnAssetLoaded()
        {
            EffectDB db = DB.Get<EffectDB>(1000643);
            if (db!=null)
            {
                // The effect is parented to the body transform and takes the body's layer, so it
                // moves and renders with the model; Release frees it.
                float time = db.duration;
                effect = Singleton<EffectModule>.Ins.Take();
                effect.Parent = Unit.Body.Trans;
                effect.SetLayer(Unit.Body.Layer);
                effect.Play(db.asset, 0, "BP_Huomiao");
            }
        }
    }
}
