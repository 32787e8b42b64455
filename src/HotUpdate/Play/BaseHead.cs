/*
 * Pooled head bars shown above units. SetUnit binds a UnitData and calls Initialize, which takes
 * an instance from GameObjectPool or loads the prefab asynchronously; ResetHeadRoot then parents
 * it under the name bar layer, runs the subclass OnInit hook and places it. Subclasses supply the
 * prefab path and override the Validate hooks. Release returns the instance and any asset handle
 * it still owns, then hands the object back to HeadInfo's pool.
 */
using AOT;
using HotUpdate.Asset;
using System;
using UnityEngine;
namespace HotUpdate.Play
{
    public class BaseHead : IHeadInfo
    {
        public virtual float ChatOffsetY => 0;

        /// <summary>
        /// assetSer is the LoadAsync handle, -1 when none. serEffective stays true while this head
        /// must free that handle itself, and turns false once GameObjectPool.Initialize returns
        /// true for it.
        /// </summary>
        int assetSer = -1; bool serEffective;

        public bool Released { get; private set; } = true;
        public bool Active { get; private set; }

        protected int assetRestoreMax = 10;

        public GameObject HeadRoot { get; private set; }
        public GameObject ChatRoot { get; private set; }

        protected UnitData unit;

        protected Transform binder;

        protected Transform cameraTrans;

        protected float textSize;

        /// <summary>
        /// Released is set before HeadInfo.Restore runs, because Restore logs an error and calls
        /// Release again on a head that is not marked released.
        /// </summary>
        public virtual void Release()
        {
            if (Released)
                return;
            if (ChatRoot)
                Singleton<UnitChatLogicer>.Ins.Clear();
            Released = true;
            unit = null;
            binder = null;
            if (HeadRoot)
            {
                GameObjectPool.Restore(GetPrefabPath(), HeadRoot);
                HeadRoot = null;
            }
            if (assetSer > 0)
            {
                if (serEffective)
                    Singleton<AssetModule>.Ins.Release(assetSer);
                assetSer = -1;
                serEffective = false;
            }
            HeadInfo.Restore(this);
        }

        public virtual void SetUnit(UnitData unit)
        {
            cameraTrans = Singleton<CameraManager>.Ins.CameraTrans;
            this.unit = unit;
            Released = false;
            Active = true;
            Initialize();
        }

        /// <summary>
        /// Only the first chat object is kept. It is placed 1.2 units above the root, but if
        /// HeadRoot is not built yet the object is stored without being parented.
        /// </summary>
        public void ShowChat(GameObject o)
        {
            if (ChatRoot == null)
            {
                ChatRoot = o;
                if (HeadRoot != null)
                {
                    ChatRoot.transform.SetParent(HeadRoot.transform, false);
                    GameObjectUtil.SetActive(ChatRoot, true);
                    ChatRoot.transform.localPosition = new Vector3(0, 1.2f, 0);
                    ChatRoot.transform.localScale = Vector3.one;
                }
            }
        }

        public void ClearChat()
        {
            if (ChatRoot)
            {
                ChatRoot.transform.SetParent(Container.HideLayer, false);
                ChatRoot = null;
            }
        }

        /// <summary>
        /// Does nothing while released, hidden or still loading. Passing true looks up the BP_UI
        /// binder again before placing the root.
        /// </summary>
        public virtual void ValidatePosition(bool validateBinder = false)
        {
            if (Released || !Active || !HeadRoot)
                return;
            if (validateBinder)
                ValidateBinder();
            DoValidatePosition();
        }

        public virtual void ValidateText()
        {
        }

        public virtual void ValidateHp()
        {
        }

        public virtual void ValidateHpActive()
        {
        }

        public virtual void ValidateTitle()
        {
        }

        public virtual void ValidateIcon()
        {
        }

