/*
 * Prompt that lets the player collect a target unit, showing an item icon and tip text. SwitchView
 * passes a Data to SetPickInfo, which records the target, delay and texts. OnBtnPick raises
 * Events.Collect with the target; the button, AutoPick or the autoCollect flag can call it, and it
 * does nothing while a fill is running. StartPick swaps in the in-progress tip and drives
 * FillProgress until time reaches delay. OnUnRegister stops the timer, releases the effect and
 * drops the target. The time/delay pair is the shared gate: time below delay means a fill is in
 * progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using HotUpdate;
using HotUpdate.Play;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class PickIconView : UIView
    {
        public int guid { get; private set; }
        public UnitData target { get; private set; }
        public S3Button pickBtn { get; private set; }

        /// <summary>
        /// Counts up during a fill; once it equals or passes delay, clicks are accepted again.
        /// </summary>
        private float time;
        private float delay;
        private string pickTip;
        /// <summary>
        /// Guid copied from the target at setup; if the same UnitData object later reports a
        /// different Guid, OnBtnPick closes the view instead of collecting.
        /// </summary>
        private long targetGuid;
        private bool autoCollect;
        private PickIconComponent component;
        private Effect effect;
        private RectTransform txtRext;
        private RectTransform imgRect;
        private Text keyCodeText;
        private RectTransform keyCodeRect;

        public PickIconView() : base()
        {
            LoadViewPrefab("Pick/PickIcon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new PickIconComponent(Transform);
            component.pick_Ima.OnClickEvent = OnBtnPick;
            pickBtn = component.pick_Ima;
            txtRext = component.tip_Txt.GetComponent<RectTransform>();
            imgRect = component.pickTip_Img.gameObject.GetComponent<RectTransform>();

            // On PC only, the shortcut badge is shown and cached; keyCodeText and keyCodeRect stay
            // null elsewhere, so every use of them sits behind this same check.
            if (Device.IsPC)
            {
                var keyCodeTransform = component.pick_Ima.transform.Find("keyCodeItem/keyBg_Img");
                GameObjectUtil.SetActive(keyCodeTransform, true);
                keyCodeText = keyCodeTransform.Find("keyCode_Txt").GetComponent<Text>();
                keyCodeRect = keyCodeTransform.GetComponent<RectTransform>();
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            component.fill_Ima.fillAmount = 0;
            // One effect is taken per registration and released in OnUnRegister.
            effect = EffectModule.Ins.Take();
            effect.Parent = pickBtn.transform;
            effect.Position = pickBtn.transform.position;
            effect.Play(1147);

            if (Device.IsPC)
            {
                keyCodeText.text = GlobalModule.pickOrSkipShortcutKey;
                keyCodeText.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
                // The badge width follows the character count: a one-character key gives 1 * 7 +
                // 15 = 22, with height 20.
                keyCodeRect.sizeDelta = new Vector2(keyCodeText.text.Length * 7 + 15, 20);
            }
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Timer.Clear(FillProgress);
            // time = delay marks that no fill is running, so the next SetPickInfo skips its reset
            // and clicks are not blocked.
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

            // Any other data type is ignored and the earlier pick info stays in place.
            if (data != null && data is PickIconView.Data)
            {
                var dataInfo = data as PickIconView.Data;
                SetPickInfo(dataInfo.guid, dataInfo.target, dataInfo.autoCollect, dataInfo.delay, dataInfo.tip, dataInfo.pickTip, dataInfo.icon);
            }
        }

        private void SetPickInfo(int guid, UnitData target, bool autoCollect, float delay, string tip, string pickTip,string icon)
        {
            // This compares against the old delay, so it must run before the fields below are
            // overwritten.
            if (time < this.delay)//选择时手动点击 且在采集途中
            {
                Timer.Clear(FillProgress);
                time = delay;
                component.fill_Ima.fillAmount = 0;
            }
            this.guid = guid;
            this.target = target;
            // Setting time equal to delay makes the new target clickable at once; a fill starts
            // only through StartPick.
            this.delay = time = delay;
            this.pickTip = pickTip;
            this.autoCollect = autoCollect;
            component.tip_Txt.text = tip;
            // target is dereferenced here, so a null target throws a NullReferenceException.
            targetGuid = target.Guid;
            LoadTex2d("AtLoad/items/" + icon, component.icon_Ima);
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
            // Does nothing when auto collect is already on, so the automatic click fires at most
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
                component.tip_Txt.text = pickTip;
            }
            // Width matches the text width.
            imgRect.sizeDelta = new Vector2(txtRext.sizeDelta.x, imgRect.sizeDelta.y);
            // time = 0 blocks OnBtnPick until the fill finishes; with delay 0, time already equals
            // delay, no timer starts and clicks pass straight through.
            time = 0;
            if (delay > 0)
            {
                // FillProgress keeps running until it clears itself at a full fill.
                Timer.FrameLoop(2, FillProgress);
            }
        }

        private void OnBtnPick()
        {
            // Clicks during a fill are ignored.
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
            // Dividing by timeScale cancels its scaling of deltaTime; at timeScale 1 with 0.016 s
            // frames, each call adds 0.032.
            time += Time.deltaTime / Time.timeScale * 2;
            component.fill_Ima.fillAmount = time / delay;
            // A full fill means time has reached delay, which also reopens OnBtnPick.
            if (component.fill_Ima.fillAmount >= 1)
            {
                Timer.Clear(FillProgress);
            }
        }

        /// <summary>
        /// Payload for SwitchView; icon is appended to "AtLoad/items/" to load the item texture.
        /// </summary>
        public class Data
        {
            public int guid;
            public UnitData target;
            public bool autoCollect;
            public float delay;
            public string tip;
            public string pickTip;
            public string icon;
        }
    }
}
