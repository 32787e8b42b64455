/*
 * Confirmation popup with a countdown that fires an action when it runs out. SwitchView stores a
 * Data, and Refresh then picks which buttons are visible from popType, sets the texts and starts a
 * one-second loop timer from data.second. When the count reaches zero, countDownAC runs and the
 * window closes. Cancel and confirm each run their own action before closing, and the close button
 * only closes. OnHide clears the timer, so a hidden window stops counting.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;

namespace HotUpdate.Play
{
    public class PopWithCountDownWindow: DoWindow
    {
        private PopWithCountDownComponent component;
        
        /// <summary>
        /// Set by SwitchView and read by every handler. Refresh dereferences it, so the data passed
        /// in must be a Data.
        /// </summary>
        private Data data;
        private int countDownTime;
        
        public PopWithCountDownWindow()
        {
            LoadViewPrefab("PopWindows/PopWithCountDown.prefab");
        }
        
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            this.data = data as Data;
            
            Refresh();
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.di_img.GetComponent<RectTransform>());
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            component = new PopWithCountDownComponent(Transform);
            BindBtn();
        }
        
        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(OnTimerCountDown);
        }

        /****************             Methods             ****************/
        
        private void Refresh()
        {
            
            // Only Simple and Double are handled; any other popType keeps the button visibility
            // from the last showing.
            switch (data.popType)
            {
                case PopType.Simple:
                    // Simple shows exactly one button: confirm when no cancel text is given,
                    // otherwise cancel alone.
                    if (string.IsNullOrEmpty(data.cancelBtn))
                    {
                        //隐藏按钮
                        GameObjectUtil.SetActive(component.cancel_btn, false);
                        GameObjectUtil.SetActive(component.confirm_btn, true);
                        
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.cancel_btn, true);
                        GameObjectUtil.SetActive(component.confirm_btn, false);
                    }
                    
                    break;
                case PopType.Double:
                    
                    GameObjectUtil.SetActive(component.cancel_btn, true);
                    GameObjectUtil.SetActive(component.confirm_btn, true);
                    
                    break;
            }

            // Title and button labels go through Lang, but content is shown as given.
            component.title_txt.text = Lang.Ins.Get(data.title);
            component.content_txt.text = data.content;
            component.cancel_txt.text = Lang.Ins.Get(data.cancelBtn);
            component.confirm_txt.text = Lang.Ins.Get(data.confirmBtn);
            GameObjectUtil.SetActive(component.close_btn, data.showCloseBtn);
            
            CountDown();
            
            
        }

        private void CountDown()
        {
            // Clears any earlier loop first, so a repeated SwitchView does not run two timers at
            // once.
            Timer.Clear(OnTimerCountDown);
            countDownTime = data.second;
            // Shows the starting value right away. With second = 5, the text reads 5, then 4
            // through 0 on the following ticks.
            component.time_txt.text =string.Format(data.countDownFormat, countDownTime);
            Timer.Loop(1, OnTimerCountDown);
        }

        private void OnTimerCountDown()
        {
            countDownTime--;
            component.time_txt.text = string.Format(data.countDownFormat, countDownTime);
            // When 0 is reached (five ticks after a start of 5), the action runs before Close.
            if (countDownTime == 0)
            {
                data.countDownAC?.Invoke();
                Close();
                return;
            }
            
        }
        private void BindBtn()
        {
            component.close_btn.OnClickEvent = Close;
            component.cancel_btn.OnClickEvent = OnBtnCancel;
            component.confirm_btn.OnClickEvent = OnBtnConfirm;
        }
        
        private void OnBtnCancel()
        {
            data.cancelAC?.Invoke();
            Close();
        }
        
        private void OnBtnConfirm()
        {
            data.confirmAC?.Invoke();
            Close();
        }

        /****************             Class             ****************/

        public class Data
        {
            public PopType popType; //弹窗类型
            public string title; 
            public string content; 
            
            public string  countDownFormat; //倒计时格式
            public  int second; //倒计时时间
            public Action countDownAC;
            
            public bool showCloseBtn; //显示关闭按钮
            public string cancelBtn; //取消按钮文本
            public Action cancelAC;

            public string confirmBtn; //确定按钮文本
            public Action confirmAC;
        }
    }
}
