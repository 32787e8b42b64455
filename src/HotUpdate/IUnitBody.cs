/*
 * 3D body component contract for a unit, extending IUnitComponent. It loads a model by asset path
 * and controller, optionally as Spine or UI. It exposes the model's transforms, 2D and 3D position
 * and forward, angle, layer, renderer and scale. Position and facing are set through several
 * overloads. OnValidatePosition and OnValiateForward are settable callbacks that receive the body.
 */
using System;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 3D 主体组件
    /// </summary>
    public interface IUnitBody : IUnitComponent
    {
        bool IsLoaded { get; }
        Transform Trans { get; }
        Transform EffectiveMoveTrans { get; }
        bool IsSpine { get; }
        Transform SpineTrans { get; }
        Vector2 Position2D { get; }
        Vector3 Position3D { get; }
        Vector3 Forward3D { get; }
        Vector2 Forward2D { get; }
        float Angle { get; }
        bool ReleaseAssetAtInactive { get; }
        bool Actived { get; }
        Action<IUnitBody> OnValiateForward { get; set; }
        Action<IUnitBody> OnValidatePosition { get; set; }
        bool SelectEnabled { get; set; }

        /// <summary>
        /// 模型静态静影
        /// </summary>
        bool StaticShadow { get; set; }

        /// <summary>
        /// 模型静态静影
        /// </summary>
        float StaticShadowScale { get; set; }

        float Scale { get; set; }

        string AssetPath { get; }
        int Layer { get; }
        Renderer Render { get; }
        void Load(string path, string controller, Action onLoaded = null, bool isSpine = false, bool isUI = false);
        /// <summary>
        /// LoadEx adds a separate onModelLoaded callback beside onLoaded; both default to null.
        /// </summary>
        void LoadEx(string path, string controller, Action onLoaded = null, Action onModelLoaded = null, bool isSpine = false, bool isUI = false);
        void ShowModelEffect(ModelEffectVO[] array);
        void UnShowModelEffect();
        void SetForward(Vector3 forward);
        void SetForward(Vector2 forward);
        /// <summary>
        /// Facing can be given as a 3D vector, a 2D vector or a single angle.
        /// </summary>
        void SetForward(float angle);
        /// <summary>
        /// SetCoord takes a Point rather than a vector.
        /// </summary>
        void SetCoord(Point coord);
        void SetPostion(Vector3 position, bool floated = false);
        void SetPostion(Vector2 position);
        void ValidateTransform();
        /// <summary>
        /// releaseAssetAtInactive sets the ReleaseAssetAtInactive property; by default hiding keeps the assets.
        /// </summary>
        void SetActive(bool active, bool releaseAssetAtInactive = false);
        void SetLayer(int index);
        void SetStaticShadowPosition(Vector3 pos);
    }
}
