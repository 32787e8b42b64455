/*
 * Drives a permanent main-screen widget that previews the next function reward. OnRegister ties
 * its entry to SystemOpener and watches three events that all call RefreshShow. Once the preview
 * system is opened, RefreshShow rebuilds the view through InitCom. InitCom fetches the info for
 * the next reward order, loads its icon and fits the description into one line by summing glyph
 * advances and cutting with an ellipsis. PlayUpTween and PlayDownTween slide the main area between
 * y 722 and y 390, each pausing the other's tween.
 */
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MainFunctionPreview : UIView
    {
        private MainFunctionPreviewComponent component;
        /// <summary>
        /// Design width of the description box, read once in OnInited before any refresh can widen
        /// the box; InitCom resets the box to it and measures against it.
        /// </summary>
        private float maxCharacterWidth;
        private Tweener upTweener;
        private Tweener downTweener;

        public MainFunctionPreview()
        {
            LoadViewPrefab("Main/MainFunctionPreview.prefab");
        }

        protected override void OnInited()
        {
            Permanent = true;
            component = new MainFunctionPreviewComponent(Transform);
            maxCharacterWidth = component.task_des_text.GetComponent<RectTransform>().sizeDelta.x;
            base.OnInited();
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshShow(SystemId.MAIN_FUNCTION_PREV);
        }
        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            SystemOpener.Ins.RegisterSystemEnter(SystemId.MAIN_FUNCTION_PREV, component.mTransform.gameObject); 
            EventModule.Ins.WatchEvent(EventId.System_Function_Open, RefreshShow);
            EventModule.Ins.WatchEvent(EventId.System_PrizeStatusGet, RefreshShow);
            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, RefreshShow);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            SystemOpener.Ins.ReleaseSystemEnter(SystemId.MAIN_FUNCTION_PREV);
            EventModule.Ins.RemoveEvent(EventId.System_Function_Open, RefreshShow);
            EventModule.Ins.RemoveEvent(EventId.System_PrizeStatusGet, RefreshShow);
            EventModule.Ins.RemoveEvent(EventId.Setting_LanguageSelected, RefreshShow);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            HDManager.Ins.RegisterHD(HDManager.GetHDID(SystemId.MAIN_FUNCTION_PREV), component.hd.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(SystemId.MAIN_FUNCTION_PREV));
        }

        /// <summary>
        /// Event payloads must be null or a boxed int. Null and the ids of other systems refresh at
        /// once, while this system's own id defers the refresh through a 0.001 s timer.
        /// </summary>
        private void RefreshShow(object data)
        {
            if (!SystemOpener.Ins.IsOpened(SystemId.MAIN_FUNCTION_PREV))
            {
                return;
            }

            if (data == null)
            {
                InitCom();
                return;
            }
            
            var systemId = (int)data;
            if (systemId != SystemId.MAIN_FUNCTION_PREV)
            {
                InitCom();
                return;
            }
            
            Timer.Once(0.001f, () =>
            {
                InitCom();
            });
        }

        private void InitCom()
        {
            ManagedSingleton<FunctionPreviewData>.Ins.CheckIsClose();
            var order = ManagedSingleton<FunctionPreviewData>.Ins.GetNextRewardOrder();
            var previewInfo = ManagedSingleton<FunctionPreviewData>.Ins.GetInfoByOrder(order);

            // With no info for the next order nothing is changed, so the previous icon and text
            // stay on screen.
            if (previewInfo == null)
            {
                return;
            }

            LoadTex2d(UIAssetDefine.AtLoadMainIcon + previewInfo.Db.icon, component.task_icon_img);
            var charWidth = 0f;
            var desStr = previewInfo.GetDetailDes();
            component.task_des_text.text = previewInfo.GetDetailDes();
            var textRect = component.task_des_text.GetComponent<RectTransform>();
            textRect.sizeDelta = new Vector2(maxCharacterWidth, textRect.sizeDelta.y);
            var font = component.task_des_text.font;
            // Glyphs are requested into the font texture first so GetCharacterInfo below returns
            // their advance for this size and style.
            font.RequestCharactersInTexture(desStr, component.task_des_text.fontSize,
                component.task_des_text.fontStyle);

            CharacterInfo character = new CharacterInfo();
            var charArr = desStr.ToCharArray();
            for (int i = 0; i < charArr.Length; i++)
            {
                font.GetCharacterInfo(charArr[i], out character, component.task_des_text.fontSize);
                charWidth += character.advance;

                // The cut happens at the first character whose running advance exceeds the width
                // less 5. With a width of 300 and 20-unit glyphs, index 14 brings the sum to 300 >
                // 295, so 14 characters are kept and the ellipsis is appended.
                if (charWidth > maxCharacterWidth - 5)
                {
                    if (i <= desStr.Length)
                    {
                        desStr = desStr.Substring(0, i);
                    }

                    desStr += "...";
                    // The box is widened by 40 from its design width when truncation happens;
                    // each refresh starts again from the design width.
                    textRect.sizeDelta += new Vector2(40, 0);
                    
                    break;
                }
            }
            
            component.task_des_text.text = desStr;
        }


        /// <summary>
        /// The first call builds the tween and later calls restart it. Auto-kill is off so the
        /// tween survives completion, and SetUpdate(true) runs it on unscaled time so time-scale
        /// changes do not affect it.
        /// </summary>
        public void PlayUpTween()
        {
            downTweener?.Pause();
            if (upTweener == null)
            {
                var rect = component.mainArea.transform as RectTransform;

                upTweener = DOTween
                    .To(() => rect.anchoredPosition, // 起始值
                        v => rect.anchoredPosition = v,
                        new Vector2(0, 722), 0.3f) // 目标值
                    .SetEase(AnimationCurveUtil.CustomAnimationCurve.windowPoppingCurve)
                    .SetAutoKill(false).SetUpdate(true);
            }
            else
            {
                upTweener.Restart(true);
            }
        }

        public void PlayDownTween()
        {
            // Pausing the rising tween first keeps the two tweens from driving anchoredPosition at
            // the same moment.
            upTweener?.Pause();
            if (downTweener == null)
            {
                var rect = component.mainArea.transform as RectTransform;

                downTweener = DOTween
                    .To(() => rect.anchoredPosition, // 起始值
                        v => rect.anchoredPosition = v,
                        new Vector2(0, 390), 0.3f) // 目标值
                    .SetEase(Ease.OutSine).SetAutoKill(false).SetUpdate(true);;
            }
            else
            {
                downTweener.Restart(true);
            }
        }
    }
}
