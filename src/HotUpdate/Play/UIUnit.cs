/*
 * Drives a UI-layer display of a monster or hero model with its weapons, loaded from configuration
 * tables by id. Every load resolves a ModelDB row, applies scale and facing, hides the body while
 * its prefab loads asynchronously, and shows it again in the load callback. Hero loads pair a body
 * model with left and right weapon pendants, and the create-role scene can swap in alternate asset
 * paths. When doShow is set, each load also triggers the show behavior.
 */
using AOT;
using DG.Tweening;
using UnityEngine;
using System;

namespace HotUpdate.Play {
    public class UIUnit : UnitBase {
        /// <summary>
        /// Last transform passed to SetParent, kept so repeated calls with the same parent skip the
        /// body update.
        /// </summary>
        private Transform mParent;
        public bool doShow;
        /// <summary>
        /// Model id from the most recent load, set even when no ModelDB row exists for it.
        /// </summary>
        public int Asset { get; private set; }
        public void SetParent(Transform value) {
            if (mParent != value) {
                mParent = value;
                (body as UIBody).SetParent(value);
            }
        }
        /// <summary>
        /// Starts the show action only when one is not already running, so repeated calls do not
        /// restart it.
        /// </summary>
        public void DoShow() {
            if (!(behavior as UIUnitBehavior).DoingShow) {
                CastData data = Singleton<BehaviorFactory>.Ins.TakeData<CastData>();
                behavior.Execute(data);
            }
        }
        /// <summary>
        /// Clears the parent and the show flag so the next use of this unit does not inherit them.
        /// </summary>
        protected override void OnRelease() {
            base.OnRelease();
            this.mParent = null;
            this.doShow = false;
        }
        /// <summary>
        /// Body and pendants both go to layer 12. The behavior is created only once and kept across
        /// re-initialisations, but Start runs on every call.
        /// </summary>
        protected override void InitComponent() {
            body = AddComponent<UIBody>();
            pendants = AddComponent<UnitPendants>();
            pendants.SetLayer(12);
            animator = AddComponent<UnitAnimator>();
            body.SetLayer(12);
            body.SetActive(true, true);
            if (behavior == null) {
                var uiBehavior = new UIUnitBehavior();
                uiBehavior.SetUnit(this);
                uiBehavior.Initialize();
                behavior = uiBehavior;
            }
            behavior.Start();
        }
        /// <summary>
        /// Does nothing when the template row is missing. The model loads without the UI material
        /// change.
        /// </summary>
        public void LoadMonsterByTemplate(int template, Action onLoaded) {
            var templateDb = DB.Get<MonsterTemplateDB>(template);
            if (templateDb != null) {
                this.LoadUnitMode(templateDb.asset, onLoaded, false);
            }
        }
        /// <summary>
        /// Unlike LoadHeroModel, this clears every pendant first, so weapons from an earlier hero
        /// load disappear.
        /// </summary>
        public void LoadUnitMode(int model, Action onLoaded = null, bool changMaterial = false)
        {
            Asset = model;
            var modelDb = DB.Get<ModelDB>(Asset);
            if (modelDb != null)
            {
                pendants.Remove();
                if (doShow)
                {
                    DoShow();
                }
                validateScaleAndForward(modelDb);
                // The body stays hidden until the callback below, so the prefab is not seen before
                // scale and facing apply.
                body.SetActive(false, true);
                body.Load("Model/Prefab/" + modelDb.model, AnimatorController.GetBaseControllerPath(modelDb), () => {
                    body.SetActive(true, true);
                    // Spine models skip the renderer keyword change.
                    if (!modelDb.isSpine && changMaterial)
                    {
                        SetUIMaterial(body);
                    }
                    onLoaded?.Invoke();
                }, modelDb.isSpine, true);
                // Effects are requested right after the load starts, not inside its callback.
                var modelEffectDb = DB.Get<ModelEffectDB>(Asset);
                if (modelEffectDb != null)
                {
                    body.ShowModelEffect(modelEffectDb.effects);
                }
            }
        }

