/*
 * Holds the client-side state of one player hero and keeps its scene unit in step with it.
 * CreateUnit takes a UnitHero from the factory and resolves the race record. It then places the
 * body, hooks position callbacks and starts the idle, dead or spirit behaviour. The Update*
 * methods store a new id and reload the model, weapon or mount straight away only when the unit is
 * active or its body keeps assets while inactive. Otherwise ValidateActive reloads them when the
 * unit becomes visible again. A scene-bound head icon is shown only while the hero stands near the
 * icon's map position, and it is rechecked on every position change. Release raises the removal
 * event, then resets the per-spawn fields so the object can be reused.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 玩家角色数据。
    /// </summary>
    public class HeroData : LivingData
    {
        /// <summary>
        /// Distance in world units used twice: for showing the head info around the focused
        /// position, and for showing the scene head icon (hidden again only past this value plus
        /// 5).
        /// </summary>
        private const float HEAD_ICON_RANGE = 20f;

        public HeroId HeroId { get; }

        public RaceDB RaceDB { get; protected set; }

        /// <summary>
        /// Dead or released heroes cannot be hit; unlike the monster version, no template flag is
        /// consulted.
        /// </summary>
        public override bool CanBeAttacked => !IsDead && !Released;

        public override int Type => (int)UnitType.Hero;

        public override bool LockEnabled => !Released && !IsDead;

        /// <summary>
        /// Setting true is ignored while the Invincibility buff exists, and Hero_Dead fires only on
        /// a false-to-true change, so repeated assignments raise no duplicate events.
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
                        EventModule.Ins.TriggerEvent(Events.Hero_Dead, null, this);
                }
            }
        }

        /// <summary>
        /// Effect attached to the body transform for headEffectId; null until ValidateHeadEffect
        /// succeeds.
        /// </summary>
        private Effect headEffect;

        /// <summary>
        /// Icon and map position set by the positional UpdateHeadIcon overload; headIcon is
        /// switched between this value and empty by distance.
        /// </summary>
        protected string headIconWithScene;
        protected Vector2 headIconPositionWithScene = Vector2.zero;
        public int race;
        public int actorId;
        public int title;
        public string titleText = string.Empty;
        public int asset;
        public int weapon;
        /// <summary>
        /// -1 is both the initial value and the value Release restores.
        /// </summary>
        public int mount = -1;
        public bool spiriting;
        public int teamId;
        public string guildName;
        public long guildId;
        public int frameId;
        public int headId = -1;
        public bool slowMotion;
        public int headEffectId;
        public int bubbleId = -1;
        public long squad;
        public int unitType = (int)UnitType.Hero;

        public int Vip;
        /// <summary>
        /// Buffer is built here because the IsDead setter reads it, so it must exist before any
        /// death state is assigned.
        /// </summary>
        public HeroData()
        {
            HeroId = new HeroId();
            Buffer = new Buffer(this);
        }

        /// <summary>
        /// Returns true at once if a unit already exists, so repeated calls do not spawn a second
        /// body.
        /// </summary>
        public override bool CreateUnit()
        {
            if (Unit != null) return true;

            Unit = UnitFactory.Ins.Take<UnitHero>(this);
            IUnitBody body = Unit.Body;
            body.SelectEnabled = !IsDead;
            MapBaseDB mapDB = SceneController.Ins.MapDB;
            // RaceDB is resolved only here; ValidateAsset returns early while it is null, so model
            // loading needs CreateUnit to run first.
            RaceDB = DB.Get<RaceDB>(race);
            if (RaceDB != null)
            {
                // The race's default model replaces asset when no asset was given (0) or when the
                // current map sets BaseShieldHeroInfo, which discards a custom appearance.
                if (asset == 0 || (mapDB != null && mapDB.BaseShieldHeroInfo))
                    asset = RaceDB.asset;
            }
            body.SetCoord(new Point(x, y));
            body.StaticShadow = !ActiveManager.Ins.RealtimeShadow;
            // Hooks OnValidatePosition so each body move rechecks the scene head icon and raises
            // Hero_UpdatePosition.
            body.OnValidatePosition = OnValidatePosition;
            Unit.Behavior.Start();
            SetActive(true, true);
            // A hero that is already dead when spawned goes straight into the spirit or dead
            // behaviour, chosen by the spiriting flag.
            if (IsDead)
            {
                if (spiriting)
                    Unit.Behavior.Execute(BehaviorFactory.Ins.TakeData<SpiritData>());
                else
                    Unit.Behavior.Execute(BehaviorFactory.Ins.TakeData<DeadData>());
            }

            EventModule.Ins.TriggerEvent(Events.Hero_Add, null, this);
            return true;
        }

        /// <summary>
        /// Returns true only when the effective active state flips. The effective state is
        /// ActiveSelf combined with the ActiveManager shielding check, unless ignoreShielding is
        /// set. Example: ActiveSelf true and shielded gives false; if Actived was true, the body is
        /// hidden and true is returned.
        /// </summary>
        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            bool active = ActiveSelf;
            if (!ignoreShielding)
            {
                active &= ActiveManager.Ins.GetActive(this);
            }

            // When already in the wanted state nothing is touched, so calling this every frame is
            // cheap.
            if (active != Actived)
            {
                Unit.Body.SetActive(active, releaseAssetAtInactive);
                if (active)
                {
                    if (Unit.HeadInfo != null)
                        Unit.HeadInfo.SetActive(true);
                    else
                        ValidateHeadInfo(SceneController.Ins.FocusedPosition);
                }
                else
                {
                    // remove skill scope
                    ManagedSingleton<SkillModule>.Ins.ClearWrappers(Guid, false, false);
                    // With asset release the head info is returned entirely; otherwise it is only
                    // hidden so reactivation can reuse it.
                    if (releaseAssetAtInactive)
                        Unit.ReleaseHeadInfo();
                    else
                        Unit.HeadInfo?.SetActive(false);
                }

                // Keeps the manager's count of shown heroes in step with each flip; OnRelease
                // undoes it if the hero is released while active.
                ActiveManager.Ins.ValidateHeroShowCount(active);
                // Bodies that dropped their assets when hidden need model, weapon and mount
                // reloaded, covering any Update* call skipped while inactive.
                if (active && Unit.Body.ReleaseAssetAtInactive)
                {
                    ValidateAsset();
                    ValidateWeapon();
                    ValidateMount();
                }

                return true;
            }

            return false;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            // Within HEAD_ICON_RANGE of the focused point the head info is created or
            // repositioned; beyond it, or while inactive, it is released. Example: a hero 25 units
            // away loses its head info.
            if (Actived && (focusedPosition - Unit.Body.Position3D).magnitude < HEAD_ICON_RANGE)
            {
                if (Unit.HeadInfo == null)
                    Unit.SetHeadInfo(HeadInfo.Take<HeroHead>());
                else
                    Unit.HeadInfo.ValidatePosition(false);
            }
            else
            {
                Unit.ReleaseHeadInfo();
            }
        }

        public override void Release()
        {
            // OnRelease runs first so the removal event and the show-count check read Guid and
            // Actived before base.Release runs.
            OnRelease();
            base.Release();

            if (headEffect != null)
            {
                headEffect.Release();
                headEffect = null;
            }

            // Per-spawn appearance and social fields go back to their defaults so a pooled
            // instance carries nothing into its next use.
            title = 0;
            titleText = string.Empty;
            asset = 0;
            weapon = 0;
            mount = -1;
            spiriting = false;
            guildName = string.Empty;
            guildId = 0;
            teamId = 0;
            slowMotion = false;
            headEffectId = 0;
            squad = 0;
            headIconWithScene = string.Empty;
            headIconPositionWithScene = Vector2.zero;
        }
        #region asset
        /// <summary>
        /// Only a changed id is stored. The model reloads at once when the unit is active or its
        /// body keeps assets while inactive; otherwise the reload waits for ValidateActive. The
        /// optional action runs after the model loads, if the body transform exists. Unit must
        /// already exist.
        /// </summary>
        public virtual void UpdateAsset(int id, Action action = null)
        {
            if (asset != id)
            {
                asset = id;
                if (Actived || !Unit.Body.ReleaseAssetAtInactive)
                {
                    ValidateAsset(action);
                }
            }
        }

        /// <summary>
        /// Same deferral rule as UpdateAsset, applied to the weapon hook.
        /// </summary>
        public virtual void UpdateWeapon(int id)
        {
            if (weapon != id)
            {
                weapon = id;
                if (Actived || !Unit.Body.ReleaseAssetAtInactive)
                {
                    ValidateWeapon();
                }
            }
        }

        /// <summary>
        /// Same deferral rule as UpdateAsset, applied to the mount hook.
        /// </summary>
        public virtual void UpdateMount(int id)
        {
            if (mount != id)
            {
                mount = id;
                if (Actived || !Unit.Body.ReleaseAssetAtInactive)
                {
                    ValidateMount();
                }
            }
        }

        /// <summary>
        /// Switching form reloads the model (the spirit model or the normal asset) and the mount;
        /// the weapon is refreshed only when leaving spirit form.
        /// </summary>
        public virtual void UpdateSpiriting(bool value)
        {
            if (spiriting == value)
                return;

            spiriting = value;
            if (Actived || !Unit.Body.ReleaseAssetAtInactive)
            {
                ValidateAsset();

                if (!value)
                    ValidateWeapon();

                ValidateMount();
            }
        }
        #endregion

        public void UpdateTitle(int id, string text)
        {
            // Null becomes empty so the comparison below matches a stored empty title and no
            // needless refresh happens.
            if (text == null) text = string.Empty;

            if (title != id || titleText != text)
            {
                title = id;
                titleText = text;
                if (Unit != null && Unit.HeadInfo != null)
                    Unit.HeadInfo.ValidateTitle();
            }
        }

        /// <summary>
        /// Releases the current effect before storing the new id. The new effect is built now only
        /// if the body transform exists; otherwise LoadAsset's load callback builds it. Passing 0
        /// only removes the effect.
        /// </summary>
        public void SetHeadEffect(int id)
        {
            if (headEffectId != id)
            {
                if (headEffectId > 0 && headEffect != null)
                {
                    headEffect.Release(); headEffect = null;
                }
                headEffectId = id;
                if (Unit.Body.Trans)
                {
                    ValidateHeadEffect();
                }
            }
        }

        /// <summary>
        /// position packs the map coordinate as x in the high 32 bits and y in the low 32 bits; for
        /// example (5L &lt;&lt; 32) | 7 gives point (5, 7). A non-positive position or an empty
        /// icon clears the scene icon.
        /// </summary>
        public void UpdateHeadIcon(string icon, string text, long position)
        {
            if (position <= 0 || string.IsNullOrEmpty(icon))
            {
                if (!string.IsNullOrEmpty(headIconWithScene))
                {
                    // headIcon is cleared only if it still shows the scene icon, so an icon set by
                    // the other overload survives.
                    if (headIcon == headIconWithScene)
                    {
                        headIcon = string.Empty;
                        Unit?.HeadInfo?.ValidateIcon();
                    }
                    headIconWithScene = string.Empty;
                    headIconPositionWithScene = Vector2.zero;
                }
            }
            else
            {
                headIconWithScene = icon;
                Point point;
                point.x = (int)(position >> 32);
                point.y = (int)position;
                headIconPositionWithScene = MapTools.CoordToPosition(point);
                if (Unit != null)
                {
                    // Decided once here from the current distance; later moves go through
                    // ValidateHeadIconWithScene.
                    if (Vector2.Distance(Unit.Body.Position2D, headIconPositionWithScene) <= HEAD_ICON_RANGE)
                        headIcon = headIconWithScene;
                    else
                        headIcon = string.Empty;
                    Unit.HeadInfo?.ValidateIcon();
                }
            }
        }

        /// <summary>
        /// Sets the icon directly with no distance rule, and refreshes the head info only on
        /// change.
        /// </summary>
        public void UpdateHeadIcon(string icon, string text)
        {
            if (headIcon != icon)
            {
                headIcon = icon;
                Unit?.HeadInfo?.ValidateIcon();
            }
        }

        protected virtual void ValidateAsset(Action action = null, Action modelAction = null)
        {
            // Without a race record no model can be chosen; CreateUnit sets RaceDB.
            if (RaceDB == null) return;

            // Spirit form drops pendants and loads the race's spirit model with the base animator
            // controller; scale and model effects are not applied on this path.
            if (spiriting)
            {
                Unit.Pendants.Remove();
                ModelDB model = DB.Get<ModelDB>(RaceDB.spiritAsset);
                if (model != null)
                {
                    ValidateWalkClipSpeed(model);
                    Unit.Body.LoadEx("Model/Prefab/" + model.model, AnimatorController.GetBaseControllerPath(model), action, modelAction, model.isSpine, false);
                }
            }
            else
            {
                // asset 0 means no model is loaded; CreateUnit normally replaces 0 with the race
                // default.
                if (asset > 0)
                {
                    ModelDB model = DB.Get<ModelDB>(asset);
                    if (model != null)
                    {
                        ValidateWalkClipSpeed(model);
                        Unit.Body.Scale = model.sceneScale;
                        Unit.Body.StaticShadowScale = model.shadowScale;
                        LoadAsset(model, action, modelAction);

                        // Model effects are looked up by the same asset id as the model.
                        ModelEffectDB effectDB = DB.Get<ModelEffectDB>(asset);
                        if (effectDB != null)
                        {
                            Unit.Body.ShowModelEffect(effectDB.effects);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the caller's action so the head effect and the action run only if the body
        /// transform exists when loading finishes.
        /// </summary>
        protected virtual void LoadAsset(ModelDB model, Action action = null, Action modelAction = null)
        {
            Unit.Body.StaticShadowScale = model.shadowScale;
            Unit.Body.LoadEx("Model/Prefab/" + model.model, AnimatorController.GetControllerPath(model, true),
                () =>
                {
                    if (Unit.Body.Trans)
                    {
                        ValidateHeadEffect();
                        action?.Invoke();
                    }
                }, modelAction, model.isSpine, false);
        }

        /// <summary>
        /// Empty in this class; UpdateWeapon, UpdateSpiriting and ValidateActive all call it, so an
        /// override takes effect on each of those paths.
        /// </summary>
        protected virtual void ValidateWeapon()
        {

        }

        /// <summary>
        /// Empty in this class, called on the same paths as ValidateWeapon.
        /// </summary>
        protected virtual void ValidateMount()
        {

        }

        protected virtual void OnRelease()
        {
            EventModule.Ins.TriggerEvent(Events.Hero_Remove, null, Guid);
            // Gives back this hero's share of the shown-hero count if it was still active when
            // released.
            if (Actived) ActiveManager.Ins.ValidateHeroShowCount(false);
        }

        protected void ValidateHeadIconWithScene()
        {
            // Hysteresis: the icon appears within 20 units and disappears only beyond 25. Example:
            // at 22 units the icon keeps whatever state it had. A zero position means no scene
            // icon is set.
            if (Unit.HeadInfo != null && headIconPositionWithScene != Vector2.zero)
            {
                float distance = Vector2.Distance(Unit.Body.Position2D, headIconPositionWithScene);
                if (headIcon != headIconWithScene)
                {
                    if (distance <= HEAD_ICON_RANGE)
                    {
                        headIcon = headIconWithScene;
                        Unit.HeadInfo.ValidateIcon();
                    }
                }
                else if (distance > HEAD_ICON_RANGE + 5)
                {
                    headIcon = string.Empty;
                    Unit.HeadInfo.ValidateIcon();
                }
            }
        }

        private void ValidateHeadEffect()
        {
            // Builds the effect only once per id; SetHeadEffect clears headEffect before an id
            // change so a new one can be built.
            if (headEffectId > 0 && headEffect == null)
            {
                Transform parent = Unit.Body.Trans;
                if (parent == null)
                    return;
                headEffect = EffectUtils.PlayEffecting(headEffectId, parent, Vector3.zero,
                   null, "BP_UI");
            }
        }

        /// <summary>
        /// Set as the body's position callback in CreateUnit.
        /// </summary>
        private void OnValidatePosition(IUnitBody body)
        {
            ValidateHeadIconWithScene();
            EventModule.Ins.TriggerEvent(Events.Hero_UpdatePosition, null, this);
        }
    }
}
