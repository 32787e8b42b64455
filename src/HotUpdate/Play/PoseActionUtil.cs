/*
 * Shows a single pose unit, a hero, monster or god-protect model, playing one clip. The static
 * poser holds the only active pose. Every Create method calls ClearPose before spawning, which
 * returns the previous unit to UnitFactory and unhooks its Scene_PoseActionOver listener. Each
 * Create method takes a UnitPoser, places and loads it, and executes a PoseData behavior. For
 * poses that end by themselves, it registers ClearPose on Scene_PoseActionOver so the unit is
 * recycled when the pose ends. Nothing is created while a timeline is playing.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
namespace HotUpdate.Play
{
    /// <summary>
    /// 摆拍动作工具类
    /// </summary>
    public static class PoseActionUtil
    {
        /// <summary>
        /// 摆拍的数据
        /// </summary>
        static UnitPoser poser;
        /// <summary>
        /// 清理摆拍
        /// </summary>
        public static void ClearPose()
        {
            // Does nothing without a poser, so a second call has no effect.
            if (poser != null)
            {
                Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_PoseActionOver, ClearPose);
                Singleton<UnitFactory>.Ins.Recover(poser);
                poser = null;
            }
        }

        /// <summary>
        /// 创建玩家摆拍
        /// </summary>
        /// <param name="unit">玩家数据</param>
        /// <param name="position">坐标</param>
        /// <param name="clip">动作</param>
        /// <param name="autoOver">自动结束</param>
        /// <param name="delay">延迟时间</param>
        /// <param name="sound">声音</param>
        public static void CreateHeroPose(HeroData unit, string position, string clip,
        bool autoOver, float delay = 0, string sound = null)
        {
            // No pose while a timeline plays or the camera is disabled.
            if (Singleton<TimelineModule>.Ins.playing) { return; }
            if (!Singleton<CameraManager>.Ins.CameraEnabled) return;
            ClearPose();
            Singleton<CameraManager>.Ins.Reset();
            poser = Singleton<UnitFactory>.Ins.Take<UnitPoser>(ModeType.Poser);
            poser.LoadHeroAssets(unit.asset, unit.weapon);
            Vector3 position2 = Vector3.zero;
            if (!string.IsNullOrEmpty(position))
            {
                // position holds grid coordinates joined by '_': "12_34" gives (12,34), converted
                // to a 3D position.
                List<int> array = position.ToIntList('_');
                if (array.Count >= 2)
                {
                    position2 = MapTools.CoordToPosition3D(new Point(array[0], array[1]));
                }
            }
            // A missing or malformed string, or a converted point equal to zero, falls back to the
            // hero's own position.
            if (position2 == Vector3.zero)
            {
                position2 = unit.Unit.Body.Position3D;
            }
            poser.Body.SetPostion(position2);
            PoseData data = Singleton<BehaviorFactory>.Ins.TakeData<PoseData>();
            data.clip = clip;
            data.autoOver = autoOver;
            data.delay = delay;
            data.sound = sound;
            poser.Behavior.Execute(data);
            if (autoOver)
            {
                // Only auto-ending poses recycle themselves; otherwise the poser stays until the
                // next ClearPose call.
                Singleton<EventModule>.Ins.WatchEvent(Events.Scene_PoseActionOver, ClearPose);
            }
        }
        /// <summary>
        /// 创建怪物摆拍
        /// </summary>
        /// <param name="position">坐标</param>
        /// <param name="template">怪物模型数据</param>
        public static bool CreateMonsterPose(Vector3 position, int template,
        float delay = 0, float angle = 0, string sound = null)
        {
            if (Singleton<TimelineModule>.Ins.playing) { return false; }
            if (!Singleton<CameraManager>.Ins.CameraEnabled) { return false; }
            MonsterTemplateDB db = DB.Get<MonsterTemplateDB>(template);
            // A missing template returns false before any clearing, so the current pose is kept.
            if (db == null) { return false; }
            ClearPose();
            Singleton<CameraManager>.Ins.Reset();
            poser = Singleton<UnitFactory>.Ins.Take<UnitPoser>(ModeType.Monster);
            poser.Body.SetPostion(position);
            // The angle is applied only when positive; 0 or less leaves the default facing.
            if (angle > 0)
            {
                poser.Body.SetForward(angle);
            }
            poser.LoadUnitModel(db.asset);
            PoseData data = Singleton<BehaviorFactory>.Ins.TakeData<PoseData>();
            // Monster poses always play "begin" and end by themselves.
            data.clip = "begin";
            data.autoOver = true;
            data.delay = delay;
            data.sound = sound;
            poser.Behavior.Execute(data);
            Singleton<EventModule>.Ins.WatchEvent(Events.Scene_PoseActionOver, ClearPose);
            return true;
        }
        /// <summary>
        /// 创建神佑摆拍
        /// </summary>
        /// <param name="position">坐标</param>
        /// <param name="godProtectId">神佑数据ID</param>
        /// <param name="clipName">动画名</param>
        public static bool CreateGodProtectPose(Vector3 position, int godProtectId,
        string clipName,
        float delay = 0, float angle = 0, string sound = null)
        {
            if (Singleton<TimelineModule>.Ins.playing) { return false; }
            // Unlike the other variants, this one has no camera check and no camera reset, and it
            // clears any previous pose before reading the record.
            ClearPose();
            GodProtectDB db = DB.Get<GodProtectDB>(godProtectId);
            poser = Singleton<UnitFactory>.Ins.Take<UnitPoser>(ModeType.GodProtect);
            // The model scale comes from the record and is applied before positioning and loading.
            poser.Body.Scale = db.modelScale;
            poser.Body.SetPostion(position);
            if (angle > 0)
            {
                poser.Body.SetForward(angle);
            }
            poser.LoadUnitModel(db.model);
            PoseData data = Singleton<BehaviorFactory>.Ins.TakeData<PoseData>();
            data.clip = clipName;
            data.autoOver = true;
            data.delay = delay;
            data.sound = sound;
            poser.Behavior.Execute(data);
            // Announces the start with ModeType.GodProtect as an int argument, then waits for the
            // end event to recycle the poser.
            Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_PoseActionStart, null, (int)ModeType.GodProtect);
            Singleton<EventModule>.Ins.WatchEvent(Events.Scene_PoseActionOver, ClearPose);
            return true;
        }
    }
}
