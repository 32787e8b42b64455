/*
 * Permanent transition mask. SwitchView, given an Action, fades the mask to opaque over 0.2 s and
 * runs the action while the screen is covered. It then fades back out over 0.2 s and closes.
 * Without data it does nothing beyond the base call.
 */
using AOT;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class BlinkMaskWindow : UIView
    {
        private BlinkMaskComponent component;
        private System.Action callback;

        public BlinkMaskWindow()
        {
            LoadViewPrefab("Common/BlinkMask.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            Permanent = true;
            component = new BlinkMaskComponent(Transform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            if (data != null)
            {
                // If data is not an Action, the callback is null, but the fade in and out still
                // runs.
                callback = data as System.Action;

                component.mask.DOFade(1, 0.2f).onComplete = () =>
                {
                    callback?.Invoke();
                    component.mask.DOFade(0, 0.2f).onComplete = () =>
                    {
                        Close();
                    };
                };
            }
        }
    }
}
