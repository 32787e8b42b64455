/*
 * Represents an escort unit that belongs to a hero and can never be attacked. CreateUnit takes a
 * pooled UnitEscort, places it on its grid cell, starts its behavior and activates it. When
 * OwnerId matches the player's guid, it is also registered as the player's escort; Release undoes
 * that registration. ValidateActive combines ActiveSelf with ActiveManager's shielding check. When
 * the result changes, it toggles the body, drops skill wrappers and head info when hiding, and
 * reloads the model, animator and effects when showing if the body dropped its assets.
 */
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 护送单位数据
    /// </summary>
    public class EscortData : LivingData
    {
        //拥有人ID
        public long OwnerId { get; set; }
        //拥有人
        private HeroData mOwner;
        //拥有人名称
        public string ownerName;

        /// <summary>
        /// 资源ID
        /// </summary>
        public int asset;

        public HeroData Owner
        {
            get
            {
                if (mOwner == null)
                {
                    // The lookup result is cached; a null result is retried on the next access.
                    mOwner = Singleton<UnitManager>.Ins.GetUnit(OwnerId, 2) as HeroData;
                }
                return mOwner;
            }
        }

        public override int Type
        {
            get { return 11; }
        }

        public override bool IsOurSelf
        {
            get { return OwnerId == GlobalModule.SelfData.Guid; }
        }

        public override bool CanBeAttacked
        {
            get
            {
                return false;
            }
        }

        public EscortData()
        {
            // Each escort gets its own Buffer bound to it at construction.
            Buffer = new Buffer(this);
        }
        public override bool CreateUnit()
        {
            if (Unit != null)
            {
                return true;
            }

            // 使用对象池创建单位对象
            Unit = Singleton<UnitFactory>.Ins.Take<UnitEscort>(this);

            // 设置位置
            Unit.Body.SetCoord(new Point(x, y));

            Unit.Behavior.Start();

            SetActive(true, true);

            if (IsOurSelf)
            {
                // The player's data points at this escort only while its unit exists.
                GlobalModule.SelfData.Escort = this;
            }
            return true;
        }

        public override void Release()
        {
            // Ownership is checked before base.Release, while OwnerId still holds its value.
            if (IsOurSelf)
            {
                GlobalModule.SelfData.Escort = null;
            }
            mOwner = null;
            base.Release();
            ownerName = string.Empty;
        }


        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            if (Unit == null)
            {
                return false;
            }

            bool active = ActiveSelf;
            if (!ignoreShielding)
            {
                active = active && Singleton<ActiveManager>.Ins.GetActive(this);
            }
            // The method returns true only when the visible state actually changes.
            if (active != Actived)
            {
                if (!active)
                {
                    //清除特效包裹
                    ManagedSingleton<SkillModule>.Ins.ClearWrappers(Guid);
                    Unit.ReleaseHeadInfo();
                }

                Unit.Body.SetActive(active, releaseAssetAtInactive);
                if (active)
                {
                    //显示头顶信息
                    ValidateHeadInfo(Singleton<SceneController>.Ins.FocusedPosition);
                }
                // Assets are reloaded only if the body was told to drop them while inactive.
                if (active && Unit.Body.ReleaseAssetAtInactive)
                {
                    ValidateAsset();
                }

                return true;
            }

            return false;
        }

        public override void ValidateHeadInfo(UnityEngine.Vector3 focusedPosition)
        {
            if (Actived)
            {
                // The head info shows while the focus point is within 20 units of the body.
                if ((focusedPosition - Unit.Body.Position3D).magnitude < 20)
                {
                    if (Unit.HeadInfo == null)
                    {
                        Unit.SetHeadInfo(HeadInfo.Take<EscortHead>());
                    }
                    else
                    {
                        Unit.HeadInfo.ValidatePosition(false);
                    }
                    return;
                }
            }

            // Reached when the escort is inactive or out of range, whether or not a head exists.
            Unit.ReleaseHeadInfo();
        }
        private void ValidateAsset()
        {
            ModelDB db = DB.Get<ModelDB>(asset);
            if (db != null)
            {
                ValidateWalkClipSpeed(db);
                Unit.Body.StaticShadowScale = db.shadowScale;
                string controller = AnimatorController.GetControllerPath(db,false);
                Unit.Body.Load("Model/Prefab/" + db.model, controller, null, db.isSpine);

                // The same asset id keys both the model and its model effects.
                ModelEffectDB effectDb = DB.Get<ModelEffectDB>(asset);
                if (effectDb != null)
                {
                    Unit.Body.ShowModelEffect(effectDb.effects);
                }
            }
        }
    }
}
