/*
 * Level-up banner. SwitchView hides every part and resets alpha and scale, cancels any pending
 * hide, and calls DoShow. DoShow writes the player's level and starts a chain: the description bar
 * stretches in, the side images swing, the level groups and effect appear, and 2 s later DoHide
 * shrinks the level parts, fades the bar and closes. SetShowState toggles canShow, which gates the
 * whole sequence. hideToken and hideSeq are shared by CancelHide and DoHide so that a re-show or a
 * hide discards stale timers and tweens.
 */
using AOT;
using DG.Tweening;
using UnityEngine;  
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CommonEffectTipView : UIView
    {

        private CommonEffectTipComponent component;
        /// <summary>
        /// When false, SwitchView returns right after the base call and nothing animates.
        /// </summary>
        private bool canShow; 
        /// <summary>
        /// CancelHide increments this value. DoHide captures it, and its delayed step runs only if
        /// the value is still the same.
        /// </summary>
        private int hideToken;
        /// <summary>
        /// Holds whichever hide stage is currently running, so CancelHide can kill it.
        /// </summary>
        private Sequence hideSeq;


        public CommonEffectTipView()
        {
            LoadViewPrefab("Common/CommonEffectTip.prefab");
        }
        protected override void OnInited()
        {
            this.canShow = true;  
            this.component = new CommonEffectTipComponent(this.Transform);
            GameObjectUtil.SetActive(this.component.lvBgGrp, false);
            GameObjectUtil.SetActive(this.component.desGrp, false);
            GameObjectUtil.SetActive(this.component.lvGrp, false);
            GameObjectUtil.SetActive( this.component.unfoldEffect, false);
        }
        protected override void OnRegister()
        { 
            base.OnRegister();
        }

        protected override void DoClose()
        {
            base.DoClose();

        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.desTxt.text= Singleton<Lang>.Ins.Get("已达到新的等级");
        }
        protected override void OnUnRegister()
        { 
            base.OnUnRegister();
    
        }

        protected override void OnHide()
        {
            base.OnHide();
            CancelHide();
        }

        private void CancelHide()
        {
            // Removes the 2 s DoHide call scheduled by PlayEffect. The 0.3 s lambda that DoHide
            // schedules cannot be cleared by reference, so the token bump below invalidates it
            // instead.
            Timer.Clear(DoHide);
            hideToken++;
            if (hideSeq != null)
            {
                hideSeq.Kill();
                hideSeq = null;
            }
        }


        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (!canShow)
            {
                return;
            }
            // A previous hide faded and shrank these parts, so alpha and scale are tweened back to
            // 1 before the parts are deactivated and replayed.
            this.component.desTxt.DOFade(1, 0.1f);
            this.component.desGrp.DOFade(1, 0.1f);
            this.component.lvBgGrp.transform.DOScale(1, 0.1f);
            this.component.lvGrp.transform.DOScale(1, 0.1f);
            this.component.unfoldEffect.transform.DOScale( 1, 0.1f);
            GameObjectUtil.SetActive(component.lvBgGrp, false);
            GameObjectUtil.SetActive(component.desGrp, false);
            GameObjectUtil.SetActive(component.lvGrp, false);
            GameObjectUtil.SetActive(component.unfoldEffect, false);

            // Cancelling here stops a hide left over from the previous show from closing this one.
            CancelHide();
            this.DoShow();  

        }

        public void SetShowState(bool canShow)
        {  
            this.canShow = canShow;
        }


        public void DoShow()
        {
            var lv = GlobalModule.SelfData.level.ToString();
            this.component.lvTxt.text = lv;
            this.component.lvTxtShadow.text = lv;
            this.OnShowDesGrp();
             
        }

        void OnShowDesGrp()
        { 
            Transform trans = this.component.desGrp.transform;

            RectTransform rect = this.component.desGrp.GetComponent<RectTransform>();  

            Color startColor = new Color(1, 1, 1, 0);
            Color endColor = new Color(1, 1, 1, 1);  
            rect.GetComponent<Image>().color = startColor;

            // The bar's width goes 0, then 1.3, then 1, overshooting before it settles, while its
            // alpha rises from 0. The steps are 0.15 + 0.05 + 0.15 + 0.05, so OnComplete fires
            // after 0.4 s.
            Vector3 minScale = new Vector3(0, 1, 1);
            Vector3 maxScale = new Vector3(1.3f, 1, 1);
            trans.localScale = minScale;

            GameObjectUtil.SetActive(this.component.desGrp, true);

            Sequence s = DOTween.Sequence();
            // Join starts each tween together with the preceding Append, so color and scale change
            // in step.
            s.Append( DOTween.To(() => startColor, c => rect.GetComponent<Image>().color = c, endColor, 0.15f).SetEase(Ease.InCirc))
            .Join(DOTween.To(() => minScale, v => trans.localScale = v, maxScale, 0.15f).SetEase(Ease.InCirc))
            .AppendInterval(0.05f)
            .Append(DOTween.To(() => maxScale, v => trans.localScale = v, Vector3.one, 0.15f).SetEase(Ease.InCirc))
            .Join(DOTween.To(() => endColor, c => rect.GetComponent<Image>().color = c, Color.white, 0.15f).SetEase(Ease.InCirc))
            .AppendInterval(0.05f)
            .OnComplete(() => {
                GameObjectUtil.SetActive(this.component.unfoldEffect, true);
                // The left image swings from -37 to 5 degrees and the right one from 37 to -5, and
                // both then tween toward Vector3.one, which is (1,1,1) in Euler angles.
                this.OnShowUnfoldEffect(component.leftImg, -37, 5);
                this.OnShowUnfoldEffect(component.rightImg, 37, -5);
                GameObjectUtil.SetActive(this.component.lvBgGrp, true);
                GameObjectUtil.SetActive(this.component.lvGrp, true);
                this.PlayEffect();
            })
            .Play()
            .SetAutoKill(true);

        }

        void OnShowUnfoldEffect(Image Img,float maxZ,float minZ)
        {  
            Transform trans = Img.transform;
            trans.eulerAngles = new Vector3(0, 0, maxZ);
            RectTransform rect = Img.GetComponent<RectTransform>();
            
            GameObjectUtil.SetActive(Img, true);

            Vector3 max = new Vector3(0, 0, maxZ); 
            Vector3 min = new Vector3(0, 0, minZ);
            Vector3 normal = Vector3.one;

            Sequence s = DOTween.Sequence();
            s.Append(DOTween.To(() => max, v => trans.eulerAngles = v, min, 0.15f).SetEase(Ease.InCirc))
            .Append(DOTween.To(() => min, v => trans.eulerAngles = v, normal, 0.15f).SetEase(Ease.InCirc))
            .Play()
            .SetAutoKill(true);
        }

        public void PlayEffect()
        {
            EffectUtils.PlayEffect(2100034, this.component.effectContainer.transform,
                this.component.effectContainer.transform.position);
            // The hide begins 2 s after the effect starts.
            Timer.Once(2f, DoHide);
        }


        public void DoHide()
        {
            // Captures the current token so that a CancelHide during the 0.3 s delay makes the
            // delayed step return.
            int token = hideToken;
            Timer.Once(0.3f, () =>
            {
                if (token != hideToken)
                {
                    return;
                }
                Sequence s = DOTween.Sequence();
                // Stored so that CancelHide can kill the shrink stage.
                hideSeq = s;
                s.Append(this.component.lvBgGrp.transform.DOScale(0, 0.2f).SetEase(Ease.InBack))
                .Join(this.component.lvGrp.transform.DOScale(0, 0.2f).SetEase(Ease.InBack))
                .Join(this.component.unfoldEffect.transform.DOScale(0, 0.2f).SetEase(Ease.InBack))
                .AppendInterval(0.1f)
                .OnComplete(() =>
                {
                    Sequence fade = DOTween.Sequence();
                    // Updated again so that CancelHide can also kill the fade stage.
                    hideSeq = fade;
                    // The bar fades over 1 s while the text fades over 0.5 s. Close runs after 1.1
                    // s, about 3.7 s after PlayEffect started.
                    fade.Append(this.component.desGrp.DOFade(0, 1f))
                    .Join(this.component.desTxt.DOFade(0, 0.5f))
                    .AppendInterval(0.1f)
                    .OnComplete(() =>
                    {
                        Close();
                    })
                    .Play()
                    .SetAutoKill(true);
                })
                .Play()
                .SetAutoKill(true);

            });
        }
    }
}
