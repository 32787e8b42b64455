/*
 * Decodes the activity's module 35 replies and writes them into ChargeFirstData. Command 0 holds a
 * protobuf header followed by an entry list read by hand, so the read order must match the server
 * byte for byte; after loading, it overlays buy and prize records, builds red dots, subscribes
 * events and starts ChargeFirstModule. Commands 3, 2 and 1 update the total charge, record
 * collected prizes and show error tips.
 */
using AOT;
using UnityEngine;
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;
using DG.Tweening;
using BaseMessage = Google.Protobuf.IMessage;

namespace HotUpdate.Play
{
	public class ChargeFirstResponser : BaseResponser
	{
		public override int ModId
		{
			get { return 35; }
		}

		protected override void OnInit()
		{
			base.OnInit();
			handlers.Add(0, OnInfoGetOk);
			handlers.Add(3, OnProgressUpdate);
			handlers.Add(2, OnPrizeGetOk);
			handlers.Add(1, OnPrizeGetErr);
		}

		//获取信息成功
		private void OnInfoGetOk(ByteBuf buf)
		{
			var rsp = MessageUtils.DeSerialize<ChargeFirstsProto>(buf);

			// Runs before any AddInfo in this reply, so the setter's stamping only reaches entries
			// already held.
			ManagedSingleton<ChargeFirstData>.Ins.TotalRmb = rsp.Rmb;
			//加载数据
			int infoCount = buf.ReadInt32();
			for (int i = 0; i < infoCount; i++)
			{
				int id = buf.ReadInt32();
				int type = buf.ReadInt32();
				int rmb = buf.ReadInt32();
				var info = ManagedSingleton<ChargeFirstData>.Ins.AddInfo(id, type, rmb);
				// prize
				int arrayPrizeCount = buf.ReadInt32();
				// Each prize slot is a flag with an optional PrizeProto, then a flag with a count
				// of ItemProto choices.
				for (int p = 0; p < arrayPrizeCount; p++)
				{
					int index = p;
					bool hasPrize = buf.ReadBool();
					if (hasPrize)
					{
						var prize = MessageUtils.DeSerialize<PrizeProto>(buf);
						info.SetPrizeInfo(index, prize);
					}

					bool hasChoose = buf.ReadBool();
					if (hasChoose)
					{
						int count = buf.ReadInt32();
						for (int j = 0; j < count; j++)
						{
							var item = MessageUtils.DeSerialize<ItemProto>(buf);
							info.SetChooseInfo(index, j, item);
						}
					}
				}

				//配置字段
				int arrayCount = buf.ReadInt32();
				for (int j = 0; j < arrayCount; j++)
				{
					string str = buf.ReadString();
					// Strings are placed by position (icon, title, item); any beyond the third are
					// still read, keeping the stream aligned.
					switch (j)
					{
						case 0:
							info.IconName = str;
							break;
						case 1:
							info.SetTitleStr(str);
							break;
						case 2:
							info.SetItemStr(str);
							break;
					}
				}
			}

			//数据覆盖  已经购买了 但没有奖励记录
			for (int i = 0; i < rsp.Proto.Count; i++)
			{
				var recordInfo = rsp.Proto[i];
				ChargeFirstInfo info = ManagedSingleton<ChargeFirstData>.Ins.GetInfo(recordInfo.Id);
				// Stored buy time and prize records overwrite what was loaded above, filling slots
				// from index 0.
				info.SetBuyTime(recordInfo.Time);
				for (int j = 0; j < recordInfo.PrizeRecord.Count; j++)
				{
					info.SetPrizeInfo(j, recordInfo.PrizeRecord[j]);
				}
			}

			//注册红点 首充
			ManagedSingleton<ChargeFirstData>.Ins.RegisterHD();

			//事件
			ManagedSingleton<ChargeFirstData>.Ins.RegisterEvent();

			//打开窗口  限时礼包模块处理窗口
			ManagedSingleton<ChargeFirstModule>.Ins.OnInitialize();
		}

		/// <summary>
		/// 更新信息
		/// </summary>
		/// <param name="buf"></param>
		private void OnProgressUpdate(ByteBuf buf)
		{
			int totalRmb = buf.ReadInt32();
			ManagedSingleton<ChargeFirstData>.Ins.TotalRmb = totalRmb;
		}

		private void OnPrizeGetOk(ByteBuf buf)
		{
			// field
			int id = buf.ReadInt32();
			PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);

			// 记录已领取  
			int count = buf.ReadInt32();
			// Slots 0 to count-1 are marked taken with the item ids the server returns.
			for (int i = 0; i < count; i++)
			{
				int itemId = buf.ReadInt32();
				ManagedSingleton<ChargeFirstData>.Ins.GetInfo(id).SetPrizeInfo(i,
					new ChargeFirstRecordProto()
					{
						ItemId = itemId,
						Status = true
					});
			}
			
			TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prize);
		}

		private void OnPrizeGetErr(ByteBuf buf)
		{
			int code = buf.ReadInt32();
			// Codes outside 1 to 5 show no tip.
			switch (code)
			{
				case 1: //非法id
				{
					TipsUtils.ServerErrorCodeOpenTips("非法id",code);
					break;
				}
				case 2: //条件不足
				{
					TipsUtils.ServerErrorCodeOpenTips("条件不足",code);
					break;
				}
				case 3: //奖励已领取
				{
					TipsUtils.ServerErrorCodeOpenTips("奖励已领取",code);
					break;
				}
				case 4: //背包已满
				{
					TipsUtils.ServerErrorCodeOpenTips("背包已满",code);
					break;
				}
				case 5: //选中的道具id非法
				{
					TipsUtils.ServerErrorCodeOpenTips("选中的道具id非法",code);
					break;
				}
			}
		}
	}
}
