/*
 * Tracks the player's place in a chain of camps: which camp, which area inside it and which build
 * step inside that area. All layout and cost data comes from the config tables. InitData loads
 * saved flags first; Init or OnChangeCamp then works out the position from the player's level in
 * SetCampByLevel. After that, UpdateCurrentData fills the cached area fields, AreaCurNext and
 * StepInfo, or CompleteInit fills them from the last area once the camp is finished. NextStep
 * moves one step forward and refreshes that cache. The cost checks walk the step table between two
 * indices and subtract each step's cost from the player's gold.
 */
using cfg;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using asap.core;
using game;
using Newtonsoft.Json;

namespace GameCore
{
    public class CampData
    {
        private Tables _tables;
        private ABTestService _TestService;
        /// <summary>
        /// Saved camp state, serialized with LitJson under the user-data key "CampDataDic"; the
        /// only key written here is "CampId".
        /// </summary>
        private Dictionary<string, int> CampDataDic = new Dictionary<string, int>();
        public bool IsUpdataArea;
        /// <summary>
        /// Area ids around the current one: previous, current, next and the one after next. A slot
        /// is 0 where no such area exists. For AreaList [a,b,c] at index 1 this holds [a,b,c,0].
        /// </summary>
        public int[] AreaCurNext = new int[4];
        public int unLockIndex;
        /// <summary>
        /// Kept as the text "0" or "1" because it is saved and loaded as a raw user-data string.
        /// </summary>
        private string _isOpenSkyscraper = "0";
        private bool _isFix;
        private int _id = 101;
        public CampData(Tables tables, ABTestService TestService)
        {
            _tables = tables;
            _TestService = TestService;
        }
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public int AreaIndex { get; private set; }//当前区域

        public int AreaStep { get; private set; }//当前区域建筑进度
        public int AreaId { get; private set; }
        public int AreaRewardCount { get; private set; }
        public int AreaStepCount { get; private set; }
        public int TimelineId { get; private set; }//当前营地轨道Id
        public string Name
        {
            get { return _tables.TbConstruction.DataMap[Id].Name_l10n_key; }
        }
        public string AreaName { get; private set; }
        public string AreaIcon { get; private set; }
        public string AreaRewardIcon { get; private set; }
        public List<string> AllPrefabs
        {
            get { return _tables.TbConstruction.DataMap[Id].AreaList.Select(stepid => _tables.TbConstructionArea.DataMap[stepid].BuildingPrefeb).Distinct().ToList<string>(); }
        }
        /// <summary>
        /// 底板Prefab
        /// </summary>
        public string BasePrefab
        {
            get { return _tables.TbConstruction.DataMap[Id].Prefab; }
        }
        ///当前建筑Prefab
        public string CurrentPrefab
        {
            get
            {
                // Any index at or past the end maps to the last area, so a finished camp still
                // shows its final building.
                var index = AreaIndex;
                if (index >= AreaList.Count)
                {
                    index = AreaList.Count - 1;
                }
                return _tables.TbConstructionArea.DataMap[AreaList[index]].BuildingPrefeb;
            }
        }
        /// <summary>
        /// Uses the same clamp as CurrentPrefab: an index past the end returns the last area of the
        /// camp.
        /// </summary>
        public ConstructionArea GetAreaByIndex(int index)
        {
            if (index >= AreaList.Count)
            {
                index = AreaList.Count - 1;
            }
            return _tables.TbConstructionArea.DataMap[AreaList[index]];
        }
        public string BGM
        {
            get { return _tables.TbConstruction.DataMap[Id].BGM; }
        }

        public int NextMapID
        {
            get { return _tables.TbConstruction.DataMap[Id].NextID; }
        }
        public ConstructionArea constructionArea { get; private set; }
        public ConstructionStep StepInfo { get; private set; } //营地当前配置信息

