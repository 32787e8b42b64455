/*
 * Contract for an attachment on a unit. It is initialized with a pendant type, owner and layer,
 * linked or unlinked to a transform, loaded by path and released.
 */
using UnityEngine;
namespace HotUpdate
{
    public interface IUnitPendant
    {
        float Scale { get; set; }
        bool Loaded { get; }
        Transform Trans { get; }
        void ValidateActive();
        void SetLayer(int value);
        void Initialize(UnitPendantType type, UnitBase unit, int layer = 0);
        void Link(Transform trans);
        void UnLink();
        void Load(string path);
        void ShowModelEffect(ModelEffectVO[] array);
        void UnShowModelEffect();
        void Release();
    }
}
