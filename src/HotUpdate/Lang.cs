/*
 * Holds the translation table for the current language and the font assets that match it.
 * SetLanguage clears the table, loads a text asset asynchronously and parses it with Set for zh_cn
 * or LangSet for other codes, so lookups return empty text until the load callback has run.
 * SetLanguage also calls LoadFonts, which asks each LanguageFont slot for a language-specific
 * asset and counts completions in count, raising Setting_LanguageSelected once all three slots
 * have reported. Get and DBGet read the table, and the font getters map a requested name to a slot
 * by the text after its last underscore.
 */
using System;
using AOT;
using HotUpdate.Asset;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.Play;
using TMPro;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 翻译功能类
    /// </summary>
    public class Lang : Singleton<Lang>
    {
        /// <summary>
        /// 当前语言
        /// </summary>
        readonly Dictionary<string, string> lang;
        /// <summary>
        /// 可用的语言列表
        /// </summary>
        public readonly List<string> languages;
        /// <summary>
        /// 可用的语言字体
        /// </summary>
        private Dictionary<string, LanguageFont> fonts;
        /// <summary>
        /// Slots for TextMeshPro font assets. Both this dictionary and fonts stay null until
        /// InitFonts runs, which the font getters check for.
        /// </summary>
        private Dictionary<string, LanguageFont> tmpFonts;
        /// <summary>
        /// 等待加载完成的字体数量
        /// </summary>
        private int count;

        /// <summary>
        /// languages lists the codes LoadFonts has a case for; the translation table starts empty.
        /// </summary>
        public Lang()
        {
            lang = new Dictionary<string, string>();
            languages = new List<string>()
            {
                "zh_cn",
                "zh_tw",
                "en",
                "ko",
                "vi",
            };
        }

        #region 模块基础实现
        /// <summary>
        /// Runs once. When the language is not zh_cn, InitFonts starts a font load and SetLanguage
        /// then calls LoadFonts again. LanguageFont tolerates this: a slot asked for the name it is
        /// already loading returns without a second load or an extra callback.
        /// </summary>
        public override void Initialize()
        {
            if (inited)
            {
                return;
            }
            base.Initialize();
            InitFonts();
            SetLanguage(AppData.language);
        }
        #endregion

        #region 翻译管理

        /// <summary>
        /// 改变当前语言
        /// </summary>
        /// <param name="language">语言</param>
        public void SetLanguage(string language)
        {
            //清空字典
            lang.Clear();
            //根据语言类型执行方法
            if (language == "zh_cn")
            {
                // Chinese uses the plain key=value file. The handle is released right after
                // parsing because the text has already been copied into the table.
                Singleton<AssetModule>.Ins.LoadAsync<TextAsset>("Lang/lang.txt", (ser, asset) =>
                {
                    if (asset != null)
                    {
                        Set(asset.text);
                    }

                    Singleton<AssetModule>.Ins.Release(ser);
                });
            }
            else
            {
                // Other codes load Lang/lang_<code>.txt, for example Lang/lang_en.txt, which uses
                // the KeyStart/ValueStart marker format.
                Singleton<AssetModule>.Ins.LoadAsync<TextAsset>("Lang/lang_" + language + ".txt", (ser, asset) =>
                {
                    if (asset != null)
                    {
                        LangSet(asset.text);
                    }

                    Singleton<AssetModule>.Ins.Release(ser);
                });
            }

            // Fonts are picked from AppData.language, not from the language argument, so fonts
            // switch only if AppData.language already holds the new code. Font loading starts at
            // once and does not wait for the text load.
            LoadFonts();
        }

        /// <summary>
        /// Parses key=value lines. Only \r\n or \r separate entries, so a file with bare \n endings
        /// is read as a single line. Example: title=Hello/nWorld gives key title and value Hello, a
        /// newline, World; for a duplicate key the error is logged and the first value is kept.
        /// </summary>
        public void Set(string content, bool isDb = false)
        {
            //切割字符串数组
            var str = content.Replace("\r\n", "\r").Split('\r');
            //遍历处理
            for (int i = 0, length = str.Length; i < length; i++)
            {
                //临时存储
                string item = str[i];
                //获取第一个“=”的位置
                var location = item.IndexOf("=");
                //判断“=”是否已经出现
                if (location > 0)
                {
                    // Only the first '=' splits the line, so any later '=' characters stay in the
                    // value. Lines with no '=' or starting with '=' (location 0) are skipped.
                    var value = item.Substring(location + 1, item.Length - location - 1);
                    if (value.IndexOf("/n") != -1)
                    {
                        value = value.Replace("/n","\n");
                    }
                    //截取key
                    var key = item.Substring(0, location - 0);
                    //加入字典
                    if (lang.ContainsKey(key))
                    {
                        LogUtil.LogError("有重复key的语言：" + key);
                    }
                    else
                    {
                        lang.Add(key,value);
                    }
                }
            }
        }

        /// <summary>
        /// Each non-empty line holds KeyStart[key]KeyEnd and ValueStart[value]ValueEnd markers; 9
        /// and 11 are the lengths of KeyStart[ and ValueStart[. Example: KeyStart[ok]KeyEnd
        /// ValueStart[Yes]ValueEnd gives start1 0 and end1 11, so key = Substring(9, 2) = ok, and
        /// start2 19 and end2 33, so value = Substring(30, 3) = Yes.
        /// </summary>
        public void LangSet(string content, bool isDb = false)
        {
            //切割字符串数组
            var str = content.Replace("\r\n", "\r").Split('\r');
            //遍历处理
            for (int i = 0,length = str.Length; i < length; i++)
            {
                string item = str[i];
                if (item.Length == 0)
                {
                    continue;
                }
                var start1 = item.IndexOf("KeyStart[");
                var end1 = item.IndexOf("]KeyEnd");
                var start2 = item.IndexOf("ValueStart[");
                var end2 = item.IndexOf("]ValueEnd");

                // Lines too short to hold text after the ValueStart[ marker are logged as parse
                // errors and skipped.
                if (item.Length > 11 + start2)
                {
                    var value = item.Substring(11 + start2, end2 - start2 - 11);
                    if (value.IndexOf("/n") != -1)
                    {
                        value = value.Replace("/n","\n");
                    }
                    var key = item.Substring(9 + start1, end1 - start1 - 9);

                    if (lang.ContainsKey(key))
                    {
                        LogUtil.LogError("有重复key的语言：" + key);
                    }
                    else
                    {
                        lang.Add(key,value);
                    }
                }
                else
                {
                    LogUtil.LogError("lang解析出现问题");
                }
            }
        }

        #endregion

        #region 翻译文本获取

        /// <summary>
        /// 获取翻译文本
        /// </summary>
        /// <param name="name">文本翻译名</param>
        /// <returns></returns>
        public string Get(string name)
        {
            // A missing key yields string.Empty, which is also what every lookup gets while the
            // language file is still loading after SetLanguage.
            if (lang.TryGetValue(name, out var value))
            {
                return value;
            }
                
            return string.Empty;
        }

        /// <summary>
        /// 获取翻译文本，文本格式为 {key}
        /// </summary>
        /// <param name="name">文本翻译名</param>
        /// <param name="args">需要替换的参数，参数从0开始 格式为 {x}</param>
        /// <returns></returns>
        public string Get(string name, params object[] args)
        {
            // The translated text is the format string. A missing key gives an empty format and so
            // an empty result, and placeholders beyond args.Length make string.Format throw
            // FormatException.
            return string.Format(Get(name), args);
        }
        /// <summary>
        /// 获取带表会文本，没找到会返回本来的文本
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string DBGet(string name)
        {
            // Falls back to the key itself when it is missing or maps to an empty value, turning
            // /n into newlines in that fallback; non-empty stored values already had /n converted
            // during parsing. Example: DBGet("Line1/nLine2") with no such key returns Line1, a
            // newline, Line2.
            string value = "";
            if (lang.TryGetValue(name, out value))
            {
                if(string.IsNullOrEmpty(value))
                {
                    value = name;
                    if (value.IndexOf("/n") != -1)
                    {
                        value = value.Replace("/n","\n");
                    }
                    return value;
                }
                return value;
            }
            value = name;
            if (value.IndexOf("/n") != -1)
            {
                value = value.Replace("/n","\n");
            }
            return value;
        }
        /// <summary>
        /// 获取带表会文本，没找到会返回本来的文本
        /// </summary>
        /// <param name="name">文本翻译名</param>
        /// <param name="args">需要替换的参数，参数从0开始 格式为 {x}</param>
        /// <returns></returns> 
        public string DBGet(string name, params object[] args)
        {
            // Unlike Get with args, a missing key makes the key itself the format string.
            return string.Format(DBGet(name), args);
        }

        #endregion

        #region 翻译字体获取
        /// <summary>
        /// 初始化字体字典
        /// </summary>
        private void InitFonts()
        {
            // Slot keys are the bare font names that GetFontName produces from requested names.
            fonts = new Dictionary<string, LanguageFont>()
            {
                { "FangZhengZhunYuan", new LanguageFont() },
                { "SanJiBangShu", new LanguageFont() },
            };
            tmpFonts = new Dictionary<string, LanguageFont>()
            {
                { "FangZhengZhunYuan SDF", new LanguageFont() },
            };
            //防止只改语言，没切换场景。语言为中文时，切换场景会用默认的
            if (AppData.language == "zh_cn")
            {
                return;
            }
            LoadFonts();
        }
        /// <summary>
        /// 加载字体
        /// </summary>
        private void LoadFonts()
        {
            //设置等待加载完成字体为字体和TMP字体数量
            count = fonts.Count + tmpFonts.Count;
            //设置字体资产
            switch (AppData.language)
            {
                // count was just set to 3 (two fonts plus one TMP font). Each SetAssetName below
                // calls OnLoadFont at once when its slot already holds that name, or later when
                // its load finishes. Example: switching from zh_cn to vi keeps both Font names, so
                // two callbacks fire immediately and the event waits only for vi_FangZhengZhunYuan
                // SDF.
                case "zh_cn":
                    fonts["FangZhengZhunYuan"].SetAssetName("FangZhengZhunYuan", false, OnLoadFont);
                    fonts["SanJiBangShu"].SetAssetName("SanJiBangShu", false, OnLoadFont);
                    tmpFonts["FangZhengZhunYuan SDF"].SetAssetName("zh_cn_FangZhengZhunYuan SDF", true, OnLoadFont);
                    break;
                case "zh_tw":

                    fonts["FangZhengZhunYuan"].SetAssetName("zh_tw_FangZhengZhunYuan", false, OnLoadFont);
                    fonts["SanJiBangShu"].SetAssetName("zh_tw_SanJiBangShu", false, OnLoadFont);
                    tmpFonts["FangZhengZhunYuan SDF"].SetAssetName("zh_tw_FangZhengZhunYuan SDF", true, OnLoadFont);
                    break;
                case "en":

                    fonts["FangZhengZhunYuan"].SetAssetName("FangZhengZhunYuan", false, OnLoadFont);
                    fonts["SanJiBangShu"].SetAssetName("zh_tw_SanJiBangShu", false, OnLoadFont);
                    tmpFonts["FangZhengZhunYuan SDF"].SetAssetName("en_FangZhengZhunYuan SDF", true, OnLoadFont);
                    break;
                case "ko":

                    fonts["FangZhengZhunYuan"].SetAssetName("ko_FangZhengZhunYuan", false, OnLoadFont);
                    fonts["SanJiBangShu"].SetAssetName("SanJiBangShu", false, OnLoadFont);
                    tmpFonts["FangZhengZhunYuan SDF"].SetAssetName("ko_FangZhengZhunYuan SDF", true, OnLoadFont);
                    break;
                case "vi":

                    fonts["FangZhengZhunYuan"].SetAssetName("FangZhengZhunYuan", false, OnLoadFont);
                    fonts["SanJiBangShu"].SetAssetName("SanJiBangShu", false, OnLoadFont);
                    tmpFonts["FangZhengZhunYuan SDF"].SetAssetName("vi_FangZhengZhunYuan SDF", true, OnLoadFont);
                    break;
                default:
                    // No slot is requested in this case, so count does not reach 0 and
                    // Setting_LanguageSelected is not raised.
                    LogUtil.LogError("出现了一种不存在的语言：" + AppData.language);
                    break;
            }
        }

        private void OnLoadFont()
        {
            // Callbacks may run synchronously inside LoadFonts. Because count is set before the
            // switch, the event still fires only after the last of the three slots reports.
            count--;
            if (count <= 0)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Setting_LanguageSelected);
            }
        }
        /// <summary>
        /// 获取语言字体
        /// </summary>
        /// <param name="fontName">字体名</param>
        /// <returns></returns>
        public Font GetLanguageFont(string fontName)
        {
            // Returns null before InitFonts has run, for an unknown name, and while the slot's
            // load has not yet completed.
            if (fonts == null)
            {
                return null;
            }
            if (fonts.TryGetValue(GetFontName(fontName), out var font))
            {
                return font.font;
            }
            return null;
        }
        /// <summary>
        /// 获取语言字体
        /// </summary>
        /// <param name="fontName">字体名</param>
        /// <returns></returns>
        public TMP_FontAsset GetLanguageTMPFont(string fontName)
        {
            if (tmpFonts == null)
            {
                return null;
            }
            if (tmpFonts.TryGetValue(GetFontName(fontName), out var font))
            {
                return font.tmpFont;
            }
            return null;
        }
        /// <summary>
        /// 获得字体真实的名字
        /// </summary>
        /// <param name="fontName"></param>
        /// <returns></returns>
        private string GetFontName(string fontName)
        {
            // Example: zh_tw_FangZhengZhunYuan becomes FangZhengZhunYuan, while FangZhengZhunYuan
            // SDF has no underscore and is used unchanged.
            var lastIndexOf = fontName.LastIndexOf("_");
            if (lastIndexOf == -1)
            {
                return fontName;
            }
            return fontName.Substring(lastIndexOf + 1);
        }
        /// <summary>
        /// 语言对应字体
        /// </summary>
        public class LanguageFont
        {
            /// <summary>
            /// UGUI字体
            /// </summary>
            public Font font;
            /// <summary>
            /// UGUI TMP字体
            /// </summary>
            public TMP_FontAsset tmpFont;
            /// <summary>
            /// 全名
            /// </summary>
            private string assetName;
            /// <summary>
            /// Handle of the asset currently held, released when a replacement finishes loading.
            /// </summary>
            private int serId;
            /// <summary>
            /// Whether the load of assetName has not yet reported back.
            /// </summary>
            private bool loading;
            /// <summary>
            /// 设置资产名
            /// </summary>
            /// <param name="assetName">资函名</param>
            /// <param name="isTmp">是否为TMP类型字体</param>
            public void SetAssetName(string assetName, bool isTmp, Action callback)
            {
                //防止切换场景会重新加载原来的字体
                if (this.assetName == assetName)
                {
                    // The same asset is already held, so completion is reported without loading it
                    // again. While it is still loading, its pending load reports completion.
                    if (!loading)
                    {
                        callback?.Invoke();
                    }
                    return;
                }
                this.assetName = assetName;
                loading = true;
                //根据不同类型进行资产加载
                if (isTmp)
                {
                    //加载资产
                    Singleton<AssetModule>.Ins.LoadAsync<TMP_FontAsset>("Font/FontMesh/" + assetName + ".asset", (serId, asset) =>
                    {
                        // The previous handle is released only once the new asset arrives, so the
                        // old font stays usable until then. Inside the lambda, serId is the new
                        // handle and this.serId is the old one.
                        Singleton<AssetModule>.Ins.Release(this.serId, false);
                        this.serId = serId;
                        loading = false;
                        tmpFont = asset;
                        callback?.Invoke();
                    });
                }
                else
                {
                    //加载资产
                    Singleton<AssetModule>.Ins.LoadAsync<Font>("Font/Normal/" + assetName + ".ttf", (serId, asset) =>
                    {
                        Singleton<AssetModule>.Ins.Release(this.serId, false);
                        this.serId = serId;
                        loading = false;
                        font = asset;
                        callback?.Invoke();
                    });
                }
            }
        }
        #endregion
    }
}
