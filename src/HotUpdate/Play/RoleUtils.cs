/*
 * Static role helpers that read fixed rows from the sundry config tables and check the player's
 * stage, race and spirit state. Lookups of missing config rows log an error and return zero-filled
 * arrays or an empty list instead of null. SundryDb caches row 1 after the first successful
 * lookup.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using AOT;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Vector4 = UnityEngine.Vector4;

namespace HotUpdate.Play
{
    public static class RoleUtils
    {
        static SundryDB sundryDB;

        public static SundryDB SundryDb
        {
            get
            {
                // A null result is not cached, so the lookup repeats on every access until the row
                // exists.
                if (sundryDB == null)
                {
                    sundryDB = DB.Get<SundryDB>(1);
                }

                return sundryDB;
            }
        }

        /// <summary>
        ///  杂项C表id=84
        /// </summary>
        /// <returns></returns>
        public static List<int> GetRoleShowAttrs()
        {
            var db = DB.Get<SundryClientDB>(84);
            List<int> ints = new List<int>();
            if (db != null)
            {
                // Values are '='-separated integers in strintValue.
                ints = db.strintValue.ToIntArr('=').ToList();
            }

            return ints;
        }

        /// <summary>
        /// 杂项C表id=85
        /// </summary>
        /// <returns></returns>
        public static float[] GetTrainParam()
        {
            var db = DB.Get<SundryClientDB>(85);
            if (db == null)
            {
                AOT.LogUtil.LogError($"杂项C表没配训练参数id=85");
                // Four zeros are returned so that callers indexing the expected four parameters do
                // not fail.
                return new float[4];
            }

            return db.strintValue.ToFloatArr('=');
        }

        /// <summary>
        /// 杂项C表id记录提示天数
        /// </summary>
        /// <returns></returns>
        public static int[] GetGuideTipParam()
        {
            var db = DB.Get<SundryClientDB>(96);
            if (db == null)
            {
                AOT.LogUtil.LogError($"杂项C表没配训练参数id=96");
                // Two zeros are returned to match the expected parameter count.
                return new int[2];
            }

            return db.strintValue.ToIntArr('=');
        }

        public static bool LeaderLevel(int level)
        {
            // A level of zero or less is always met; otherwise it is compared with the awaken
            // stage.
            return level <= 0 || ManagedSingleton<AwakenData>.Ins.Stage >= level;
        }
        
        public static bool LeaderMeridianLevel(int level)
        {
            // Same rule as LeaderLevel, compared with the meridian stage instead.
            return level <= 0 || ManagedSingleton<MeridianData>.Ins.Stage >= level;
        }
        
        public static bool LeaderRace(int race)
        {
            // A race of 0 matches every player.
            return race == 0 || GlobalModule.SelfData.race == race;
        }

        /// <summary>
        /// 灵魂状态无法操作
        /// </summary>
        /// <returns>是否被阻断</returns>
        public static bool RoleIsSpiriting()
        {
            //是否被阻断
            bool isBlocked = GlobalModule.SelfData.Unit.State.HasEffective(StateType.SPIRITING);
            // The tip is shown as a side effect, so calling this method while blocked always
            // displays it.
            if (isBlocked)
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("灵魂状态下无法操作"));

            return isBlocked;
        }

        public static void SwitchMainView()
        {
        }
    }
}
