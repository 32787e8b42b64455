/*
 * Represents an outpost on a savage-land map as a selectable scene unit. SetData must run first:
 * it links the post, registers ValidateOpen as the post's open callback, places the unit and
 * builds a circular area from the record's diagonal point. Selecting a closed post checks the cost
 * item count and sends an open request; when the post opens, ValidateOpen plays the open effects
 * and hides the cost label. ValidateHeadInfo shows a tip each time the focus enters the area, and
 * shows the cost label while the focus is near a closed post.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class PostData : StaticUnitData
    {
        /// <summary>
        /// Area used to detect when the focused position enters the post's region.
        /// </summary>
        private IWall wall;
        /// <summary>
        /// Remembers whether the focus was inside at the last check, so the tip shows once per
        /// entry and not every frame.
        /// </summary>
        private bool isInside;
        public override int Type => UnitType.POST;

        public SavageLandPost Post { get; private set; }

        public void SetData(SavageLandPost post)
        {
            Post = post;
            Post.openAction = ValidateOpen;
            Position = MapTools.CoordToPosition(post.point);
            Position3d = MapTools.ToPosition3D(Position);
            wall = new CircleWal(post.db.diagonalPoint);
            Init(post.db.id);
        }

        Effect effect1, effect2;
        public override void Release()
        {
            base.Release();
            // Clearing the callback keeps the post from calling back into this released object.
            Post.openAction = null;
            Post = null;
        }

        public override bool CreateUnit()
        {
            if (Unit != null) return true;
            if (Post == null)
            {
                LogUtil.LogError("Post 没有，无法创建");
                return false;
            }
            Unit = AOT.Singleton<UnitFactory>.Ins.Take<UnitItem>(this);
            var body = Unit.Body;
            body.SetPostion(Position3d,false);
            body.SelectEnabled = true;
            SetActive(true);
            ValidateAsset();
            return true;
        }

        public override bool DoSelect()
        {
            // With too few cost items a tip is shown, no request is sent, and selection reports
            // failure.
            if (BagData.Ins.GetBagItemCount(Post.costId) < Post.costNum)
            {
                TipsUtils.OpenCommonItemLackTips(Post.costId,
                    Lang.Ins.Get("{0}不足，无法解锁"));
                return false;
            }
            BaseRequester<SavageLandRequester>.Ins.SavageLandOpenPost(AOT.Singleton<SceneModule>.Ins.MapId, Post.db.index);
            return true;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null) return;
            // The tip shows only on an outside-to-inside change; leaving resets the flag so that
            // entering again shows it again.
            if(!isInside && wall.IsInside(new Vector2(focusedPosition.x, focusedPosition.z)))
            {
                isInside = true;
                TipsUtils.OpenTips(Lang.Ins.DBGet(Post.chapter.db.name) + "·" + Lang.Ins.DBGet(Post.db.name));
            }
            if (isInside && !wall.IsInside(new Vector2(focusedPosition.x, focusedPosition.z)))
            {
                isInside = false;
            }
            // An open post never shows the cost label.
            if (Post.IsOpen)
            {
                if (Unit.HeadInfo != null)
                    Unit.ReleaseHeadInfo();
                return;
            }
            if (Actived)
            {
                // Within 20 units a cost label is created or repositioned; farther away, an
                // existing label is hidden and then released unless it is already hiding.
                if ((focusedPosition - Position3d).magnitude < 20)
                {
                    if (Unit.HeadInfo == null)
                    {
                        Unit.SetHeadInfo(HeadInfo.Take<SavageLandHead>());
                        (Unit.HeadInfo as SavageLandHead).SetData(Post.costId, Post.costNum);
                    }
                    else
                        Unit.HeadInfo.ValidatePosition();
                    return;
                }
            }
            if (Unit.HeadInfo != null && !(Unit.HeadInfo as SavageLandHead).Hiding)
                (Unit.HeadInfo as SavageLandHead).Hide(() => Unit.ReleaseHeadInfo());
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // Head info is rechecked only when the active state actually changed.
            var changed = base.ValidateActive(releaseAssetAtInactive);
            if (changed)
            {
                ValidateHeadInfo(SceneController.Ins.FocusedPosition);
            }
            return changed;
        }
        private void ValidateAsset()
        {
            var db = DB.Get<ModelDB>(Post.db.asset);
            if (db != null)
            {
                Unit.Body.Scale = db.sceneScale;
                Unit.Body.StaticShadowScale = db.shadowScale;
                Unit.Body.Load("Model/Prefab/" + db.model, AnimatorController.GetBaseControllerPath(db), OnAssetLoaded, db.isSpine);
            }
        }

        /// <summary>
        /// After the model loads, an effect is attached to the body on its layer, and the
        /// open-state effect is added if the post is already open.
        /// </summary>
        private void OnAssetLoaded()
        {
            var eDB = DB.Get<EffectDB>(1000643);
            if (eDB != null)
            {
                var duration = eDB.duration;
                effect1 = AOT.Singleton<EffectModule>.Ins.Take();
                effect1.Parent = Unit.Body.Trans;
                effect1.SetLayer(Unit.Body.Layer);
                effect1.Play(eDB.asset, 0, "BP_Huomiao");

            }
            ValidateStatus();
        }

        void ValidateStatus()
        {
            // Closed posts get no open-state effect.
            if (!Post.IsOpen) return;
            var eDB = DB.Get<EffectDB>(1000642);
            if (eDB != null)
            {
                var duration = eDB.duration;
                effect2 = AOT.Singleton<EffectModule>.Ins.Take();
                effect2.Parent = Unit.Body.Trans;
                effect2.SetLayer(Unit.Body.Layer);
                effect2.Play(eDB.asset, 0, "BP_Huomiao");
            }
        }

        /// <summary>
        /// Invoked through the post's openAction; it adds the open-state effect and a second
        /// effect, then hides the cost label and releases it.
        /// </summary>
        void ValidateOpen()
        {
            ValidateStatus();
            var eDB = DB.Get<EffectDB>(1000648);
            effect1 = AOT.Singleton<EffectModule>.Ins.Take();
            effect1.Parent = Unit.Body.Trans;
            effect1.SetLayer(Unit.Body.Layer);
            effect1.Play(eDB.asset, 0, "BP_Huomiao");
            if (Unit.HeadInfo != null)
                (Unit.HeadInfo as SavageLandHead).Hide(() => Unit.ReleaseHeadInfo());
        }
    }
}
