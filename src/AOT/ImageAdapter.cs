/*
 * Scales a background RectTransform up uniformly so it covers its parent's area, or the screen
 * when it has no RectTransform parent, leaving no empty borders.
 */
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 背景图适配：按屏幕宽高比放大，使图片铺满屏幕不留边
    /// </summary>
    public static class ImageAdapter
    {
        public static void AdaptScreen(RectTransform rect)
        {
            if (rect == null || Screen.width <= 0 || Screen.height <= 0) return;
            Vector2 size = rect.rect.size;
            if (size.x <= 0 || size.y <= 0) return;
            RectTransform parent = rect.parent as RectTransform;
            Vector2 screen = parent != null ? parent.rect.size : new Vector2(Screen.width, Screen.height);
            // The larger ratio wins so both axes are covered. Example: a 750×1334 image in a
            // 1125×1334 area gets max(1.5, 1) = 1.5, which crops the height.
            float scale = Mathf.Max(screen.x / size.x, screen.y / size.y);
            // 只放大不缩小
            if (scale > 1f)
            {
                rect.localScale = new Vector3(scale, scale, 1f);
            }
        }

        public static void AdaptScreen(Component component)
        {
            if (component != null)
            {
                AdaptScreen(component.transform as RectTransform);
            }
        }
    }
}
