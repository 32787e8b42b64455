/*
 * Shows a waiting tip with caller-supplied text and an icon that fills in steps. The fill loop
 * starts in OnShow and is cleared in OnHide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class WaitTipView : UIView
    {
        private WaitTipComponent component;
        public WaitTipView() : base()
        {
            LoadViewPrefab("Common/WaitTip.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a string, or null.
            component.desc_txt.text = (string)data;
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new WaitTipComponent(Transform);
        }

        protected override void OnShow()
        {
            base.OnShow();
            Timer.Loop(0.1f, OnTimerIconImg);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(OnTimerIconImg);
        }

        private void OnTimerIconImg()
        {
            // From 0 the fill reaches exactly 1 after 8 ticks, since 0.125 is exact in binary. The
            // ninth tick resets it, so each cycle takes 0.9s.
            if (component.icon_img.fillAmount == 1)
            {
                component.icon_img.fillAmount = 0;
                return;
            }
            component.icon_img.fillAmount += 0.125f;
        }
    }
}
