/*
 * A tombstone at a fixed coordinate that shows a monster model and, when selected, opens the
 * revive popup with its revive and death times. CreateUnit makes the scene object once and loads
 * the model. ValidateHeadInfo creates the head label on its first call and repositions it
 * afterwards.
 */
using AOT;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TombstoneData : UnitData
    {
        public int asset;
        public MonsterTemplateDB db;
        public int reviveCount;
        public long reviveTime;
        public long deadTime;

        public override int Type => UnitType.TOMBSTONE;

        public override bool CreateUnit()
        {
            // A second call with a unit already present changes nothing and still reports success.
            if (Unit != null)
            {
                return true;
            }

            Unit = Singleton<UnitFactory>.Ins.Take<UnitItem>(this);
            Unit.Body.SetLayer(25);
            Unit.Body.SetCoord(new Point(x, y));
            SetActive(true, true);
            ValidateAsset();
            return true;
        }

        public override void Release()
        {
            base.Release();
            // Only reviveTime is reset; deadTime and reviveCount keep their values until set
            // again.
            reviveTime = 0;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null)
            {
                return;
            }

            if (Unit.HeadInfo == null)
            {
                Unit.SetHeadInfo(HeadInfo.Take<TombstoneHead>());
            }
            else
            {
                Unit.HeadInfo.ValidatePosition();
            }
        }

        public override bool DoSelect()
        {
            // The guid is narrowed to int for the popup, and selection always counts as handled.
            Singleton<WindowManager>.Ins.Open<SavageLandRevivePopWindow>(UIRootType.UI,
                new SavageLandRevivePopWindow.Data()
                {
                    guid = (int)Guid,
                    db = db,
                    reveveTime = reviveTime,
                    deadTime = deadTime
                });

            return true;
        }
        
        private void ValidateAsset()
        {
            // When asset has no model entry nothing is loaded; otherwise the model's scene scale
            // is applied before loading.
            var model = DB.Get<ModelDB>(asset);
            if (model != null)
            {
                Unit.Body.Scale = model.sceneScale;
                Unit.Body.Load("Model/Prefab/" + model.model, AnimatorController.GetBaseControllerPath(model), null, model.isSpine);
            }
        }
    }
}
