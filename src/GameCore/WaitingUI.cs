/*
 * Spinning wait indicator with a timeout. Update rotates the object around Z with unscaled time,
 * so it keeps turning while Time.timeScale is zero, and counts the timer down. When the timer runs
 * out, OnTimeOut is raised once per arming.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace GameCore
{
    public class WaitingUI : MonoBehaviour
    {
        public float Speed = 200f;
        //超时事件
        public Action OnTimeOut;

        private float _timer;
        private float _rotZ;
        /// <summary>
        /// Keeps OnTimeOut to a single call until Trigger or a positive Show re-arms it.
        /// </summary>
        private bool _isTimeOutTriggered;

        /// <summary>
        /// Each enable re-arms a 10-second timeout, overwriting any Show made while inactive.
        /// </summary>
        void OnEnable()
        {
            Trigger();
        }

        private void Update()
        {
            if (_timer > 0)
            {
                _timer -= Time.unscaledDeltaTime;
            }
            else if (!_isTimeOutTriggered)
            {
                _isTimeOutTriggered = true;
                OnTimeOut?.Invoke();
            }

            _rotZ -= Time.unscaledDeltaTime * Speed;
            transform.rotation = Quaternion.Euler(0, 0, _rotZ);
        }

        void Trigger()
        {
            _timer = 10f;
            _isTimeOutTriggered = false;
        }
        
        /// <summary>
        /// Only changes the remaining seconds. If the timeout already fired, it will not fire
        /// again.
        /// </summary>
        public void ResetTimeout(float time_out)
        {
            _timer = time_out;
        }
        
        /// <summary>
        /// The value is in milliseconds, so 1500 gives 1.5 seconds. Zero or negative marks the
        /// timeout as already fired, so no callback comes.
        /// </summary>
        public void Show(int time_out_ms)
        {
            if (time_out_ms > 0)
            {
                _timer = time_out_ms * 0.001f;
                _isTimeOutTriggered = false;
            }
            else
            {
                _timer = time_out_ms;
                _isTimeOutTriggered = true;
            }
        }
    }
}
