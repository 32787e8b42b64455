/*
 * Keeps the sale-gift cache in EntrancePackageData in step with the server. Message 0 rebuilds the
 * whole package list from one buffer, trims stale entries, raises SALE_GETDATAOK and initializes
 * SaleGiftModule, in that order. Messages 2 and 3 record a free claim or a purchase on the cached
 * package found by sale id and show the reward. Message 1 maps a server error code to a tip.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.Socket;

#region s2c

namespace HotUpdate.Play
{
    public class SaleGiftResponser : BaseResponser
    {
        public override int ModId => (int)ModuleID.Sale;

        /// <summary>
        /// Message 0 is the full data list, 1 is the free-claim error, 2 is the free-claim success
        /// and 3 is the purchase success.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(0, OnSaleDataGetAll);
            handlers.Add(1, OnSaleFreeGetErr);
            handlers.Add(2, OnSaleFreeGetOK);
            handlers.Add(3, OnSaleBuyOK);
        }

        /// <summary>
        /// Reads one package per loop until the buffer is empty. Existing cache entries are reused
        /// by index, so entry i is overwritten by package i and new entries are appended. Entries
        /// beyond the received count are removed.
        /// </summary>
        private void OnSaleDataGetAll(ByteBuf buf)
        {
            int i = 0;
            // The message has no package count, so the list ends when the readable bytes run out.
            // This only works if the buffer holds whole packages.
            while (buf.ReadableCount > 0)
            {
                SaleDataCache obj = null;
                if (ManagedSingleton<EntrancePackageData>.Ins.Data.Count > i)
                {
                    obj = ManagedSingleton<EntrancePackageData>.Ins.Data[i];
                }
                else
                {
                    obj = new SaleDataCache();
                    ManagedSingleton<EntrancePackageData>.Ins.Data.Add(obj);
                }

                // Each package is laid out as SaleProto, refresh type, start time, end time and
                // item count, followed by the fields of each item.
                Proto.SaleProto saleProto = MessageUtils.DeSerialize<Proto.SaleProto>(buf);
                // Count holds bought counts by item position. Item j takes hasCount[j], or 0 when
                // the array is shorter; for example, with three items and Count of length 2, item
                // 2 gets 0.
                int[] hasCount = saleProto.Count.ToArray();
                var reFreshType = SocketByteUtil.ReadInt32(buf);
                var saleStart = SocketByteUtil.ReadInt64(buf);
                var saleEnd = SocketByteUtil.ReadInt64(buf);
                obj.id = saleProto.Id;//活动Id
                var saleInfoCount = SocketByteUtil.ReadInt32(buf);
                // A reused entry still holds the previous message's items, so its lists are
                // cleared before this package's items are added.
                obj.ClearList();
                for (int j = 0; j < saleInfoCount; j++)
                {
                    var saleSubId = SocketByteUtil.ReadInt32(buf);
                    var saleLimitType = SocketByteUtil.ReadInt32(buf);
                    var saleLimit = SocketByteUtil.ReadInt32(buf);
                    var salePrice = SocketByteUtil.ReadInt32(buf);
                    var saleCurrency = SocketByteUtil.ReadInt32(buf);
                    var saleName = SocketByteUtil.ReadString(buf);
                    var proto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
                    var saleSell = SocketByteUtil.ReadBool(buf);
                    var saleFree = SocketByteUtil.ReadInt32(buf);
                    SaleInfo info = new SaleInfo()
                    {
                        saleId = saleProto.Id,
                        saleSubId = saleSubId,
                        startTime = saleStart,
                        endTime = saleEnd,
                        saleLimitType = saleLimitType,
                        saleLimit = saleLimit,
                        salePrice = salePrice,
                        saleCurrency = saleCurrency,
                        saleName = saleName,
                        saleSell = saleSell,
                        saleFree = saleFree,
                        hasBuyCount = hasCount.Length > j ? hasCount[j] : 0
                    };
                    // After the item fields comes a string-list length and then that many strings.
                    // The list is stored on the info and also passed to SetParamData.
                    var listNumber = SocketByteUtil.ReadInt32(buf);
                    List<string> parmes = new List<string>();
                    for (int z = 0; z < listNumber; z++)
                    {
                        parmes.Add(SocketByteUtil.ReadString(buf));
                    }

                    info.parmes = parmes;

                    obj.SetItemInfo(proto, info);
                    obj.SetSaleData(info);
                    obj.SetParamData(parmes);
                }

                // GetDataType runs once per package, after all of its items have been set.
                obj.GetDataType();
                i++;
            }

            var cache = ManagedSingleton<EntrancePackageData>.Ins.Data;
            // For example, with 5 cached entries and 3 packages received, entries 0 to 2 are
            // overwritten and RemoveRange(3, 2) drops entries 3 and 4. With equal counts, it
            // removes zero entries.
            cache.RemoveRange(i, cache.Count - i);

            // The event and module initialization run only after trimming, so listeners see
            // exactly the packages just received.
            EventModule.Ins.TriggerEvent(EventId.SALE_GETDATAOK);
            ManagedSingleton<SaleGiftModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// The code is a server error number. Codes 1 to 6 have their own messages, and any other
        /// value shows the undefined-error text.
        /// </summary>
        private void OnSaleFreeGetErr(ByteBuf buf)
        {
            var ticket = SocketByteUtil.ReadInt32(buf);
            switch (ticket)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", ticket);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("具体的配置id非法", ticket);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在活动时间内", ticket);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("没有免费次数了", ticket);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("背包不足", ticket);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", ticket);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("免费领取物品失败，未定义的错误类型", ticket);
                    break;
            }

        }

        /// <summary>
        /// The claim is recorded on the cache found by sale id. The reward window opens only if
        /// GetDicAllData holds an entry for that sub id.
        /// </summary>
        private void OnSaleFreeGetOK(ByteBuf buf) 
        {
            var saleId = SocketByteUtil.ReadInt32(buf);
            var saleSubId = SocketByteUtil.ReadInt32(buf);
            var data = ManagedSingleton<EntrancePackageData>.Ins.GetSaleDataCache(saleId);
            data.FreeGetSucc(saleSubId);
            if (data.GetDicAllData().TryGetValue(saleSubId, out var dicVal))
            {
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, dicVal);
            }
        }

        /// <summary>
        /// FreeGetSucc records the purchase just as a free claim does. Goodslog takes the item's
        /// name and price from the cached info, and the prize shown is the one decoded from this
        /// message rather than one from the cache.
        /// </summary>
        private void OnSaleBuyOK(ByteBuf buf)
        {
            var saleId = SocketByteUtil.ReadInt32(buf);
            var subId = SocketByteUtil.ReadInt32(buf);
            var isFree = SocketByteUtil.ReadBool(buf);
            var proto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
            var data = ManagedSingleton<EntrancePackageData>.Ins.GetSaleDataCache(saleId);
            
            data.FreeGetSucc(subId);
            
            var curInfo = data.GetInfo(subId);
            AOT.Singleton<BackstageModule>.Ins.Goodslog(3, subId, curInfo.saleName, curInfo.salePrice, 3);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, proto);
        }
    }

}

#endregion
