/*
 * Animation component contract for a unit, extending IUnitComponent. It binds to a transform and
 * asset path with a load callback, optionally as Spine or UI. It plays clips by name and exposes
 * clip lookup, speed controls and Spine material changes.
 */
using System;
using UnityEngine;
namespace HotUpdate
{
    /// <summary>
    /// 动画组件接口
    /// </summary>
    public interface IUnitAnimator : IUnitComponent
    {
        bool Enabled { get; set; }
        string Clip { get; }
        bool Inited { get; }
        float Speed { get; set; }
        float ClipSpeed { get; set; }
        float FixedSpeed { get; }
        bool HasDissolve { get; }
        void ValidateActive();
        void Dissolve();
        /// <summary>
        /// Only clipName is required; defaults are speed 1, fade 0.05, layer 0, no time offset and
        /// looping on, and completed is optional.
        /// </summary>
        bool Play(string clipName, bool forceSet = false, float speed = 1f, float fadeTime = 0.05f, int layer = 0, float normalizedTimeOffset = 0f, bool reset = false, bool loop = true, Action completed = null);
        void Bind(Transform transform, string path, Action onLoaded, bool isSpine = false, bool isUI = false);
        void UnBind();
        Animator GetAnimator();
        AnimatorStateInfo GetCurrentAnimatorStateInfo();
        ClipInfo[] GetClips();
        ClipInfo GetClipInfo(string name);
        float GetClipLength(string name);
        bool HasClip(string name);
        void SetFloat(string name, float value);
        Material GetSpineMaterial();
        void ModifySpineMaterial(Material material, Material replaceMaterial);
        void ModifySpineMaterial(Texture texture, Material replaceMaterial);
    }
}