        public List<int> AreaList
        {
            get
            {
                return _tables.TbConstruction.DataMap[Id].AreaList;
            }
        }
        public List<int> AreaStepList { get; private set; }
        public List<ItemData> itemDatas { get; private set; }
        public bool IsOpen { get; set; } = false;
        public int TipforUnlocked { get; set; } = 0;
        /// <summary>
        /// True if the feature was saved as opened, or if the player's level already qualifies for
        /// it.
        /// </summary>
        public bool IsOpenSkyscraper { get { return _isOpenSkyscraper == "1" || IsCanSkyscraper; } }
        public bool IsCanSkyscraper
        {
            get
            {
                // Only the last entry of the map table sets the level requirement.
                var mapDatas = _tables.TbMapData.DataList;
                var mapdata = mapDatas[mapDatas.Count - 1];
                return (int)asap.core.GContext.container.Resolve<PlayerData>().lv >= mapdata.LevelRequired;
            }
        }
        /// <summary>
        /// The saved flag counts only while the camp still has areas left; a finished camp never
        /// reports true.
        /// </summary>
        public bool IsFix
        {
            get { return _isFix && AreaIndex < AreaList.Count; }
        }

        /// <summary>
        /// Restores saved values without writing them back, which is why SetIsFix is called with
        /// isSave false. Keys that are absent keep their defaults. bool.Parse throws if the saved
        /// "IsFix" text is not a boolean.
        /// </summary>
        public void InitData(Dictionary<string, string> userData)
        {
            string value;
            if (userData.TryGetValue("IsFix", out value))
            {
                SetIsFix(bool.Parse(value), false);
            }
            if (userData.TryGetValue("IsOpenSkyscraper", out value))
            {
                _isOpenSkyscraper = value;
            }
            if (userData.TryGetValue("CampDataDic", out value))
            {
                CampDataDic = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(value);
            }
        }
        /// <summary>
        /// Writes to user data only when isSave is true, so loading does not cause a save.
        /// </summary>
        public void SetIsFix(bool isFix, bool isSave = true)
        {
            _isFix = isFix;
            if (isSave)
            {
                PlayFabMgr.Instance.UpdateUserDataValue("IsFix", _isFix.ToString());
            }
        }
        public void SetCampAreaIndex(string id_string)
        {
            AreaIndex = GlobalUtils.TryParseInt(id_string);
        }
        public void SetCampAreaStep(string step_string)
        {
            AreaStep = GlobalUtils.TryParseInt(step_string);
        }
        /// <summary>
        /// Works out the camp, area and step from the player's level. It first scans the camps from
        /// last to first and takes the first one whose InitialLevel is at or below the level, then
        /// subtracts that InitialLevel. If no camp qualifies, the first camp is used and the level
        /// is left as it is.
        /// </summary>
        private void SetCampByLevel()
        {
            // An unknown Id is replaced by the last camp before AreaList is read, because AreaList
            // looks up Id.
            var constructions = _tables.TbConstruction.DataList;
            if (!_tables.TbConstruction.DataMap.ContainsKey(Id))
            {
                Id = constructions[constructions.Count - 1].ID;
            }
            int level = (int)asap.core.GContext.container.Resolve<PlayerData>().lv;
            int campId = constructions[0].ID;

            for (int i = constructions.Count - 1; i >= 0; i--)
            {
                var construction = constructions[i];
                if (construction.InitialLevel <= level)
                {
                    campId = construction.ID;
                    level -= construction.InitialLevel;
                    break;
                }
            }
            // Defaults to the finished state of the current camp: AreaIndex past the end and
            // AreaStep equal to the last area's step count.
            AreaIndex = AreaList.Count;
            int slstepCount;
            ConstructionArea constructionArea;
            constructionArea = _tables.TbConstructionArea.DataMap[AreaList[AreaList.Count - 1]];
            AreaStep = constructionArea.StepCount;
            // Switches only when the level-derived camp is not further along than the current one,
            // compared by Id % 1000. Otherwise the current camp stays marked finished.
            if (campId % 1000 <= Id % 1000)
            {
                Id = campId;
                AreaIndex = AreaList.Count;
                // Spends the leftover level across the area step counts. Example: leftover 7 and
                // counts 5,5 gives area 1 with step 2. If the leftover covers every area, the
                // finished state stays.
                for (int i = 0; i < AreaList.Count; i++)
                {
                    constructionArea = _tables.TbConstructionArea.DataMap[AreaList[i]];
                    slstepCount = constructionArea.StepCount;
                    if (slstepCount > level)
                    {
                        AreaIndex = i;
                        AreaStep = level;
                        return;
                    }
                    level -= slstepCount;
                }
            }
        }
        /// <summary>
        /// 游戏加载营地数据
        /// </summary>
        public void Init()
        {
            // A non-empty saved dictionary must contain "CampId"; if it does not, the indexer
            // throws.
            if (CampDataDic.Count > 0)
            {
                Id = CampDataDic["CampId"];
            }
            SetCampByLevel();
            if (_tables.TbConstruction.DataMap.ContainsKey(Id))
            {
                if (AreaIndex >= AreaList.Count)
                {
                    CompleteInit();
                    return;
                }
                UpdateCurrentData();
            }

        }
        /// <summary>
        /// 切换营地
        /// </summary>
        public void ChangeNextCampID()
        {
            // Moves to the camp that the current camp's NextID points to; an id that is not in the
            // table is ignored.
            OnChangeCamp(NextMapID);
        }
        public void ChangeCampId(int id)
        {
        }
        private void OnChangeCamp(int id)
        {
            if (_tables.TbConstruction.DataMap.TryGetValue(id, out var value))
            {
                // Clears the cached area first, so UpdateCurrentData and CompleteInit rebuild it
                // for the new camp.
                constructionArea = null;
                Id = id;
                // The level check can still mark the new camp as already finished, in which case
                // CompleteInit runs.
                SetCampByLevel();
                if (AreaIndex >= AreaList.Count)
                {
                    CompleteInit();
                }
                else
                {
                    UpdateCurrentData();
                }
                // Stores the new camp id so that the next Init resumes here.
                CampDataDic["CampId"] = Id;
                PlayFabMgr.Instance.UpdateUserDataValue("CampDataDic", JsonMapper.ToJson(CampDataDic));
            }
        }
        /// <summary>
        /// 保存切换营地
        /// </summary>
        public void SaveChangeCamp()
        {
            SetCampID();
        }
        /// <summary>
        /// Because this is async void, SaveChangeCamp returns before the request finishes, and the
        /// caller cannot await it or catch its errors.
        /// </summary>
        private async void SetCampID()
        {
            var userService = GContext.container.Resolve<IUserService>();
            SetCampIDRequest data = new SetCampIDRequest()
            {
                playerID = userService.UserId,
                campID = Id
            };
            var server = GContext.container.Resolve<ICustomServerMgr>();
            var result = await server.BombRequest("SetCampID", data);
            // The reply is parsed only when it is non-empty and not an empty JSON array.
            if (!string.IsNullOrEmpty(result) && result != "[]")
            {
                var ret = JsonConvert.DeserializeObject<SetCampIDResponse>(result);
            }
        }
        /// <summary>
        /// 显示区域奖励
        /// </summary>
        public void ShowReward()
        {
            // Publishes an event and does not change camp state.
            GContext.Publish(new ShowData(RewardType.Open));
        }

