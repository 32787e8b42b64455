/*
 * Turns one ShopClientProto row from the server into ready-to-use fields. The constructor splits
 * the row's '='- and '_'-delimited strings into limit, buy-condition, loop, icon, cost,
 * shelf-group and choice-item values, reads positional client parameters, and maps the shop type
 * to a system id. A field whose source string is empty keeps its default: 0, null or the enum
 * default. The proto reference is kept so OnChangeLanguage can rebuild shopGroup from localized
 * text. The constructor registers OnChangeLanguage for the language-selected event as its last
 * step.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CommodityConfig
    {
        /// <summary>
        /// 限购类型
        /// </summary>
        public int limitType = 0;

        /// <summary>
        /// 限购次数
        /// </summary>
        public int limitCount = 0;

        /// <summary>
        /// 购买条件类型
        /// </summary>
        public BuyConditionType conditionType;

        /// <summary>
        /// 购买条件参数
        /// </summary>
        public int conditionParams = 0;

        /// <summary>
        /// 循环类型
        /// </summary>
        public int loopType = 0;

        /// <summary>
        /// 循环起始点
        /// </summary>
        public int loopStartIndex = 0;

        /// <summary>
        /// 背景图片
        /// </summary>
        public string backIcon;

        /// <summary>
        /// Popup kind, read from ClientParam[1]; the responder compares it with ShopPopType values
        /// to choose which window to queue.
        /// </summary>
        public int shopPopType = 0;

        /// <summary>
        /// vip 弹窗展示条件
        /// </summary>
        public int vipLimitLv = 0;

        /// <summary>
        /// 唤醒道具展示类型 对应 ActorAwakenType
        /// </summary>
        public int subType = 0;

        /// <summary>
        /// 显示的图片列表
        /// </summary>
        public List<string> showIcon;

        /// <summary>
        /// 仙侣商店图标
        /// </summary>
        public string icon;

        /// <summary>
        /// 所有消耗种类与数目 大类=1_小类=100
        /// </summary>
        public List<int[]> costTypes;

        /// <summary>
        /// 商店货架切换
        /// </summary>
        public List<ShopGroup> shopGroup;

        /// <summary>
        /// 物品选择
        /// </summary>
        public List<CommonItemData> chooseItems;

        /// <summary>
        /// 配置表
        /// </summary>
        public ShopClientProto proto;

        /// <summary>
        /// 奖励物品信息
        /// </summary>
        public List<CommonItemData> prizeItemDatas;

        /// <summary>
        /// Set only for the Recommend, Step, GiftPack, LimitTime, Daily and Currency shop types;
        /// any other type leaves it at 0.
        /// </summary>
        public int systemId;

        /// <summary>
        /// Expects a non-null proto, and parses each optional string only when it is non-empty.
        /// Paired values take the first two integers that ToIntArr yields when splitting on '='.
        /// </summary>
        public CommodityConfig(ShopClientProto proto)
        {
            this.proto = proto;

            if (!string.IsNullOrEmpty(proto.LimitCount))
            {
                // Index 1 is read without a length check, so LimitCount must yield at least two
                // integers; the same holds for BuyCondition and LoopType below.
                int[] limit = StringExtensions.ToIntArr(proto.LimitCount, '=');
                limitType = limit[0];
                limitCount = limit[1];
            }

            if (!string.IsNullOrEmpty(proto.BuyCondition))
            {
                int[] condition = StringExtensions.ToIntArr(proto.BuyCondition, '=');
                conditionType = (BuyConditionType)condition[0];
                conditionParams = condition[1];
            }

            if (!string.IsNullOrEmpty(proto.LoopType))
            {
                int[] loopInfo = StringExtensions.ToIntArr(proto.LoopType, '=');
                loopType = loopInfo[0];
                loopStartIndex = loopInfo[1];
            }

            if (!string.IsNullOrEmpty(proto.ShowIcon))
            {
                showIcon = new List<string>();
                // Empty segments are skipped, so "a==b" yields two icons, a and b.
                var icons = proto.ShowIcon.Split('=');
                for (int i = 0; i < icons.Length; i++)
                {
                    if (!string.IsNullOrEmpty(icons[i]))
                    {
                        showIcon.Add(icons[i]);
                    }
                }
            }

            if (!string.IsNullOrEmpty(proto.CostTypes))
            {
                costTypes = new List<int[]>();
                // Entries are separated by '_' and each entry is split by '='; for example
                // "1=100_2=50" gives the pairs {1,100} and {2,50}.
                string[] costStrArr = proto.CostTypes.Split('_');
                foreach (var costStr in costStrArr)
                {
                    int[] info = StringExtensions.ToIntArr(costStr, '=');
                    // Only the first two values of each entry are kept.
                    costTypes.Add(new[] { info[0], info[1] });
                }
            }
            if (!string.IsNullOrEmpty(proto.ShowGroup))
            {
                shopGroup = new List<ShopGroup>();
                // ShowGroup is passed through Lang.Ins.DBGet, and the returned text is what gets
                // parsed, so group names come out in the current language.
                var groups = Lang.Ins.DBGet(proto.ShowGroup).Split('_');
                for (int i = 0; i < groups.Length; i++)
                {
                    if (!string.IsNullOrEmpty(groups[i]))
                    {
                        var group = groups[i].Split("=");
                        // A segment with fewer than two '=' parts is logged and dropped, and the
                        // remaining segments still load.
                        if (group.Length < 2)
                        {
                            LogUtil.LogError($"前端商品分组显示配置错误， id={proto.Id}");
                        }
                        else
                        {
                            // For example "0=3=Hot" becomes startIdx 0, endIdx 3 and name "Hot";
                            // without a third part the name is an empty string.
                            shopGroup.Add(new ShopGroup(){startIdx = Int32.Parse(group[0]), endIdx = Int32.Parse(group[1]), name = group.Length >= 3 ? group[2] : ""});
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(proto.ChooseItem))
            {
                chooseItems = new List<CommonItemData>();
                string[] chooseStrArr = proto.ChooseItem.Split('_');
                for (int i = 0; i < chooseStrArr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(chooseStrArr[i]))
                    {
                        string[] itemInfo = chooseStrArr[i].Split('=');
                        // Each "id=count" pair becomes a CommonItemData, with false as the third
                        // argument.
                        chooseItems.Add(new CommonItemData(int.Parse(itemInfo[0]), int.Parse(itemInfo[1]), false));
                    }
                }
            }


            prizeItemDatas = CommonUtil.GetPrizeItemData(proto.Prize, false);

            // ClientParam is positional: 0 background icon, 1 popup type, 2 shop icon, 3 VIP
            // level, 4 subType. Each entry is read only when the list is long enough and the entry
            // is non-empty.
            if (proto.ClientParam.Count > 0 && !string.IsNullOrEmpty(proto.ClientParam[0]))
            {
                backIcon = proto.ClientParam[0];
            }

            if (proto.ClientParam.Count > 1 && !string.IsNullOrEmpty(proto.ClientParam[1]))
            {
                // int.Parse throws on non-numeric text, which aborts the constructor; the same
                // applies to entries 3 and 4.
                shopPopType = int.Parse(proto.ClientParam[1]);
            }

            if (proto.ClientParam.Count > 2 && !string.IsNullOrEmpty(proto.ClientParam[2]))
            {
                icon = proto.ClientParam[2];
            }

            if (proto.ClientParam.Count > 3 && !string.IsNullOrEmpty(proto.ClientParam[3]))
            {
                vipLimitLv = int.Parse(proto.ClientParam[3]);
            }

            if (proto.ClientParam.Count > 4 && !string.IsNullOrEmpty(proto.ClientParam[4]))
            {
                subType = int.Parse(proto.ClientParam[4]);
            }
            // Shop types not listed here leave systemId at 0.
            switch ((ShopType)proto.ShopType)
            {
                case ShopType.Recommend:
                case ShopType.Step:
                    systemId = 81;
                    break;
                case ShopType.GiftPack:
                case ShopType.LimitTime:
                    systemId = 82;
                    break;
                case ShopType.Daily:
                    systemId = 84;
                    break;
                case ShopType.Currency:
                    systemId = 85;
                    break;
            }

            // Subscribes this instance to language changes so the shopGroup names follow the
            // selected language.
            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
        }

        /// <summary>
        /// Rebuilds shopGroup with the same parsing as the constructor, replacing the whole list;
        /// other fields are left as they are.
        /// </summary>
        void OnChangeLanguage()
        {
            if (!string.IsNullOrEmpty(proto.ShowGroup))
            {
                shopGroup = new List<ShopGroup>();
                var groups = Lang.Ins.DBGet(proto.ShowGroup).Split('_');
                for (int i = 0; i < groups.Length; i++)
                {
                    if (!string.IsNullOrEmpty(groups[i]))
                    {
                        var group = groups[i].Split("=");
                        if (group.Length < 2)
                        {
                            LogUtil.LogError($"前端商品分组显示配置错误， id={proto.Id}");
                        }
                        else
                        {
                            shopGroup.Add(new ShopGroup(){startIdx = Int32.Parse(group[0]), endIdx = Int32.Parse(group[1]), name = group.Length >= 3 ? group[2] : ""});
                        }
                    }
                }
            }
        }
    }
}
