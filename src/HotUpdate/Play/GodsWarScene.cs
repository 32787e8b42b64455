/*
 * Runs the client side of the gods-war shrinking safe zone. Initialize parses the shrink schedule,
 * the zone centre and the starting radius from the GodsWarDB row. Start then schedules the switch
 * to peace PK mode at the activity start time, and the first shrink. Before each shrink, a warning
 * fires ten seconds early and creates the zone effect if it does not exist yet; the shrink itself
 * scales the radius and the effect, drops the used entry and schedules the next one. Position
 * updates start or stop a guide toward the centre as the player leaves or enters the radius, and
 * Stop cancels the timers, releases the effect and removes the listener.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Proto;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    // 众神之战场景
    public class GodsWarScene
    {
        /// <summary>
        /// One step of the schedule: interval is the cumulative offset in seconds from the activity
        /// start, precent is the factor applied to the radius, and shrink is the tween duration in
        /// seconds.
        /// </summary>
        private class SafeRangeShrink
        {
            public int interval;    // 收缩间隔
            public float precent;   // 收缩百分比
            public int shrink;      // 收缩时长
        }
        private List<SafeRangeShrink> safeRangeShrinks;
        private string effectUrl;       // 收缩效果
        private long startTime;         // 活动开始时间
        private bool pkModeInited;      // PK模式初始化

        private bool listening;		// 开启监听玩家和安全区域中心的距离

        private Effect effect;          // 效果
        private Vector3 position;       // 安全区域中心
        private float radius;           // 当前安全区域圆形半径
        private bool isGuild;           // 是否导航中
        private Vector3 initScale = Vector3.zero; // ✅ 保存绿色结界初始比例（只缩 XZ）
        private float shrinkScale = 1f;           // 累计收缩比例

        /// <summary>
        /// Each teardown step checks its own flag or reference, so calling Stop when nothing was
        /// started only clears the timers.
        /// </summary>
        public void Stop()
        {
            Timer.Clear(OnShrinkPrompt);
            Timer.Clear(OnShrink);
            Timer.Clear(InitPKMode);

            effectUrl = string.Empty;
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }

            if (listening)
            {
                listening = false;
                Singleton<EventModule>.Ins.RemoveEvent(Events.Self_UpdatePosition, OnSelfUpdatePosition);
            }

            if (isGuild)
            {
                isGuild = false;
                TargetGuiders.Stop();
            }
        }

        // 预加载
        public void Initialize()
        {
            GodsWarDB db = DB.Get<GodsWarDB>(0);
            if (db != null)
            {
                safeRangeShrinks = new();
                // The schedule string is a list of entries separated by '_', each in the form
                // 'wait=percent=duration'. For example, '60=80=5_30=50=5' gives a first step at 60
                // s with factor 0.8 lasting 5 s; time then becomes 65, so the second step starts
                // at 65+30=95 s with factor 0.5. Entries with fewer than three parts are skipped.
                string[] array = db.safeRangeShrink.Split('_');
                string[] infos;
                int time = 0;
                SafeRangeShrink safeRange;
                for (int i = 0, max = array.Length; i < max; i++)
                {
                    infos = array[i].Split('=');
                    if (infos.Length >= 3)
                    {
                        time += infos[0].ToInt();
                        safeRange = new();
                        safeRange.interval = time;
                        safeRange.precent = infos[1].ToInt() * 0.01f;
                        safeRange.shrink = infos[2].ToInt();
                        time += safeRange.shrink;

                        safeRangeShrinks.Add(safeRange);
                    }
                }

                effectUrl = db.safeEffect;

                // safeRangeSize has the form 'x=y=size'. The map coordinate is converted to a
                // world position pinned at height -3, and the radius is size divided by 50, so a
                // size of 500 gives a radius of 10.
                array = db.safeRangeSize.Split('=');
                Point point = new Point(array[0].ToInt(), array[1].ToInt());
                position = MapTools.CoordToPosition3D(point);
                position.y = -3;
                radius = array[2].ToInt() / 50f;
                shrinkScale = 1f;
            }
        }

        // 开始
        public void Start()
        {
            // Initialize must have run with a valid table row first; otherwise there is nothing to
            // schedule and Start only logs an error.
            if (safeRangeShrinks == null || safeRangeShrinks.Count == 0)
            {
                LogUtil.LogError("未有安全区域缩放数据");
                return;
            }

            var data = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem((int)ActivityEnum.GodsFight);
            if (data == null)
            {
                return;
            }
            startTime = data.GetCurEnterTime();
            if (startTime == 0)
            {
                LogUtil.LogError("众神之战获取活动正式开始时间失败");
                startTime = Singleton<ServerTime>.Ins.Time;
            }

            // Times are in milliseconds and Timer.Once takes seconds, hence the 0.001 factor. If
            // the start time has already passed, peace mode is applied at once.
            long cur = startTime - Singleton<ServerTime>.Ins.Time;
            if (cur <= 0)
            {
                InitPKMode();
            }
            else
            {
                Timer.Once(cur * 0.001f, InitPKMode);
            }

            Next();
        }

        // 执行下一次缩小倒计时
        private void Next()
        {
            if (safeRangeShrinks == null || safeRangeShrinks.Count == 0)
            {
                if (listening)
                {
                    listening = false;
                    Singleton<EventModule>.Ins.RemoveEvent(Events.Self_UpdatePosition, OnSelfUpdatePosition);
                }
                return;
            }

            // Milliseconds until the next step: startTime plus interval times 1000, minus now. The
            // prompt fires 10000 ms before the shrink.
            long time = (startTime + safeRangeShrinks[0].interval * 1000) - Singleton<ServerTime>.Ins.Time;
            Timer.Once((time - 10000) * 0.001f, OnShrinkPrompt);
            Timer.Once(time * 0.001f, OnShrink);
        }

        // 缩小前10秒
        private void OnShrinkPrompt()
        {
            var str = Lang.Ins.Get("结界将于10秒后开始收缩，请圣人们速到结界内，否则将会受到持续性伤害");
            ManagedSingleton<ChatData>.Ins.OnGMBroadcast(str);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OnGMBroadcast);
            ChatResponser.addXiTong(str, ChatEnums.ChatViewType.itemTemplateXT);

            TipsUtils.OpenTips(str);

            // The effect is created once, on the first warning, and reused by every later shrink;
            // DoShrink relies on it existing.
            if (effect == null)
            {
                effect = Singleton<EffectModule>.Ins.Take();
                effect.Parent = Container.EffectRoot;
                effect.Position = position;
                effect.Play(effectUrl, 0);
            }
        }

        // 执行缩小（开始结界收缩）
        private void OnShrink()
        {
            if (!listening)
            {
                listening = true;
                Singleton<EventModule>.Ins.WatchEvent(Events.Self_UpdatePosition, OnSelfUpdatePosition);
            }

            var str = Lang.Ins.Get("结界正在收缩，请圣人们速到结界内，否则将会受到持续性伤害");
            ManagedSingleton<ChatData>.Ins.OnGMBroadcast(str);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OnGMBroadcast);
            ChatResponser.addXiTong(str, ChatEnums.ChatViewType.itemTemplateXT);
            TipsUtils.OpenTips(str);

            // DoShrink reads entry 0, so it must run before RemoveAt. Next then schedules from the
            // new first entry, and the position check tests the player against the smaller radius
            // straight away.
            DoShrink();
            safeRangeShrinks.RemoveAt(0);
            Next();
            OnSelfUpdatePosition();
        }

        // 缩小
        private void DoShrink()
        {
            var scale = safeRangeShrinks[0].precent;
            // The radius changes at once, while the visual effect tweens over the step's duration.
            // With factors 0.8 then 0.5, the radius ends at 0.4 of its starting value, and so does
            // the XZ scale.
            radius *= scale;

            // ✅ 只缩 XZ，Y 不动
            if (effect.EffTrans != null)
            {
                // 记录初始比例
                if (initScale == Vector3.zero)
                    initScale = effect.EffTrans.localScale;

                // Visual scale is the accumulated factor applied to the initial scale, so it
                // compounds like the radius does.
                shrinkScale *= scale;
                Vector3 target = initScale;
                target.x *= shrinkScale;
                target.z *= shrinkScale;

                // DOTween takes the duration in seconds, which matches the unit of the shrink
                // field.
                effect.EffTrans.DOScale(target, safeRangeShrinks[0].shrink);
            }
        }


        private void OnSelfEnterScene()
        {
            // TEAM mode is applied only until InitPKMode has run; after that, the peace setting
            // stands.
            if (!pkModeInited)
            {
                Singleton<SceneController>.Ins.ChangePKMode((int)PKMode.TEAM);
            }
        }

        // 开始pk模式（禁止pk）
        private void InitPKMode()
        {
            pkModeInited = true;
            Singleton<SceneController>.Ins.ChangePKMode((int)PKMode.PEACE);
        }

        // 自己位置更新（结界收缩和导航中的判断）
        private void OnSelfUpdatePosition()
		{
			var self = GlobalModule.SelfData;
			// Distance is measured in 3D against a centre at height -3. The isGuild flag makes the
			// guide start or stop only when the player crosses the boundary, not on every position
			// update.
			if (Vector3.Distance(self.Unit.Body.Position3D, position) > radius)
			{
                if (!isGuild)
                {
					isGuild = true;
					TargetGuiders.Start(position);
				}
            }
			else
			{
                if (isGuild)
                {
					isGuild = false;
                    TargetGuiders.Stop();
				}
            }
		}
	}
}
