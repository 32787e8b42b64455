/*
 * Holds one player's progress through the boat-washing event (event, washing, stage and step IDs
 * with their indexes and counts, step progress, energy and tokens) and also keeps a registry of
 * extra PlayerPrefs keys grouped by name. The manager serializes the whole object to JSON for the
 * server. AddLocalDataKey records a key under a group in the registry stored at LocalKeySetKey,
 * ClearLocalDataExceptGroup and ClearAllLocalData read that registry back and delete the keys it
 * lists, and Clear runs ClearAllLocalData before releasing StepItems.
 */
using asap.core;
using GameCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 洗游艇活动 - 游戏数据
    /// </summary>
    public class EventWashingData
    {
        /// <summary>
        /// PlayerPrefs entry whose value is the JSON of a LocalStepData; the clear methods remove
        /// only keys that it lists.
        /// </summary>
        private const string LocalKeySetKey = "ewdlksk";


        public int EventID { get; set; }                // 活动ID

        public int WashingID { get; set; }              // 洗游艇ID

        public int StageID { get; set; }                // 游戏业务关卡ID

        public int StageIndex { get; set; }             // 游戏业务关卡索引 关卡索引从0开始
        public int StageCount { get; set; }             // 游戏业务关卡总数

        public int StepID { get; set; }                 // 游戏步骤ID

        public int StepIndex { get; set; }              // 游戏步骤索引 游戏步骤索引从0开始
        public int StepCount { get; set; }              // 游戏步骤总数

        public List<float> StepItems { get; set; }      // 游戏步骤中每一阶段的超出比例

        public int StepEnergyConsume { get; set; }      // 每一阶段消耗的能量

        /// <summary>
        /// The manager reads this in units of 1/StepEnergyConsume: with StepEnergyConsume 4,
        /// Percent 0.6 lies in the third unit, and Percent 1.0 marks the step over.
        /// </summary>
        public float Percent { get; set; }              // 游戏步骤进度比例

        public float OmitPercent { get; set; }          // 游戏步骤超出比例

        /// <summary>
        /// SetEnergy keeps this between 0 and 1, and UpdateToken cuts it to either 0 or the part of
        /// the current unit still left.
        /// </summary>
        public float Energy { get; set; }               // 游艇玩法洗游艇的能量(能量越多，消耗Token越多)

        public float EnergyConsumptionSpeed { get; set; }// 能量消耗速度  游艇玩法洗游艇清洗污渍速度

        public bool IsOver { get; set; }                // 游戏是否结束

        public int Token { get; set; }                  // 当前Token数量

        public int ConsumedToken { get; set; }          //当前消耗的Token数量

        public bool IsAllGameOver { get; set; }         // 是否已完成所有游戏

        /// <summary>
        /// 实例化
        /// </summary>
        public EventWashingData()
        {
            // -1 marks IDs that are not yet assigned. StepItems is allocated here because the
            // manager calls StepItems.Clear() on fresh instances.
            EventID = -1;
            WashingID = -1;
            StageID = -1;
            StepID = -1;
            Percent = 0.0f;
            IsOver = false;
            Token = 0;
            StepItems = new List<float>();

            IsAllGameOver = false;
            Token = 0;
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void Clear()
        {
            // Registered keys are deleted first. StepItems then becomes null, so this instance
            // must not be used for step data again; the manager drops its reference right after
            // calling Clear.
            ClearAllLocalData();
            StepItems.Clear();
            StepItems = null;
        }

        /// <summary>
        /// 添加本地存储数据
        /// </summary>
        /// <param name="group"></param>
        /// <param name="key"></param>
        public void AddLocalDataKey(string group, string key)
        {
            LocalStepData localStepData = null;
            List<string> localList = null;

            // The first call finds no registry, so the else branch creates one that holds only
            // this group and key.
            if (PlayerPrefs.HasKey(LocalKeySetKey))
            {
                string localData = PlayerPrefs.GetString(LocalKeySetKey);
                try
                {
                    localStepData = JsonConvert.DeserializeObject<LocalStepData>(localData);
                }
                catch (Exception ex)
                {
                    // Unreadable JSON is logged and replaced by an empty registry, so keys
                    // recorded earlier are lost when it is written back.
                    Debug.LogError(ex.Message);
                    localStepData = new LocalStepData();
                }

                // Keys are appended without a duplicate check. This is harmless for deletion,
                // because the clear methods test HasKey before deleting.
                if (localStepData.LocalDatas.TryGetValue(group, out localList))
                {
                    localList.Add(key);
                }
                else
                {
                    localList = new List<string>();
                    localList.Add(key);
                    localStepData.LocalDatas.Add(group, localList);
                }

                PlayerPrefs.SetString(LocalKeySetKey, JsonConvert.SerializeObject(localStepData));
            }
            else
            {
                localStepData = new LocalStepData();
                localList = new List<string>();
                localList.Add(key);
                localStepData.LocalDatas.Add(group, localList);

                PlayerPrefs.SetString(LocalKeySetKey, JsonConvert.SerializeObject(localStepData));
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// 清除本地数据 - 除了group元素的数据
        /// </summary>
        /// <param name="group"></param>
        public void ClearLocalDataExceptGroup(string group)
        {
            // With no registry there is nothing to delete. A registry that fails to parse is
            // logged and leaves every key in place.
            if (!PlayerPrefs.HasKey(LocalKeySetKey)) return;
            string localData = PlayerPrefs.GetString(LocalKeySetKey);
            LocalStepData localStepData = null;
            try
            {
                localStepData = JsonConvert.DeserializeObject<LocalStepData>(localData);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return;
            }

            int amount = 0;
            foreach (KeyValuePair<string, List<string>> pair in localStepData.LocalDatas)
            {
                // Groups with a null or empty name are skipped, and so is the group passed in;
                // each key listed under any other group is deleted if it exists. The registry
                // entry itself is not rewritten.
                if (string.IsNullOrEmpty(pair.Key)) continue;
                if (pair.Key.Equals(group)) continue;

                List<string> keyList = pair.Value;
                amount = keyList.Count;

                for (int i = 0; i < amount; i++)
                {
                    if (PlayerPrefs.HasKey(keyList[i]))
                    {
                        PlayerPrefs.DeleteKey(keyList[i]);
                    }
                }
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// 清除本地数据
        /// </summary>
        public void ClearAllLocalData()
        {
            // This is the same walk as ClearLocalDataExceptGroup, but no group is kept.
            if (!PlayerPrefs.HasKey(LocalKeySetKey)) return;
            string localData = PlayerPrefs.GetString(LocalKeySetKey);
            LocalStepData localStepData = null;
            try
            {
                localStepData = JsonConvert.DeserializeObject<LocalStepData>(localData);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return;
            }

            int amount = 0;
            foreach (KeyValuePair<string, List<string>> pair in localStepData.LocalDatas)
            {
                if (string.IsNullOrEmpty(pair.Key)) continue;

                List<string> keyList = pair.Value;
                amount = keyList.Count;

                for (int i = 0; i < amount; i++)
                {
                    if (PlayerPrefs.HasKey(keyList[i]))
                    {
                        PlayerPrefs.DeleteKey(keyList[i]);
                    }
                }
            }

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Registry shape stored in PlayerPrefs: each group name maps to the PlayerPrefs keys recorded
    /// under it.
    /// </summary>
    public class LocalStepData
    {
        /// <summary>
        /// Initialized here so a new instance, or one deserialized from JSON that lacks this
        /// member, starts with an empty dictionary.
        /// </summary>
        public Dictionary<string, List<string>> LocalDatas = new Dictionary<string, List<string>>();
    }
}
