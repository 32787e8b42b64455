/*
 * Holds the data for a pet unit owned by a hero: its owner, its status, its current skill target
 * and whether it is shown. Init sets the guid and the PetDB record. CreateUnit takes a UnitPet,
 * adds the pet to the player's own Pets when the owner is the local player, and raises Pet_Add;
 * Release undoes this and raises Pet_Remove. ValidateActive switches visibility under
 * ActiveManager shielding, keeps the shown-pet count in step, and reloads the model when the body
 * frees assets while hidden. Targeter resolves the target guid to a unit lazily, and only during
 * SKILL_ONE.
 */
using UnityEngine;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class PetData : ProvokeUnitData
    {
        /// <summary>
        /// Cached owner, filled by Owner on first access and cleared in Release.
        /// </summary>
        private HeroData mOwner;

        public long OwnerId { get; set; }
        public int Status { get; private set; }
        public PetDB Db { get; private set; }

        public bool specialCast;
        public bool enterMap;

        public int targetType;
        /// <summary>
        /// -1 means no target; Release resets it to this value.
        /// </summary>
        public long target = -1;
        public override int Type => UnitType.PET;

        public override bool IsOurSelf => OwnerId == GlobalModule.SelfData.Guid;

        public override bool CanBeAttacked { get { return !IsOurSelf && !IsDead && !Released; } }

        public override bool LockEnabled => !Released && !IsDead;

        public PetData()
        {
            Buffer = new Buffer(this);
        }
        /// <summary>
        /// Only a successful lookup is cached, so a null result is looked up again on the next
        /// access.
        /// </summary>
        public HeroData Owner { get { return mOwner == null ? (mOwner = AOT.Singleton<UnitManager>.Ins.GetUnit(OwnerId, UnitType.HERO)as HeroData) : mOwner; } }
        public void Init(long guid, PetDB db)
        {
            Init(guid);
            Db = db;
        }

        public override bool CreateUnit()
        {
            if (Unit != null) return true;
            Unit = AOT.Singleton<UnitFactory>.Ins.Take<UnitPet>(this);
            var body = Unit.Body;
            body.SetCoord(new Point(x, y));
            body.SelectEnabled = !IsDead;
            body.StaticShadow = false;
            if (Db.modelScale > 0)
                body.Scale = Db.modelScale;
            Unit.Behavior.Start();
            SetActive(true, true);
            // The key check keeps the same guid from being added to Pets twice.
            if (IsOurSelf && !GlobalModule.SelfData.Pets.ContainsKey(Guid))
                GlobalModule.SelfData.Pets.Add(Guid, this);
            EventModule.Ins.TriggerEvent(Events.Pet_Add, null, this);
            return true;
        }

        public override void Release()
        {
            EventModule.Ins.TriggerEvent(Events.Pet_Remove, null, Guid);

            // A pet that is still active was counted by ValidatePetShowCount(true), so it is
            // uncounted before release.
            if (Actived) AOT.Singleton<ActiveManager>.Ins.ValidatePetShowCount(false);
            if (IsOurSelf)
                GlobalModule.SelfData.Pets.Remove(Guid);
            base.Release();
            enterMap = specialCast = false;
            mOwner = null;
            target = -1;
            Status = 0;
            mTargeter = null;
        }

        /// <summary>
        /// Returns true only when the status actually changes, so callers can skip work on repeats.
        /// </summary>
        public bool ChangeStatus(int status)
        {
            if (Status != status)
            {
                Status = status;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Without a unit nothing changes. When ignoreShielding is true, ActiveManager is not
        /// consulted and only ActiveSelf decides.
        /// </summary>
        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            if (Unit == null) return false;
            var active = ActiveSelf;
            if (!ignoreShielding)
                active = active && AOT.Singleton<ActiveManager>.Ins.GetActive(this);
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
                        ValidateHeadInfo(SceneController.Ins.FocusedPosition);
                }
                else
                {
                    // On hiding, skill wrappers for this pet are cleared, and head info is
                    // released or merely hidden depending on releaseAssetAtInactive.
                    ManagedSingleton<SkillModule>.Ins.ClearWrappers(Guid, false,false);
                    if (releaseAssetAtInactive)
                    {
                        Unit.ReleaseHeadInfo();
                    }
                    else
                        Unit.HeadInfo?.SetActive(false);
                }
                AOT.Singleton<ActiveManager>.Ins.ValidatePetShowCount(active);
                // A body that freed its assets while hidden needs the model loaded again when
                // shown.
                if (active && Unit.Body.ReleaseAssetAtInactive)
                    ValidateAsset();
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
                Unit?.HeadInfo?.ValidateText();
            }
           
        }

        private void ValidateAsset()
        {
            var db = DB.Get<ModelDB>(Db.model);
            if (db != null)
            {
                ValidateWalkClipSpeed(db);
                var controller = AnimatorController.GetControllerPath(db, false);
                Unit.Body.StaticShadowScale = db.shadowScale;
                Unit.Body.Load("Model/Prefab/" + db.model, controller, OnAssetLoaded,db.isSpine);

                var effectDB = DB.Get<ModelEffectDB>(Db.model);
                if (effectDB != null)
                    Unit.Body.ShowModelEffect(effectDB.effects);
            }
        }

        private void OnAssetLoaded()
        {
            if (Unit.Body.Trans)
            {
            }
        }

        /// <summary>
        /// The record's walkSpeed is divided by 50, e.g. 200 gives 4; without a record the speed is
        /// also 4.
        /// </summary>
        public override float WalkSpeed
        {
            get
            {
                if (Db == null)
                    return 4;
                return (float)Db.walkSpeed / 50;
            }
        }

        private UnitBase mTargeter;
        public override UnitBase Targeter
        {
            get
            {
                // Outside SKILL_ONE there is no targeter. A cached unit whose guid no longer
                // matches target is dropped, and the local player's guid maps straight to the
                // player's own unit.
                if (Status != (int)ActionType.SKILL_ONE) return null;
                if (mTargeter != null && mTargeter.Guid != target) mTargeter = null;
                if (mTargeter == null && target != -1)
                {
                    if (target == GlobalModule.SelfData.Guid)
                    {
                        mTargeter = GlobalModule.SelfData.Unit;
                    }
                    else
                    {
                        var unit = AOT.Singleton<UnitManager>.Ins.GetUnit(target, targetType);
                        if (unit != null)
                            mTargeter = unit.Unit;
                    }
                }
                return mTargeter;
            }
        }
    }
}