        /// <summary>
        /// 更新区域数据
        /// </summary>
        public void UpdateCurrentData()
        {
            // Refreshes cached area and step data from AreaIndex and AreaStep. The area fields are
            // rebuilt only when the area id has changed, and IsUpdataArea tells listeners whether
            // that happened.
            if (AreaList != null)
            {
                // Past the last area: with no valid next camp, the skyscraper feature is opened
                // and saved and nothing else changes. Otherwise AreaIndex wraps to 0.
                if (AreaIndex < 0 || AreaIndex >= AreaList.Count)//营地区域已全部完成
                {
                    //营地区域已全部完成，营地切换
                    if (NextMapID == -1 || !_tables.TbConstruction.DataMap.ContainsKey(NextMapID))
                    {
                        _isOpenSkyscraper = "1";
                        PlayFabMgr.Instance.UpdateUserDataValue("IsOpenSkyscraper", _isOpenSkyscraper);
                        return;
                    }
                    AreaIndex = 0;
                }
                IsUpdataArea = AreaId != AreaList[AreaIndex];
                if (IsUpdataArea)
                {
                    AreaId = AreaList[AreaIndex];
                    // Slots with no neighbouring area are filled with 0 instead of an index
                    // outside AreaList.
                    if (AreaIndex <= 0)
                        AreaCurNext[0] = 0;
                    else
                        AreaCurNext[0] = AreaList[AreaIndex - 1];
                    AreaCurNext[1] = AreaId;
                    if (AreaIndex >= AreaList.Count - 1)
                        AreaCurNext[2] = 0;
                    else
                        AreaCurNext[2] = AreaList[AreaIndex + 1];
                    if (AreaIndex >= AreaList.Count - 2)
                        AreaCurNext[3] = 0;
                    else
                        AreaCurNext[3] = AreaList[AreaIndex + 2];
                    if (_tables.TbConstructionArea.DataMap.TryGetValue(AreaId, out var value))
                    {
                        constructionArea = value;
                        AreaName = value.Name_l10n_key;
                        AreaIcon = value.Icon;
                        TimelineId = value.TimelineID;
                        AreaStepCount = value.StepCount;
                        AreaStepList = value.StepList;
                    }
                }
                if (AreaStepList != null)
                {
                    // A step outside the area's list is reset to the first step, so the lookup
                    // below stays in range.
                    if (AreaStep < 0 || AreaStep >= AreaStepList.Count)
                        AreaStep = 0;
                    var stepId = AreaStepList[AreaStep];
                    if (_tables.TbConstructionStep.DataMap.TryGetValue(stepId, out var step))
                    {
                        StepInfo = step;
                    }
                }
            }
        }
        /// <summary>
        /// Fills the same cache as UpdateCurrentData, but for the last area and its last step, so a
        /// finished camp shows its final state. IsUpdataArea is left untouched here.
        /// </summary>
        private void CompleteInit()
        {
            if (AreaList != null)
            {
                // This local shadows the property, so the AreaIndex property keeps its
                // past-the-end value. Only the cache is pointed at the last area, which makes
                // AreaCurNext [previous, last, 0, 0].
                var AreaIndex = AreaList.Count - 1;
                AreaId = AreaList[AreaIndex];
                if (AreaIndex <= 0)
                    AreaCurNext[0] = 0;
                else
                    AreaCurNext[0] = AreaList[AreaIndex - 1];
                AreaCurNext[1] = AreaId;
                if (AreaIndex >= AreaList.Count - 1)
                    AreaCurNext[2] = 0;
                else
                    AreaCurNext[2] = AreaList[AreaIndex + 1];
                if (AreaIndex >= AreaList.Count - 2)
                    AreaCurNext[3] = 0;
                else
                    AreaCurNext[3] = AreaList[AreaIndex + 2];
                if (_tables.TbConstructionArea.DataMap.TryGetValue(AreaId, out var constructionArea))
                {
                    this.constructionArea = constructionArea;
                    AreaName = constructionArea.Name_l10n_key;
                    AreaIcon = constructionArea.Icon;
                    TimelineId = constructionArea.TimelineID;
                    AreaStepCount = constructionArea.StepCount;
                    AreaStepList = constructionArea.StepList;
                }
                if (AreaStepList != null)
                {
                    var stepId = AreaStepList[AreaStepList.Count - 1];
                    if (_tables.TbConstructionStep.DataMap.TryGetValue(stepId, out var step))
                    {
                        StepInfo = step;
                    }
                }
                // Being finished with no valid next camp opens the skyscraper feature and saves
                // that.
                if (NextMapID == -1 || !_tables.TbConstruction.DataMap.ContainsKey(NextMapID))
                {
                    _isOpenSkyscraper = "1";
                    PlayFabMgr.Instance.UpdateUserDataValue("IsOpenSkyscraper", _isOpenSkyscraper);
                    return;
                }
            }
        }
        /// <summary>
        /// 开启通天塔功能后，检查是否能购买通天塔
        /// </summary>
        private void SetHome_Skyscraper()
        {
            // Counts how many skyscraper purchases the current gold can pay for in a row. Each
            // purchase costs the base cost times a multiplier, taken from MagList in a cycle
            // starting at the saved step. Example: cost 100, multipliers [1,2], step 0, gold 350:
            // pay 100 (250 left), pay 200 (50 left), stop, count 2.
            if (IsOpenSkyscraper)
            {
                if (IsCanSkyscraper)
                {
                    ulong gold = (ulong)asap.core.GContext.container.Resolve<PlayerData>().gold;
                    var mapDatas = asap.core.GContext.container.Resolve<Tables>().TbMapData.DataList;
                    var mapdata = mapDatas[mapDatas.Count - 1];
                    ulong cost = (ulong)mapdata.ConstrutionCost;
                    List<float> MagList = asap.core.GContext.container.Resolve<Tables>().TbConstructionInfiniteConfig.CashMagList;
                    InfiniteBuildingData infiniteBuildingData = new InfiniteBuildingData();
                    infiniteBuildingData.Deserialize(asap.core.GContext.container.Resolve<PlayerData>().InfiniteBuildingData);
                    int step = infiniteBuildingData.Step;
                    ulong max = (ulong)(cost * MagList[step]);
                    int count = 0;
                    while (gold >= max)
                    {
                        gold -= max;
                        step++;
                        step %= MagList.Count;
                        max = (ulong)(cost * MagList[step]);
                        count++;
                        // The badge count stops at 99.
                        if (count >= 99) break;
                    }
                    RedPointManager.Instance.SetRedPointState("Home.Skyscraper", count > 0, count);
                }
                else
                {
                    RedPointManager.Instance.SetRedPointState("Home.Skyscraper", false, 0);
                }

            }

        }
        /// <summary>
        /// 计算建造花费是否足够建造当前
        /// </summary>
        public bool GoBuilding()
        {
            // Returns true only if the gold covers every remaining step up to the last step of the
            // camp's last area. A step index past the end returns false.
            if (AreaStep >= AreaStepList.Count)
                return false;
            int nextStepId = AreaStepList[AreaStep];
            // The remaining steps are the entries of the step table between the next step's
            // position and the final step's position.
            int startCountIndex = _tables.TbConstructionStep.DataList.IndexOf(_tables.TbConstructionStep.DataMap[nextStepId]);
            List<int> areaList = _tables.TbConstruction.DataMap[Id].AreaList;
            var temp = AreaStepList;
            if (_tables.TbConstructionArea.DataMap.TryGetValue(areaList[areaList.Count - 1], out var value))
            {
                temp = value.StepList;
            }
            int lastindex = _tables.TbConstructionStep.DataList.IndexOf(_tables.TbConstructionStep.DataMap[temp[temp.Count - 1]]);
            List<ConstructionStep> stepList = _tables.TbConstructionStep.DataList;
            long curMoney = (long)asap.core.GContext.container.Resolve<PlayerData>().gold;
            var buff = asap.core.GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<ConstructionCost>(false);
            bool buffflag = buff != null;
            long BuildRequired;
            for (int i = startCountIndex; i <= lastindex; i++)
            {
                if (buffflag)
                {
                    // An active weekly cost buff lowers each step's cost by the fraction
                    // buff.Param, with the result truncated to long.
                    BuildRequired = (long)(stepList[i].BuildRequired * (1 - buff.Param));
                }
                else
                {
                    BuildRequired = stepList[i].BuildRequired;
                }
                curMoney -= BuildRequired;
                if (curMoney < 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 计算建造花费是否足够建造当前ID，用于3013需要建造到30钱引导使用
        /// </summary>
        public bool GoBuilding02(int endId)
        {
            int nextStepId = AreaStepList[AreaStep];
            // Returns false when the next step is below the fixed id or already at or beyond
            // endId. In those cases no cost is summed.
            if (nextStepId < 101003 || nextStepId >= endId)
                return false;
            int startCountIndex = _tables.TbConstructionStep.DataList.IndexOf(_tables.TbConstructionStep.DataMap[nextStepId]);
            int lastindex = _tables.TbConstructionStep.DataList.IndexOf(_tables.TbConstructionStep.DataMap[endId]);
            List<ConstructionStep> stepList = _tables.TbConstructionStep.DataList;

            long curMoney = (long)asap.core.GContext.container.Resolve<PlayerData>().gold;

            long BuildRequired;
            // The end bound is exclusive, so the cost of endId itself is not counted, and no buff
            // is applied here.
            for (int i = startCountIndex; i < lastindex; i++)
            {
                BuildRequired = stepList[i].BuildRequired;
                curMoney -= BuildRequired;
                if (curMoney < 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 计算可建造次数
        /// </summary>
        public void SetRedPoint()
        {
            SetHome_Skyscraper();
            int count = 0;
            var flag = false;
            // The build badge needs the unlock guide to be finished and enough gold for the
            // current step at its full, unbuffed cost. If that check fails, the badge is cleared
            // with count 0.
            if (asap.core.GContext.container.Resolve<GuideDataCenter>().GetIsFinish(_tables.TbGlobalConfig.BuildRedPointUnlock) && (ulong)asap.core.GContext.container.Resolve<PlayerData>().gold >= (ulong)StepInfo.BuildRequired)
            {
                if (AreaStep >= AreaStepList.Count)
                {
                    RedPointManager.Instance.SetRedPointState("Home.Build", flag, count);
                    return;
                }
                int nextStepId = AreaStepList[AreaStep];
                int startCountIndex = _tables.TbConstructionStep.DataList.IndexOf(_tables.TbConstructionStep.DataMap[nextStepId]);

                int nextId = NextMapID;
                var construction = _tables.TbConstruction.DataMap[Id];
                // Follows NextID links until a lookup fails, so the end point is the last step of
                // the final camp in the chain, not of the current camp.
                while (_tables.TbConstruction.DataMap.TryGetValue(nextId, out Construction cons))
                {
                    construction = cons;
                    nextId = construction.NextID;
                }
                List<int> areaList = construction.AreaList;
                var temp = AreaStepList;
                if (_tables.TbConstructionArea.DataMap.TryGetValue(areaList[areaList.Count - 1], out var value))
                {
                    temp = value.StepList;
                }
                int lastindex = _tables.TbConstructionStep.DataList.IndexOf(_tables.TbConstructionStep.DataMap[temp[temp.Count - 1]]);
                // Counts affordable steps, looking at most 100 steps ahead and never past the
                // final step.
                int endIndex = startCountIndex + 100;
                List<ConstructionStep> stepList = _tables.TbConstructionStep.DataList;
                endIndex = Math.Min(endIndex, lastindex + 1);

                long curMoney = (long)asap.core.GContext.container.Resolve<PlayerData>().gold;
                var buff = asap.core.GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<ConstructionCost>(false);
                bool buffflag = buff != null;
                long BuildRequired;
                for (int i = startCountIndex; i < endIndex; i++)
                {
                    if (buffflag)
                    {
                        BuildRequired = (long)(stepList[i].BuildRequired * (1 - buff.Param));
                    }
                    else
                    {
                        BuildRequired = stepList[i].BuildRequired;
                    }
                    curMoney -= BuildRequired;
                    if (curMoney < 0)
                        break;
                    count++;
                }
                // Once the gold check passes, the badge is shown even if the buffed loop counted
                // no steps.
                flag = true;
            }
            RedPointManager.Instance.SetRedPointState("Home.Build", flag, count);
        }
        /// <summary>
        /// Advances one build step. Finishing an area moves to step 0 of the next area; finishing
        /// the last area leaves both indices past the end.
        /// </summary>
        public void NextStep()
        {
            if (AreaStepList != null)
            {
                AreaStep++;
                if (AreaStep < AreaStepList.Count)
                {
                    UpdateCurrentData();
                    return;
                }
                AreaIndex++;
                if (AreaIndex < AreaList.Count)
                {
                    AreaStep = 0;
                    UpdateCurrentData();
                    return;
                }
                // In the finished state the cache is not refreshed, so it still describes the last
                // step until Init, OnChangeCamp or CompleteInit runs.
                AreaIndex = AreaList.Count;
                AreaStep = AreaStepList.Count;
            }
        }
    }
}
