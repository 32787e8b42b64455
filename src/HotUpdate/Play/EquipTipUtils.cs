/*
 * Maps each button kind shown on equipment tips to a localized label, building the table from Lang
 * once, on the first request.
 */
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    public class EquipTipUtils
    {
        public enum BtnEnumType
        {
            bagEquip,       //穿戴
            intensify,      //强化
            Wash,           //洗练
            bagInlay,       //镶嵌
            demount,        //卸下
            bagIntensify,   //背包强化
            bagCompound,    //合成
            bagResolve,     //分解
            bagSell,        //出售
            bagRacking,     //交易
            bagDiscard,     //丢弃
            bagPutin,       //传递道具:放入
            bagTakeout,
            bagPitchOn,     //传递道具:选中
            bagCancel,      //传递道具:取消
            
        }

        /// <summary>
        /// Built on the first GetBtnEnumName call and never rebuilt, so labels keep the language
        /// that was active at that moment.
        /// </summary>
        private static Dictionary<BtnEnumType, string> btnEnumDic;

        public static string GetBtnEnumName(BtnEnumType type)
        {
            if (btnEnumDic == null)
            {
                btnEnumDic = new Dictionary<BtnEnumType, string>
                {
                    { BtnEnumType.demount, Singleton<Lang>.Ins.Get("卸下") },
                    { BtnEnumType.Wash, Singleton<Lang>.Ins.Get("洗炼") },
                    { BtnEnumType.intensify, Singleton<Lang>.Ins.Get("强化") },
                    { BtnEnumType.bagEquip, Singleton<Lang>.Ins.Get("穿戴") },
                    { BtnEnumType.bagIntensify, Singleton<Lang>.Ins.Get("强化") },
                    { BtnEnumType.bagResolve, Singleton<Lang>.Ins.Get("分解") },
                    { BtnEnumType.bagCompound, Singleton<Lang>.Ins.Get("合成") },
                    { BtnEnumType.bagSell, Singleton<Lang>.Ins.Get("出售") },
                    { BtnEnumType.bagRacking, Singleton<Lang>.Ins.Get("交易") },
                    { BtnEnumType.bagDiscard, Singleton<Lang>.Ins.Get("丢弃") },
                    { BtnEnumType.bagPutin, Singleton<Lang>.Ins.Get("放入") },
                    { BtnEnumType.bagTakeout, Singleton<Lang>.Ins.Get("取出") },
                    { BtnEnumType.bagPitchOn, Singleton<Lang>.Ins.Get("选中") },
                    { BtnEnumType.bagCancel, Singleton<Lang>.Ins.Get("取消") },
                    { BtnEnumType.bagInlay, Singleton<Lang>.Ins.Get("镶嵌") }
                };
            }

            // Every listed enum member has an entry. An empty string comes back only for values
            // cast from outside the enum.
            if (btnEnumDic.TryGetValue(type, out var name))
            {
                return name;
            }

            return string.Empty;
        }
    }
}