        /// <summary>
        /// Weapons load from the race row and do not wait for the model callback.
        /// </summary>
        public void LoadHeroByRace(int race, Action onLoaded = null) {
            var raceDb = DB.Get<RaceDB>(race);
            if (raceDb != null) {
                LoadHeroModel(raceDb.asset, onLoaded);
                LoadHeroWeapon(raceDb.weapon);
            }
        }
        public void LoadHeroAssets(int model, int weapon, Action onLoaded = null, bool changeUIMaterial = false, bool inCreateRoleScene = false) {
            LoadHeroModel(model, onLoaded, changeUIMaterial, inCreateRoleScene);
            LoadHeroWeapon(weapon, inCreateRoleScene);
        }
        public void LoadHeroModel(int model, Action onLoaded = null, bool changeUIMaterial = false, bool inCreateRoleScene = false) {
            Asset = model;
            var modelDb = DB.Get<ModelDB>(model);
            if (modelDb != null) {
                if (doShow) {
                    DoShow();
                }
                validateScaleAndForward(modelDb);
                body.SetActive(false, true);
                string modelPath;
                // Falls back to the normal model path when the create-role variant is empty.
                if (inCreateRoleScene && !string.IsNullOrEmpty(modelDb.modelInCreateRoleScene))
                {
                    modelPath = "Model/Prefab/" + modelDb.modelInCreateRoleScene;
                }
                else
                {
                    modelPath = "Model/Prefab/" + modelDb.model;
                }
                body.Load(modelPath, AnimatorController.GetBaseControllerPath(modelDb), () => {
                    body.SetActive(true, true);
                    if (!modelDb.isSpine && changeUIMaterial)
                    {
                        SetUIMaterial(body);
                    }

                    // Hides a child named "scene_bones" when the loaded body has one.
                    if (body.Trans)
                    {
                        GameObjectUtil.SetActive(body.Trans.Find("scene_bones"), false);
                    }

                    onLoaded?.Invoke();
                }, modelDb.isSpine, true);
                var modelEffectDb = DB.Get<ModelEffectDB>(model);
                if (modelEffectDb != null) {
                    body.ShowModelEffect(modelEffectDb.effects);
                }
            }
        }

        /// <summary>
        /// Only renderers whose shared shader name starts with "BF_SRP/Role/" are changed. The
        /// keyword is enabled through Renderer.material, which gives each renderer its own material
        /// instance, so the shared asset is left alone.
        /// </summary>
        private void SetUIMaterial(IUnitBody body)
        {
            if (body != null)
            {
                foreach (var smr in body.Trans.GetComponentsInChildren<Renderer>())
                {
                    if (smr.material != null && 
                        smr.sharedMaterial != null 
                        && smr.sharedMaterial.shader != null
                        && smr.sharedMaterial.shader.name.StartsWith("BF_SRP/Role/"))
                    {
                        smr.material.EnableKeyword("_ONLY_DIRECTIONAL");
                    }
                }
            }
        }

        /// <summary>
        /// A missing weapon row removes both weapon pendants. The left hand takes effects and the
        /// right hand takes effects1, both from the ModelEffectDB row with the weapon id.
        /// </summary>
        public void LoadHeroWeapon(int weapon, bool inCreateRoleScene = false) {
            WeaponDB weaponDb = DB.Get<WeaponDB>(weapon);
            if (weaponDb != null) {
                var modelEffectDb = DB.Get<ModelEffectDB>(weapon);
                
                string path;
                if (inCreateRoleScene && !string.IsNullOrEmpty(weaponDb.weaponLInCreateRoleScene))
                {
                    path = weaponDb.weaponLInCreateRoleScene;
                }
                else
                {
                    path = weaponDb.weaponL;
                }

                // An empty path removes that hand's pendant rather than keeping the old one.
                if (!string.IsNullOrEmpty(path)) {
                    pendants.Update(UnitPendantType.WeaponL, "Model/Weapon/Prefab/" + path, true);
                    if (modelEffectDb != null && modelEffectDb.effects != null) {
                        pendants.ShowModelEffect(UnitPendantType.WeaponL, modelEffectDb.effects);
                    }
                }
                else {
                    pendants.Remove(UnitPendantType.WeaponL);
                }

                if (inCreateRoleScene && !string.IsNullOrEmpty(weaponDb.weaponRInCreateRoleScene))
                {
                    path = weaponDb.weaponRInCreateRoleScene;
                }
                else
                {
                    path = weaponDb.weaponR;
                }
                
                if (!string.IsNullOrEmpty(path)) {
                    pendants.Update(UnitPendantType.WeaponR, "Model/Weapon/Prefab/" + path, true);
                    if (modelEffectDb != null && modelEffectDb.effects1 != null) {
                        pendants.ShowModelEffect(UnitPendantType.WeaponR, modelEffectDb.effects1);
                    }
                }
                else {
                    pendants.Remove(UnitPendantType.WeaponR);
                }
            }
            else {
                pendants.Remove(UnitPendantType.WeaponL);
                pendants.Remove(UnitPendantType.WeaponR);
            }
        }

        /// <summary>
        /// A uiScale of 0 or below falls back to 270. Off the UI layer, the scale becomes relative
        /// to 270 and is multiplied by 1.1, so 270 gives 1.1 and 540 gives 2.2. A uiRotation of 0
        /// or below faces 180.
        /// </summary>
        private void validateScaleAndForward(ModelDB db) {
            var scale = db.uiScale > 0f ? db.uiScale : 270f;
            if (!SceneLayer.IsUILayer(body.Layer)) {
                scale = scale / 270f * 1.1f;
            }
            body.Scale = scale;
            body.SetForward(db.uiRotation > 0 ? db.uiRotation : 180);
        }
    }
}
