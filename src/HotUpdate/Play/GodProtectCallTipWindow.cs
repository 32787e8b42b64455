/*
 * Shows a short tip for the current god protect (its Id comes from
 * GodProtectAbsData.CurTogetherGodProtect), loading its background, icon and localized tip text
 * from the DB row each time the window is shown. Opening slides the background in from x = -500
 * and pops it and the text with scale tweens. Closing stretches the background, then squashes it
 * while sliding it back out. Each sequence is built on first use, kept alive and replayed with
 * Restart, and each one forces the other to its end before it starts. The base open or close hook
 * runs only when a sequence completes.
 */
using UnityEngine;
using AOT;
using UnityEngine.UI;
using DG.Tweening;

namespace HotUpdate.Play
{
	public class GodProtectCallTipWindow : Window
	{
		GodProtectCallTipComponent component;
		private Sequence openSequence;
		private Sequence closeSequence;
		private RectTransform bgRect;
		private Transform txtTrans;

        public GodProtectCallTipWindow()
		{
			LoadViewPrefab("GodProtect/GodProtectCallTip.prefab");
		}

		/// <summary>
		/// Both sequences are made with auto-kill off, so they are killed and cleared here before
		/// base teardown to keep them from outliving the window.
		/// </summary>
		public override bool Destroy()
		{
			if (openSequence != null)
			{
				openSequence.Kill();
				openSequence = null;
			}
			if (closeSequence != null)
			{
				closeSequence.Kill();
				closeSequence = null;
			}
			return base.Destroy();
		}

		protected override void OnInited()
		{
			base.OnInited();
			// The component has to exist before bgRect and txtTrans are cached, and OpenAnim and
			// CloseAnim depend on both cached references.
			component = new GodProtectCallTipComponent(Transform);
			this.bgRect = component.bg_Img.GetComponent<RectTransform>();
			this.txtTrans = component.txt_Img.transform;
		}

		protected override void OnShow()
		{
			base.OnShow();
			// The row is looked up again on every show, so the content follows whichever god
			// protect is current at that moment.
			var godProtect = DB.Get<GodProtectDB>(ManagedSingleton<GodProtectAbsData>.Ins.CurTogetherGodProtect.Id);
			LoadTex2d(UIAssetDefine.AtLoadGodProtect + godProtect.skillAppearBg, component.bg_Img, null, false);
			LoadTex2dAndSetNative(UIAssetDefine.AtLoadGodProtect + godProtect.skillAppearIcon, component.icon_Img, null, false);
			component.txt_Tip.text = Lang.Ins.DBGet(godProtect.skillAppearTip);
		}

		protected override void OnOpenAnim(System.Action onAnimEnd)
		{
			OpenAnim();
		}

		protected override void OnCloseAnim(System.Action onAnimEnd)
		{
			CloseAnim();
        }

		/// <summary>
		/// Sets the start pose for every play and replay: the background sits at x = -500 with its
		/// y kept, and the text is scaled to zero.
		/// </summary>
		private void OpenSequenceBeforeInit()
        {
			bgRect.anchoredPosition = new Vector2(-500, bgRect.anchoredPosition.y);
			txtTrans.localScale = Vector3.zero;
		}

		private void OpenAnim()
		{
			// Forces any running close sequence to its end so that two sequences never drive
			// bgRect at the same time.
			DoTweenUtil.Complete(closeSequence, false);
			if (openSequence == null)
			{
				OpenSequenceBeforeInit();
				// SetUpdate(true) makes the tweens run on unscaled time, so they still play when
				// Time.timeScale is 0. SetAutoKill(false) keeps the sequence for later Restart
				// calls.
				openSequence = DOTween.Sequence().SetUpdate(true).SetAutoKill(false);
				// Timeline: slide 0.3s, then scaleY 0.1s, then scaleY with scaleX 0.1s, then the
				// reset to one with the text grow for 0.2s (the longer joined tween sets the
				// length), then a text bounce of 0.05s + 0.05s, for a total of 0.8s.
				openSequence.Append(DOTween.To(() => new Vector2(-500, bgRect.anchoredPosition.y), v => bgRect.anchoredPosition = v, new Vector2(0, bgRect.anchoredPosition.y), 0.3f));
                openSequence.Append(bgRect.DOScaleY(0.8f, 0.1f));
                openSequence.Append(bgRect.DOScaleY(1.2f, 0.1f));
				openSequence.Join(bgRect.DOScaleX(0.8f, 0.1f));
				openSequence.Append(bgRect.DOScale(Vector3.one, 0.1f));
				openSequence.Join(txtTrans.DOScale(Vector3.one, 0.2f));
				openSequence.Append(txtTrans.DOScale(Vector3.one * 0.7f, 0.05f));
				openSequence.Append(txtTrans.DOScale(Vector3.one, 0.05f));
				openSequence.OnComplete(OnOpenAnimComplete);
			}
			else
			{
				// On reuse, the sequence is finished, the start pose is reapplied, the callback is
				// reattached and playback starts from time zero.
				DoTweenUtil.Complete(openSequence, false);
				OpenSequenceBeforeInit();
				openSequence.OnComplete(OnOpenAnimComplete);
				openSequence.Restart();
			}
		}

		void OnOpenAnimComplete()
		{
			base.OnOpenAnim(DoOpen);
		}

        private void CloseAnim()
        {
			// Close: scaleY to 1.2 over 0.1s, then scaleY to 0 while sliding to x = -500 over
			// 0.4s, about 0.5s in total.
			DoTweenUtil.Complete(openSequence, false);
            if (closeSequence == null)
            {
                closeSequence = DOTween.Sequence().SetUpdate(true).SetAutoKill(false);
				closeSequence.Append(bgRect.DOScaleY(1.2f, 0.1f));
				closeSequence.Append(bgRect.DOScaleY(0, 0.4f));
				closeSequence.Join(DOTween.To(() => new Vector2(0, bgRect.anchoredPosition.y), v => bgRect.anchoredPosition = v, new Vector2(-500, bgRect.anchoredPosition.y), 0.4f));
				closeSequence.OnComplete(OnCloseAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(closeSequence, false);
                closeSequence.OnComplete(OnCloseAnimComplete);
				closeSequence.Restart();
            }
        }

		void OnCloseAnimComplete()
        {
            base.OnCloseAnim(DoClose);
        }
    }

}
