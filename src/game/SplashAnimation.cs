/*
 * Pooled effect that returns itself to its pool after a countdown. OnEnable starts timing. Update
 * subtracts frame time from the value set by SetTimer and, at zero or below, hands the object back
 * through the pool that created it and then stops timing.
 */
namespace game
{
    using UnityEngine;
    using asap.core.common;

    public class SplashAnimation : MonoBehaviour, IPoolableObject
    {
        /// <summary>
        /// 当前的对象池
        /// </summary>
        private IObjectPool pool;
        
        /// <summary>
        /// 倒计时器
        /// </summary>
        private float m_Timer = 0;
        
        /// <summary>
        /// 开始计时的状态
        /// </summary>
        private bool m_IsTiming = false;

        private void Update()
        {
            if (!m_IsTiming)
            {
                return;
            }

            // After SetTimer(1.5) the object goes back after about 1.5 s of enabled frames.
            // Without a SetTimer call the leftover value is used, which is 0 after a return, so it
            // goes back on the first update.
            m_Timer -= Time.deltaTime;
            if (m_Timer <= 0f)
            {
                ReturnPool();
                m_Timer = 0f;
                m_IsTiming = false;
            }
        }

        /// <summary>
        /// 设置倒计时器的时间
        /// </summary>
        /// <param name="timer"></param>
        public void SetTimer(float timer)
        {
            m_Timer = timer;
        }

        private void OnEnable()
        {
            m_IsTiming = true;
        }

        private void OnDisable()
        {
            // Disabling only pauses: the remaining time is kept for the next enable.
            m_IsTiming = false;
        }

        #region 对象池

        /// <summary>
        /// 当对象被解除使用是调用，此处可执行一些对象池需要的操作
        /// </summary>
        public void OnDespawn()
        {
           
        }
        
        /// <summary>
        /// 在创建对象时调用，此处可执行一些初始化操作
        /// </summary>
        /// <param name="objectPool">创建此对象的对象池</param>
        public void OnPoolCreate(IObjectPool objectPool)
        {
            pool = objectPool;
        }
        
        /// <summary>
        /// 当对象池清除对象时调用，此处可进行回收操作。
        /// </summary>
        public void OnPoolDestroy()
        {
            pool = null;
        }
        
        /// <summary>
        /// 当对象被使用时调用，此处可执行激活对象等操作
        /// </summary>
        public void OnSpawn()
        {
        }
        
        
        /// <summary>
        /// 返回对象池，开始回收流程
        /// </summary>
        public void ReturnPool()
        {
            // Does nothing when no pool is set, as after OnPoolDestroy; Update still stops timing.
            pool?.DespawnObject(this, 0f);
        }
        
        #endregion
    }
}
