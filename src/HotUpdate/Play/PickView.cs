/*
 * Prompt that lets the player collect a target unit, showing tip text on a fill button. SwitchView
 * passes a Data to SetPickInfo, which records the target, delay and texts. OnBtnPick raises
 * Events.Collect with the target; the button, AutoPick or the autoCollect flag can call it, and it
 * does nothing while a fill is running. StartPick shows the in-progress tip and runs FillProgress
 * until time reaches delay. OnUnRegister stops the timer, releases the effect and drops the
 * target; time below delay is the shared sign of a fill in progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class PickView : UIView
    {
        public int guid { get; private set; }
        public UnitData target { get; private set; }
        public S3Button pickBtn { get; private set; }

        /// <summary>
        /// Counts up during a fill; once it equals or passes delay, clicks go through.
        /// </summary>
        private float time;
        private float delay;
        private string pickTip;
        /// <summary>
        /// Guid copied from the target at setup; if the same UnitData object later reports another
        /// Guid, OnBtnPick closes the view instead of collecting.
        /// </summary>
        private long targetGuid;
        private bool autoCollect;
        private PickComponent component;
        private Effect effect;
        private RectTransform txtRext;
        private RectTransform imgRect;
        private Text keyCodeText;
        private RectTransform keyCodeRect;

        public PickView() : base()
        {
            LoadViewPrefab("Pick/Pick.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new PickComponent(Transform);
            pickBtn = component.pick_Btn;
            pickBtn.OnClickEvent = OnBtnPick;
            txtRext = component.pick_Txt.GetComponent<RectTransform>();
            imgRect = component.pickBg_Ima.gameObject.GetComponent<RectTransform>();

            // On PC only, the shortcut badge is shown and cached; on other devices these fields
            // stay null, so every use of them repeats this check.
            if (Device.IsPC)
            {
                var keyCodeTransform = pickBtn.transform.Find("keyCodeItem/keyBg_Img");
                GameObjectUtil.SetActive(keyCodeTransform, true);
                keyCodeText = keyCodeTransform.Find("keyCode_Txt").GetComponent<Text>();
                keyCodeRect = keyCodeTransform.GetComponent<RectTransform>();
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            component.fill_Ima.fillAmount = 0;
            // One effect per registration, released again in OnUnRegister.
            effect = EffectModule.Ins.Take();
            effect.Parent = component.pick_Btn.transform;
            effect.Position = component.pick_Btn.transform.position;
            effect.Play(1147);

            if (Device.IsPC)
            {
                keyCodeText.text = GlobalModule.pickOrSkipShortcutKey;
                keyCodeText.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
                // The width grows with the key's length: a three-character key gives 3 * 7 + 15 =
                // 36, with height 20.
                keyCodeRect.sizeDelta = new Vector2(keyCodeText.text.Length * 7 + 15, 20);
            }
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Timer.Clear(FillProgress);
            // Marks that no fill is running, so the next SetPickInfo skips its reset and clicks
            // are not blocked.
            time = delay;

            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
            target = null;
            pickTip = string.Empty;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Other data types are ignored and the current pick info stays in place.
            if(data != null && data is PickView.Data)
            {
                var dataInfo = data as PickView.Data;
                SetPickInfo(dataInfo.guid,dataInfo.target,dataInfo.autoCollect,dataInfo.delay,dataInfo.tip,dataInfo.pickTip);
            }
        }

        private void SetPickInfo(int guid, UnitData target, bool autoCollect,float delay,string tip,string pickTip)
        {
            // This check reads the old delay, so it must come before the fields are overwritten.
            if (time < this.delay)//选择时手动点击 且在采集途中
            {
                Timer.Clear(FillProgress);
                time = delay;
                component.fill_Ima.fillAmount = 0;
            }
            this.guid = guid;
            this.target = target;
            // time equal to delay leaves the new target clickable at once; filling begins only in
            // StartPick.
            this.delay = time = delay;
            this.pickTip = pickTip;
            this.autoCollect = autoCollect;
            component.pick_Txt.text = tip;
            // A null target throws a NullReferenceException here.
            targetGuid = target.Guid;

            if (autoCollect)
            {
                OnBtnPick();
            }
        }

        /// <summary>
        /// 外部自动触发点击
        /// </summary>
        public void AutoPick()
        {
            // When auto collect is already set, the click has already fired, so this runs at most
            // once per setup.
            if (!autoCollect)
            {
                autoCollect = true;
                OnBtnPick();
            }
        }

        /// <summary>
        /// 开始采集
        /// </summary>
        public void StartPick()
        {
            if (!string.IsNullOrEmpty(pickTip))
            {
                component.pick_Txt.text = pickTip;
            }
            // Background width follows the text width.
            imgRect.sizeDelta = new Vector2(txtRext.sizeDelta.x, imgRect.sizeDelta.y);
            // Resetting time blocks OnBtnPick until the fill completes; with delay 0 no timer
            // starts and time already equals delay.
            time = 0;
            if (delay > 0)
            {
                // FillProgress repeats until it clears itself at a full fill.
                Timer.FrameLoop(2, FillProgress);
            }
        }

        private void OnBtnPick()
        {
            // Clicks while filling are ignored.
            if (time < delay)
            {
                return;
            }
            if (targetGuid != target.Guid)
            {
                Close();
                return;
            }
            EventModule.Ins.TriggerEvent(Events.Collect, null, target);
        }

        private void FillProgress()
        {
            // deltaTime divided by timeScale gives unscaled frame time; at timeScale 0.5 with
            // deltaTime 0.008, each call still adds 0.032.
            time += Time.deltaTime / Time.timeScale * 2;
            component.fill_Ima.fillAmount = time / delay;
            // At a full fill, time has reached delay and OnBtnPick accepts clicks again.
            if(component.fill_Ima.fillAmount >= 1)
            {
                Timer.Clear(FillProgress);
            }
        }

        public class Data
        {
            public int guid;
            public UnitData target;
            public bool autoCollect;
            public float delay;
            public string tip;
            public string pickTip;
        }
    }
}