        /// <summary>
        /// Returns true only when a live head actually changes state, so overrides such as
        /// EscortHead know when to refresh. A root that is not loaded yet just keeps the flag, and
        /// ResetHeadRoot applies it later.
        /// </summary>
        public virtual bool SetActive(bool value)
        {
            if (!Released && Active != value)
            {
                Active = value;
                if (HeadRoot)
                {
                    GameObjectUtil.SetActive(HeadRoot, Active);
                    if (Active)
                    {
                        DoValidatePosition();
                    }
                }
                return true;
            }
            return false;
        }

        protected virtual void ValidateBinder()
        {
            binder = null;
            if (unit.Actived && unit.Unit.Body.Trans)
            {
                binder = unit.Unit.Body.Trans.GetTransformBinder("BP_UI");
            }
        }

        protected virtual string GetPrefabPath()
        {
            return null;
        }

        /// <summary>
        /// A pooled instance is used at once; otherwise setup continues in OnAssetLoadComplete. A
        /// null or empty path leaves HeadRoot null, so the position and validate calls do nothing.
        /// </summary>
        protected virtual void Initialize()
        {
            var path = GetPrefabPath();
            if (string.IsNullOrEmpty(path))
                return;
            HeadRoot = GameObjectPool.Take(path);
            if (HeadRoot)
            {
                ResetHeadRoot();
                return;
            }
            serEffective = true;
            assetSer = Singleton<AssetModule>.Ins.LoadAsync<GameObject>(path, OnAssetLoadComplete);
        }

        protected void OnAssetLoadComplete(int handle, GameObject asset)
        {
            if (asset)
            {
                if (GameObjectPool.Initialize(GetPrefabPath(), handle, asset, assetRestoreMax))
                    serEffective = false;
                HeadRoot = GameObject.Instantiate(asset);
                ResetHeadRoot();
            }
        }

        protected void ResetHeadRoot()
        {
            ValidateBinder();
            HeadRoot.transform.SetParent(Container.NameBarLayer);
            GameObjectUtil.SetActive(HeadRoot, Active);
            OnInit();
            ValidatePosition(true);
        }

        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// The clamp works on squared distance: a binder 10 units from the camera gives 100, and
        /// anything beyond 30 units gives 900. The root is lifted 0.25, scaled by a curve value
        /// capped at 0.5, and turned to the camera's rotation.
        /// </summary>
        protected virtual void DoValidatePosition()
        {
            Vector3 position;
            if (binder == null || binder.gameObject == null)
                position = unit.Unit.Body.Position3D;
            else
                position = binder.position;
            float dis = (position - cameraTrans.position).sqrMagnitude;
            textSize = Mathf.Min(0.5f, (float)GetScaleSize(Mathf.Clamp(dis, 0, 900f)));
            if (HeadRoot)
            {
                position.y += 0.25f;
                HeadRoot.transform.position = position;
                HeadRoot.transform.localScale = new Vector3(textSize, textSize, textSize);
                HeadRoot.transform.rotation = cameraTrans.rotation;
            }
        }

        protected double GetSize(float len)
        {
            return 1.172609615745085 / (1 + Math.Pow(len / 4023.12603080081, -0.589089032618748))
                + 0.0794155798932349;
        }

        /// <summary>
        /// At len 0 Math.Pow returns infinity, so the result is 0.0315 × 0.7 ≈ 0.022. The value
        /// rises as the squared distance grows.
        /// </summary>
        protected double GetScaleSize(float len)
        {
            return (2.5905061053806797 / (1 + Math.Pow(len / 157.216179797618, -0.686855045009157))
                + 0.0315033590455106) * 0.7;
        }
    }
    public class BaseHead<T> : BaseHead where T : UnitData
    {
        protected T unitData;

        /// <summary>
        /// unitData is set before base.SetUnit because a pooled root runs OnInit synchronously, and
        /// OnInit may read it. It is null when the unit is not a T.
        /// </summary>
        public override void SetUnit(UnitData unit)
        {
            unitData = unit as T;
            base.SetUnit(unit);
        }

        public override void Release()
        {
            base.Release();
            unitData = null;
        }
    }
}
