/*
 * Builds the per-attribute rank data and rich-text lines that show an item's quality attributes,
 * with one set of methods for awaken equipment and a matching set for immortal stones.
 * GetRareRankDict and GetStoneRareRankDict merge the item's attribute values with rank-table
 * entries into one dictionary. In it, a positive attribute-type key holds the lower bound and the
 * negated key holds the upper bound. The color-index and attribute-list methods find the rank row
 * through UIConfigure.GetAttrDbId and ask AttrUtils.AttrColorShow for a color index per attribute,
 * in AttrSort order. The list methods then turn that index into a color from UIFields' tables, and
 * GetListValue is a standalone interval lookup.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class UIDataHelper
    {
        /// <summary>
        /// Returns the item's attribute map with rank bounds merged in. For each attribute type
        /// that both the item and the AttrRankDB row for posiId list, key type ends up holding the
        /// smaller of the item's value and every listed lower bound, and key -type holds the
        /// largest listed upper bound. Example: item value 50 with entries x=7=30=80 then x=7=20=90
        /// gives dict[7]=20 and dict[-7]=90. If no row exists for posiId, the result is an empty
        /// dictionary, so callers find neither bounds nor item values.
        /// </summary>
        public static Dictionary<int, BigInt> GetRareRankDict(Proto.AttrsProto QualityAttr, int posiId)//传入背饰装备的属性列表、部位ID，返回数值
        {
            Dictionary<int, BigInt> dict = new Dictionary<int, BigInt>();
            AttrRankDB attrRankDB = DB.Get<AttrRankDB>(posiId);
            if (attrRankDB != null)
            {
                // The map from AttrUtils.GetAttrByProto replaces the empty one and is the
                // dictionary the loop edits and returns; its keys are the attribute types that the
                // TryGetValue calls below test.
                dict = AttrUtils.GetAttrByProto(QualityAttr);
                string[] values;
                int attrType;
                BigInt compareIndex;
                for (var i = 0; i < attrRankDB.attr.Length; i++)
                {
                    // Blank entries are skipped. A non-blank entry must split on '=' into at least
                    // four parts whose second to fourth parts are integers, otherwise int.Parse or
                    // the array index throws. The first part is never read.
                    if (!string.IsNullOrEmpty(attrRankDB.attr[i]))
                    {
                        values = attrRankDB.attr[i].Split('=');
                        attrType = int.Parse(values[1]);
                        // Rank entries for attribute types the item does not carry are ignored, so
                        // no bounds are added for them.
                        if (dict.TryGetValue(attrType, out compareIndex))
                        {
                            // Lowers the stored value to the lower bound only when it is above it,
                            // so repeated entries for the same type keep the minimum; the bound is
                            // compared as a long against the BigInt.
                            if (compareIndex > (long)int.Parse(values[2]))
                            {
                                dict[attrType] = new BigInt(values[2]);
                            }
                            // The negated type key stores the upper bound. It is added the first
                            // time the type is seen and then only raised, so it keeps the maximum
                            // over all entries for that type.
                            if (!dict.TryGetValue(-attrType, out _))
                            {
                                dict.Add(-attrType, new BigInt(values[3]));
                            }
                            if (dict[-attrType] < (long)int.Parse(values[3]))
                            {
                                dict[-attrType] = new BigInt(values[3]);
                            }
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Same merge as GetRareRankDict, but the bounds come from the StoneAttrRankDB row for
        /// posiId; the key layout and the worked example there apply unchanged.
        /// </summary>
        public static Dictionary<int, BigInt> GetStoneRareRankDict(Proto.AttrsProto QualityAttr, int posiId)//传入背饰装备的属性列表、部位ID，返回数值
        {
            Dictionary<int, BigInt> dict = new Dictionary<int, BigInt>();
            StoneAttrRankDB stoneAttrRankDB = DB.Get<StoneAttrRankDB>(posiId);
            if (stoneAttrRankDB != null)
            {
                dict = AttrUtils.GetAttrByProto(QualityAttr);
                string[] values;
                int attrType;
                BigInt compareIndex;
                for (var i = 0; i < stoneAttrRankDB.attr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(stoneAttrRankDB.attr[i]))
                    {
                        // The entry format and failure cases match the equipment version: the
                        // second part is the type, the third the lower bound and the fourth the
                        // upper bound.
                        values = stoneAttrRankDB.attr[i].Split('=');
                        attrType = int.Parse(values[1]);
                        if (dict.TryGetValue(attrType, out compareIndex))
                        {
                            if (compareIndex > (long)int.Parse(values[2]))
                            {
                                dict[attrType] = new BigInt(values[2]);
                            }
                            if (!dict.TryGetValue(-attrType, out _))
                            {
                                dict.Add(-attrType, new BigInt(values[3]));
                            }
                            if (dict[-attrType] < (long)int.Parse(values[3]))
                            {
                                dict[-attrType] = new BigInt(values[3]);
                            }
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Maps value to the index of the last threshold it reaches, assuming settings is
        /// ascending. Example with {0,10,20}: 15 returns 1, 10 returns 1, 25 returns 2 and -5
        /// returns -1. An empty settings array makes the final check read index -1 and throw.
        /// </summary>
        public static int GetListValue(int[] settings, int value)//区间显示
        {
            for (var i = 0; i < settings.Length; i++)
            {
                // The first threshold above value ends the scan, so the answer is the previous
                // index; at i = 0 that is -1, meaning value is below every threshold.
                if (value < settings[i])
                    return i - 1;
                else if (value == settings[i])
                {
                    return i;
                }
            }
            // Reached only when value exceeds every threshold, so the top index is returned.
            if (value >= settings[settings.Length - 1])
            {
                return settings.Length - 1;
            }
            return -1;
        }

        /// <summary>
        /// Returns one color index per quality attribute of an awaken equipment item, in AttrSort
        /// order, computed by AttrUtils.AttrColorShow against the bounds from GetRareRankDict.
        /// Unlike in GetRareAttrList, the indices are not clamped. item.itemBaseDB must be an
        /// AwakenEquipDB: the as-cast yields null for any other type, and the dbId line then throws
        /// NullReferenceException.
        /// </summary>
        public static List<int> GetRareAtrrColorIdx(ItemEntity item)
        {
            var indexs = new List<int>();
            // order holds positions into QualityAttr.Type and QualityAttr.Value, so both arrays
            // are read at the same position for each attribute.
            var order = AttrUtils.AttrSort(item.equipClientProto.QualityAttr);
            AwakenEquipDB awakenModel = item.itemBaseDB as AwakenEquipDB;
            // The rank row id is derived from the equipment's type and jieLevel, not from the item
            // id.
            var dbId = UIConfigure.GetAttrDbId(awakenModel.type, awakenModel.jieLevel);
            Dictionary<int, BigInt> dict = GetRareRankDict(item.equipClientProto.QualityAttr, dbId);
            int colorIndex;
            for (int i = 0, len = order.Count; i < len; i++)
            {
                colorIndex = AttrUtils.AttrColorShow(item.equipClientProto.QualityAttr.Type[order[i]],
                    new BigInt(item.equipClientProto.QualityAttr.Value[order[i]]), dict);
                indexs.Add(colorIndex);
            }
            return indexs;
        }

        /// <summary>
        /// Stone counterpart of GetRareAtrrColorIdx that reads ImmortalStoneProto and
        /// ImmortalStoneDB. itemBaseDB must be an ImmortalStoneDB, or the as-cast gives null and
        /// the dbId line throws.
        /// </summary>
        public static List<int> GetStoneRareAtrrColorIdx(ItemEntity item)
        {
            var indexs = new List<int>();
            var order = AttrUtils.AttrSort(item.ImmortalStoneProto.QualityAttr);
            ImmortalStoneDB stoneModel = item.itemBaseDB as ImmortalStoneDB;
            var dbId = UIConfigure.GetAttrDbId(stoneModel.type, stoneModel.jieLevel);
            Dictionary<int, BigInt> dict = GetStoneRareRankDict(item.ImmortalStoneProto.QualityAttr, dbId);
            int colorIndex;
            for (int i = 0, len = order.Count; i < len; i++)
            {
                colorIndex = AttrUtils.AttrColorShow(item.ImmortalStoneProto.QualityAttr.Type[order[i]],
                    new BigInt(item.ImmortalStoneProto.QualityAttr.Value[order[i]]), dict);
                indexs.Add(colorIndex);
            }
            return indexs;
        }

        /// <summary>
        /// Builds one 'name|value' string per quality attribute in AttrSort order, colored by that
        /// attribute's color index. isdark picks rareQuiltyDarkColor instead of rareQuiltyColor,
        /// and needrank adds a '[lower-upper]' range when both bound keys exist. Example with color
        /// C, type 7 and PersentValShow output 50, 20 and 90: the value part becomes
        /// '&lt;color=C&gt;+&lt;color=C&gt;50&lt;/color&gt; [20-90]&lt;/color&gt;' followed by a
        /// newline.
        /// </summary>
        public static List<string> GetRareAttrList(ItemEntity item, bool isdark = true, bool needrank = true)
        {
            var list = new List<string>();
            var order = AttrUtils.AttrSort(item.equipClientProto.QualityAttr);
            AwakenEquipDB awakenModel = item.itemBaseDB as AwakenEquipDB;
            var dbId = UIConfigure.GetAttrDbId(awakenModel.type, awakenModel.jieLevel);
            Dictionary<int, BigInt> compareAttr = GetRareRankDict(item.equipClientProto.QualityAttr, dbId);
            int qualityType, qualityIdx;
            string quiltyTemp, attrTemp, attrValueStr;
            for (int i = 0; i < order.Count; i++)
            {
                qualityType = item.equipClientProto.QualityAttr.Type[order[i]];//基础属性的属性类型
                qualityIdx = AttrUtils.AttrColorShow(qualityType, new BigInt(item.equipClientProto.QualityAttr.Value[order[i]]),
                    compareAttr);
                // A negative index from AttrColorShow is shown with the first color; an index of
                // six or more lies outside both color tables and throws.
                if (qualityIdx < 0)
                {
                    qualityIdx = 0;
                }
                if (isdark)
                {
                    quiltyTemp = UIFields.rareQuiltyDarkColor[qualityIdx];
                }
                else
                {
                    quiltyTemp = UIFields.rareQuiltyColor[qualityIdx];
                }

                // With a non-empty color, both the name and the value are wrapped. The value is
                // wrapped again further down, so its tag ends up nested inside a second tag of the
                // same color.
                if (quiltyTemp != "")
                {
                    attrTemp = "<color=" + quiltyTemp + ">" + AttrUtils.GetAttrDes(qualityType) + "</color>";//属性名称
                    attrValueStr = "<color=" + quiltyTemp + ">" + AttrUtils.PersentValShow(qualityType,
                    new BigInt(item.equipClientProto.QualityAttr.Value[order[i]])) + "</color>";//属性数值，带；
                }
                else
                {
                    attrTemp = AttrUtils.GetAttrDes(qualityType);
                    attrValueStr = AttrUtils.PersentValShow(qualityType,
                    new BigInt(item.equipClientProto.QualityAttr.Value[order[i]])) ?? "";
                }
                // The range needs both the lower-bound key and the negated upper-bound key, which
                // GetRareRankDict adds together only for types found in the rank row. When the
                // color is empty, only a '+' prefix is added, so the range and the trailing
                // newline appear only in colored lines.
                if ((compareAttr.ContainsKey(qualityType) && compareAttr.ContainsKey(-qualityType)) && needrank)
                {
                    attrValueStr = string.IsNullOrEmpty(quiltyTemp) ? ("+" + attrValueStr) : "<color=" + quiltyTemp + ">+" + attrValueStr + " [" + AttrUtils.PersentValShow(qualityType,
                    compareAttr[qualityType]) + "-" + AttrUtils.PersentValShow(qualityType,
                    compareAttr[-qualityType]) + "]" + "</color>\n";
                }
                else
                {
                    attrValueStr = string.IsNullOrEmpty(quiltyTemp) ? ("+" + attrValueStr) : "<color=" + quiltyTemp + ">+" + attrValueStr + "</color>\n";
                }
                // '|' separates the name from the value, so callers can split on it.
                list.Add(attrTemp + "|" + attrValueStr);
            }
            return list;
        }

        /// <summary>
        /// Stone counterpart of GetRareAttrList with identical formatting, using
        /// ImmortalStoneProto, ImmortalStoneDB and GetStoneRareRankDict; itemBaseDB must be an
        /// ImmortalStoneDB.
        /// </summary>
        public static List<string> GetStoneRareAttrList(ItemEntity item, bool isdark = true, bool needrank = true)
        {
            var list = new List<string>();
            var order = AttrUtils.AttrSort(item.ImmortalStoneProto.QualityAttr);
            ImmortalStoneDB stoneModel = item.itemBaseDB as ImmortalStoneDB;
            var dbId = UIConfigure.GetAttrDbId(stoneModel.type, stoneModel.jieLevel);
            Dictionary<int, BigInt> compareAttr = GetStoneRareRankDict(item.ImmortalStoneProto.QualityAttr, dbId);
            int qualityType, qualityIdx;
            string quiltyTemp, attrTemp, attrValueStr;
            for (int i = 0; i < order.Count; i++)
            {
                qualityType = item.ImmortalStoneProto.QualityAttr.Type[order[i]];//基础属性的属性类型
                qualityIdx = AttrUtils.AttrColorShow(qualityType, new BigInt(item.ImmortalStoneProto.QualityAttr.Value[order[i]]),
                    compareAttr);
                // Same clamping and color-table bound as in GetRareAttrList: only indices 0 to 5
                // can be looked up.
                if (qualityIdx < 0)
                {
                    qualityIdx = 0;
                }
                if (isdark)
                {
                    quiltyTemp = UIFields.rareQuiltyDarkColor[qualityIdx];
                }
                else
                {
                    quiltyTemp = UIFields.rareQuiltyColor[qualityIdx];
                }

                if (quiltyTemp != "")
                {
                    attrTemp = "<color=" + quiltyTemp + ">" + AttrUtils.GetAttrDes(qualityType) + "</color>";//属性名称
                    attrValueStr = "<color=" + quiltyTemp + ">" + AttrUtils.PersentValShow(qualityType,
                    new BigInt(item.ImmortalStoneProto.QualityAttr.Value[order[i]])) + "</color>";//属性数值，带；
                }
                else
                {
                    attrTemp = AttrUtils.GetAttrDes(qualityType);
                    attrValueStr = AttrUtils.PersentValShow(qualityType,
                    new BigInt(item.ImmortalStoneProto.QualityAttr.Value[order[i]])) ?? "";
                }
                if ((compareAttr.ContainsKey(qualityType) && compareAttr.ContainsKey(-qualityType)) && needrank)
                {
                    attrValueStr = string.IsNullOrEmpty(quiltyTemp) ? ("+" + attrValueStr) : "<color=" + quiltyTemp + ">+" + attrValueStr + " [" + AttrUtils.PersentValShow(qualityType,
                    compareAttr[qualityType]) + "-" + AttrUtils.PersentValShow(qualityType,
                    compareAttr[-qualityType]) + "]" + "</color>\n";
                }
                else
                {
                    attrValueStr = string.IsNullOrEmpty(quiltyTemp) ? ("+" + attrValueStr) : "<color=" + quiltyTemp + ">+" + attrValueStr + "</color>\n";
                }

                list.Add(attrTemp + "|" + attrValueStr);
            }

            return list;
        }
    }
}
