using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 模型材质球消融：挂在模型 Animator 的状态上，UnitAnimator 用 GetBehaviour 取到它。
    /// 初始化单位时关掉（SetActive(false)），要消融时打开（SetActive(true)）
    /// </summary>
    public class DeadDissolve : StateMachineBehaviour
    {
        /// <summary>
        /// 是否在消融
        /// </summary>
        public bool Active { get; private set; }

        public void SetActive(bool active)
        {
            Active = active;
        }
    }
}
