/*
 * Tracks a god statue owned by a hero. Init stores its GodProtectDB, and CreateUnit builds a
 * pooled UnitGodProtect, scales it, starts its behavior, spawns the "begin" pose and raises the
 * add event. Release raises the remove event, spawns the "over" pose and resets owner, target and
 * status. Status changes go through ChangeStatus, and only in status 2 does Targeter resolve the
 * target guid to a unit, caching it until the guid changes. On each visibility change,
 * ValidateActive also updates ActiveManager's pet show count.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 魔王神像，不是真实单位
    /// </summary>
    public class GodProtectData : ProvokeUnitData
    {
        //魔王神像拥有人ID
        public long OwnerId { get; set; }
        //魔王神像
        private HeroData mOwner;
        /// <summary>
        /// 静态数据
        /// </summary>
        public GodProtectDB Db { get; private set; }
        /// <summary>
        /// 神像状态
        /// </summary>
        public int Status { get; private set; }

        public bool specialCast;

        public bool enterMap = false;

        public int targetType;

        public bool IsFastCul = false;

        private UnitBase mTargeter;

        public override int Type
        {
            get { return 15; }
        }

        public override bool IsOurSelf
        {
            get { return OwnerId == GlobalModule.SelfData.Guid; }
        }

        public override bool CanBeAttacked
        {
            // The owner's own statue can never be attacked, and neither can a dead or released
            // one.
            get { return !IsOurSelf && !IsDead && !Released; }
        }

        public override bool LockEnabled
        {
            get { return !Released && !IsDead; }
        }

        public HeroData Owner
        {
            get
            {
                if (mOwner == null)
                {
                    mOwner = Singleton<UnitManager>.Ins.GetUnit(OwnerId, 2) as HeroData;
                }
                return mOwner;
            }
        }

        /// <summary>
        /// -1 means no target.
        /// </summary>
        public long target = -1;

        public GodProtectData()
        {
            Buffer = new Buffer(this);
        }

        /// <summary>
        /// CreateUnit, Release and ValidateAsset read Db, so this overload must run before them.
        /// </summary>
        public void Init(long guid, GodProtectDB db)
        {
            Init(guid);
            Db = db;
        }

        public override bool CreateUnit()
        {
            if (Unit != null)
            {
                return true;
            }

            // 使用对象池创建单位对象
            Unit = Singleton<UnitFactory>.Ins.Take<UnitGodProtect>(this);

            IUnitBody body = Unit.Body;

            // 设置位置
            body.SetCoord(new Point(x, y));
            body.SelectEnabled = !IsDead;
            body.StaticShadow = false;

            // A modelScale of 0 or less keeps the body's default scale.
            if (Db.modelScale > 0)
            {
                body.Scale = Db.modelScale;
            }

            Unit.Behavior.Start();

            SetActive(true, true);

            PoseActionUtil.CreateGodProtectPose(body.Position3D, Db.id, "begin");

            Singleton<EventModule>.Ins.TriggerEvent(Events.GodProtect_Add, null, this);
            return true;
        }

        public override void Release()
        {
            // The remove event carries only the guid and fires before base teardown; the "over"
            // pose needs the unit still present to read its position.
            Singleton<EventModule>.Ins.TriggerEvent(Events.GodProtect_Remove, null, Guid);
            if (Unit != null)
            {
                PoseActionUtil.CreateGodProtectPose(Unit.Body.Position3D, Db.id, "over");
            }
            // Only a statue that is still shown lowers the pet show count, balancing the
            // ValidatePetShowCount(true) call from ValidateActive.
            if (Actived)
            {
                Singleton<ActiveManager>.Ins.ValidatePetShowCount(false);
            }
            base.Release();
            // These fields are reset after base.Release.
            enterMap = specialCast = false;
            mOwner = null;
            target = -1;
            Status = 0;
            mTargeter = null;
        }
        /// <summary>
        /// 切换状态
        /// </summary>
        public bool ChangeStatus(int status)
        {
            // The return value says whether the status changed; setting the same status again
            // returns false.
            if (Status != status)
            {
                Status = status;
                return true;
            }
            return false;
        }
        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            if (Unit == null)
            {
                return false;
            }

            var active = ActiveSelf;
            if (!ignoreShielding)
            {
                active = active && Singleton<ActiveManager>.Ins.GetActive(this);
            }

            if (active != Actived)
            {
                Unit.Body.SetActive(active, releaseAssetAtInactive);

                if (active)
                {
                    if (Unit.HeadInfo != null)
                    {
                        Unit.HeadInfo.SetActive(true);
                    }
                    else
                    {
                        ValidateHeadInfo(Singleton<SceneController>.Ins.FocusedPosition);
                    }
                }
                else
                {
                    //清除特效包裹
                    ManagedSingleton<SkillModule>.Ins.ClearWrappers(Guid);
                    // When assets are released the head info goes too; otherwise it is only hidden
                    // and shown again on the next activation.
                    if (releaseAssetAtInactive)
                    {
                        Unit.ReleaseHeadInfo();
                    }
                    else
                    {
                        Unit.HeadInfo?.SetActive(false);
                    }
                }

                Singleton<ActiveManager>.Ins.ValidatePetShowCount(active);

                if (active && Unit.Body.ReleaseAssetAtInactive)
                {
                    ValidateAsset();
                }
                return true;
            }

            return false;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
        }

        public void UpdateName(string name)
        {
            if (Name != name)
            {
                Name = name;
                // The head text is refreshed only on a real name change and only when a head
                // exists.
                Unit.HeadInfo?.ValidateText();
            }
        }

        private void ValidateAsset()
        {
            // Db.model keys both the ModelDB and the ModelEffectDB lookups.
            ModelDB db = DB.Get<ModelDB>(Db.model);
            if (db != null)
            {
                ValidateWalkClipSpeed(db);
                string controller = AnimatorController.GetControllerPath(db, false);
                Unit.Body.StaticShadowScale = db.shadowScale;
                Unit.Body.Load("Model/Prefab/" + db.model, controller, OnAssetLoaded, db.isSpine);

                ModelEffectDB effectDb = DB.Get<ModelEffectDB>(Db.model);
                if (effectDb != null)
                {
                    Unit.Body.ShowModelEffect(effectDb.effects);
                }
            }
        }

        private void OnAssetLoaded()
        {
            if (Unit.Body.Trans)
            {
            }
        }

        public override float WalkSpeed
        {
            get
            {
                if (Db == null)
                {
                    return 4;
                }
                // The configured speed is divided by 50, so 200 gives 4; without Db the speed
                // defaults to 4.
                return Db.ATTR_move_speed / 50f;
            }
        }
        /// <summary>
        /// 目标
        /// </summary>
        public override UnitBase Targeter
        {
            get
            {
                if (Status != 2)
                {
                    return null;
                }
                // The cache is dropped once the target guid no longer matches the cached unit.
                if (mTargeter != null && mTargeter.Guid != target)
                {
                    mTargeter = null;
                }
                if (mTargeter == null)
                {
                    if (target != -1)
                    {
                        // The player's own unit comes from SelfData, and other units are looked up
                        // by guid and targetType. A missing unit leaves the cache null, so the
                        // lookup is retried on the next access.
                        if (target == GlobalModule.SelfData.Guid)
                        {
                            mTargeter = GlobalModule.SelfData.Unit;
                        }
                        else
                        {
                            UnitData unit = Singleton<UnitManager>.Ins.GetUnit(target, targetType);
                            if (unit != null)
                            {
                                mTargeter = unit.Unit;
                            }
                        }
                    }
                }
                return mTargeter;
            }
        }
    }
}
