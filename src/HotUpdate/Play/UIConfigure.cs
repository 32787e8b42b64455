/*
 * Static lookup helpers for the game's UI. Most methods take an integer or enum code, such as a
 * quality, race, rank, five-element type, dungeon type or ball colour, and map it through a switch
 * to a sprite file name, hex colour string, localized label or effect id, with a default or empty
 * string for unknown codes. A few read config rows through DB and cache the parsed result in
 * private static dictionaries and a list; each cache is built on its first use and not rebuilt
 * afterwards. Other helpers format numbers, times and Chinese numerals, and the Set* methods
 * resolve a path and hand it to a BaseView loader for an Image.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UI;
using HotUpdate.Play;

namespace HotUpdate.Play
{
    /// <summary>
    /// <para> UI通用数据类 (文本种类配置只能在初始化的时候读取，不能动态更新或者读取)</para>
    /// </summary>
    public static class UIConfigure
    {
        /// <summary>装备属性描述文本</summary>
        private static Dictionary<string, string> attrDesDic;
        /// <summary>装备属性显示为百分比</summary>
        private static Dictionary<string, string> attPerDic;
        /// <summary>属性描字体颜色</summary>
        private static Dictionary<string, string> attColorDic;
        /// <summary>物品类型描述</summary>
        private static Dictionary<string, string> itemDesDic;
        /// <summary>属性的字体显示为星云金额格式</summary>
        private static List<string> attStarsList;

        /// <summary>根据秘文读取属性说明文本</summary>
        public static string GetAttrDes(string ukey)
        {
            // Scans every AttrDescDB row in turn and compares its field with ukey; the first match
            // wins and its desc key is resolved through Lang.DBGet. When no row matches, the
            // method returns the literal text "Null" rather than a null reference, so a caller can
            // show the result directly without a check.
            foreach (KeyValuePair<int, AttrDescDB> kv in DB.GetAll<AttrDescDB>())
            {
                if (kv.Value.field == ukey)
                {
                    return Singleton<Lang>.Ins.DBGet(kv.Value.desc);
                }
            }
            return "Null";
        }
        /// <summary>
        /// Shared scratch BigInt used only by the int-key GetAttrPerShow overload. Each call
        /// overwrites it with Set before passing it on, so its value is meaningful only for the
        /// length of that call.
        /// </summary>
        static BigInt tempArr = new BigInt(0);
        /// <summary>根据秘文读取属性显示值，值转年兽显示值(type1)</summary>
        public static string GetAttrPerShow(string ukey, long val)
        {
            // The plain digit string is only a starting value: a matching row always overwrites
            // it, and when no row matches the method returns null, so this text is never returned.
            string str = val + "";
            foreach (KeyValuePair<int, AttrDescDB> kv in DB.GetAll<AttrDescDB>())
            {
                if (kv.Value.field == ukey)
                {
                    // The stored value is read as hundredths and formatted with "0.##", which
                    // keeps at most two decimals and drops trailing zeros. For example, val 1234
                    // becomes "12.34" and val 500 becomes "5".
                    if (kv.Value.isPercent)
                        str = (val / 100f).ToString("0.##");    
                    else
                        str = (val / 100f).ToString("0.##");
                    // The formatted string is parsed back to a float for this test, so val 0 or
                    // any negative value displays as "0.01%" instead of zero or a negative figure.
                    // For example, val 0 gives "0", which parses to 0 and is replaced.
                    if (str.ToFloat() <= 0)//处理
                    {
                        str = 0.01f+"%";
                    }
                    else
                    {
                        // The percent sign is appended whatever the row's isPercent flag is.
                        str = str +"%";
                    }
                    return str;
                }
            }
            // Unlike GetAttrDes, an unknown key yields null here, so callers that display the
            // result must handle that case.
            return null;
        }
        /// <summary>根据秘文读取属性显示值，值转年兽显示值(type2)</summary>
        public static string GetAttrPerShow(string ukey, BigInt val)
        {
            // This overload handles values too large for a long. The ToString(2) text is replaced
            // as soon as a row matches, and null is returned when none does.
            string str = val.ToString(2);
            foreach (KeyValuePair<int, AttrDescDB> kv in DB.GetAll<AttrDescDB>())
            {
                if (kv.Value.field == ukey)
                {
                    // For percent rows, values below 10000 are converted to int and divided by
                    // 100f; for example, 2550 gives "25.5". Larger values divide the BigInt by 100
                    // and use the ToString(2, true) formatting. Non-percent rows format val with
                    // ToString(2, true) without dividing first.
                    if (kv.Value.isPercent)
                        str = val < 10000 ? (val.ToInt() / 100f).ToString("0.##") : (val / 100).ToString(2,true);   
                    else
                        str = val.ToString(2, true);
                    // The zero test reads the raw value through ToLong, not the formatted text. So
                    // only val 0 or a negative value is replaced by "0.01%"; a positive 1 formats
                    // as "0.01" and also ends as "0.01%" through the normal path.
                    if (val.ToLong() <= 0)//处理
                    {
                        str = 0.01f + "%";
                    }
                    else
                    {
                        str = str + "%";
                    }
                    return str;
                }
            }
            return null;
        }

        /// <summary>根据秘文读取属性显示值，值转年兽显示值(type3)</summary>
        public static string GetAttrPerShow(int ukey, long val)
        {
            // The AttrDescDB row for the int id is used without a null check, so ukey is expected
            // to name an existing row. Its field string then drives the BigInt overload through
            // the shared tempArr.
            tempArr.Set(val, 0);
            return GetAttrPerShow(DB.Get<AttrDescDB>(ukey).field, tempArr);
        }

        /// <summary>根据秘文读取属性颜色</summary>
        public static string GetAttrColor(string ukey, bool IsNormal = true)
        {
            // Lazily parses SundryClientDB row 3 into the colour cache. The row's strintValue
            // holds '|'-separated "key=quality" pairs, so "a=3|b=1" maps a to "3" and b to "1".
            // GetAttrEnum builds the same cache with the same code, so whichever method runs first
            // fills it for both. The cache is not refreshed later, which matches the class note
            // that these text tables are read once.
            if (attColorDic == null)
            {
                SundryClientDB db = DB.Get<SundryClientDB>(3);
                if (db != null)
                {
                    string m = db.strintValue;
                    attColorDic = new Dictionary<string, string>();
                    List<string> list = m.ToStringList('|');
                    for (int i = 0, SIZE = list.Count; i < SIZE; ++i)
                    {
                        List<string> slist = list[i].ToStringList('=');
                        // On a duplicate key the later pair overwrites the earlier one, so the
                        // last occurrence in the row wins.
                        if (attColorDic.TryGetValue(slist[0], out string value))
                            attColorDic[slist[0]] = slist[1];
                        else
                            attColorDic.Add(slist[0], slist[1]);
                    }
                }
            }
            // A key missing from the table is shown in White.
            int quality = attColorDic.TryGetValue(ukey, out string qualityStr) ? qualityStr.ToInt() : (int)ItemQuality.White;
            // GetFontColor already returns a "#rrggbb" string, but GetSpecialFontColor returns
            // bare hex, so "#" is prefixed only on the special path. That way both branches give
            // callers the same format.
            return IsNormal ? GetFontColor(quality) : "#" + GetSpecialFontColor(quality);
        }

        /// <summary>根据秘文读取属性颜色9/-1</summary>
        public static int GetAttrEnum(string ukey)
        {
            // This is the same parse as in GetAttrColor and it fills the same attColorDic, so the
            // two methods share one cache and one set of values.
            if (attColorDic == null)
            {
                SundryClientDB db = DB.Get<SundryClientDB>(3);
                if (db != null)
                {
                    string m = db.strintValue;
                    attColorDic = new Dictionary<string, string>();
                    List<string> list = m.ToStringList('|');
                    for (int i = 0, SIZE = list.Count; i < SIZE; ++i)
                    {
                        List<string> slist = list[i].ToStringList('=');
                        if (attColorDic.TryGetValue(slist[0], out string value))
                            attColorDic[slist[0]] = slist[1];
                        else
                            attColorDic.Add(slist[0], slist[1]);
                    }
                }
            }

            // Keys missing from the table return -1. Present keys return their table text parsed
            // with ToInt, so GetAttrColor's White fallback is not applied here.
            int dic = -1;
            if (attColorDic.ContainsKey(ukey))
            {
                dic = attColorDic[ukey].ToInt();
            }
            return dic;
        }

        /// <summary>根据秘文读取物品类型</summary>
        public static string GetItemDes(string ukey)
        {
            // Lazily parses SundryClientDB row 4 into itemDesDic with the same '|' and '=' format
            // as the colour table, again letting the last duplicate win. The lookup returns the
            // mapped text, or an empty string for a key the table lacks.
            if (itemDesDic == null)
            {
                SundryClientDB db = DB.Get<SundryClientDB>(4);
                if (db != null)
                {
                    string m = db.strintValue;
                    itemDesDic = new Dictionary<string, string>();
                    List<string> list = m.ToStringList('|');
                    for (int i = 0, SIZE = list.Count; i < SIZE; ++i)
                    {
                        List<string> slist = list[i].ToStringList('=');
                        if (itemDesDic.TryGetValue(slist[0], out string value))
                            itemDesDic[slist[0]] = slist[1];
                        else   //可以表格限制不能有进行重复记录
                            itemDesDic.Add(slist[0], slist[1]);
                    }
                }
            }

            if (itemDesDic.ContainsKey(ukey))
                return itemDesDic[ukey];
            return "";
        }

        /// <summary>根据pk模式获取模式小图资源</summary>
        public static string GetPKModeImgNameByMode(int mode)
        {
            // Modes 0 to 6 each have their own image; any other mode keeps the initial value,
            // which is the same image as mode 1.
            string res = "pk_smallbg1.png";
            switch (mode)
            {
                case 0:
                    res = "pk_smallbg0.png";
                    break;
                case 1:
                    res = "pk_smallbg1.png";
                    break;
                case 2:
                    res = "pk_smallbg2.png";
                    break;
                case 3:
                    res = "pk_smallbg3.png";
                    break;
                case 4:
                    res = "pk_smallbg4.png";
                    break;
                case 5:
                    res = "pk_smallbg5.png";
                    break;
                case 6:
                    res = "pk_smallbg6.png";
                    break;
            }
            return res;
        }

        /// <summary>根据pk模式获取模式名</summary>
        public static string GetPKModeNameByMode(int mode)
        {
            // The default label equals the mode 1 label, so any mode outside 0 to 6 is shown with
            // that name.
            string res = Singleton<Lang>.Ins.Get("和平模式");
            switch (mode)
            {
                case 0:
                    res = Singleton<Lang>.Ins.Get("全体模式");
                    break;
                case 1:
                    res = Singleton<Lang>.Ins.Get("和平模式");
                    break;
                case 2:
                    res = Singleton<Lang>.Ins.Get("组队模式");
                    break;
                case 3:
                    res = Singleton<Lang>.Ins.Get("阵营模式");
                    break;
                case 4:
                    res = Singleton<Lang>.Ins.Get("门派模式");
                    break;
                case 5:
                    res = Singleton<Lang>.Ins.Get("本服模式");
                    break;
                case 6:
                    res = Singleton<Lang>.Ins.Get("友军模式");
                    break;
                default:
                    break;
            }
            return res;
        }

        public static string GetItemTypeDes(ItemType itemtype)
        {
            // The enum member name produced by ToString becomes the key into the row-4 table, so
            // table keys must spell ItemType names exactly. A value with no named member turns
            // into its digits and will usually find no entry.
            string key = itemtype.ToString();
            return GetItemDes(key);
        }

        /// <summary>根据秘文判定是否属性字显示形式</summary>
        public static bool IsAttrStar(string ukey)
        {
            // Lazily loads SundryClientDB row 8 as a plain '|'-separated list of attribute keys
            // with no '=' pairs. The list is built once and then kept for later calls.
            if (attStarsList == null)
            {
                //填好的属性ID都加入到
                SundryClientDB db = DB.Get<SundryClientDB>(8);
                if (db != null)
                {
                    string m = db.strintValue;
                    attStarsList = new List<string>();
                    List<string> list = m.ToStringList('|');
                    for (int i = 0; i < list.Count; i++)
                    {
                        attStarsList.Add(list[i]);
                    }
                }
            }

            // A null or empty ukey returns false before the list is searched; otherwise Contains
            // does a linear, case-sensitive comparison.
            if (!string.IsNullOrEmpty(ukey) && attStarsList.Contains(ukey))
                return true;
            return false;
        }

        /// <summary>根据装备类型获取装备类型字符串</summary>
        public static string GetEquipTypeName(int typ)
        {
            // The int is converted with ToEnum; only the five listed slots get a localized label,
            // and every other value gives an empty string.
            EquipType type = typ.ToEnum<EquipType>();
            switch (type)
            {
                case EquipType.Weapon:
                    return Singleton<Lang>.Ins.Get("武器");
                case EquipType.Ring:
                    return Singleton<Lang>.Ins.Get("戒指");
                case EquipType.Necklace:
                    return Singleton<Lang>.Ins.Get("项链");
                case EquipType.Helmet:
                    return Singleton<Lang>.Ins.Get("头盔");
                case EquipType.Armor:
                    return Singleton<Lang>.Ins.Get("衣服");
                default:
                    return "";
            }
        }

        /// <summary>根据装备类型获取装备类型字符串</summary>
        public static string GetEquipPosName(int typ)
        {
            // These labels follow the AwakenEquipType set and differ from GetEquipTypeName for
            // slots with similar names. For example, ring is labelled 护腕 here but 戒指 there, and
            // necklace is 玉佩 rather than 项链.
            AwakenEquipType type = typ.ToEnum<AwakenEquipType>();
            switch (type)
            {
                case AwakenEquipType.sword:
                    return Singleton<Lang>.Ins.Get("武器");
                case AwakenEquipType.ring:
                    return Singleton<Lang>.Ins.Get("护腕");
                case AwakenEquipType.necklace:
                    return Singleton<Lang>.Ins.Get("玉佩");
                case AwakenEquipType.shield:
                    return Singleton<Lang>.Ins.Get("腰带");
                case AwakenEquipType.helmet:
                    return Singleton<Lang>.Ins.Get("头盔");
                case AwakenEquipType.colthes:
                    return Singleton<Lang>.Ins.Get("衣服");
                case AwakenEquipType.belt:
                    return Singleton<Lang>.Ins.Get("裤子");
                case AwakenEquipType.shose:
                    return Singleton<Lang>.Ins.Get("鞋子");
                default:
                    return "";
            }
        }

        /// <summary>获取装备类型背景图片</summary>
        public static string GetEquipTypeIconBack(int typ)
        {
            // Gives the background sprite for the same five EquipType slots as GetEquipTypeName;
            // other values give an empty string, so callers should test for it before loading.
            EquipType type = typ.ToEnum<EquipType>();
            switch (type)
            {
                case EquipType.Weapon:
                    return "bg_wuqi.png";
                case EquipType.Ring:
                    return "bg_jiezhi.png";
                case EquipType.Necklace:
                    return "bg_xianglian.png";
                case EquipType.Helmet:
                    return "bg_toukui.png";
                case EquipType.Armor:
                    return "bg_yifu.png";
                default:
                    return "";
            }
        }

        /// <summary>根据时装类型获取时装类型字符串</summary>
        public static string GetFashionTypeName(int typ)
        {
            // Covers eight fashion slots; any value outside them gives an empty string.
            FashionType type = typ.ToEnum<FashionType>();
            switch (type)
            {
                case FashionType.Weapon:
                    return Singleton<Lang>.Ins.Get("武器");
                case FashionType.Helmet:
                    return Singleton<Lang>.Ins.Get("头盔");
                case FashionType.Armor:
                    return Singleton<Lang>.Ins.Get("衣服");
                case FashionType.Ornament:
                    return Singleton<Lang>.Ins.Get("饰品");
                case FashionType.Bracer:
                    return Singleton<Lang>.Ins.Get("护腕");
                case FashionType.Belt:
                    return Singleton<Lang>.Ins.Get("腰带");
                case FashionType.Trousers:
                    return Singleton<Lang>.Ins.Get("裤子");
                case FashionType.Shoes:
                    return Singleton<Lang>.Ins.Get("鞋子");
                default:
                    return "";
            }
        }

        /// <summary>获取星星所用的图片，用于神佑角标</summary>
        public static string GetStarIconName(int star)
        {
            // Stars 1 to 5 each have their own image; 0, negatives and anything above 5 fall back
            // to the one-star image rather than an empty name.
            switch (star)
            {
                case 1:
                    return "star1.png";
                case 2:
                    return "star2.png";
                case 3:
                    return "star3.png";
                case 4:
                    return "star4.png";
                case 5:
                    return "star5.png";
                default:
                    return "star1.png";
            }
        }

        /// <summary>根据物品ID 个数，和是否背包判断是否充足判断颜色</summary>
        public static string GetColorByItemCount(int itemId, int count, bool showEnoughGreen, bool showHasCount)
        {
            return "";
        }

        /// <summary>获取种族名字</summary>
        public static string GetRaceName(int race)
        {
            // An unknown race id yields the localized generic label 通用 instead of an empty string;
            // known races use their row's name key through DBGet.
            RaceDB db = DB.Get<RaceDB>(race);
            if (db == null)
                return Singleton<Lang>.Ins.Get("通用");
            return Singleton<Lang>.Ins.DBGet(db.name);
        }

        /// <summary>秘宝属性值获取图标</summary>
        public static string GetTreasureAttrIcon(int at)
        {
            string name;
            // Codes 0 to 5 each map to one attribute icon; every other code yields string.Empty.
            switch (at)
            {
                case 0:
                    name = "common_icon_shuxing_cuilian.png";
                    break;
                case 1:
                    name = "common_icon_shuxing_huangyu.png";
                    break;
                case 2:
                    name = "common_icon_shuxing_hanhai.png";
                    break;
                case 3:
                    name = "common_icon_shuxing_xuejie.png";
                    break;
                case 4:
                    name = "common_icon_shuxing_yanfeng.png";
                    break;
                case 5:
                    name = "common_icon_shuxing_tianjue.png";
                    break;
                default:
                    name = string.Empty;
                    break;
            }
            return name;
        }

        /// <summary>分享获取神将品质图片</summary>
        public static string GetShareQualityImg(QualitType qualitType)
        {
            // Only the S, SS and SSS grades have share images; every other QualitType returns an
            // empty string.
            switch (qualitType)
            {
                case QualitType.S:
                    return "bg_pinzhi-zi.png";
                case QualitType.SS:
                    return "bg_pinzhi-cheng.png";
                case QualitType.SSS:
                    return "bg_pinzhi-hong.png";
                default:
                    return string.Empty;
            }
        }

        /// <summary>获取神将CELL品质图片</summary>
        public static string GetActorCellQualityImg(int qualitType)
        {
            // Takes a raw int, not QualitType: only 3, 4 and 5 have cell frames, and all other
            // values return an empty string.
            switch (qualitType)
            {
                case 3:
                    return "frame_mhzd_zi.png";
                case 4:
                    return "frame_mhzd_cheng.png";
                case 5:
                    return "frame_mhzd_hong.png";
                default:
                    return string.Empty;
            }
        }

        /// <summary>获取神将CELL品质阴影图片</summary>
        public static string shadowShareImg(QualitType qualitType)
        {
            // Shadow images exist for the same three grades as GetShareQualityImg, and the
            // fallback is also an empty string.
            switch (qualitType)
            {
                case QualitType.S:
                    return "icon_huijuan_s_tuoying.png";
                case QualitType.SS:
                    return "icon_huijuan_ss_tuoying.png";
                case QualitType.SSS:
                    return "icon_huijuan_sss_tuoying.png";
                default:
                    return string.Empty;
            }
        }

        /// <summary>根据品质ID获取文字</summary>
        public static string GetHeroQuaStr(int qua)
        {
            // Maps quality indexes 0 to 9 onto the grade ladder C, B, A, S, SS, SSS, SP, SSP,
            // SSSP, GR; anything else returns an empty string. NumToSprite's switch accepts these
            // same labels.
            string res = "";
            switch (qua)
            {
                case 0:
                    res = "C";
                    break;
                case 1:
                    res = "B";
                    break;
                case 2:
                    res = "A";
                    break;
                case 3:
                    res = "S";
                    break;
                case 4:
                    res = "SS";
                    break;
                case 5:
                    res = "SSS";
                    break;
                case 6:
                    res = "SP";
                    break;
                case 7:
                    res = "SSP";
                    break;
                case 8:
                    res = "SSSP";
                    break;
                case 9:
                    res = "GR";
                    break;
            }
            return res;
        }

        /// <summary>根品质值获取进度条背景图片</summary>
        public static string GetQualityColor(int qua)
        {
            // Returns bare hex without '#', unlike GetQualityPoolColor and GetQualityColorName;
            // unknown qualities give "ffffff".
            string colorHex = "ffffff";
            switch (qua)
            {
                case 0:
                    colorHex = "958f85";
                    break;
                case 1:
                    colorHex = "5fbb40";
                    break;
                case 2:
                    colorHex = "67c1f1";
                    break;
                case 3:
                    colorHex = "d775fd";
                    break;
                case 4:
                    colorHex = "f6813a";
                    break;
                case 5:
                    colorHex = "ec5959";
                    break;
                case 6:
                    colorHex = "f6c327";
                    break;
                case 7:
                    colorHex = "25e4c6";
                    break;
                case 8:
                    colorHex = "de617d";
                    break;
                case 9:
                    colorHex = "fb87f4";
                    break;
            }
            return colorHex;
        }

        /// <summary>根品质值获取进度条背景图片</summary>
        public static string GetQualityPoolColor(int qua)
        {
            // These colours carry a leading '#' and cover only qualities 0 to 6; any other value
            // returns "#000000".
            string colorHex = "#000000";
            switch (qua)
            {
                case 0:
                    colorHex = "#FFFFFF";
                    break;
                case 1:
                    colorHex = "#018442";
                    break;
                case 2:
                    colorHex = "#0069C8";
                    break;
                case 3:
                    colorHex = "#4E00BD";
                    break;
                case 4:
                    colorHex = "#FFD800";
                    break;
                case 5:
                    colorHex = "#D31100";
                    break;
                case 6:
                    colorHex = "#fc2186";
                    break;
            }
            return colorHex;
        }

        /// <summary>
        /// Returns '#'-prefixed text colours for qualities 0 to 9; quality 0 and any unknown value
        /// both give "#ededed".
        /// </summary>
        public static string GetQualityColorName(int qua)
        {
            string colorHex = "#ededed";
            switch (qua)
            {
                case 0:
                    colorHex = "#ededed"; //白色
                    break;
                case 1:
                    colorHex = "#43ec7f"; //绿色
                    break;
                case 2:
                    colorHex = "#7bc0ff"; //蓝色
                    break;
                case 3:
                    colorHex = "#ce9aff"; //紫
                    break;
                case 4:
                    colorHex = "#ffae6b"; //橙
                    break;
                case 5:
                    colorHex = "#ff6c6c"; //红
                    break;

                case 6:
                    colorHex = "#e3d436"; //金
                    break;
                case 7:
                    colorHex = "#29e0c3";
                    break;
                case 8:
                    colorHex = "#e54a7c";
                    break;
                case 9:
                    colorHex = "#e139d7";
                    break;
            }
            return colorHex;
        }

        /// <summary>根据品质获取神将头像背景</summary>
        public static string GetHeroQuaBgImg(int qua)
        {
            // Only 3 to 6 have their own backgrounds, and 5 and 6 share the same image; 0 to 2 and
            // unknown values use the grey default.
            string res = "framebghuisedi.png";
            switch (qua)
            {
                case 3:
                    res = "framebg_zisedi.png";
                    break;
                case 4:
                    res = "framebg_huangsedi.png";
                    break;
                case 5:
                    res = "framebg_hongsedi.png";
                    break;
                case 6:
                    res = "framebg_hongsedi.png";
                    break;
            }
            return res;
        }

        /// <summary>根据品质获取神将召唤背景</summary>
        public static string GetHeroCallBgImg(int qua)
        {
            // Each quality 0 to 9 has its own summon background; the default matches quality 0.
            string res = "framebg_zhgs_bai.png";
            switch (qua)
            {
                case 0:
                    res = "framebg_zhgs_bai.png";
                    break;
                case 1:
                    res = "framebg_zhgs_lv.png";
                    break;
                case 2:
                    res = "framebg_zhgs_lan.png";
                    break;
                case 3:
                    res = "framebg_zhgs_zi.png";
                    break;
                case 4:
                    res = "framebg_zhgs_cheng.png";
                    break;
                case 5:
                    res = "framebg_zhgs_hong.png";
                    break;
                case 6:
                    res = "framebg_zhgs_jing.png";
                    break;
                case 7:
                    res = "framebg_zhgs_qing.png";
                    break;
                case 8:
                    res = "framebg_zhgs_feng.png";
                    break;
                case 9:
                    res = "framebg_zhgs_caise.png";
                    break;
            }
            return res;
        }

        /// <summary>根据品质获取概率池背景</summary>
        public static string GetQuaPoolImg(int qua)
        {
            // Qualities 6 to 8 use slider images instead of framebg files, and the default for
            // unknown values is the quality 5 image.
            string res = "framebg_gailv_hong1.png";
            switch (qua)
            {
                case 0:
                    res = "framebg_gailv_hui1.png";
                    break;
                case 1:
                    res = "framebg_gailv_lv1.png";
                    break;
                case 2:
                    res = "framebg_gailv_lan1.png";
                    break;
                case 3:
                    res = "framebg_gailv_zi1.png";
                    break;
                case 4:
                    res = "framebg_gailv_huang1.png";
                    break;
                case 5:
                    res = "framebg_gailv_hong1.png";
                    break;
                case 6:
                    res = "slider_sp_1.png";
                    break;
                case 7:
                    res = "slider_ssp_1.png";
                    break;
                case 8:
                    res = "slider_sss_1.png";
                    break;
                case 9:
                    res = "framebg_gailv_cai.png";
                    break;
            }
            return res;
        }

        /// <summary>根据品质获取概率池滑块底图</summary>
        public static string GetCallOddsQuaBgImg(int qua)
        {
            // This background and GetCallOddsQuaImg's fill follow the same letter ladder as
            // GetHeroQuaStr, so a slider pair matches by index. Unknown values fall back to the
            // C-grade image.
            string res = "sliderbg_c_0.png";
            switch (qua)
            {
                case 0:
                    res = "sliderbg_c_0.png";
                    break;
                case 1:
                    res = "sliderbg_b_0.png";
                    break;
                case 2:
                    res = "sliderbg_a_0.png";
                    break;
                case 3:
                    res = "sliderbg_s_0.png";
                    break;
                case 4:
                    res = "sliderbg_ss_0.png";
                    break;
                case 5:
                    res = "sliderbg_sss_0.png";
                    break;
                case 6:
                    res = "sliderbg_sp_0.png";
                    break;
                case 7:
                    res = "sliderbg_ssp_0.png";
                    break;
                case 8:
                    res = "sliderbg_sssp_0.png";
                    break;
                case 9:
                    res = "sliderbg_gr_0.png";
                    break;
            }
            return res;
        }

        /// <summary>根据品质获取概率池滑块填充图</summary>
        public static string GetCallOddsQuaImg(int qua)
        {
            // Fill image counterpart of GetCallOddsQuaBgImg, with the same 0 to 9 indexing and the
            // same C-grade fallback.
            string res = "slider_c_0.png";
            switch (qua)
            {
                case 0:
                    res = "slider_c_0.png";
                    break;
                case 1:
                    res = "slider_b_0.png";
                    break;
                case 2:
                    res = "slider_a_0.png";
                    break;
                case 3:
                    res = "slider_s_0.png";
                    break;
                case 4:
                    res = "slider_ss_0.png";
                    break;
                case 5:
                    res = "slider_sss_0.png";
                    break;
                case 6:
                    res = "slider_sp_0.png";
                    break;
                case 7:
                    res = "slider_ssp_0.png";
                    break;
                case 8:
                    res = "slider_sssp_0.png";
                    break;
                case 9:
                    res = "slider_gr_0.png";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Uses the same ladder as GetHeroQuaStr but stops at 6 (SP), so equipment qualities 7 to 9
        /// return an empty string.
        /// </summary>
        public static string GetEquiQuaStr(int qua)
        {
            string res = "";
            switch (qua)
            {
                case 0:
                    res = "C";
                    break;
                case 1:
                    res = "B";
                    break;
                case 2:
                    res = "A";
                    break;
                case 3:
                    res = "S";
                    break;
                case 4:
                    res = "SS";
                    break;
                case 5:
                    res = "SSS";
                    break;
                case 6:
                    res = "SP";
                    break;
            }
            return res;
        }

        /// <summary>获取品质按钮资源</summary>
        public static string GetQuaImg(int qua)
        {
            // Each quality 0 to 9 has its own button base; the default is the quality 0 image.
            string res = "common_btn_baidi.png";
            switch (qua)
            {
                case 0:
                    res = "common_btn_baidi.png";
                    break;
                case 1:
                    res = "common_btn_lvdi.png";
                    break;
                case 2:
                    res = "common_btn_landi.png";
                    break;
                case 3:
                    res = "common_btn_zidi.png";
                    break;
                case 4:
                    res = "common_btn_chengdi.png";
                    break;
                case 5:
                    res = "common_btn_hongdi.png";
                    break;
                case 6:
                    res = "common_btn_jingdi.png";
                    break;
                case 7:
                    res = "common_btn_qingdi.png";
                    break;
                case 8:
                    res = "common_btn_fengdi.png";
                    break;
                case 9:
                    res = "common_btn_caidi.png";
                    break;
            }
            return res;
        }

        /// <summary>设置主角上的背景</summary>
        public static string GetMainActorBg(int qua)
        {
            // Only qualities 3 to 5 get a frame; every other value returns the default icon.
            string res = "icon_zjm_wuyx.png";
            switch (qua)
            {
                case 3:
                    res = "framebg_zjm_dazi.png";
                    break;
                case 4:
                    res = "framebg_zjm_dahuang.png";
                    break;
                case 5:
                    res = "framebg_zjm_dahong.png";
                    break;
            }
            return res;
        }

        /// <summary>
        /// The bottom strip for quality 3 is the same as the default, so only 4 and 5 change it;
        /// the strip numbers do not follow the quality order.
        /// </summary>
        public static string GetMainActorBotIma(int qua)
        {
            string res = "framebg_zjm_setiao3.png";
            switch (qua)
            {
                case 3:
                    res = "framebg_zjm_setiao3.png";
                    break;
                case 4:
                    res = "framebg_zjm_setiao1.png";
                    break;
                case 5:
                    res = "framebg_zjm_setiao2.png";
                    break;
            }
            return res;
        }

        /// <summary>获取方形-品质背景框</summary>
        public static string GetQuaSquareImg(int qua)
        {
            // Quality 0 has no case of its own and shares the default frame with all unknown
            // values.
            string res = "common_btn_baidikuang.png";
            switch (qua)
            {
                case 1:
                    res = "common_btn_lvdikuang.png";
                    break;
                case 2:
                    res = "common_btn_landikuang.png";
                    break;
                case 3:
                    res = "common_btn_zidikuang.png";
                    break;
                case 4:
                    res = "common_btn_chengdikuang.png";
                    break;
                case 5:
                    res = "common_btn_hongdikuang.png";
                    break;
                case 6:
                    res = "common_btn_jindikuang.png";
                    break;
                case 7:
                    res = "common_btn_qingdikuang.png";
                    break;
                case 8:
                    res = "common_btn_fengdikuang.png";
                    break;
                case 9:
                    res = "common_btn_caidikuang.png";
                    break;
            }
            return res;
        }

        /// <summary>获取六边形-品质背景框</summary>
        public static string GetQuaHexagonImg(int qua)
        {
            // Uses the same indexing as GetQuaSquareImg, with 0 and unknown values sharing the
            // default hexagon.
            string res = "common_btn_shengwu_baidi.png";
            switch (qua)
            {
                case 1:
                    res = "common_btn_shengwu_lvdi.png";
                    break;
                case 2:
                    res = "common_btn_shengwu_landi.png";
                    break;
                case 3:
                    res = "common_btn_shengwu_zidi.png";
                    break;
                case 4:
                    res = "common_btn_shengwu_chengdi.png";
                    break;
                case 5:
                    res = "common_btn_shengwu_hongdi.png";
                    break;
                case 6:
                    res = "common_btn_shengwu_jinddi.png";
                    break;
                case 7:
                    res = "common_btn_shengwu_qingdi.png";
                    break;
                case 8:
                    res = "common_btn_shengwu_fengdi.png";
                    break;
                case 9:
                    res = "common_btn_shengwu_caidi.png";
                    break;
            }
            return res;
        }

        /// <summary>根据type获取title(礼包)小图标</summary>
        public static string GetTitleIcon(int type)
        {
            // Only type codes 3 to 6 have title icons, per the inline notes; every other type
            // returns an empty string.
            string img;
            switch (type)
            {
                case 3:  //头盔
                    img = "icon_biaotitoukui.png";
                    break;
                case 4:  //衣服
                    img = "icon_biaotiyifu.png";
                    break;
                case 5:  //项链
                    img = "icon_biaotixiangliang.png";
                    break;
                case 6:  //戒指
                    img = "icon_biaotijiezhi.png";
                    break;
                default:
                    img = string.Empty;
                    break;
            }
            return img;
        }

        /// <summary>获取五行icon</summary>
        public static string GetAttrSpeicalIcon(int at)
        {
            // The int is cast straight to WuXingType, so it must use that enum's numbering; the
            // Begin member maps to the gold-named sprite.
            switch ((WuXingType)at)
            {
                case WuXingType.Begin:
                    return "attr_gold_sign.png";
                case WuXingType.Mu:
                    return "attr_mu_sign.png";
                case WuXingType.Shui:
                    return "attr_water_sign.png";
                case WuXingType.Huo:
                    return "attr_fire_sign.png";
                case WuXingType.Tu:
                    return "attr_tu_sign.png";
                default:
                    return string.Empty;
            }
        }

        /// <summary>获取五行-绘卷icon</summary>
        public static string GetAttrDrwaIcon(int at)
        {
            // Uses the same cast and cases as GetAttrSpeicalIcon but the scroll-style sprite set.
            switch ((WuXingType)at)
            {
                case WuXingType.Begin:
                    return "draw_attrType_gold.png";
                case WuXingType.Mu:
                    return "draw_attrType_mu.png";
                case WuXingType.Shui:
                    return "draw_attrType_water.png";
                case WuXingType.Huo:
                    return "draw_attrType_fire.png";
                case WuXingType.Tu:
                    return "draw_attrType_tu.png";
                default:
                    return string.Empty;
            }
        }

        /// <summary>获取大icon 神将 -》属性</summary>
        public static string GetAttrBigIcon(int ac)
        {
            // The file numbers do not follow the enum order (Shui gives attr4, Tu gives attr3).
            // Unknown values reuse the Begin image instead of returning an empty string.
            switch ((WuXingType)ac)
            {
                case WuXingType.Begin:
                    return "attr1.png";
                case WuXingType.Mu:
                    return "attr2.png";
                case WuXingType.Shui:
                    return "attr4.png";
                case WuXingType.Huo:
                    return "attr5.png";
                case WuXingType.Tu:
                    return "attr3.png";
                default:
                    return "attr1.png";
            }
        }

        /// <summary>根据品质获取字体颜色</summary>
        public static string GetFontColor(int quality)
        {
            // The int is cast to ItemQuality; each of the ten named qualities has a '#' colour,
            // and any other value falls back to the White colour.
            switch ((ItemQuality)quality)
            {
                case ItemQuality.White:
                    return "#ededed";
                case ItemQuality.Green:
                    return "#38e375";
                case ItemQuality.Blue:
                    return "#7bc0ff";
                case ItemQuality.Purple:
                    return "#ce9aff";
                case ItemQuality.Orange:
                    return "#ffae6b";
                case ItemQuality.Gold:
                    return "#fffd35";
                case ItemQuality.Red:
                    return "#ff6c6c";
                case ItemQuality.Feng:
                    return "#e54a7c";
                case ItemQuality.Qing:
                    return "#29e0c3";
                case ItemQuality.Cai:
                    return "#fb87f4";
                default:
                    return "#ededed";
            }
        }

        /// <summary>根据品质获取字体颜色</summary>
        public static int GetQualityByColorName(string colorName)
        {
            // Turns a colour name back into a quality number; any unrecognized name, including a
            // localized variant, returns 5. This table does not have to agree with the order used
            // by GetFontColorName.
            switch (colorName)
            {
                case "白色":
                    return 0;
                case "绿色":
                    return 1;
                case "蓝色":
                    return 2;
                case "紫色":
                    return 3;
                case "橙色":
                    return 4;
                case "金色":
                    return 5;
                case "红色":
                    return 6;
                case "粉色":
                    return 7;
                case "黄色":
                    return 8;
                default:
                    return 5;
            }
        }


        /// <summary>
        /// Gives the localized colour word for each ItemQuality member; an unknown value reads as
        /// white.
        /// </summary>
        public static string GetFontColorName(int quality)
        {
            switch ((ItemQuality)quality)
            {
                case ItemQuality.White:
                    return Singleton<Lang>.Ins.Get("白色");
                case ItemQuality.Green:
                    return Singleton<Lang>.Ins.Get("绿色");
                case ItemQuality.Blue:
                    return Singleton<Lang>.Ins.Get("蓝色");
                case ItemQuality.Purple:
                    return Singleton<Lang>.Ins.Get("紫色");
                case ItemQuality.Orange:
                    return Singleton<Lang>.Ins.Get("橙色");
                case ItemQuality.Gold:
                    return Singleton<Lang>.Ins.Get("金色");
                case ItemQuality.Red:
                    return Singleton<Lang>.Ins.Get("红色");
                case ItemQuality.Feng:
                    return Singleton<Lang>.Ins.Get("粉色");
                case ItemQuality.Qing:
                    return Singleton<Lang>.Ins.Get("青色");
                case ItemQuality.Cai:
                    return Singleton<Lang>.Ins.Get("彩色");
                default:
                    return Singleton<Lang>.Ins.Get("白色");
            }
        }

        /// <summary>根据品质获取特殊字体颜色</summary>
        public static string GetSpecialFontColor(int quality)
        {
            // Returns hex without '#', which is why GetAttrColor prefixes it. Default and White
            // share the same grey, and an unlisted value gets a separate fallback.
            switch ((ItemQuality)quality)
            {
                case ItemQuality.Default:
                case ItemQuality.White:
                    return "646464";
                case ItemQuality.Green:
                    return "2f9f57";
                case ItemQuality.Blue:
                    return "1b88eb";
                case ItemQuality.Purple:
                    return "9452f5";
                case ItemQuality.Orange:
                    return "e87816";
                case ItemQuality.Gold:
                    return "fdc70a";
                case ItemQuality.Red:
                    return "f65b5b";
                case ItemQuality.Qing:
                    return "25e4c6";
                case ItemQuality.Feng:
                    return "de617d";
                case ItemQuality.Cai:
                    return "fb87f4";
                default:
                    return "B7B6B1";
            }
        }

        /// <summary>根据品质获取背景圆圈名字</summary>
        public static string GetQualityCircleName(int quality)
        {
            string qulity = string.Empty;
            // Covers Default to Red only; Qing, Feng, Cai and unknown values return an empty
            // string, so the caller must handle a missing circle.
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.Default:
                    qulity = "quality_white.png";
                    break;
                case ItemQuality.White:
                    qulity = "quality_white.png";
                    break;
                case ItemQuality.Green:
                    qulity = "quality_green.png";
                    break;
                case ItemQuality.Blue:
                    qulity = "quality_blue.png";
                    break;
                case ItemQuality.Purple:
                    qulity = "quality_purple.png";
                    break;
                case ItemQuality.Orange:
                    qulity = "quality_orange.png";
                    break;
                case ItemQuality.Gold:
                    qulity = "quality_gold.png";
                    break;
                case ItemQuality.Red:
                    qulity = "quality_red.png";
                    break;
            }
            return qulity;
        }

        /// <summary>根据品质获取背景名字</summary>
        public static string GetQualityName(int quality)
        {
            string qulity = string.Empty;
            // Same coverage as GetQualityCircleName but for item backgrounds: Default and White
            // share one file, and higher tiers return an empty string.
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.Default:
                    qulity = "itemBg_white.png";
                    break;
                case ItemQuality.White:
                    qulity = "itemBg_white.png";
                    break;
                case ItemQuality.Green:
                    qulity = "itemBg_green.png";
                    break;
                case ItemQuality.Blue:
                    qulity = "itemBg_blue.png";
                    break;
                case ItemQuality.Purple:
                    qulity = "itemBg_purple.png";
                    break;
                case ItemQuality.Orange:
                    qulity = "itemBg_orange.png";
                    break;
                case ItemQuality.Gold:
                    qulity = "itemBg_gold.png";
                    break;
                case ItemQuality.Red:
                    qulity = "itemBg_red.png";
                    break;
            }
            return qulity;
        }

        /// <summary>根据品质获取背景名字</summary>
        public static string GetAwakenEquipQualityName(int quality)
        {
            string qulity = string.Empty;
            // Covers the ten named qualities from White to Cai; Default and unknown values return
            // an empty string.
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.White:
                    qulity = "frame_lzxt_baide.png";
                    break;
                case ItemQuality.Green:
                    qulity = "frame_lzxt_lve.png";
                    break;
                case ItemQuality.Blue:
                    qulity = "frame_lzxt_lane.png";
                    break;
                case ItemQuality.Purple:
                    qulity = "frame_lzxt_zie.png";
                    break;
                case ItemQuality.Orange:
                    qulity = "frame_lzxt_chene.png";
                    break;
                case ItemQuality.Red:
                    qulity = "frame_lzxt_honge.png";
                    break;
                case ItemQuality.Gold:
                    qulity = "frame_lzxt_jing.png";
                    break;
                case ItemQuality.Qing:
                    qulity = "frame_lzxt_qing.png"; //不朽
                    break;
                case ItemQuality.Feng:
                    qulity = "frame_lzxt_feng.png"; //幻神
                    break;
                case ItemQuality.Cai:
                    qulity = "frame_lzxt_caie.png"; //永恒
                    break;
            }
            return qulity;
        }

        /// <summary>根据品质获取品质中文名</summary>
        public static string GetQualityChineseName(int quality)
        {
            string qulityName = string.Empty;
            // Gives the localized tier word for each of the ten named qualities; Default and
            // unknown values return an empty string.
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.White:
                    qulityName = Singleton<Lang>.Ins.Get("普通");
                    break;
                case ItemQuality.Green:
                    qulityName = Singleton<Lang>.Ins.Get("稀有");
                    break;
                case ItemQuality.Blue:
                    qulityName = Singleton<Lang>.Ins.Get("精良");
                    break;
                case ItemQuality.Purple:
                    qulityName = Singleton<Lang>.Ins.Get("史诗");
                    break;
                case ItemQuality.Orange:
                    qulityName = Singleton<Lang>.Ins.Get("超绝");
                    break;
                case ItemQuality.Red:
                    qulityName = Singleton<Lang>.Ins.Get("传说");
                    break;
                case ItemQuality.Gold:
                    qulityName = Singleton<Lang>.Ins.Get("神话");
                    break;
                case ItemQuality.Qing:
                    qulityName = Singleton<Lang>.Ins.Get("不朽");
                    break;
                case ItemQuality.Feng:
                    qulityName = Singleton<Lang>.Ins.Get("幻神");
                    break;
                case ItemQuality.Cai:
                    qulityName = Singleton<Lang>.Ins.Get("永恒");
                    break;
            }
            return qulityName;
        }

        /// <summary>稀有神将到SP神将</summary>
        public static string GetTitleQualityName(int quality)
        {
            string qulity = string.Empty;
            // Only White to Red have title backgrounds; any other value returns an empty string.
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.White:
                    qulity = "titleBg_white.png";
                    break;
                case ItemQuality.Green:
                    qulity = "titleBg_green.png";
                    break;
                case ItemQuality.Blue:
                    qulity = "titleBg_blue.png";
                    break;
                case ItemQuality.Purple:
                    qulity = "titleBg_purple.png";
                    break;
                case ItemQuality.Orange:
                    qulity = "titleBg_orange.png";
                    break;
                case ItemQuality.Gold:
                    qulity = "titleBg_gold.png";
                    break;
                case ItemQuality.Red:
                    qulity = "titleBg_red.png";
                    break;
            }
            return qulity;
        }

        /// <summary>根据品质获取特效</summary>
        public static int GetQualityEffectYuan(int quality)
        {
            // -1 means no effect. White, Green and Blue set it explicitly, and qualities without a
            // case keep the initial -1 as well.
            int effectId = -1;
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.White:
                case ItemQuality.Green:
                case ItemQuality.Blue:
                    effectId = -1;
                    break;
                case ItemQuality.Purple:
                    effectId = 2000223;
                    break;
                case ItemQuality.Orange:
                    effectId = 2000224;
                    break;
                case ItemQuality.Gold:
                    effectId = 2000225;
                    break;
                case ItemQuality.Red:
                    effectId = 2000226;
                    break;
            }
            return effectId;
        }

        /// <summary>
        /// Same shape as GetQualityEffectYuan, but with a separate set of effect ids for Purple,
        /// Orange, Gold and Red.
        /// </summary>
        public static int GetQualityEffect(int quality)
        {
            int effectId = -1;
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.White:
                case ItemQuality.Green:
                case ItemQuality.Blue:
                    effectId = -1;
                    break;
                case ItemQuality.Purple:
                    effectId = 2000218;
                    break;
                case ItemQuality.Orange:
                    effectId = 2000219;
                    break;
                case ItemQuality.Gold:
                    effectId = 2000220;
                    break;
                case ItemQuality.Red:
                    effectId = 2000221;
                    break;
            }
            return effectId;
        }

        public static int GetPetQualityEffect(int quality)
        {
            int effectId = -1;
            return effectId;
        }

        /// <summary>根据游戏内品质获取背景细框特效</summary>
        public static int GetItemQualityEffect(int quality)
        {
            // Only Purple, Orange and Red get a frame effect; Gold and every other quality return
            // -1.
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.Purple:
                    return 2000210;
                case ItemQuality.Orange:
                    return 2000211;
                case ItemQuality.Red:
                    return 2000212;
                case ItemQuality.Green:
                default:
                    return -1;
            }
        }


        public static string GetExpQualityName(int itemId, long curExp, long maxCfgExp)
        {
            return string.Empty;
        }

        /// <summary>根据ct和currencyNum获取所拥有的货币字符串：currencyNum x货币图片等</summary>
        public static string GetCurrencyCompareStr(CurrencyType ct, int currencyNum)
        {
            return string.Empty;
        }

        /// <summary>设置入仓数值，大数字用单位</summary>
        public static string GetCurrencyStr(long val)
        {
            // Picks the unit from the length of the decimal string and uses integer division,
            // which drops the remainder. For example, 123456789 has 9 characters and becomes "1亿",
            // 56789 becomes "5万", and 9999 is returned unchanged.
            string str = val.ToString();
            if (str.Length > 8)
            {
                str = string.Format("{0}{1}", val / 100000000, Singleton<Lang>.Ins.Get("亿"));
            }
            else if (str.Length > 4)
            {
                str = string.Format("{0}{1}", val / 10000, Singleton<Lang>.Ins.Get("万"));
            }
            return str;
        }

        /// <summary>血量格式(保留1位小数，四舍五入)</summary>
        public static string GetHPStr(long val)
        {
            // Adds one decimal taken from the next digit by integer division. For example, 123456
            // gives 12 + (3456 / 1000) * 0.1f = 12.3, shown as "12.3万"; 123456789 gives 1 + 2 *
            // 0.1 = "1.2亿"; 159999 gives "15.9万".
            string str = val.ToString();
            if (str.Length > 8)
            {
                str = string.Format("{0}{1}", val / 100000000 + (val % 100000000 / 10000000) * 0.1f, Singleton<Lang>.Ins.Get("亿"));
            }
            else if (str.Length > 4)
            {
                str = string.Format("{0}{1}", val / 10000 + (val % 10000 / 1000) * 0.1f, Singleton<Lang>.Ins.Get("万"));
            }
            return str;
        }

        /// <summary>
        /// 显示奖励
        /// </summary>
        /// <param name="silverCount">碎片货币数量</param>
        /// <param name="goldCount">强化货币数量</param>
        public static void ShowRewardByDB(int silverCount, int goldCount, string[] prizeItems, int prestige = 0, int expCount = 0, int badge = 0)
        {
        }

        /// <summary>
        /// 获取中文数字
        /// </summary>
        static string chineseStr = "一二三四五六七八九十";

        /// <summary>
        /// Builds the numeral one decimal digit at a time: each digit that is not the last gets 十
        /// appended, and the last digit is added alone. Every piece goes through Lang.Get. For
        /// example, 25 becomes 二 + 十 + 五 and 7 becomes 七.
        /// </summary>
        public static string GetCnNum(int num)
        {
            string result = string.Empty;
            string str = num.ToString();
            for (int i = 0; i < str.Length; i++)
            {
                // Digit 0 maps to an empty key and 1 to 9 map to their numerals, so a zero
                // contributes no numeral of its own.
                string s = str.Substring(i, 1);
                switch (s)
                {
                    case "0":
                        s = "";
                        break;
                    case "1":
                        s = "一";
                        break;
                    case "2":
                        s = "二";
                        break;
                    case "3":
                        s = "三";
                        break;
                    case "4":
                        s = "四";
                        break;
                    case "5":
                        s = "五";
                        break;
                    case "6":
                        s = "六";
                        break;
                    case "7":
                        s = "七";
                        break;
                    case "8":
                        s = "八";
                        break;
                    case "9":
                        s = "九";
                        break;
                }
                if (i == str.Length - 1)
                {
                    result += Singleton<Lang>.Ins.Get(s);
                }
                else
                {
                    // 处理十位为1时不显示
                    if (s == "一") s = "";
                    result += Singleton<Lang>.Ins.Get(s) + Singleton<Lang>.Ins.Get("十");
                }
            }
            return result;
        }

        /// <summary>通过代表秒的整数，获取字符串格式时间</summary>
        public static string GetLeftTimeStr(long second)
        {
            // Splits the total into days, hours, minutes and seconds by repeated division and
            // subtraction, and appends only the parts greater than zero. For example, 90061 gives
            // 1 day, 1 hour, 1 minute and 1 second, each formatted with its localized pattern; an
            // input of 0 gives an empty string.
            StringBuilder result = new StringBuilder();
            //剩余天数
            long leftDay = second / 86400;
            second -= leftDay * 24 * 3600;
            //剩余小时数
            long leftHour = second / 3600;
            second -= leftHour * 3600;
            //剩余分钟
            long leftMinute = second / 60;
            second -= leftMinute * 60;
            //剩余秒数
            long leftSecond = second;
            if (leftDay > 0)
            {
                result.Append(string.Format(Singleton<Lang>.Ins.Get("{0}天"), leftDay));
            }

            if (leftHour > 0)
            {
                result.Append(string.Format(Singleton<Lang>.Ins.Get("{0}时"), leftHour));
            }

            if (leftMinute > 0)
            {
                result.Append(string.Format(Singleton<Lang>.Ins.Get("{0}分"), leftMinute));
            }
            if (leftSecond > 0)
            {
                result.Append(string.Format(Singleton<Lang>.Ins.Get("{0}秒1"), leftSecond));
            }
            return result.ToString();
        }

        /// <summary>传入数量,通过数量是否大于0返回不同颜色字符串</summary>
        public static string GetColorStrByCount(int count)
        {
            // Wraps the number in a rich-text colour tag; zero and negative counts use the first
            // colour and positive counts the second.
            if (count <= 0)
                return string.Format("<color=#DF5430>{0}</color>", count);
            else
                return string.Format("<color=#25A45A>{0}</color>", count);
        }

        /// <summary>数字转汉字</summary>
        public static string NumToChinese(int number)
        {
            // Only 1 to 10 map to a character, indexed at number - 1 in chineseStr (3 gives 三, 10
            // gives 十); 0, negatives and values above 10 return an empty string.
            if (number > 0 && number <= 10)
            {
                return chineseStr.ToCharArray()[number - 1].ToString();
            }
            else

                return string.Empty;
        }

        /// <summary>数字转汉字2</summary>
        public static string ConvertToChinese(int number)
        {
            // Zero is handled before the loop because the loop would produce nothing for it; a
            // negative input skips the loop and returns an empty string.
            if (number == 0)
            {
                return "零";
            }

            // Index 0 of both tables is empty, so a units digit has no unit and digit 0 adds no
            // numeral. The level table reaches 千, which covers values up to four digits.
            string[] chineseNumeral = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] chineseLevel = { "", "十", "百", "千" };

            string chinese = "";
            int level = 0;
            while (number > 0)
            {
                // Digits are read from the least significant end and each is prefixed to the
                // result. For 105: 5 at level 0 gives 五; 0 at level 1 adds a single 零, giving 零五;
                // 1 at level 2 gives 一百零五.
                int digit = number % 10;
                if (digit > 0)
                {
                    // A 1 in the tens place is written as plain 十, so 12 becomes 十二 rather than
                    // 一十二.
                    if (level == 1 && digit == 1)
                    {
                        chinese = chineseLevel[level] + chinese;
                    }
                    else
                    {
                        chinese = chineseNumeral[digit] + chineseLevel[level] + chinese;
                    }
                }
                else if (chinese.Length > 0 && chinese[0] != '零')
                {
                    // A zero adds 零 only after some digit has been written and only if the result
                    // does not already start with 零. So trailing zeros (1000 gives 一千) and runs of
                    // zeros produce at most one 零.
                    chinese = "零" + chinese;
                }

                number /= 10;
                level++;
            }
            if (number >=10 && number < 20)
            {
                return chinese.Substring(1);
            }
            else
            {
                return chinese;
            }
        }
        
        
        /// <summary>数字转品质图标</summary>
        public static string NumToSprite(string _str, int quality)
        {
            // The regex splits the input into runs of capital letters or digits. The first run
            // picks the grade case, and the second run, if present, is parsed as a number. For
            // example, "SS2" gives the runs "SS" and "2"; the quality argument plays no part in
            // the result.
            MatchCollection mc = Regex.Matches(_str, "([A-Z]+)|([0-9]+)");
            StringBuilder sb = new StringBuilder();
            bool hasNum = mc.Count > 1;
            int num = 0;
            if (hasNum)
                num = ((Capture)mc[1]).Value.ToInt();
            switch (((Capture)mc[0]).Value)
            {
                case "A":
                    // Each grade first writes its fixed characters, then, when a number was found,
                    // one more character whose code is that grade's base value plus the number.
                    // For "S3" that is 'p' followed by (char)(102 + 3).
                    sb.Append('X');
                    if (hasNum)
                        sb.Append((char)(78 + num));
                    break;

                case "B":
                    sb.Append('e');
                    if (hasNum)
                        sb.Append((char)(91 + num));
                    break;

                case "C":
                    sb.Append('+');
                    if (hasNum)
                        sb.Append((char)(33 + num));
                    break;

                case "S":
                    sb.Append('p');
                    if (hasNum)
                        sb.Append((char)(102 + num));
                    break;

                case "SS":
                    sb.Append('B');
                    sb.Append('B');
                    if (hasNum)
                        sb.Append((char)(56 + num));
                    break;

                case "SSS":
                    sb.Append('M');
                    sb.Append('M');
                    sb.Append('M');
                    if (hasNum)
                        sb.Append((char)(67 + num));
                    break;

                case "SP":
                    sb.Append('ė');
                    sb.Append('Ė');
                    if (hasNum)
                        sb.Append((char)(268 + num));
                    break;

                case "SSP":
                    sb.Append('ģ');
                    sb.Append('ģ');
                    sb.Append('Ģ');
                    if (hasNum)
                        sb.Append((char)(280 + num));
                    break;

                case "SSSP":
                    sb.Append('ċ');
                    sb.Append('ċ');
                    sb.Append('ċ');
                    sb.Append('Ċ');
                    if (hasNum)
                        sb.Append((char)(256 + num));
                    break;

                case "GR":
                    sb.Append('Ĥ');
                    sb.Append('ĥ');
                    if (hasNum)
                        sb.Append((char)(44 + num));
                    break;
            }

            return sb.ToString();
        }

        /// <summary>通过品质获取品质图标</summary>
        public static string GetSpriteByQua(int qua)
        {
            // Casts the int straight to QualitType, so callers must use that enum's numbering.
            return GetSpriteByQua((QualitType)qua);
        }
        /// <summary>通过品质获取品质图标</summary>
        public static string GetSpriteByQua(QualitType type)
        {
            // Each literal starts with a char followed by "", which makes the whole expression
            // string concatenation. For example, '%' + "" + '%' gives "%%", whereas '%' + '%'
            // alone would add the char codes as ints.
            string img;
            switch (type)
            {
                case QualitType.A:
                    img = '#' + "";
                    break;
                case QualitType.B:
                    img = '"' + "";
                    break;
                case QualitType.C:
                    img = '!' + "";
                    break;
                case QualitType.S:
                    img = '$' + "";
                    break;
                case QualitType.SS:
                    img = '%' + "" + '%';
                    break;
                case QualitType.SSS:
                    img = '&' + "" + '&' + '&';
                    break;
                case QualitType.SP:
                    img = '\'' + "" + '(';
                    break;
                case QualitType.SSP:
                    img = ')' + "" + ')' + '*';
                    break;
                case QualitType.SSSP:
                    img = '+' + "" + '+' + '+' + ',';
                    break;
                case QualitType.GR:
                    img = '-' + "" + '.';
                    break;
                default:
                    img = string.Empty;
                    break;
            }
            return img;
        }

        /// <summary>
        /// Returns the text unchanged when its byte count under Encoding.Default is at most n.
        /// Otherwise it rebuilds the text one character at a time, counting CJK ideographs as 2
        /// units and everything else as 1.
        /// </summary>
        public static string GetStrLengthNewStr(string str, int n)
        {
            if (System.Text.Encoding.Default.GetByteCount(str) <= n)
            {
                return str;
            }
            string res = string.Empty;
            int length = 0;
            char[] array = str.ToCharArray();
            for (int i = 0, SIZE = array.Length; i < SIZE; i++)
            {
                // 如果是中文则占两个字节　
                if (array[i] >= 0x4E00 && array[i] <= 0x9FA5)
                {
                    length += 2;
                }
                else // 中文编码范围：0x4E00－0x9FA5)
                {
                    length += 1;
                }

                // The loop stops before the character that would push the count past n. For n = 5
                // and "ab中文c", the counts run 1, 2, 4, then 6, so the result is "ab中".
                if (length > n)
                {
                    break;
                }
                res += array[i];
            }
            return res;
        }

        /// <summary> 神将属性id=神将序号+精粹等级，0 特殊铭文没有精粹等级</summary>
        /// <param name="type">白金铭文类型</param>
        public static int GetAttrDbId(int type, int jieLevel)
        {
            // For a positive type the id is type * 10000 + jieLevel, so type 3 at level 5 gives
            // 30005. For type 0 or below the parts are joined as text and parsed, so type 0 at
            // level 5 gives "00005", which parses to 5.
            if (type <= 0)
            {
                return int.Parse(type + "000" + jieLevel);
            }
            else
            {
                return type * 10000 + jieLevel;
            }
        }

        /// <summary>
        /// Only Gold, Feng and Qing have special grade colours; every other quality returns grey.
        /// </summary>
        public static string GetEquipGradeSpecialColor(int quality)
        {
            switch ((ItemQuality)quality)
            {
                case ItemQuality.Gold:
                    return "#fdc70a";
                case ItemQuality.Feng:
                    return "#fa6f9c";
                case ItemQuality.Qing:
                    return "#aa8c00";
                default:
                    return "#646464";
            }
        }

        /// <summary>
        /// Normal-style counterpart of GetEquipGradeSpecialColor: only Gold, Feng and Qing change
        /// colour, and everything else returns "#ededed".
        /// </summary>
        public static string GetEquipGradeNormalColor(int quality)
        {
            switch ((ItemQuality)quality)
            {
                case ItemQuality.Gold:
                    return "#fffd35";
                case ItemQuality.Feng:
                    return "#ff86ad";
                case ItemQuality.Qing:
                    return "#e7d96a";
                default:
                    return "#ededed";
            }
        }

        /// <summary>获取通用按钮状态图片</summary>
        public static string GetCommonButtonStateIma(CommonButtonState state)
        {
            // None shares the blue image with Blue, and any unlisted state returns an empty
            // string.
            switch (state)
            {
                case CommonButtonState.None:
                case CommonButtonState.Blue:
                    return "common_btn_landianniu.png";
                case CommonButtonState.Orange:
                    return "common_btn_chengdianniu.png";
                case CommonButtonState.Green:
                    return "common_btn_lvdianniu.png";
                default:
                    return "";
            }
        }

        /// <summary>获取副本界面背景图</summary>
        public static string GetDungeonPageBg(int type)
        {
            // Only dungeon types 10, 11, 12, 14, 16, 18 and 20 have backgrounds; other types
            // return an empty string.
            switch (type)
            {
                case 10:   //金币副本背景图
                    return "bg_jinbifub_1.jpg";
                case 11:   //钻石副本背景图
                    return "bg_zuanshifub_1.jpg";
                case 12:   //经验副本背景图
                    return "bg_jinengshu1.jpg";
                case 14:   //符印副本背景图
                    return "bg_fuyin.jpg";
                case 16:   //巡礼副本背景图
                    return "bg_xlfb_1.jpg";
                case 18:   //卡牌副本背景图
                    return "bg_kpfb_dutu2.jpg";
                case 20:   //灵宠副本背景图
                    return "bg_lingchongfuben_beijing.png";
                default:   //默认
                    return "";
            }
        }


        /// <summary>获取副本界面背景图标</summary>
        public static string GetDungeonPageBgIcon(int type)
        {
            // Uses the same type codes as GetDungeonPageBg, giving the icon that goes with each
            // background.
            switch (type)
            {
                case 10:   //金币副本背景图
                    return "bg_jinbifub_0.png";
                case 11:   //钻石副本背景图
                    return "bg_zuanshifub_0.png";
                case 12:   //经验副本背景图
                    return "bg_jinengshu.png";
                case 14:   //符印副本背景图
                    return "bg_fuyin-1.png";
                case 16:   //巡礼副本背景图
                    return "bg_xlfb_0.png";
                case 18:   //卡牌副本背景图
                    return "bg_kpfb_dutu.png";
                case 20:   //灵宠副本背景图
                    return "bg_lingchongfuben_lingchong.png";
                default:   //默认
                    return "";
            }
        }

        /// <summary>根据品质获取祈福界面背景图</summary>
        public static string GetBlessBgIma(int quality)
        {
            // Only qualities 0 to 2 are distinguished, and any other value uses the quality 0
            // image.
            switch (quality)
            {
                case 2:
                    return "frame_xlfb_kapaicheng.png";

                case 1:
                    return "frame_xlfb_kapailan.png";

                case 0:
                    return "frame_xlfb_kapailv.png";
                default:
                    return "frame_xlfb_kapailv.png";
            }
        }

        /// <summary>
        /// Same 0 to 2 mapping as GetBlessBgIma, with the same fallback to the quality 0 image.
        /// </summary>
        public static string GetBlessBackBgIma(int quality)
        {
            switch (quality)
            {
                case 2:
                    return "framebg_xlfb_jinxzc.png";

                case 1:
                    return "framebg_xlfb_jinxzl.png";

                case 0:
                    return "framebg_xlfb_jinxzlv.png";
                default:
                    return "framebg_xlfb_jinxzlv.png";
            }
        }

        /// <summary>
        /// Same 0 to 2 mapping, used for the light effect image.
        /// </summary>
        public static string GetBlessLightIma(int quality)
        {
            switch (quality)
            {
                case 2:
                    return "framebg_xlfb_texiaocheng.png";

                case 1:
                    return "framebg_xlfb_texiaolan.png";

                case 0:
                    return "framebg_xlfb_texiaolv.png";
                default:
                    return "framebg_xlfb_texiaolv.png";
            }
        }

        /// <summary>
        /// The file numbers run opposite to the rank: rank 1 uses the jiangpai3 file and rank 3 the
        /// jiangpai1 file. Ranks 0, 4 and above share the jiangpai4 file.
        /// </summary>
        public static string GetRankingIcon(int ranking)
        {
            switch (ranking)
            {
                case 1:
                    return "common_icon__paihangbang_jiangpai3.png";

                case 2:
                    return "common_icon__paihangbang_jiangpai2.png";

                case 3:
                    return "common_icon__paihangbang_jiangpai1.png";
                default:
                    return "common_icon__paihangbang_jiangpai4.png";
            }
        }

        /// <summary>
        /// Ranks 1 to 3 share their colours with GetTopRankingColor; only the fallback for other
        /// ranks differs.
        /// </summary>
        public static string GetRankingColor(int ranking)
        {
            switch (ranking)
            {
                case 1:
                    return "#C56300";

                case 2:
                    return "#696969";

                case 3:
                    return "#A47F56";

                default:
                    return "#FFF4E0";
            }
        }

        /// <summary>
        /// Same top-three colours as GetRankingColor, with a dark fallback for every other rank.
        /// </summary>
        public static string GetTopRankingColor(int ranking)
        {
            switch (ranking)
            {
                case 1:
                    return "#C56300";

                case 2:
                    return "#696969";

                case 3:
                    return "#A47F56";

                default:
                    return "#2E2C31";
            }
        }

        /// <summary>
        /// Returns hex without '#', unlike the two ranking colour methods above it.
        /// </summary>
        public static string GetRankingOutLineColor(int ranking)
        {
            switch (ranking)
            {
                case 1:
                    return "fcfc8a";

                case 2:
                    return "fcfbfb";

                case 3:
                    return "faf1e1";
                default:
                    return "232323";
            }
        }

        /// <summary>根据排名找图片</summary>
        public static string GetRankingColorBg(int ranking)
        {
            // Only the top three ranks have a background; every other rank returns an empty
            // string.
            switch (ranking)
            {
                case 1:
                    return "framebg_paihangbang_di01.png";

                case 2:
                    return "framebg_paihangbang_di02.png";

                case 3:
                    return "framebg_paihangbang_di03.png";
                default:
                    return "";
            }
        }

        /// <summary>根据排名获取边框</summary>
        public static string GetRankingFrameKuan(int ranking)
        {
            // Only ranks 1 to 3 get a portrait frame; every other rank returns an empty string.
            switch (ranking)
            {
                case 1:
                    return "frame_paihangbang_touxiangkuang1.png";

                case 2:
                    return "frame_paihangbang_touxiangkuang2.png";

                case 3:
                    return "frame_paihangbang_touxiangkuang3.png";
                default:
                    return "";
            }
        }

        /// <summary>提取数字</summary>
        public static int ExtractValue(String input,ExtractType type = ExtractType.id)
        {
            // Finds the marker "id=" or, for ExtractType.num, "数量=", then parses the digits up to
            // the next "_" or the end of the string. For "id=1001_数量=5", id mode gives 1001 and
            // num mode gives 5. int.Parse throws if the slice is not an integer.
            String indicatorString = "id=";
            if(type == ExtractType.num) indicatorString = "数量=";
            int startIndex = input.IndexOf(indicatorString) + indicatorString.Length;
            int endIndex = input.IndexOf("_", startIndex);

            return int.Parse(endIndex >= 0 ? input.Substring(startIndex, endIndex - startIndex) : input.Substring(startIndex));
        }

        /// <summary>根据特权类型获取特权名称</summary>
        public static string GetPrivilegeName(int type)
        {
            // The int is cast to PrivilegeType; the four listed privileges get localized names,
            // and anything else returns an empty string.
            switch ((PrivilegeType)type)
            {
                case PrivilegeType.AdvPrivilege:
                    return Singleton<Lang>.Ins.Get("广告特权");
                case PrivilegeType.NvShenPrivilege:
                    return Singleton<Lang>.Ins.Get("无限女娲祝福");
                case PrivilegeType.SweepPrivilege:
                    return Singleton<Lang>.Ins.Get("副本扫荡特权");
                case PrivilegeType.MainDungeonPrivilege:
                    return Singleton<Lang>.Ins.Get("主线关卡双倍收益特权");
                default:
                    return "";
            }
        }

        /// <summary>根据特权类型获取特权图片</summary>
        public static string GetPrivilegeIcon(int type)
        {
            // Covers the same four privileges as GetPrivilegeName, giving their icons; other
            // values return an empty string.
            switch ((PrivilegeType)type)
            {
                case PrivilegeType.AdvPrivilege:
                    return "icon_shangdian_mianshipin.png";
                case PrivilegeType.NvShenPrivilege:
                    return "icon_sdlb_xiaoguo.png";
                case PrivilegeType.SweepPrivilege:
                    return "icon_sdlb_shaodangquan.png";
                case PrivilegeType.MainDungeonPrivilege:
                    return "icon_sdlb_tubzuhe.png";
                default:
                    return "";
            }
        }

        /// <summary>获取冥想泡泡球颜色图片</summary>
        public static string GetPubbleColorIma(BallColor color)
        {
            // Each of the six ball colours has its own image; any other value uses the green one.
            switch (color)
            {
                case BallColor.Purple: return "icon_mx_qiuzi.png";
                case BallColor.Red: return "icon_mx_qiufong.png";
                case BallColor.Cyan: return "icon_mx_qiuqing.png";
                case BallColor.Green: return "icon_mx_qiulv.png";
                case BallColor.Yellow: return "icon_mx_qiujing.png";
                case BallColor.Blue: return "icon_mx_qiulan.png";
                default: return "icon_mx_qiulv.png";
            }
        }

        /// <summary>获取冥想泡泡球颜色</summary>
        public static string GetPubbleColor(BallColor color)
        {
            // Returns bare hex for each of the six ball colours; any other value gets the blue
            // value.
            switch (color)
            {
                case BallColor.Purple: return "E866FD";
                case BallColor.Red: return "FC3538";
                case BallColor.Cyan: return "3BF3F0";
                case BallColor.Green: return "26E327";
                case BallColor.Yellow: return "FFF830";
                case BallColor.Blue: return "509EFD";
                default: return "509EFD";
            }
        }

        /// <summary>
        /// Point images follow the same six colours; any other value uses the purple image.
        /// </summary>
        public static string GetPubblePointColor(BallColor color)
        {
            switch (color)
            {
                case BallColor.Purple: 
                    return "icon_mx_zixd.png";
                case BallColor.Red:
                    return "icon_mx_hongxd.png";
                case BallColor.Cyan:
                    return "icon_mx_qing.png";
                case BallColor.Green:
                    return "icon_mx_lvxd.png";
                case BallColor.Yellow: 
                    return "icon_mx_jingxd.png";
                case BallColor.Blue:
                    return "icon_mx_lanxd.png";
                default: return "icon_mx_zixd.png";
            }

        }

        /// <summary>获取冥想泡泡球Boost图片</summary>
        public static string GetPubbleBoostIma(BoostType boostType)
        {
            // Colour and rocket boosts use fixed meditation-atlas files. Fire and light boosts
            // take the item ids stored in MeditationData, look up each item's base row in BagData
            // and use its icon from the item atlas. That row is used without a null check.
            switch (boostType)
            {
                case BoostType.ColorBallBoost:
                    return UIAssetDefine.AtLoadMeditation + "icon_mx_caiqiu.png";
                case BoostType.RocketBallBoost:
                    return UIAssetDefine.AtLoadMeditation + "icon_mx_huoqiu.png";
                case BoostType.FireBallBoost:
                    return UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<MeditationData>.Ins.ItemId1).icon;
                case BoostType.LightBallBoost:
                    return UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<MeditationData>.Ins.ItemId2).icon;
                default: return "";
            }
        }



        /// <summary>根据品质获取背景细框特效</summary>
        public static int GetItemBgEffectByQuality(int quality)
        {
            // Qualities 3 to 9 each have a frame effect id; 0 to 2 and unknown values share the
            // quality 3 id.
            switch (quality)
            {

                case 3: return 2000232;
                case 4: return 2000233;
                case 5: return 2000234;
                case 6: return 2000236; //金色
                case 7: return 2000237; //青色
                case 8: return 2000238; //风色
                case 9: return 2000235;
                default: return 2000232;
            }
        }

        /// <summary>根据种族ID获取assetbundle里的种族底图图片名</summary>
        public static string GetRaceIcon(int race)
        {
            // Returns the RaceDB row's icon, or an empty string when the race id has no row.
            var db = DB.Get<RaceDB>(race);
            if (db == null)
                return string.Empty;
            return db.icon;
        }

        /// <summary>根据种族ID获取单个种族图标</summary>
        public static string GetRaceSingleIcon(int race)
        {
            string img;
            // Race ids 1 to 6 map to their own icon; any other id returns an empty string.
            switch (race)
            {
                case 1:
                    img = "icon_huozi01.png";
                    break;
                case 2:
                    img = "icon_cike01.png";
                    break;
                case 3:
                    img = "icon_changqiang01.png";
                    break;
                case 4:
                    img = "icon_juanzhou01.png";
                    break;
                case 5:
                    img = "icon_gongjiang01.png";
                    break;
                case 6:
                    img = "icon_faxiang01.png";
                    break;
                default:
                    img = string.Empty;
                    break;
            }
            return img;
        }

        /// <summary>设置神将种族图标</summary>
        public static void SetRaceIcon(int race, BaseView view, Image image,bool setNative = false)
        {
            // The path is the common atlas prefix plus GetRaceIcon, so an unknown race gives a
            // path that is only the prefix. setNative chooses the loader that also sizes the image
            // natively.
            if (setNative)
            {
                view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadCommon + GetRaceIcon(race), image);
                return;
            }
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + GetRaceIcon(race), image);
        }

        /// <summary>根据五行获取神将属性图标</summary>
        public static string GetWuXingIcon(int at)
        {
            string wuxing;
            switch ((WuXingType)at)
            {
                case WuXingType.Begin:
                    wuxing = "common_icon_wuxing_jin.png";
                    break;
                case WuXingType.Mu:
                    wuxing = "common_icon_wuxing_mu.png";
                    break;
                case WuXingType.Shui:
                    wuxing = "common_icon_wuxing_shui.png";
                    break;
                case WuXingType.Huo:
                    wuxing = "common_icon_wuxing_huo.png";
                    break;
                case WuXingType.Tu:
                    wuxing = "common_icon_wuxing_tu.png";
                    break;
                default:
                    wuxing = string.Empty;
                    break;
            }
            return wuxing;
        }

        /// <summary>设置五行图标</summary>
        public static void SetWuXingIcon(int wuxing, BaseView view, Image image, bool setNative = false)
        {
            // Unlike SetRaceIcon, an unknown element is caught before loading: the image gets the
            // shared empty sprite and no load is started.
            string icon = GetWuXingIcon(wuxing);
            if (string.IsNullOrEmpty(icon))
            {
                image.sprite = UIStaticTemplate.EmptySprite;
                return;
            }
            icon = UIAssetDefine.AtLoadCommon + icon;
            if (setNative)
            {
                view.LoadTex2dAndSetNative(icon, image);
                return;
            }
            view.LoadTex2d(icon, image);
        }

        /// <summary>根据称号ID获取文字显示名</summary>
        public static string GetAwakenTitleName(int titleId)
        {
            // Title ids are 1-based while AwakenStageDB rows are keyed from 0, hence titleId - 1.
            // A titleId of 0 or below is treated as 1, so it reads row 0.
            if (titleId <= 0)   //默认界面显示库中第1阶称号，为方便打印
                titleId = 1;
            var db = DB.Get<AwakenStageDB>(titleId - 1);
            if (db != null)
                return Singleton<Lang>.Ins.DBGet(db.otherColorName);
            return "";
        }

        /// <summary>根据称号ID获取苏醒等级</summary>
        public static int GetAwakenLevel(int titleId)
        {
            // Returns the row's own id field instead of titleId; 0 is returned for a titleId of 0
            // or below, or when the row is missing.
            if (titleId > 0)
            {
                var db = DB.Get<AwakenStageDB>(titleId - 1);
                if (db != null)
                    return db.id;
            }
            return 0;
        }


        /// <summary>
        /// When isRace is set, id is first read as a race id and replaced by that race's head
        /// field, and an unknown race keeps the id unchanged. The head-atlas path then uses the
        /// HeadFrameDB icon, or the fixed fallback file when no row exists.
        /// </summary>
        public static string GetHeadIcon(int id, bool isRace)
        {
            if (isRace)
            {
                RaceDB tmpdb = DB.Get<RaceDB>(id);
                id = tmpdb != null ? tmpdb.head : id;
            }

            HeadFrameDB db = DB.Get<HeadFrameDB>(id);
            return UIAssetDefine.AtLoadHead + (db != null ? db.icon : "gs1001.png");
        }

        /// <summary>根据头像框ID获取所在图集的某张头像图标</summary>
        public static string GetHeadIcon(int id, int race)
        {
            // An id of 0 means no head was chosen, so the race's default head id is used instead;
            // any non-zero id ignores the race.
            if (id == 0)
            {
                RaceDB tmpdb = DB.Get<RaceDB>(race);
                id = tmpdb != null ? tmpdb.head : id;
            }

            HeadFrameDB db = DB.Get<HeadFrameDB>(id);
            return UIAssetDefine.AtLoadHead + (db != null ? db.icon : "gs1001.png");
        }

        public static string GetHeadIcon(int id)
        {
            // Direct lookup with the same atlas prefix and fallback file as the two overloads
            // above.
            HeadFrameDB db = DB.Get<HeadFrameDB>(id);
            return UIAssetDefine.AtLoadHead + (db != null ? db.icon : "gs1001.png");
        }

        /// <summary>根据头像框ID获取所在图集的某张头像图标</summary>
        public static string GetHeadFrameIcon(int id)
        {
            // A missing PhotoFrameDB row gives an empty string with no prefix, which is the signal
            // that SetHeadFrameIcon tests for.
            var db = DB.Get<PhotoFrameDB>(id);
            if (db == null)
                return string.Empty;
            return UIAssetDefine.AtLoadPhotoFrame + db.icon;
        }

        public static string GetBubbleIcon(int id)
        {
            // Same pattern for speech bubbles: an empty string when the row is missing, otherwise
            // the bubble atlas prefix plus the icon.
            var db = DB.Get<BubbleDB>(id);
            if (db == null)
                return string.Empty;
            return UIAssetDefine.AtLoadBubble + db.icon;
        }

        /// <summary>设置头像框</summary>
        public static void SetHeadFrameIcon(int id, BaseView view, Image image)
        {
            // An unknown frame id puts the shared empty sprite on the image instead of loading a
            // path.
            string icon = GetHeadFrameIcon(id);
            if (string.IsNullOrEmpty(icon))
            {
                image.sprite = UIStaticTemplate.EmptySprite;
                return;
            }
            view.LoadTex2dAndSetNative(icon, image);
        }

        /// <summary>设置头像框字符串</summary>
        public static void SetHeadFrameIcon(string path, BaseView view, Image image)
        {
            // The path overload hides the image for a null or empty path and shows it otherwise,
            // then loads the path at native size only when one is given.
            image.SetActive(!string.IsNullOrEmpty(path));
            if (!string.IsNullOrEmpty(path))
            {
                view.LoadTex2dAndSetNative(path, image);
            }
        }

        /// <summary>根据五行获取神佑对应底小框图片</summary>
        public static string GetGodProtectWuXingBg(int wuxing)
        {
            // Elements 1 to 5 each have a small frame, with 3 mapped to tu and 4 to shui; any
            // other value uses the element 1 frame.
            string path = "framebg_shenyou-jin.png";
            switch (wuxing)
            {
                case 1:
                    path = "framebg_shenyou-jin.png";
                    break;
                case 2:
                    path = "framebg_shenyou-mu.png";
                    break;
                case 3:
                    path = "framebg_shenyou-tu.png";
                    break;
                case 4:
                    path = "framebg_shenyou-shui.png";
                    break;
                case 5:
                    path = "framebg_shenyou-huo.png";
                    break;
            }
            return path;
        }

        /// <summary>根据五行获取神佑对应底大框图片</summary>
        public static string GetGodProtectWuXingDiBg(int wuxing)
        {
            // Large-frame counterpart of GetGodProtectWuXingBg with the same 1 to 5 numbering and
            // the same element 1 fallback.
            string path = "framebg_shenyou-jindi.png";
            switch (wuxing)
            {
                case 1:
                    path = "framebg_shenyou-jindi.png";
                    break;
                case 2:
                    path = "framebg_shenyou-mudi.png";
                    break;
                case 3:
                    path = "framebg_shenyou-tudi.png";
                    break;
                case 4:
                    path = "framebg_shenyou-shuidi.png";
                    break;
                case 5:
                    path = "framebg_shenyou-huodi.png";
                    break;
            }
            return path;
        }

        /// <summary>获取卡牌动画品质背景</summary>
        public static string GetCardQuaBg(int qua)
        {
            // Qualities 1 to 9 have their own card backgrounds; 0 and unknown values share the
            // default white-named file.
            string path = "icon_kpjm_bais.png";
            switch (qua)
            {
                case 1:
                    path = "icon_kpjm_lvs.png";
                    break;
                case 2:
                    path = "icon_kpjm_lans.png";
                    break;
                case 3:
                    path = "icon_kpjm_zis.png";
                    break;
                case 4:
                    path = "icon_kpjm_chengs.png";
                    break;
                case 5:
                    path = "icon_kpjm_hongs.png";
                    break;
                case 6:
                    path = "icon_kpjm_jings.png";
                    break;
                case 7:
                    path = "icon_kpjm_qings.png";
                    break;
                case 8:
                    path = "icon_kpjm_fengs.png";
                    break;
                case 9:
                    path = "icon_kpjm_cais.png";
                    break;
            }
            return path;
        }

        /// <summary>设置天梯LV背景</summary>
        public static string GetLevelBg(int level)
        {
            // Ladder levels 1 to 6 each have a frame; any other level reuses the level 1 frame.
            switch (level)
            {
                case 1: return "frame_3v3_hui.png";
                case 2: return "frame_3v3_lv.png";
                case 3: return "frame_3v3_lan.png";
                case 4: return "frame_3v3_zi.png";
                case 5: return "frame_3v3_cheng.png";
                case 6: return "frame_3v3_hong.png";
                default: return "frame_3v3_hui.png";
            }
        }

    }
}
