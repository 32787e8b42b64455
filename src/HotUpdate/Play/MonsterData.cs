/*
 * Holds one monster's template, combat state and drops, and drives its scene unit. CreateUnit
 * spawns a UnitMonster, applies template settings and plays the appearance effect and music for
 * freshly born monsters. The model load finishes in OnAssetLoaded, which applies the current
 * Status; ChangeStatus applies it at once only when the body is already loaded. Status 1 shows a
 * vision cone (a pair of effects) that follows the body, Status 4 turns toward the target, and
 * Status 2 exposes the target as Targeter. Release restores the map music, forces any pending
 * drops to show, and resets the per-spawn state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 怪物血量变化信息。
    /// </summary>
    public class MonsterHpChangeInfo
    {
        /// <summary>
        /// Plain pair of a monster id and the amount its hp changed by.
        /// </summary>
        public int id;
        public BigInt hpChange;

        public MonsterHpChangeInfo(int id, BigInt hpChange)
        {
            this.id = id;
            this.hpChange = hpChange;
        }
    }

    /// <summary>
    /// 怪物数据。
    /// </summary>
    public class MonsterData : ProvokeUnitData
    {
        /// <summary>
        /// Reset to 0 by Release.
        /// </summary>
        public long baTiRecoverTime;
        public bool beBorn;

        /// <summary>怪物索敌范围</summary>
        public float vision;

        /// <summary>当前复活次数。初始为0，每复活一次加１</summary>
        public int reviveCount;

        public int targetType;
        /// <summary>
        /// 目标id. 
        /// 当行动状态时, 设置为-1则待机, 0表示移动向出生点. 
        /// 当战斗状态时,可为角色id(玩家id)或怪物id.
        /// </summary>
        public long target = -1;
        /// <summary>
        /// Reset to the zero vector by Release.
        /// </summary>
        public Vector3 orginPosition = Vector3.zero;
        public BigInt BaTi { get; set; } = new BigInt(0);

        public MonsterTemplateDB Db { get; private set; }

        public CollectionDB DeapthCollection { get; private set; }

        public int Status { get; private set; }

        /// <summary>
        /// True only for a dead monster whose template names a death pick record, resolved in
        /// CreateUnit; such a corpse is collected when selected.
        /// </summary>
        public bool IsDeapthCollection => IsDead && DeapthCollection != null;

        /// <summary>
        /// Pending drops and their Guids captured when added, index-aligned; both are null when
        /// nothing is pending.
        /// </summary>
        private List<DropItemData> dropitems;
        private List<int> dropitemIds;
        private Effect visionEffect1;
        private Effect visionEffect2;

        /// <summary>
        /// The property pattern also yields false when Db is null, as after Release.
        /// </summary>
        public override bool CanBeAttacked => !Released && !IsDead && Db is { isInvulnerable: false };

        public override int Type => (int)UnitType.Monster;

        public override bool LockEnabled => !Released && !IsDead && Db is { impossibleLocked: false };

        /// <summary>
        /// Unlike the checks above, this reads Db without a null test, so it needs a template.
        /// </summary>
        public override bool ActiveCounting => Db.type != 3;

        /// <summary>
        /// A template ReviveCount of 0 means unlimited revives; otherwise revives are allowed while
        /// under the limit. Example: limit 3 allows it at reviveCount 2 and refuses it at 3; a
        /// negative limit always refuses.
        /// </summary>
        public bool ReviveAble => Db.ReviveCount == 0 || (Db.ReviveCount > 0 && reviveCount < Db.ReviveCount);

        /// <summary>
        /// Same guard as the hero: Invincibility blocks death, and Monster_Dead fires only on a
        /// false-to-true change.
        /// </summary>
        public override bool IsDead
        {
            get => base.IsDead;
            set
            {
                if (value && Buffer.ExistBuff((int)BuffEnum.Invincibility))
                    return;

                if (base.IsDead != value)
                {
                    base.IsDead = value;
                    if (value)
                        EventModule.Ins.TriggerEvent(Events.Monster_Dead, null, this, true);
                }
            }
        }

        /// <summary>
        /// Cached result of Targeter, dropped when its Guid no longer matches target.
        /// </summary>
        private UnitBase mTargeter;

        public MonsterData()
        {
            Buffer = new Buffer(this);
        }

        /// <summary>
        /// Both the guid and the template must be set before CreateUnit, which reads Db throughout.
        /// </summary>
        public void Init(long guid, MonsterTemplateDB db)
        {
            Init(guid);
            Db = db;
        }

        /// <summary>
        /// Does nothing for dead or inactive monsters, when a head info already exists, or when
        /// headInfoShowType is 2.
        /// </summary>
        public void ShowHeadInfo()
        {
            if (IsDead || !Actived || Unit.HeadInfo != null || Db.headInfoShowType == 2)
                return;

            // headInfoShowType 1 shows regardless of distance; other types show only within 20
            // units of the focused position, and template type 2 never gets the bar.
            if (Db.headInfoShowType == 1 || (Unit.Body.Position3D - SceneController.Ins.FocusedPosition).magnitude <= 20)
            {
                if (Db.type == 2) return;
                var hpBar = HeadInfo.Take<MonsterHead>();
                Unit.SetHeadInfo(hpBar);
            }
        }

        /// <summary>
        /// Db is still needed here for appearMusic, so the event, music and drop handling run
        /// before base.Release and the field reset.
        /// </summary>
        public override void Release()
        {
            EventModule.Ins.TriggerEvent(Events.Monster_Remove, null, Guid);

            ReleaseVisionEffect();
            // A monster with its own appearance music stops it and restores the map's base sound,
            // if the map has one.
            if (!string.IsNullOrEmpty(Db.appearMusic))
            {
                ManagedSingleton<AudioModule>.Ins.StopMusic(true);
                if (SceneModule.Ins.MapDB != null && !string.IsNullOrEmpty(SceneModule.Ins.MapDB.BaseSound))
                    ManagedSingleton<AudioModule>.Ins.PlayMusic(SceneModule.Ins.MapDB.BaseSound, true);
            }

            // Forced so the items are shown at once instead of by a coroutine that would read this
            // released monster.
            if (dropitems != null && SceneController.Ins.MapInited)
                Dropping(true);

            if (Actived)
                ActiveManager.Ins.ValidateMonsterShowCount(this, false);

            base.Release();

            Db = null;
            BaTi = new BigInt(0);
            baTiRecoverTime = 0;
            beBorn = false;
            target = -1;
            orginPosition = Vector3.zero;
            Status = 0;

            mTargeter = null;

            DeapthCollection = null;
        }

        /// <summary>
        /// Returns early when the unit exists. The body setup reads Db throughout, so Init must
        /// have set a template.
        /// </summary>
        public override bool CreateUnit()
        {
            if (Unit != null) return true;

            Unit = UnitFactory.Ins.Take<UnitMonster>(this);
            IUnitBody body = Unit.Body;
            body.SetCoord(new Point(x, y));
            body.SelectEnabled = !IsDead;
            // The forward callback is hooked only when the monster has a vision cone, that is both
            // a half angle and a vision range.
            if (Db.searchEnemyHalfAngle > 0 && vision > 0)
                body.OnValiateForward = OnValidateForward;
            body.OnValidatePosition = OnValidatePosition;
            if (Db.initialDirection > 0)
                body.SetForward(Db.initialDirection);

            // Only template type 2 follows the global shadow setting; every other type uses a
            // dynamic shadow.
            if (Db.type == 2)
                body.StaticShadow = !ActiveManager.Ins.RealtimeShadow;
            else
                body.StaticShadow = false;

            if (Db.scale > 0)
                body.Scale = Db.scale;

            // Resolves the corpse collection record so IsDeapthCollection and DoSelect can use it
            // after death.
            if (Db.deathPickID > 0)
                DeapthCollection = DB.Get<CollectionDB>(Db.deathPickID);

            Unit.Behavior.Start();
            SetActive(true, true);

            if (Db.headInfoShowType == 1)
                ShowHeadInfo();

            if (IsDead)
            {
                Unit.Behavior.Execute(BehaviorFactory.Ins.TakeData<DeadData>());
            }
            else
            {
                // Appearance effects play only for an active, just-born monster, in priority
                // order: appearTemplate, then appearMotion, then appearEffect.
                if (Actived && beBorn)
                {
                    if (Db.appearTemplate > 0)
                        PoseActionUtil.CreateMonsterPose(body.Position3D, Db.appearTemplate, 0f, 0f);
                    else if (Db.appearMotion)
                        PoseActionUtil.CreateMonsterPose(body.Position3D, Db.id, 0f, 0f);
                    else if (Db.appearEffect > 0)
                    {
                        Effect eff = EffectModule.Ins.Take();
                        eff.Parent = Container.EffectRoot;
                        eff.Position = body.Position3D;
                        eff.SetLayer(body.Layer);
                        eff.Play(Db.appearEffect);
                    }
                }
                // The monster's music plays whenever it spawns alive, born or not; Release
                // restores the map sound.
                if (!string.IsNullOrEmpty(Db.appearMusic))
                    ManagedSingleton<AudioModule>.Ins.PlayMusic(Db.appearMusic, true);
            }

            EventModule.Ins.TriggerEvent(Events.Monster_Add, null, this);
            return true;
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // Unlike the hero version, a missing unit returns false instead of failing.
            if (Unit == null) return false;

            bool active = ActiveSelf;
            if (!ignoreShielding)
            {
                active &= ActiveManager.Ins.GetActive(this);
            }

            if (active != Actived)
            {
                Unit.Body.SetActive(active, releaseAssetAtInactive);
                if (active)
                {
                    if (Unit.HeadInfo != null)
                        Unit.HeadInfo.SetActive(true);
                    else if (Db.headInfoShowType == 1)
                        ShowHeadInfo();
                }
                else
                {
                    // remove skill scope
                    ManagedSingleton<SkillModule>.Ins.ClearWrappers(Guid, false, false);

                    if (releaseAssetAtInactive)
                        Unit.ReleaseHeadInfo();
                    else
                        Unit.HeadInfo?.SetActive(false);
                }

                ActiveManager.Ins.ValidateMonsterShowCount(this, active);

                // When the body frees assets while hidden, the model is reloaded on activation and
                // the vision effects are freed on deactivation.
                if (Unit.Body.ReleaseAssetAtInactive)
                {
                    if (active)
                    {
                        ValidateAsset();
                    }
                    else
                    {
                        ReleaseVisionEffect();
                    }
                }
                return true;
            }

            return false;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null || Unit.HeadInfo == null)
                return;

            // Only type 0 releases by distance (beyond 20 units); any other type that already has
            // a head info keeps it and is just repositioned.
            if (Db.headInfoShowType == 0)
            {
                if ((focusedPosition - Unit.Body.Position3D).magnitude > 20)
                {
                    Unit.ReleaseHeadInfo();
                    return;
                }
            }
            Unit.HeadInfo.ValidatePosition(false);
        }

        public override bool DoSelect()
        {
            if (Released)
                return false;

            // A corpse with a death collection sends the leader to collect it; otherwise a
            // non-mechanism monster becomes the selected unit if it is not already. The call
            // reports true even when neither applies.
            if (IsDeapthCollection)
                LeaderUtils.MoveToCollect(this);
            else if (Db.type != MonsterType.MECHANISM && !Selected)
                SceneController.Ins.SelectedUnit = this;

            return true;
        }

        private void ValidateAsset()
        {
            if (Db != null)
            {
                ModelDB model = DB.Get<ModelDB>(Db.asset);
                if (model != null)
                {
                    ValidateWalkClipSpeed(model);
                    Unit.Body.StaticShadowScale = model.shadowScale;
                    // OnAssetLoaded runs after loading so status visuals are applied to a ready
                    // model.
                    Unit.Body.Load("Model/Prefab/" + model.model, AnimatorController.GetControllerPath(model, true), OnAssetLoaded, model.isSpine, false);

                    var effectDB = DB.Get<ModelEffectDB>(Db.asset);
                    if (effectDB != null)
                    {
                        Unit.Body.ShowModelEffect(effectDB.effects);
                    }
                }
            }
        }

        private void OnAssetLoaded()
        {
            OnStatusChanged();
        }

        /// <summary>
        /// The first call adopts the given list as the pending list itself; later calls append to
        /// it. Each item's Guid is recorded now, and a later mismatch makes Dropping skip that
        /// item.
        /// </summary>
        public void SetDropItems(List<DropItemData> items)
        {
            if (dropitems == null)
            {
                dropitems = items;
                dropitemIds = new List<int>();
                for (int index = 0, length = items.Count; index < length; index++)
                {
                    dropitemIds.Add((int)items[index].Guid);
                }
            }
            else
            {
                for (int index = 0, length = items.Count; index < length; index++)
                {
                    dropitems.Add(items[index]);
                    dropitemIds.Add((int)items[index].Guid);
                }
            }
        }

        public void Dropping(bool forceShow = false)
        {
            // show
            if (dropitems != null)
            {
                // Drops on screen play one by one in a coroutine unless forced; off screen or
                // forced, they all appear at once and the lists are cleared.
                if (!forceShow && InCamera)
                {
                    Bootstraps.Ins.StartCoroutine(DoDropping());
                }
                else
                {
                    for (int index = 0; index < dropitems.Count; index++)
                    {
                        if (dropitems[index].Guid == dropitemIds[index])
                            dropitems[index].Show();
                    }

                    dropitems = null;
                    dropitemIds = null;
                }
            }
        }

        public void DropCurrency()
        {
            if (Db == null || string.IsNullOrEmpty(Db.silverOfBeKilled))
                return;

            // Plays only when the template names silverOfBeKilled, starting from the monster's
            // position on the main UI canvas.
            AOT.Singleton<RewardFlyEffectMgr>.Ins.PlayEffectFor3dObject(2, Unit.Body.Position3D, default, 2, Container.GetCanvas(UIRootType.MainUI));
        }

        private IEnumerator DoDropping()
        {
            // warning: monster released at the moment
            Vector3 position = Unit.Body.Position3D;
            // The list is taken and the field cleared at once, so a second Dropping call while
            // this runs finds nothing pending.
            var items = dropitems;
            int index = 0;
            dropitems = null;
            while (dropitemIds != null && index < dropitemIds.Count)
            {
                // Items that were released or reused under another Guid are skipped without the
                // wait.
                if (items[index].Released || items[index].Guid != dropitemIds[index])
                {
                    index++;
                    continue;
                }

                items[index].Dropping(position);
                // One item every 0.08 s; five valid items take about 0.4 s in total.
                yield return new WaitForSeconds(0.08f);
                index++;
            }
            dropitemIds = null;
        }

        public void ChangeStatus(int status)
        {
            if (Status != status)
            {
                Status = status;
                // When the body is not loaded yet, OnAssetLoaded applies the stored status later.
                if (Unit != null && Unit.Body.IsLoaded)
                {
                    OnStatusChanged();
                }
            }
        }

        private void OnStatusChanged()
        {
            ValidateVisionEffect();
            // Status 4 turns the body toward the target when it can be found and plays the
            // template's warn clip if one is set.
            if (Status == 4)
            {
                if (target != -1)
                {
                    UnitData targetData = UnitManager.Ins.GetUnit(target, targetType);
                    if (targetData != null)
                        Unit.Body.SetForward((targetData.Unit.Body.Position3D - Unit.Body.Position3D).normalized);
                }
                if (!string.IsNullOrEmpty(Db.warnClip))
                    Unit.Animator.Play(Db.warnClip);
            }
        }

        private void ValidateVisionEffect()
        {
            // Only monsters with both a positive vision range and a positive search half angle get
            // a cone.
            if (vision <= 0 || Db == null || Db.searchEnemyHalfAngle <= 0)
                return;

            // The cone is shown only while active in Status 1 and is released in every other case.
            if (Actived && Status == 1)
            {
                if (visionEffect1 == null)
                {
                    int id = 0;
                    // The full angle picks the smallest bucket that holds it. Example: half angle
                    // 40 gives 80, so ids 2273 and 2274 are used; a full angle above 180 gives no
                    // cone.
                    int angle = Db.searchEnemyHalfAngle * 2;
                    if (angle <= 30)
                        id = 2269;
                    else if (angle <= 60)
                        id = 2271;
                    else if (angle <= 90)
                        id = 2273;
                    else if (angle <= 120)
                        id = 2275;
                    else if (angle <= 180)
                        id = 2277;
                    if (id == 0)
                        return;

                    // The pair is id and id + 1; the cone is skipped if either record is missing.
                    EffectDB db1 = DB.Get<EffectDB>(id);
                    EffectDB db2 = DB.Get<EffectDB>(id + 1);
                    if (db1 == null || db2 == null)
                        return;

                    visionEffect1 = EffectModule.Ins.Take();
                    visionEffect1.Parent = Container.EffectRoot;
                    visionEffect1.SetLayer(Unit.Body.Layer);
                    visionEffect1.Play(db1.asset, -1);
                    visionEffect1.SetScale(vision);

                    visionEffect2 = EffectModule.Ins.Take();
                    visionEffect2.Parent = Container.EffectRoot;
                    visionEffect2.SetLayer(Unit.Body.Layer);
                    visionEffect2.Play(db2.asset, -1);
                    visionEffect2.SetScale(vision);

                    // Syncs position and rotation straight away instead of waiting for the next
                    // move or turn.
                    OnValidatePosition(Unit.Body);
                    OnValidateForward(Unit.Body);
                }
            }
            else
            {
                ReleaseVisionEffect();
            }
        }

        /// <summary>
        /// Both effects are created together, so checking visionEffect1 covers visionEffect2.
        /// </summary>
        private void OnValidateForward(IUnitBody body)
        {
            if (visionEffect1 != null)
            {
                var rotation = Quaternion.LookRotation(body.Forward3D, Vector3.up);
                visionEffect1.Rotation = rotation;
                visionEffect2.Rotation = rotation;
            }
        }

        private void OnValidatePosition(IUnitBody body)
        {
            if (visionEffect1 != null)
            {
                // The cone is hidden while the monster is off camera and moved only while it is on
                // camera.
                if (visionEffect1.EffTrans)
                    GameObjectUtil.SetActive(visionEffect1.EffTrans, InCamera);
                if (visionEffect2.EffTrans)
                    GameObjectUtil.SetActive(visionEffect2.EffTrans, InCamera);
                if (InCamera)
                {
                    Vector3 position3D;
                    // While jumping, the cone uses the ground position derived from the 2D
                    // coordinate instead of the raised body.
                    if (Unit.State.HasEffective(StateType.JUMPING))
                        position3D = MapTools.ToPosition3D(body.Position2D);
                    else
                        position3D = body.Position3D;
                    // to inhibit z-fighting
                    position3D.y += 0.1f;
                    visionEffect1.Position = position3D;
                    visionEffect2.Position = position3D;
                }
            }
            EventModule.Ins.TriggerEvent(Events.Monster_UpdatePosition, null, this);
        }

        private void ReleaseVisionEffect()
        {
            if (visionEffect1 != null)
            {
                visionEffect1.Release();
                visionEffect1 = null;
            }
            if (visionEffect2 != null)
            {
                visionEffect2.Release();
                visionEffect2 = null;
            }
        }

        /// <summary>
        /// Template move speed divided by 50; for example 200 gives 4. Without a template it falls
        /// back to 4.
        /// </summary>
        public override float WalkSpeed => Db != null ? Db.ATTR_move_speed / 50f : 4;

        public override UnitBase Targeter
        {
            get
            {
                // A target is reported only in Status 2.
                if (Status != 2)
                    return null;

                if (mTargeter != null && mTargeter.Guid != target)
                    mTargeter = null;
                if (mTargeter == null && target != -1)
                {
                    // The local player is resolved directly; other targets are looked up by id and
                    // targetType, and the lookup repeats on later reads while it finds nothing.
                    if (target == GlobalModule.SelfData.Guid)
                        mTargeter = GlobalModule.SelfData.Unit;
                    else
                    {
                        UnitData targetData = UnitManager.Ins.GetUnit(target, targetType);
                        if (targetData != null)
                            mTargeter = targetData.Unit;
                    }
                }

                return mTargeter;
            }
        }
    }
}
