/*
 * Coroutine helpers that ease a RectTransform's position, size or scale, an Image's alpha, or a
 * plain float toward a target. Most move a fraction `speed` of the remaining gap each frame with
 * Lerp and snap to the target once inside a stop threshold. Mathf.Lerp clamps its fraction, so a
 * speed of 1 or more finishes in one step, and a speed of 0 or less never closes the gap, so the
 * loop does not end. Steps are spaced by WaitForEndOfFrame, and callers run them with
 * StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    public static class SpringAnim
    {
        /// <summary>
        /// Default stop threshold as a fraction of the starting gap, here 5%.
        /// </summary>
        private const float MIN = 0.05f;

        /// <summary>
        /// Unlike the Lerp helpers, this jumps to fromx and then moves a fixed `speed` units per
        /// frame. Example: 0 to 100 with speed 10 has threshold 5 and reaches 100 after 10 steps.
        /// </summary>
        public static IEnumerator MovePosX(RectTransform r, float fromx, float desx, float speed, float min = -1)
        {
            r.anchoredPosition = new Vector2(fromx, r.anchoredPosition.y);
            if (min < 0)
            {
                // When fromx equals desx the threshold is 0 and the loop is skipped.
                min = Mathf.Abs(r.anchoredPosition.x - desx) * MIN;
            }

            while (Mathf.Abs(r.anchoredPosition.x - desx) > min)
            {
                r.anchoredPosition = new Vector2(Mathf.MoveTowards(r.anchoredPosition.x, desx,speed),
                    r.anchoredPosition.y);
                yield return new WaitForEndOfFrame();
            }

            r.anchoredPosition = new Vector2(desx, r.anchoredPosition.y);
        }

        public static IEnumerator MovePosY(RectTransform r, float desy, float speed, float min = -1)
        {
            if (min < 0)
            {
                min = Mathf.Abs(r.anchoredPosition.y - desy) * MIN;
            }

            while (Mathf.Abs(r.anchoredPosition.y - desy) > min)
            {
                r.anchoredPosition = new Vector2(r.anchoredPosition.x,
                    Mathf.Lerp(r.anchoredPosition.y, desy, speed));
                yield return new WaitForEndOfFrame();
            }

            r.anchoredPosition = new Vector2(r.anchoredPosition.x, desy);
        }

        public static IEnumerator MovePos(RectTransform rect, Vector2 despos, float speed)
        {
            // Stops within 1% of the starting distance, clamped to between 0.001 and 10.
            var minlen = Vector2.Distance(rect.anchoredPosition, despos) * 0.01f;
            minlen = Mathf.Clamp(minlen, 0.001f, 10);

            while (Vector2.Distance(rect.anchoredPosition, despos) > minlen)
            {
                yield return new WaitForEndOfFrame();
                rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, despos, speed);
            }

            rect.anchoredPosition = despos;
        }
        
        /// <summary>
        /// The gap shrinks by the factor (1 - speed) each frame. Example: 0.7 to 1 at speed 0.2
        /// gives threshold 0.015 and values 0.76, 0.808 and so on, reaching the threshold after 14
        /// steps. Then update receives exactly `to` and completed runs.
        /// </summary>
        public static IEnumerator MoveFloat(float from, float to, float speed, Action<float> update, Action completed = null)
        {
            var minlen = Mathf.Abs(from - to) * MIN;
            minlen = Mathf.Clamp(minlen, 0.001f, 10);
            
            while (Mathf.Abs(from - to) > minlen)
            {
                yield return new WaitForEndOfFrame();
                from = Mathf.Lerp(from, to, speed);
                update(from);
            }
            update(to);
            completed?.Invoke();
        }

        public static IEnumerator ChangeSizeY(RectTransform r, float desy, float speed)
        {
            // Uses a fixed 3-unit threshold rather than a fraction.
            while (Mathf.Abs(r.sizeDelta.y - desy) > 3f)
            {
                r.sizeDelta = new Vector2(r.sizeDelta.x,
                    Mathf.Lerp(r.sizeDelta.y, desy, speed));
                yield return new WaitForEndOfFrame();
            }

            r.sizeDelta = new Vector2(r.sizeDelta.x, desy);
        }

        public static IEnumerator ChangeSize(RectTransform r, Vector2 desSize, float speed)
        {
            // If the size already equals the target, the threshold is 0 and the loop is skipped.
            float min = Vector2.Distance(r.sizeDelta, desSize) * MIN;
            while (Vector2.Distance(r.sizeDelta, desSize) > min)
            {
                r.sizeDelta = Vector2.Lerp(r.sizeDelta, desSize, speed);
                yield return new WaitForEndOfFrame();
            }

            r.sizeDelta = desSize;
        }

        public static IEnumerator ScaleSize(RectTransform r, float fromP, float toP, float speed)
        {
            float scale = fromP;
            // Sizes are multiples of the size captured at start. The final size uses the last
            // eased scale, which is within 0.01 of toP rather than exactly toP.
            Vector2 orgsize = r.sizeDelta;
            r.sizeDelta = orgsize * fromP;
            while (Mathf.Abs(scale - toP) > 0.01f)
            {
                yield return new WaitForEndOfFrame();

                scale = Mathf.Lerp(scale, toP, speed);
                r.sizeDelta = orgsize * scale;
            }

            r.sizeDelta = orgsize * scale;
        }

        public static IEnumerator Scale(RectTransform r, float fromP, float toP, float speed)
        {
            float scale = fromP;
            while (Mathf.Abs(scale - toP) > 0.01f)
            {
                // Stops quietly if the RectTransform was destroyed mid-animation.
                if (r == null)
                {
                    yield break;
                }

                // The scale is applied before easing, so the first frame shows fromP itself.
                r.transform.localScale = Vector3.one * scale;
                scale = Mathf.Lerp(scale, toP, speed);
                yield return new WaitForEndOfFrame();
            }

            if (r == null)
            {
                yield break;
            }

            r.transform.localScale = toP * Vector3.one;
        }

        public static IEnumerator ScaleY(RectTransform r, float fromP, float toP, float speed)
        {
            float scale = fromP;
            while (Mathf.Abs(scale - toP) > 0.01f)
            {
                r.transform.localScale = new Vector3(1, scale, 1);
                scale = Mathf.Lerp(scale, toP, speed);
                yield return new WaitForEndOfFrame();
            }

            r.transform.localScale = new Vector3(1, toP, 1);
        }

        public static IEnumerator ChangAlpha(Image img, float desA, float speed)
        {
            // RGB is captured once at the start; only alpha changes, and it snaps to desA within
            // 0.03.
            float r = img.color.r, g = img.color.g, b = img.color.b;
            while (Mathf.Abs(img.color.a - desA) > 0.03f)
            {
                yield return new WaitForEndOfFrame();
                img.color = new Color(r, g, b, Mathf.Lerp(img.color.a, desA, speed));
            }

            img.color = new Color(r, g, b, desA);
        }
    }
}
