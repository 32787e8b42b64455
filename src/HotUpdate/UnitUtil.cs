/*
 * Derives a unit's height from its head binding point, and a focus position straight above the
 * body position.
 */
using UnityEngine;

namespace HotUpdate
{
    public static class UnitUtil
    {
        /// <summary>
        /// 绑定节点高度的最大值，超出则视为异常
        /// </summary>
        private const float HEIGHT_MAX_ERROR_VALUE = 30;
            
        /// <summary>
        /// 获取单位的高度
        /// </summary>
        public static float GetUnitHeight(UnitBase unit)
        {
            // Falls back to 1 when the body has no "BP_HEAD" binder, and also when the measured
            // height exceeds 30. Heights below the body position are returned as measured, even if
            // negative. A head node at y 12.5 over a body at y 10 gives 2.5.
            float height = 1;
            Transform trans = unit.Body.Trans.GetTransformBinder("BP_HEAD");
            // Uses Unity's object truth test, so a destroyed transform also counts as missing.
            if (trans)
            {
                height = trans.position.y - unit.Body.Position3D.y;
                //绑定的高度超出最大值，改为默认值
                if (height > HEIGHT_MAX_ERROR_VALUE)
                {
                    height = 1;
                }
            }

            return height;
        }

        /// <summary>
        /// 获取单位自己的关注点
        /// </summary>
        public static Vector3 GetUnitFocusPosition(UnitBase unit)
        {
            // In the example above, the focus point sits 2.5 units straight up from Position3D.
            return unit.Body.Position3D + Vector3.up * GetUnitHeight(unit);
        }
        
        /// <summary>
        /// 获取单位自己的关注点
        /// </summary>
        public static Vector3 GetUnitFocusPosition(UnitBase unit, float height)
        {
            return unit.Body.Position3D + Vector3.up * height;
        }
    }
}
