/*
 * Decodes the server's assist replies on module 92. Command 0 rebuilds every event in AssistData,
 * refreshes the red dots and fires Assist_GetDataOk. Commands 2 and 3 mark one tier claimed after
 * a claim or a purchase and fire events carrying the TimeId. Command 1 turns an error code into a
 * tip.
 */
using AOT;

using Proto;

using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;

using System.Linq;


using HotUpdate.Event;

using HotUpdate.Socket;

namespace HotUpdate.Play
{
	public class AssistResponser : BaseResponser
	{
		protected override void OnInit()
		{
			handlers.Add(0, OnDataGetOk);
			handlers.Add(2, GetPrizeOK);
			handlers.Add(1, GetPrizeEFF);
			handlers.Add(3, BugOK);
		}

		public override int ModId { get { return 92; } }

		private bool isFirst = true;
		private void OnDataGetOk(ByteBuf buf)
		{
			// Clears first so AddActive does not hit TimeIds left from the previous fetch.
			ManagedSingleton<AssistData>.Ins.Clear();
			while (buf.ReadableCount > 0)
			{
				// Each event is laid out as an AssistProto, start and end int64 values and a tier
				// count. Each tier follows as SubId, GroupIdx, name, RMB, a PrizeProto and a
				// counted string list, and the reads must keep this order.
				var mail = MessageUtils.DeSerialize<AssistProto>(buf);
				var starttime = SocketByteUtil.ReadInt64(buf);
				var endtime = SocketByteUtil.ReadInt64(buf);
				AssistGiftData AssistData = new AssistGiftData();
				AssistData.TimeId = mail.Id;
				AssistData.StartTime = starttime;
				AssistData.EndTime = endtime;
				int Count = SocketByteUtil.ReadInt32(buf);
				for (int j = 0; j < Count; j++)
				{
					AssistGiftDataInfo assist = new AssistGiftDataInfo();
					assist.SubId = SocketByteUtil.ReadInt32(buf);
					assist.GroupIdx = SocketByteUtil.ReadInt32(buf);
					assist.name = SocketByteUtil.ReadString(buf);
					assist.RMB = SocketByteUtil.ReadInt32(buf);
					assist.prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
					var count = SocketByteUtil.ReadInt32(buf);
					for (int i = 0; i < count; i++)
					{
						var param = SocketByteUtil.ReadString(buf);
						assist.param.Add(param);
					}
					AssistData.GiftAdd(assist);
				}
				// Status bits are applied by list index after every tier has been added, so
				// SetStatus finds them.
				bool[] statue = BitUtil.GetByteStatus(mail.PrizeStatus.ToArray());
				for (int k = 0; k < statue.Length; k++)
				{
					AssistData.SetStatus(k, statue[k], false);
				}
				ManagedSingleton<AssistData>.Ins.AddActive(AssistData);
			}

			ManagedSingleton<AssistModule>.Ins.OnInitialize();
			// Red dots are rebuilt after every event is stored and before the event fires, so
			// listeners see current state.
			ManagedSingleton<AssistData>.Ins.InitHD();
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Assist_GetDataOk);
		}

		private void GetPrizeOK(ByteBuf buf)
		{
			var timeid = SocketByteUtil.ReadInt32(buf);
			var subid = SocketByteUtil.ReadInt32(buf);
			ManagedSingleton<AssistData>.Ins.GetPrize(timeid, subid, true);
			TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("领取成功"));
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Assist_GetPrize, null, timeid);
		}

		private void GetPrizeEFF(ByteBuf buf)
		{
			var errorcode = SocketByteUtil.ReadInt32(buf);
			switch (errorcode)
			{
				case 1:
					TipsUtils.ServerErrorCodeOpenTips("id非法", errorcode);
					break;
				case 2:
					TipsUtils.ServerErrorCodeOpenTips("未免费，不可领取", errorcode);
					break;
				case 3:
					TipsUtils.ServerErrorCodeOpenTips("奖励已领取", errorcode);
					break;
				case 4:
					TipsUtils.ServerErrorCodeOpenTips("背包已满", errorcode);
					break;
				case 5:
					TipsUtils.ServerErrorCodeOpenTips("非法档位id", errorcode);
					break;
				case 6:
					TipsUtils.ServerErrorCodeOpenTips("未解锁前置档位", errorcode);
					break;
				// Unknown codes show nothing.
				default:
					break;
			}
		}

		public void BugOK(ByteBuf buf)
		{
			var timeid = SocketByteUtil.ReadInt32(buf);
			var subid = SocketByteUtil.ReadInt32(buf);
			// The flag is read so the buffer is positioned at the PrizeProto that follows.
			var IsFree = SocketByteUtil.ReadBool(buf);
			// Marks the tier claimed without opening its own prize window; the window opened below
			// shows the purchase's prize instead.
			ManagedSingleton<AssistData>.Ins.GetPrize(timeid, subid, false);
			TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("购买成功"));
			TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, MessageUtils.DeSerialize<PrizeProto>(buf));
			Singleton<EventModule>.Ins.TriggerEvent(EventId.Assist_BuyOk, null, timeid);
		}
	}
}
