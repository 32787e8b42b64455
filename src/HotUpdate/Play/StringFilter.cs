/*
 * Loads a comma-separated blocked-word list once and hands it to IllegalWordsFilter, which
 * DoFilter then uses to replace matches in text.
 */
using AOT;
using UnityEngine;
using HotUpdate.Asset;
using System.Text;
using System;

namespace HotUpdate.Play
{
    /// <summary>字符过滤器</summary>
    public static class StringFilter
    {
        private static bool inited = false;

        /// <summary>
        /// Filtering is on when no SDK is running, or when the running SDK offers the
        /// SensitiveWordBlocking function.
        /// </summary>
        private static bool IsSupport => !SDK.Ins.Running || SDK.Ins.HasFunction("SensitiveWordBlocking");

        /// <summary>初始化</summary>
        public static void Initialize(Action<bool> callback)
        {
            if (inited || !IsSupport)
            {
                callback?.Invoke(true);
                return;
            }
            // Set before the load starts, so a second Initialize returns at once, and DoFilter
            // already routes text through IllegalWordsFilter while the list is still loading.
            inited = true;
            AssetModule.Ins.LoadAsync<TextAsset>("Db/Txt/blockWords.txt", (id, asset) =>
            {
                if (asset != null)
                {
                    // The file is read as UTF-8 and split on commas, dropping empty entries, so
                    // "a,,b," gives two words.
                    IllegalWordsFilter.Initialize(Encoding.UTF8.GetString(asset.bytes).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }
                // The asset is released right after reading, and the callback reports true even
                // when the file did not load.
                AssetModule.Ins.Release(id, true);
                callback?.Invoke(true);
            });
        }

        /// <summary>检测并替换</summary>
        public static string DoFilter(string str)
        {
            // Before Initialize the input comes back unchanged.
            return inited ? IllegalWordsFilter.Filter(str) : str;
        }

        /// <summary>添加允许间隔字符</summary>
        public static void SetGap(char value)
        {
        }

        /// <summary>添加忽略检测字符</summary>
        public static void AddIgnoreChar(char value)
        {
        }
    }
}
