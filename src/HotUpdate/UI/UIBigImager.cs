/*
 * Maps UI prefab names to pairs of child path and sprite name, parsed from a text config, then
 * fills the Image on each listed child with an asynchronously loaded sprite. Initialize must run
 * first: it loads the config once and sets Ins, and Ins stays null if the asset is missing. Per
 * view Uid, the load ids are kept so ReleaseImage can free them and blank the images. DestroyImage
 * only forgets the view's entries without releasing any load.
 */
using System.Collections.Generic;
using System.Text;
using HotUpdate.Asset;
using UnityEngine;
using UnityEngine.UI;
using System;
using AOT;

namespace HotUpdate.UI
{
    //UI文件扫描，优化大图片加载显示，降低内存
    
    public class UIBigImager
    {
        public struct KV
        {
            public string key;
            public string value;
        }

        private static bool inited = false;
        public static UIBigImager Ins { get; private set; }
        public readonly Dictionary<string, List<KV>> maps = new Dictionary<string, List<KV>>();
        private readonly Dictionary<int, List<UIBigImage>> images = new Dictionary<int, List<UIBigImage>>();


        /// <summary>
        /// Big means an area of at least 90000 pixels; for example, a 300x300 sprite rect
        /// qualifies.
        /// </summary>
        public static bool IsBigImage(Sprite sp)
        {
            if (sp != null)
                return sp.rect.width * sp.rect.height >= 90000;
            return false;
        }

        public static bool IsBigImage(Texture2D tex)
        {
            if (tex == null) return false;
            return tex.width * tex.height >= 90000;
        }

        /// <summary>
        /// The flag is set before the async load, so repeated calls are no-ops even while loading.
        /// The callback is passed true even when the asset was null.
        /// </summary>
        public static void Initialize(Action<bool> callback)
        {
            if (inited) return;
            inited = true;
            AssetModule.Ins.LoadAsync<TextAsset>("Db/Txt/bigspref.txt", LoadBigImg);
            return;

            void LoadBigImg(int id, TextAsset asset)
            {
                if (asset != null)
                    Ins = Create(asset.text);
                // The text has already been parsed into maps, so the asset can be freed here.
                AssetModule.Ins.Release(id, true);
                callback?.Invoke(true);
            }
        }
        
        /// <summary>
        /// Blocks are separated by a blank line. For example, "Shop:\nBg/Img\nshop_bg" gives the
        /// key "Shop" with one KV {Bg/Img, shop_bg}. A repeated name makes Add throw, and a block
        /// without ':' makes SubStr throw.
        /// </summary>
        public static UIBigImager Create(string config)
        {
            UIBigImager imager = new UIBigImager();
            var maps = imager.maps;
            string[] lines = config.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                string name = SubStr(line, null, ":");
                string[] content = line.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                List<KV> list = new List<KV>();
                // The loop starts at 1 to skip the "Name:" line, and it drops an unpaired trailing
                // line.
                for (int i = 1; i < content.Length - 1; i += 2)
                {
                    KV kv;
                    kv.key = content[i];
                    kv.value = content[i + 1];
                    list.Add(kv);
                }

                maps.Add(name, list);
            }

            return imager;
        }
        
        /// <summary>
        /// Builds the same text format that Create parses, skipping names with no entries.
        /// </summary>
        public static string GetConfig(Dictionary<string, List<KV>> maps)
        {
            StringBuilder str = new StringBuilder();
            foreach (KeyValuePair<string, List<KV>> pair in maps)
            {
                if (pair.Value.Count == 0) continue;
                str.Append(pair.Key + ":");
                foreach (KV kv in pair.Value)
                {
                    str.Append("\n" + kv.key + "\n" + kv.value);
                }

                str.Append("\n\n");
            }

            return str.ToString();
        }
        
        public void LoadImage(BaseView view)
        {
            Transform root = view.Transform;
            // An instantiated "Shop(Clone)" is looked up as "Shop".
            string uiName = root.name.Replace("(Clone)", string.Empty);
            if (!maps.TryGetValue(uiName, out List<KV> list)) return;
            if (!this.images.TryGetValue(view.Uid, out List<UIBigImage> images))
            {
                images = new List<UIBigImage>();
                this.images.Add(view.Uid, images);
            }
            // A non-empty list means the images are already loaded, so this view is not loaded
            // twice.
            if (images.Count > 0) return;
            foreach (KV config in list)
            {
                Transform child = root.Find(config.key);
                if (child == null) continue;
                if (!child.TryGetComponent(out Image img)) continue;
                UIBigImage big;
                big.image = img;
                big.serId = AssetModule.Ins.LoadAsync<Sprite>(AssetDefine.ASSET_UI_BIG_BG + config.value, OnLoadSuccess);
                images.Add(big);
                // Each iteration captures its own img, so every callback fills the matching child.
                void OnLoadSuccess(int id, Sprite asset)
                {
                    if (asset != null)
                        img.sprite = asset;
                }
            }
        }
        
        public void ReleaseImage(BaseView view)
        {
            if (!this.images.TryGetValue(view.Uid, out List<UIBigImage> images)) return;
            if (images.Count == 0) return;
            for (int i = images.Count - 1; i >= 0; i--)
            {
                AssetModule.Ins.Release(images[i].serId, true);
                images[i].image.sprite = UIStaticTemplate.EmptySprite;
            }
            // The Uid entry is kept but emptied, so a later LoadImage for the same view loads
            // again.
            images.Clear();
        }
        
        public void DestroyImage(BaseView view)
        {
            if (!this.images.TryGetValue(view.Uid, out List<UIBigImage> images)) return;
            images.Clear();
            this.images.Remove(view.Uid);
        }

        private static string SubStr(string str, string startStr, string endStr)
        {
            int startIndex = startStr == null ? 0 : str.IndexOf(startStr);
            // With startStr null, the length is the index of endStr, giving the text before the
            // first ':'.
            int endIndex = endStr == null ? str.Length - startIndex : str.IndexOf(endStr) - startIndex;
            return str.Substring(startIndex, endIndex);
        }
        
        public struct UIBigImage
        {
            public Image image;
            public int serId;
        }
    }
}
