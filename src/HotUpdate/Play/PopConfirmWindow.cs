/*
 * Shows a reusable confirm dialog configured by a Data object passed to SwitchView. SetShow fills
 * the texts, toggles the OK and close buttons and stores the OK and cancel callbacks. A positive
 * cancelTime starts a one-second timer that counts down on the cancel button and takes the cancel
 * path at zero. The OK and cancel buttons close the window before invoking their stored callback,
 * and OnUnRegister stops the timer and drops both callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class PopConfirmWindow : DoWindow
    {
        /// <summary>
        /// Dialog settings: Simple hides the OK button, Double shows it, and a cancelTime of zero
        /// or less disables the countdown.
        /// </summary>
        public class Data
        {
            public PopType popType;
            public string title;
            public string des;
            public Action okAC;
            public Action cancelAC;
            /// <summary>
            /// Composite format with a {0} slot for the remaining seconds, written to the cancel
            /// button on each tick.
            /// </summary>
            public string cancelTimeFormat;
            public string confirmTxt = "确定";
            public string cancelTxt = "取消";
            public bool closeBtn = true;
            public int cancelTime = -1;
        }

        PopConfirmComponent component;
        //ok按钮回调
        Action ok;
        //cancel按钮回调
        Action cancel;
        /// <summary>
        /// bg的RectTransform
        /// </summary>
        RectTransform rect;
        
        /// <summary>
        /// Seconds left in the countdown, decremented once per OnTimer call.
        /// </summary>
        int timerNumber;
        string timeformat;

        public PopConfirmWindow()
        {
            LoadViewPrefab("PopWindows/PopConfirm.prefab");
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Data win = data as Data;
                SetShow(win.popType, win.des, win.okAC, win.cancelAC, win.title, win.confirmTxt, win.cancelTxt, win.closeBtn);
                if (win.cancelTime > 0)
                {
                    timerNumber = win.cancelTime;
                    timeformat = win.cancelTimeFormat;
                    // The loop is cleared in OnUnRegister, so closing the window stops the
                    // countdown.
                    Timer.Loop(1, OnTimer);
                }
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // rect is assigned in OnInited, so this relies on OnInited having run before the areas
            // are collected.
            areas.Add(AreaType.PopArea, rect);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new PopConfirmComponent(Transform);
            rect = component.contentPanel.GetComponent<RectTransform>();
            InitBtnsEvent();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            //每次显示界面，重新设置bg位置，重要，因为唯一使用PopConfirmWindow的gameobject有该界面隐藏是不会关闭
            //所以再次使用时，bg的位置会移动，所以每次使用后设置原位
            RectTransform.anchoredPosition = Vector2.zero;
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Timer.Clear(OnTimer);
            cancel = null;
            ok = null;
        }

        void SetShow(PopType popType, string des, Action okAC, Action cancelAC, string title = "提示", string confirmTxt = "确定", string cancelTxt = "取消", bool closeBtn = true)
        {
            switch (popType)
            {
                case PopType.Simple:
                    GameObjectUtil.SetActive(component.ok_Btn.gameObject, false);
                    break;
                case PopType.Double:
                    GameObjectUtil.SetActive(component.ok_Btn.gameObject, true);
                    break;
            }
            component.text.text = des;
            component.name_Txt.text = Lang.Ins.Get(title);
            component.Ok_BtnTextT.text = Lang.Ins.Get(confirmTxt);
            component.Cancel_BtnTextT.text = Lang.Ins.Get(cancelTxt);
            ok = okAC;
            cancel = cancelAC;
            GameObjectUtil.SetActive(component.close_Btn, closeBtn);
        }

        void SetBGSize(int wigth, int hight, float lineSpace = 1.5f)
        {
            rect.sizeDelta = new Vector2(wigth, hight);
            component.text.lineSpacing = lineSpace;
        }

        void OnTimer()
        {
            // With cancelTime 3, the button shows 2, then 1, and at 0 the cancel callback runs
            // through OnBtnCancel.
            timerNumber -= 1;
            if (timerNumber == 0)
            {
                OnBtnCancel();
            }
            component.Cancel_BtnTextT.text = string.Format(timeformat, timerNumber);
        }

        void SetCancelTimer(int time, string nameformat)
        {

        }


        void InitBtnsEvent()
        {
            component.ok_Btn.OnClickEvent = OnBtnOK;
            component.cancel_Btn.OnClickEvent = OnBtnCancel;
            component.close_Btn.OnClickEvent = Close;
        }

        void OnBtnOK()
        {
            // The callback is copied first because OnUnRegister nulls ok; if Close leads there,
            // the local copy still runs.
            var temp = ok;
            Close();
            temp?.Invoke();
        }

        void OnBtnCancel()
        {
            var temp = cancel;
            Close();
            temp?.Invoke();
        }
    }
}
