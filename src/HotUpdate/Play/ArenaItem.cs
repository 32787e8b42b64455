/*
 * Fills one arena entry card for an ArenaType, taking its text, art, timers and rank from data
 * singletons, and routes clicks on the card by the same type. SetData can start a looping
 * Countdown or HighCountdown, a ranking request answered through OnRankGetOk, and an HD
 * registration. Clear stops both timers and releases that HD, so it belongs before the card is
 * reused or dropped. The type field is shared state that OnClick and Countdown read after SetData
 * has returned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class ArenaItem
	{
		ArenaItemComponent component;
		BaseView view;
		/// <summary>
		/// Set by SetData and read later by OnClick and Countdown.
		/// </summary>
		ArenaType type;
		public ArenaItem(BaseView view, Transform transform)
		{
			component = new ArenaItemComponent(transform);
			// The card root's button sends every click to OnClick.
			component.mTransform.GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent = OnClick;
			this.view = view;
		}
		/// <summary>
		/// Stops both countdown loops and releases the HD registration made in SetData. Timer.Clear
		/// is called for both, whichever one was started.
		/// </summary>
		public void Clear()
		{
			Timer.Clear(Countdown);
			Timer.Clear(HighCountdown);
			HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(HDView.Healthy_Free, (long)HDBehaviour.Normal), component.hD.gameObject);
		}
		public void SetData(ArenaType type)
		{
			this.type = type;
			if (type == ArenaType.Peak)
			{
				var data = ManagedSingleton<ArenaData>.Ins;//传说
				GameObjectUtil.SetActive(component.mask, false);
				// Cached ranking data is cleared before the season ranking is requested.
				// OnRankGetOk, subscribed next, then reads CurRankingInfo from that data.
				ManagedSingleton<RankingData>.Ins.Clear();
				BaseRequester<RankingRequester>.Ins.GetTypeRank(RankingType.ArenaSeason, 1);
				EventModule.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk, 1);
				HDManager.Ins.RegisterMultHD(HDManager.GetHDID(HDView.Healthy_Free, (long)HDBehaviour.Normal), component.hD.gameObject);
				component.bigTitle.text = Lang.Ins.DBGet(data.ArenaDB.bigTitle);
				component.smallTitle.text = Lang.Ins.DBGet(data.ArenaDB.smallTitle);
				view.LoadTex2d(UIAssetDefine.AtLoadArena + data.ArenaDB.backgroud, component.mTransform.GetComponent<Image>());
				view.LoadTex2d(UIAssetDefine.AtLoadArena + data.ArenaDB.mask, component.mask);
				component.scoreTxt.text = $"{Lang.Ins.Get("积分：")}{data.Score}";
				// If the season start is already past, the countdown label refers to the weekly
				// end; otherwise it refers to the start. Countdown makes the same comparison to
				// pick its target.
				if (ManagedSingleton<ArenaData>.Ins.SeasonStartTime < ServerTime.Ins.Time)
					component.countDown.text = Lang.Ins.Get("每周排行结束倒计时：");
				else
					component.countDown.text = Lang.Ins.Get("每周排行开启倒计时：");
				// Running Countdown once fills timeTxt right away. Timer.Loop then repeats it on a
				// 3f interval until Clear.
				Countdown();	//单次执行开始倒计时
				Timer.Loop(3f, Countdown);
				//属性加成
				var dateMs = TimeUtil.GetDateMs(ServerTime.Ins.Time);
				// DayOfWeek numbers Sunday as 0, so subtracting 1 and wrapping makes Monday 0 and
				// Sunday 6. For example, Sunday gives -1, and adding 7 gives 6. AddGodAttackPer is
				// indexed in that Monday-first order.
				int index = (int)dateMs.DayOfWeek - 1;
				if (index < 0)
					index = index + 7;
				// addPer[0] is the wuxing element named in the text and shown as the icon.
				// addPer[1] is the value formatted as attribute 5.
				var addPer = data.AddGodAttackPer[index];
				component.attrDes.text = string.Format(Lang.Ins.Get("每出战一个{0}属性的古神，{1}{2}"), WuXing.GetNameByWuxing(addPer[0]), AttrUtils.GetAttrName(5), "<color=#fddd04>" + AttrUtils.GetAttrValueStr(5, addPer[1]) + "</color>");
				UIConfigure.SetWuXingIcon(addPer[0], view, component.attrIcon);
			}
			else if (type == ArenaType.High) 
			{
				component.bigTitle.text = Lang.Ins.Get("高阶");
				component.smallTitle.text = Lang.Ins.Get("竞技场");
				view.LoadTex2d(UIAssetDefine.AtLoadArena + "frame_jjc_gaojjjc.png", component.mTransform.GetComponent<Image>());
				view.LoadTex2d(UIAssetDefine.AtLoadArena + "frame_jjc_gaojjjczz.png", component.mask);
				// The mask covers the card while the Arena3v3 system is not opened.
				GameObjectUtil.SetActive(component.mask, !SystemOpener.Ins.IsOpened((int)IdConfig.Arena3v3));
				var showDB = ManagedSingleton<ActivityData>.Ins.GetActiveShowBySystemId((int)IdConfig.Arena3v3);
				// If the system is not opened or there is no active show entry, only titles and
				// art remain. Every status line and the HD are hidden, and no timer starts.
				if (!SystemOpener.Ins.IsOpened((int)IdConfig.Arena3v3) || showDB == null)
				{
					GameObjectUtil.SetActive(component.attrInfo, false);
					GameObjectUtil.SetActive(component.rankTxt, false);
					GameObjectUtil.SetActive(component.scoreTxt, false);
					GameObjectUtil.SetActive(component.countDown, false);
					GameObjectUtil.SetActive(component.hD.gameObject, false);
				}
				else
				{
					bool isActive = HDManager.Ins.GetState(HDManager.GetHDID((int)IdConfig.Arena3v3));
					GameObjectUtil.SetActive(component.hD.gameObject, isActive);
					GameObjectUtil.SetActive(component.attrInfo, false);
					// The season number and date range come from SeasonTimeInfo. Start and end are
					// millisecond times, divided by 1000 before formatting.
					component.countDown.text = string.Format(Lang.Ins.Get("第{0}赛季"), ManagedSingleton<Arena3V3Data>.Ins.SeasonTimeInfo.season) + ":";
					component.timeTxt.text = TimeUtil.FormatTimeTODayOfYear((int)(ManagedSingleton<Arena3V3Data>.Ins.SeasonTimeInfo.startTime / 1000), '-') + "-" + TimeUtil.FormatTimeTODayOfYear((int)(ManagedSingleton<Arena3V3Data>.Ins.SeasonTimeInfo.endTime / 1000), '-');
					component.mTransform.Find("CountDown1").GetComponent<Text>().text = Lang.Ins.Get("参赛时间:");
					var item = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem((int)ActivityEnum.Arena3V3);
					var db = ManagedSingleton<ActivityData>.Ins.GetLimitDbByFuncId((int)ActivityEnum.Arena3V3);
					if (db != null)
					{
						string times = null;
						// The weekday text comes only from the first start time, so startTime
						// needs at least one entry.
						string day = ActivityUtils.GetDes(ActivityUtils.GetEveryDayByWeek(db.startTime[0]));
						// Each non-empty start time that parses to a nonzero value appends "
						// start-end", with the end computed from that start and db.duration. If
						// none qualify, times stays null and the text is just day.
						for (int i = 0, length = db.startTime.Length; i < length; i++)
						{
							if (db.startTime[i] != null && !string.IsNullOrEmpty(db.startTime[i]))
							{
								var start = ActivityUtils.GetOneTimeInt(db.startTime[i]);
								if (start != 0)
									times += " " + ActivityUtils.GetOneTime(db.startTime[i]) + "-" + ActivityUtils.GetStringTime(start, db.duration);
							}
						}
						component.mTransform.Find("CountDown1/TimeTxt").GetComponent<Text>().text = day + times;
					}
					// Notice and Start each get their own label, and any other state reads as not
					// yet open. item must be non-null at this point.
					if (item.State == EActivityState.Notice)
						component.rankTxt.text = Lang.Ins.Get("参赛状态：即将开赛");
					else if (item.State == EActivityState.Start)
						component.rankTxt.text = Lang.Ins.Get("参赛状态：开赛中");
					else
						component.rankTxt.text = Lang.Ins.Get("参赛状态：暂未开启");
					// A missing rank record and a rank of 0 both show as "-".
					string rank = (ManagedSingleton<Arena3V3Data>.Ins.MyRankData == null || ManagedSingleton<Arena3V3Data>.Ins.MyRankData.rank == 0) ? "-" : ManagedSingleton<Arena3V3Data>.Ins.MyRankData.rank.ToString();
					component.mTransform.Find("RankTxt1").GetComponent<Text>().text = string.Format(Lang.Ins.Get("排名：{0}"), "<color=#35f017>" + rank + "</color>");
					var section = DB.Get<Arena3V3SectionDB>(ManagedSingleton<Arena3V3Data>.Ins.mySectionData.sectionId);
					int len = section.subName.Length;
					// Keeps a fixed slice of subName that drops the first 15 and the last 8
					// characters, so subName needs at least 23 characters.
					var str = section.subName.Substring(15, len - 3 - 20);
					var showColor = "<color=#" + section.showColor + ">" + str + "</color>";
					component.mTransform.Find("RankTxt2").GetComponent<Text>().text = string.Format(Lang.Ins.Get("段位：{0}"), showColor);
					// Runs once so scoreTxt fills right away, then loops on a 3f interval until
					// the season end passes or Clear runs.
					HighCountdown();	//单次执行开始倒计时
					Timer.Loop(3f, HighCountdown);
				}
			}
			else if (type == ArenaType.Peak)
			{
				component.bigTitle.text = Lang.Ins.Get("巅峰");
				component.smallTitle.text = Lang.Ins.Get("竞技场");
				view.LoadTex2d(UIAssetDefine.AtLoadArena + "frame_jjc_dfjjc.png", component.mTransform.GetComponent<Image>());
				view.LoadTex2d(UIAssetDefine.AtLoadArena + "frame_jjc_dfjjczz.png", component.mask);
				GameObjectUtil.SetActive(component.mask, true);
				GameObjectUtil.SetActive(component.attrInfo, false);	
				GameObjectUtil.SetActive(component.rankTxt, false);
				GameObjectUtil.SetActive(component.scoreTxt, false);
				GameObjectUtil.SetActive(component.countDown, false);
				GameObjectUtil.SetActive(component.hD.gameObject, false);
			}
		}
		/// <summary>
		/// Peak opens the ranking window, High opens the Arena3v3 system, and any other type shows
		/// a not-open tip.
		/// </summary>
		public void OnClick()
		{
			if (type == ArenaType.Peak)
			{
				WindowManager.Ins.Open<ArenaRankWindow>();
			}
			else if (type == ArenaType.High)
			{
				SystemId.Open((int)IdConfig.Arena3v3);
			}
			else
			{ 
				TipsUtils.OpenTips(Lang.Ins.Get("暂未开启"));
			}
		}
		/// <summary>
		/// 开启倒计时
		/// </summary> 
		private void Countdown()
		{
			DateTime date = default;
			DateTime currentTime = default;
			// For Peak, the target is the season start plus 604800000 ms (7 days) once the start
			// has passed, otherwise the start itself. For High, the target is the season end.
			if (type == ArenaType.Peak)
			{
				if (ManagedSingleton<ArenaData>.Ins.SeasonStartTime < ServerTime.Ins.Time)
					date = TimeUtil.GetDateMs(ManagedSingleton<ArenaData>.Ins.SeasonStartTime + 604800000L);
				else
					date = TimeUtil.GetDateMs(ManagedSingleton<ArenaData>.Ins.SeasonStartTime);
			}
			else if (type == ArenaType.High)
				date = TimeUtil.GetDateMs(ManagedSingleton<Arena3V3Data>.Ins.SeasonTimeInfo.endTime);
			currentTime = TimeUtil.GetDateMs(ServerTime.Ins.Time);
			TimeSpan ts = date - currentTime;
			// Shows the absolute days and two-digit hours of the difference; for example, 2 days 5
			// hours passes 2 and "05". Math.Abs drops the sign, so a target already passed shows
			// elapsed time.
			component.timeTxt.text = Lang.Ins.Get("{0}天{1:D2}小时", Math.Abs(ts.Days), Math.Abs(ts.Hours));
		}
		private void HighCountdown()
		{
			DateTime date = default;
			DateTime currentTime = default;
			date = TimeUtil.GetDateMs(ManagedSingleton<Arena3V3Data>.Ins.SeasonTimeInfo.endTime);
			currentTime = TimeUtil.GetDateMs(ServerTime.Ins.Time);
			// Once the season end is reached, the loop removes itself and scoreTxt keeps the last
			// remaining time it showed.
			if (date <= currentTime)
			{
				Timer.Clear(HighCountdown);
				return;
			}
			TimeSpan ts = date - currentTime;
			// Shows days plus hh:mm:ss of the remaining span. For example, 1 day 3 h 4 min 5 s
			// passes 1, 03, 04 and 05 to the format.
			component.scoreTxt.text = Lang.Ins.Get("比赛剩余:") + "<color=#ea8314>" + Lang.Ins.Get("{0}天{1:D2}:{2:D2}:{3:D2}", Math.Abs(ts.Days), Math.Abs(ts.Hours), Math.Abs(ts.Minutes), Math.Abs(ts.Seconds)) + "</color>";

		}
		private void OnRankGetOk()
		{
			// Without an own ranking entry, the rank shows "-".
			if (ManagedSingleton<RankingData>.Ins.CurRankingInfo == null)
			{
				component.rankTxt.text = string.Format(Lang.Ins.Get("排名：{0}"), "-");
				return;
			}

			// Ranks above 1000 show the not-ranked text instead of a number; exactly 1000 still
			// shows the number.
			if (ManagedSingleton<RankingData>.Ins.CurRankingInfo.Rank > 1000)
				component.rankTxt.text = string.Format(Lang.Ins.Get("排名：{0}"), Lang.Ins.Get("未上榜"));
			else
				component.rankTxt.text = string.Format(Lang.Ins.Get("排名：{0}"), ManagedSingleton<RankingData>.Ins.CurRankingInfo.Rank);
		}
	}
}
