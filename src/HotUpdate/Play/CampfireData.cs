/*
 * Presents a campfire on the map from a SavageLandCampfire. SetData must run first: it stores the
 * campfire, places the unit from the campfire's map coordinate and hooks ValidateOpen as the
 * campfire's open callback. CreateUnit and then ValidateAsset load the model, and OnAssetLoaded
 * adds the base effect plus the lit effect when the campfire is already open. Selecting checks the
 * bag for the lighting cost before sending the open request. ValidateHeadInfo shows a cost head
 * above an unlit campfire only while the focus is near it.
 */
using UnityEngine;

namespace HotUpdate.Play {
    public class CampfireData : StaticUnitData
    {
        public override int Type { get { return 18; } }

        public SavageLandCampfire Campfire { get; private set; }

        Effect effect1;
        Effect effect2;

        /// <summary>
        /// Coordinates go from map coordinate to 2D position to 3D position. IgnoreVisibleCheck is
        /// set, and openAction lets the campfire call ValidateOpen when it opens.
        /// </summary>
        public void SetData(SavageLandCampfire campfire)
        {
            Campfire = campfire;
            IgnoreVisibleCheck = true;
            campfire.openAction = ValidateOpen;
            Position = MapTools.CoordToPosition(campfire.point);
            Position3d = MapTools.ToPosition3D(Position);
            Init(campfire.db.id);
        }

        public  override void Release()
        {
            base.Release();
            // Clearing openAction stops the campfire from calling back into this record once the
            // record is released.
            Campfire.openAction = null;
            Campfire = null;
            effect1?.Release();
            effect2?.Release();
        }

        public  override bool CreateUnit()
        {
            if (Unit != null) return true;
            if (Campfire == null)
            {
                AOT.LogUtil.LogError("Campfire 没有db，无法创建");
                return false;
            }

            Unit = UnitFactory.Ins.Take<UnitItem>(this);
            var body = Unit.Body;
            body.SetPostion(Position3d);
            body.SelectEnabled = true;
            SetActive(true);

            ValidateAsset();

            return true;
        }
        public override bool DoSelect()
        {
            // The bag must hold at least costNum of costId; if it does not, a lack tip is shown
            // and the selection is refused without sending a request.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(Campfire.costId) < Campfire.costNum)
            {
                TipsUtils.OpenCommonItemLackTips(Campfire.costId, Lang.Ins.Get("{0}不足，无法点燃"));
                return false;
            }
            BaseRequester<SavageLandRequester>.Ins.SavageLandOpenCampfire(SceneModule.Ins.MapId, Campfire.db.index);
            return true;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null) return;
            if (Campfire.IsOpen) return;

            if (Actived)
            {
                // The head appears only when the focus is within 20 units of the campfire; a head
                // that already exists is only repositioned.
                if ((focusedPosition - Position3d).magnitude < 20)
                {
                    if (Unit.HeadInfo == null)
                    {
                        Unit.SetHeadInfo(HeadInfo.Take<SavageLandHead>());
                        (Unit.HeadInfo as SavageLandHead).SetData(Campfire.costId, Campfire.costNum);
                    }
                    else
                    {
                        Unit.HeadInfo.ValidatePosition(false);
                    }
                    return;
                }
            }
            if (Unit.HeadInfo != null)
            {
                // Hiding guards against starting a second hide while one is running. The head is
                // released only when the hide callback runs.
                if (!(Unit.HeadInfo as SavageLandHead).Hiding)
                {
                    (Unit.HeadInfo as SavageLandHead).Hide(() =>
                    {
                        Unit.ReleaseHeadInfo();
                    });
                }

            }
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // The head info is refreshed only when the base reports a change of activity.
            if (base.ValidateActive(releaseAssetAtInactive, false))
            {
                ValidateHeadInfo(AOT.Singleton<SceneController>.Ins.FocusedPosition);
                return true;
            }
            return false;
        }

        public void ValidateOpen()
        {
            // This adds the lit effect through ValidateStatus, replaces effect1 with a fresh
            // effect on the same binder and drops any cost head, since an open campfire shows no
            // head.
            ValidateStatus();

            var effectDB = DB.Get<EffectDB>(1000648);
            effect1 = EffectModule.Ins.Take();
            effect1.Parent = Unit.Body.Trans;
            effect1.SetLayer(Unit.Body.Layer);
            effect1.Play(effectDB.asset, 0, "BP_Huomiao");

            if (Unit.HeadInfo != null)
            {
                Unit.ReleaseHeadInfo();
            }
        }

        private void ValidateAsset()
        {
            var mDB = DB.Get<ModelDB>(Campfire.db.asset);
            if (mDB != null)
            {
                Unit.Body.Scale = mDB.sceneScale;
                Unit.Body.StaticShadowScale = mDB.shadowScale;
                Unit.Body.Load("Model/Prefab/" + mDB.model, AnimatorController.GetBaseControllerPath(mDB), OnAssetLoaded, mDB.isSpine);
            }
        }

        private void OnAssetLoaded()
        {
            // The base effect is created on every load; ValidateStatus then adds the lit effect
            // only if the campfire is already open.
            EffectDB effectDB = DB.Get<EffectDB>(1000643);
            if (effectDB != null)
            {
                var effectTime = effectDB.duration;
                effect1 = EffectModule.Ins.Take();
                effect1.Parent = Unit.Body.Trans;
                effect1.SetLayer(Unit.Body.Layer);
                effect1.Play(effectDB.asset, 0, "BP_Huomiao");
            }
            ValidateStatus();
        }

        private void ValidateStatus()
        {
            if (!Campfire.IsOpen)
            {
                return;
            }
            EffectDB effectDB = DB.Get<EffectDB>(1000642);
            if (effectDB != null)
            {
                var effectTime = effectDB.duration;
                effect2 = EffectModule.Ins.Take();
                effect2.Parent = Unit.Body.Trans;
                effect2.SetLayer(Unit.Body.Layer);
                effect2.Play(effectDB.asset, 0, "BP_Huomiao");
            }
        }
    }
}
