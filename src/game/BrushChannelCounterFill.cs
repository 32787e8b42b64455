/*
 * Drives this Image's fill amount from how much of one colour channel the listed channel counters
 * report. Each frame, unless paused, it reads the channel ratio and optionally inverts it. It then
 * publishes that ratio as progress. Once the remainder falls within the shared omit threshold, it
 * publishes a one-time conclusion event and shows the bar as full. Below that point the ratio is
 * rescaled so that reaching the threshold reads as a full bar. ResetData and OnEnable re-arm the
 * conclusion event so it can fire again.
 */
using System.Collections.Generic;
using PaintCore;
using UnityEngine;
using UnityEngine.UI;

namespace game {
    /// <summary>
    /// 上色通道数值填充
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class BrushChannelCounterFill : MonoBehaviour {
        /// 上色通道数值百分比忽略阈值
        private static float m_OmitPercentage = 0.1f;

        
        /// <summary>
        /// 通道类型
        /// </summary>
        public enum ChannelType {
            Red,
            Green,
            Blue,
            Alpha
        }
        
        [SerializeField] private List<CwChannelCounter> counters;

        /// <summary>
        /// 上色通道数组
        /// </summary>
        public List<CwChannelCounter> Counters {
            // Creates the list on first access so callers can add counters before any exist.
            get {
                if (this.counters == null) {
                    this.counters = new List<CwChannelCounter>();
                }

                return this.counters;
            }
        }

        [SerializeField] private ChannelType channel;
        /// <summary>
        /// 通道类型
        /// </summary>
        public ChannelType Channel {
            set {
                this.channel = value;
            }
            get {
                return this.channel;
            }
        }

        [SerializeField] private bool inverse;

        /// <summary>
        /// 反向显示
        /// </summary>
        public bool Inverse {
            set {
                this.inverse = value;
            }
            
            get {
                return this.inverse;
            }
        }
        
        /// <summary>
        /// 忽略这个百分比以下的剩余内容
        /// </summary>
        public static float OmitPercentage {
            get {
                return m_OmitPercentage;
            }
            set {
                m_OmitPercentage = value;
            }
        }
        
        /// <summary>
        /// Makes sure the conclusion event fires only once per completion, until ResetData or
        /// OnEnable clears it.
        /// </summary>
        private bool m_IsOver = false;
        [System.NonSerialized]
        private Image cachedImage;

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetData()
        {
            m_IsOver = false;
        }
        
        /// <summary>
        /// While true, Update returns at once, so neither the fill nor any event changes.
        /// </summary>
        private bool m_IsStopping = false;

        /// <summary>
        /// 暂停百分比的计算
        /// </summary>
        public void StopCounting()
        {
            m_IsStopping = true;
        }

        /// <summary>
        /// 开始百分比的计算
        /// </summary>
        public void StartCounting()
        {
            m_IsStopping = false;
        }
        
        protected virtual void OnEnable()
        {
            // RequireComponent guarantees the Image exists, so Update can use this cached
            // reference without checking it.
            this.cachedImage = this.GetComponent<Image>();
            this.m_IsOver = false;
        }
    
        protected virtual void Update()
        {
            if (m_IsStopping)
            {
                return;
            }
            
            var list = this.counters.Count > 0 ? this.counters : null;
            var ratio = 0.0f;
    
            switch (this.channel)
            {
                case ChannelType.Red: ratio = CwChannelCounter.GetRatioR(list); break;
                case ChannelType.Green: ratio = CwChannelCounter.GetRatioG(list); break;
                case ChannelType.Blue: ratio = CwChannelCounter.GetRatioB(list); break;
                case ChannelType.Alpha: ratio = CwChannelCounter.GetRatioA(list); break;
            }

            if (this.inverse)
            {
                // For example, a ratio of 0.3 becomes 0.7.
                ratio = 1.0f - ratio;
            }
            
            // Published every unpaused frame before the threshold check, so listeners get the
            // ratio even after completion.
            FishingYachtAct.Publish(new EventWashingMonitoringFoamProgressData(ratio));
            
            // 剩余数值<=忽略阈值（已擦干净）
            if (1.0f - ratio <= m_OmitPercentage)
            {
                // With the default threshold of 0.1, a ratio of 0.92 leaves 0.08, which counts as
                // done.
                if (m_IsOver == false)
                {
                    FishingYachtAct.Publish(new EventWashingConclusionData());
                    m_IsOver = true;
                }

                // Forced to full even though the ratio itself is below 1.
                this.cachedImage.fillAmount = 1.0f;

                return;
            }
            
            //存储有效数值
            var arg = 1.0f - m_OmitPercentage;
            // Stretches 0 to (1 - threshold) over the whole bar: with 0.1, a ratio of 0.45 gives
            // 0.45 / 0.9 = 0.5.
            var temp = ratio / arg;

            this.cachedImage.fillAmount = Mathf.Clamp01(temp);
        }

    }
}
