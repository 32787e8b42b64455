/*
 * Describes how a unit's pendants are managed, keyed by UnitPendantType: add, get, remove, link to
 * a transform, unlink, and set layer, scale, visibility and model effects. It extends
 * IUnitComponent, so anything that implements it is also a unit component. Link, UnLink and
 * SetScale default the type to UnitPendantType.None, so a caller that omits it passes None. What
 * None selects is up to the implementer.
 */
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate
{
    public interface IUnitPendants : IUnitComponent
    {
        IUnitPendant Add(UnitPendantType type);

        /// <summary>
        /// The typed Remove reports through its bool whether anything was removed. The overload
        /// with no arguments returns nothing.
        /// </summary>
        bool Remove(UnitPendantType type);

        void Remove();

        IUnitPendant Get(UnitPendantType type);

        bool Link(UnitPendantType type = UnitPendantType.None, Transform linkTrans = null);

        void UnLink(UnitPendantType type = UnitPendantType.None);

        void ValidateActive();

        void SetLayer(int value);

        void SetScale(float value, UnitPendantType type = UnitPendantType.None);

        /// <summary>
        /// 更新挂载物
        /// </summary>
        /// <param name="type"></param>
        /// <param name="assetPath"></param>
        /// <param name="autoCreat">是否自动创建</param>
        void Update(UnitPendantType type, string assetPath, bool autoCreat = false);

        /// <summary>
        /// 显示模型特效
        /// </summary>
        void ShowModelEffect(UnitPendantType type, ModelEffectVO[] effect);

        /// <summary>
        /// 隐藏模型特效
        /// </summary>
        void UnShowModelEffect(UnitPendantType type);
    }
}
