/*
 * Builds object pools of UI elements cloned from templates for use inside emoji text. Initialize
 * must run before anything is taken: it stores the hidden parent node and the icon and link
 * templates, then creates IconPool and LinkPool with create, destroy, take and restore callbacks.
 * Objects handed out are renamed "outEmo". Objects given back are renamed "inpoolEmo" and moved
 * under the hidden node, and icons also raise releaseIconCallBack with their Image and tag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// EmojText模板
    /// </summary>
    public class EmojiTemplate
    {
        private static GameObject icon; // 图标模板
        private static GameObject emoji; // 动画纹理模板
        private static GameObject link; // 文本链接模板
        private static GameObject btn; // 按键模板
        /// <summary>
        /// Idle pooled objects are parented here with SetParent(hide, false), so they keep their
        /// local position, rotation and scale rather than their world ones.
        /// </summary>
        private static Transform hide; // 隐藏节点  对象池中的资源集合的父节点
        public static ObjectPool<CacheImage> IconPool { get; private set; }
        public static ObjectPool<CacheEmoji> EmojiPool { get; private set; }
        public static ObjectPool<CacheDummyImage> LinkPool { get; private set; }
        public static ObjectPool<CacheButton> BtnPool { get; private set; }

        public static void Initialize(Transform hide, GameObject icon, GameObject link)
        {
            EmojiTemplate.hide = hide;
            EmojiTemplate.icon = icon;
            EmojiTemplate.link = link;
            // IconPool and LinkPool stay null until this runs, and the create callbacks clone the
            // templates stored just above.
            IconPool = new ObjectPool<CacheImage>(CreateIcon, 0, 20, DestroyIcon, Take, RestoreIcon);
            LinkPool = new ObjectPool<CacheDummyImage>(CreateLink, 0, 20, DestroyLink, Take, RestoreLink);
        }

        // 图标创建与销毁
        private static CacheImage CreateIcon()
        {
            CacheImage img = new CacheImage();
            GameObject go = Object.Instantiate(icon);
            img.Image = go.GetComponent<Image>();
            // Raycast target is turned off, so pooled icons never catch pointer events.
            img.Image.raycastTarget = false;
            //  注意这里是将UGUI中的RectTransform直接转为声明的RectTransform类型 各类组件的RectTransform类型不同请自行区分
            img.rectTrans = img.Image.rectTransform;
            return img;
        }

        private static void DestroyIcon(CacheImage img)
        {
            // The release event fires before Destroy, so listeners still receive a live Image and
            // its tag.
            EmojiEvents.releaseIconCallBack(img.Image, img.tg);
            Object.Destroy(img.Image.gameObject);
        }

        private static void RestoreIcon(CacheImage b)
        {
            b.rectTrans.name = "inpoolEmo";
            b.rectTrans.SetParent(hide, false);
            // The release event fires each time an icon goes back into the pool, not only when it
            // is destroyed.
            EmojiEvents.releaseIconCallBack(b.Image, b.tg);
        }

        // 动画纹理创建与销毁
        private static CacheEmoji CreateEmoji()
        {
            CacheEmoji b = new CacheEmoji();
            GameObject go = Object.Instantiate(emoji);
            b.spanim = go.GetComponent<SpritAnim>();
            b.rectTrans = go.transform as RectTransform;
            return b;
        }

        private static void DestroyEmoji(CacheEmoji e)
        {
            EmojiEvents.releaseEmojiCallBack(e.spanim, e.tg);
            Object.Destroy(e.rectTrans.gameObject);
        }

        private static void RestoreEmoji(CacheEmoji b)
        {
            b.rectTrans.name = "inpoolEmo";
            b.rectTrans.SetParent(hide, false);
            EmojiEvents.releaseEmojiCallBack(b.spanim, b.tg);
        }

        // 文本链接创建与销毁
        private static CacheDummyImage CreateLink()
        {
            CacheDummyImage b = new CacheDummyImage();
            GameObject go = Object.Instantiate(link);
            b.rectTrans = go.transform as RectTransform;
            // Both components are read from the clone's root object; if the template lacks one,
            // that field is null.
            b.Button = go.transform.GetComponent<Button>();
            b.Text = go.transform.GetComponent<Text>();
            return b;
        }

        private static void DestroyLink(CacheDummyImage img)
        {
            Object.Destroy(img.rectTrans.gameObject);
        }

        private static void RestoreLink(CacheDummyImage b)
        {
            // A null entry is ignored, so nothing is re-parented or renamed.
            if (b == null)
            {
                return;
            }

            b.rectTrans.SetParent(hide, false);
            b.rectTrans.name = "inpoolEmo";
        }

        // 按键创建与销毁
        private static CacheButton CreateButton()
        {
            CacheButton b = new CacheButton();
            GameObject go = Object.Instantiate(btn);
            b.Image = go.GetComponent<Image>();
            b.Button = go.GetComponent<Button>();
            b.rectTrans = b.Image.rectTransform;
            return b;
        }

        private static void DestroyBtn(CacheButton cb)
        {
            EmojiEvents.releaseBtnCallBack(cb.Image, cb.tg);
            Object.Destroy(cb.Button.gameObject);
        }

        private static void RestoreBtn(CacheButton b)
        {
            b.rectTrans.name = "inpoolEmo";
            b.rectTrans.SetParent(hide, false);
            EmojiEvents.releaseBtnCallBack(b.Image, b.tg);
        }

        /// <summary>
        /// 取出对象时间触发事件
        /// </summary>
        private static void Take(CacheBase b)
        {
            // A null entry is ignored; otherwise only the object's name changes on take.
            if (b != null)
            {
                b.rectTrans.name = "outEmo";
            }
        }
    }
}
