/*
 * Static helpers that run UI movement, scale and fade coroutines on Bootstraps.Ins. Each one
 * awaits a SpringAnim routine and then invokes an optional completion callback.
 */
using System;
using System.Collections;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class UIAnim
    {
        public static void MoveY(RectTransform t, float starty, float endy, Action end)
        {
            Bootstraps.Ins.StartCoroutine(MoveYProc(t, starty, endy, end));
        }
        /// <summary>
        /// The callback runs only after the 0.45 s spring move to endy has finished.
        /// </summary>
        private static IEnumerator MoveYProc(RectTransform t, float starty, float endy, Action end = null)
        {
            yield return SpringAnim.MovePosY(t, endy, 0.45f);
            end?.Invoke();
        }
        
        /// <summary>
        /// DoRightToLeft slides from x=375 to 0, and DoLeftToRight slides from the current x to 375
        /// * 2 = 750.
        /// </summary>
        private static readonly int screenHalfWidth = 375;

        public static void MoveX(Transform t, float startx, float endx, Action end)
        {
            Bootstraps.Ins.StartCoroutine(MovexProc(t, startx, endx, end));
        }
        /// <summary>
        /// The transform must be a RectTransform, because the cast throws otherwise.
        /// </summary>
        private static IEnumerator MovexProc(Transform t, float startx, float endx, Action end = null)
        {
            yield return SpringAnim.MovePosX((RectTransform) t, startx, endx, 50);
            end?.Invoke();
        }

        public static void DoRightToLeft(Transform t, Action end = null)
        {
            Bootstraps.Ins.StartCoroutine(DoRightToLeftP(t, end));
        }

        public static void DoLeftToRight(Transform t, Action end = null)
        {
            Bootstraps.Ins.StartCoroutine(DoLeftToRightp(t, end));
        }

        private static IEnumerator DoLeftToRightp(Transform t, Action end = null)
        {
            var r = (RectTransform) t;
            // This starts from the current anchored x, so a partly moved panel continues from
            // where it is.
            yield return SpringAnim.MovePosX(r, r.anchoredPosition.x, screenHalfWidth * 2, 50);
            end?.Invoke();
        }

        private static IEnumerator DoRightToLeftP(Transform t, Action end = null)
        {
            // The start x is fixed at 375 rather than read from the transform.
            yield return SpringAnim.MovePosX((RectTransform) t, screenHalfWidth, 0, 50);
            end?.Invoke();
        }

        public static void PopSize(Transform t, Action end = null)
        {
            Bootstraps.Ins.StartCoroutine(PopSizeProc(t, end));
        }

        public static void PopAlpha(CanvasGroup canvas, float from, float to, Action end = null, float speed = 0.4f)
        {
            // Each value SpringAnim produces is written straight into canvas.alpha, and speed is
            // passed as its third argument.
            Bootstraps.Ins.StartCoroutine(SpringAnim.MoveFloat(from, to, speed, (f) => { canvas.alpha = f; }, end));
        }

        private static IEnumerator PopSizeProc(Transform t, Action end = null)
        {
            var r = (RectTransform) t;
            // The scale grows from 0.85 to 1.1 over 0.6, then settles from 1.1 to 1 over 0.5. The
            // callback fires only after both steps.
            yield return SpringAnim.Scale(r, 0.85f, 1.1f, 0.6f);
            yield return SpringAnim.Scale(r, 1.1f, 1f, 0.5f);
            end?.Invoke();
        }
    }
}
