/*
 * Mount component contract for a unit, extending IUnitComponent. It loads and unloads a model by
 * path and controller and exposes its transform and MannedTrans. It controls the model's
 * animation, scale, layer and model effects.
 */
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 坐骑组件接口
    /// </summary>
    public interface IUnitMount : IUnitComponent
    {
        Transform Trans { get; }
        Transform MannedTrans { get; }
        bool Inited { get; }
        float Scale { get; set; }
        void ValidateActive();
        void SetLayer(int index);
        void Load(string path, string controller);
        void UnLoad();
        void PlayAnima(string clipName, bool forceSet = false, float speed = 1f, float fadeTime = 0.05f);
        void SetAnimaSpeed(float value);
        void SetAnimaEnabled(bool enabled);
        void ShowModelEffect(ModelEffectVO[] array);
        void UnShowModelEffect();
    }
}
