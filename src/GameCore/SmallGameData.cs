/*
 * Keeps the per-event casino chip balance and the bet-multiplier tier, counts plays of three
 * mini-games, and builds the pools of opponents from which the next one is drawn. Opponents are
 * loaded from friends, recommended players, the event leaderboard and generated robots into
 * staging lists. Synchrodata promotes those lists to the live lists, and NextOpponent draws from
 * the live lists. RandomItem hands out the opponent prepared on the previous draw and preloads
 * assets for a new one, so each opponent is prepared one draw ahead. SetSmallGame must set
 * curCasino before the chip methods do anything. GetPokerMag must run before any member that reads
 * _betPlusList.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Coffee.UIExtensions;
using game;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using cfg;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Linq;
using asap.core;

namespace GameCore
{
    /// <summary>
    /// Built with tables and services. Init must then run once the container can resolve CampData,
    /// because robot generation reads campData.Id.
    /// </summary>
    public class SmallGameData
    {
        /// <summary>
        /// Key 0 holds the ID of the event these balances belong to (see SetSmallGame); every other
        /// key is a casino token ID mapped to its chip balance.
        /// </summary>
        Dictionary<int, int> CasinoToken = new Dictionary<int, int>();
        private Tables _tables;
        private IUserService userService;
        private ICustomServerMgr customServerMgr;
        public List<OpponentItemData> opponentItemDatas = new List<OpponentItemData>();
        public List<OpponentItemData> opponentFriendItemDatas = new List<OpponentItemData>();
        public List<OpponentItemData> opponentNotFriendItemDatas = new List<OpponentItemData>();
        public List<OpponentItemData> opponentFriend = new List<OpponentItemData>();
        /// <summary>
        /// Indexes the friend entries by player ID so GetEnemyData can copy its info text onto the
        /// matching friend.
        /// </summary>
        private Dictionary<string, OpponentItemData> opponentFriendDic = new Dictionary<string, OpponentItemData>();
        /// <summary>
        /// Server-reported enemies per enemy type; GetEnemyData replaces the list for a type each
        /// time it succeeds.
        /// </summary>
        public Dictionary<EnemyType, List<OpponentItemData>> opponentEnemy = new Dictionary<EnemyType, List<OpponentItemData>>();
        /// <summary>
        /// The three Pre lists are staging pools filled by the loaders. Synchrodata copies each
        /// into its live list only when it is non-empty, so an empty or failed load keeps the
        /// previous live pool.
        /// </summary>
        private List<OpponentItemData> opponentItemDatasPre = new List<OpponentItemData>();
        private List<OpponentItemData> opponentFriendItemDatasPre = new List<OpponentItemData>();
        private List<OpponentItemData> opponentNotFriendItemDatasPre = new List<OpponentItemData>();
        private CampData campData;
        private int eventId;
        public Casino curCasino;
        /// <summary>
        /// Threshold for the showdown red point: the point is lit while the current chip balance is
        /// greater than this value.
        /// </summary>
        private int redDot;
        private EnemyType curEnemyType = EnemyType.Aquarium;
        private int _heistGameCount;
        private int _bombGameCount;
        private int _fishHuntGameCount;
        /// <summary>
        /// Position in _betPlusList for the current bet multiplier; every change is uploaded under
        /// the key "BetPlusIndex".
        /// </summary>
        public int betPlusIndex = 0;
        /// <summary>
        /// Stays null until GetPokerMag first finds a matching row.
        /// </summary>
        private List<int> _betPlusList;
        private PokerMagnification _pokerMagnification;
        public int AlbumEventID;//gm传过来的
        /// <summary>
        /// Strength per player ID, written by the loaders and read by GetEnemyData; the leaderboard
        /// loader skips IDs already present. In this class it is first assigned by ClearOpponent.
        /// </summary>
        public Dictionary<string, float> powerData;
        /// <summary>
        /// The three BottleCashParam values are copied from global config once and used by every
        /// power formula below.
        /// </summary>
        private int BottleCashParamBase;
        private int BottleCashParamDiv;
        private int BottleCashParamLevel;

        public SmallGameData(Tables tables, IUserService userService, ICustomServerMgr customServerMgr)
        {
            _tables = tables;
            this.userService = userService;
            this.customServerMgr = customServerMgr;

            BottleCashParamBase = _tables.TbGlobalConfig.BottleCashParamBase;
            BottleCashParamDiv = _tables.TbGlobalConfig.BottleCashParamDiv;
            BottleCashParamLevel = _tables.TbGlobalConfig.BottleCashParamLevel;
        }

        /// <summary>
        /// campData is resolved before LoginRandomOpponent because GetRobotData reads campData.Id.
        /// </summary>
        public void Init()
        {
            campData = GContext.container.Resolve<CampData>();
            LoginRandomOpponent();
        }

        public int HeistGameCount => _heistGameCount;
        public int FishHuntGameCount => _fishHuntGameCount;
        public int BombGameCount => _bombGameCount;
        public Vector3 image_extra_pos { get; set; }

        //增加筹码倍数
        public int AddMagnification()
        {
            GetPokerMag();
            //重新计算倍数
            betPlusIndex += 1;
            if (betPlusIndex >= _betPlusList.Count)
            {
                betPlusIndex = 0;
                GContext.Publish(new VibrationData(HapticTypes.LightImpact));
            }
            else
            {
                GContext.Publish(new VibrationData(HapticTypes.Selection));
            }

            PlayFabMgr.Instance.UpdateUserDataValue("BetPlusIndex", betPlusIndex.ToString());
            return _betPlusList[betPlusIndex];
        }

        public int GetMag()
        {
            // Always indexes the last table row's list with betPlusIndex, whatever the balance
            // tier, so the index must be within that list's length.
            var magList = _tables.TbPokerMagnification.DataList;
            return magList[magList.Count - 1].PokerMagnificationList[betPlusIndex];
        }

        /// <summary>
        /// Scans from the largest multiplier down and picks the largest one the balance covers.
        /// With list [1,2,5,10] and a balance of 7, it stops at i=2 and returns 5. The chosen index
        /// is stored and uploaded. Needs curCasino set and _betPlusList loaded.
        /// </summary>
        public int GetCurMaxTurntableMag(int multiplier = 0)
        {
            for (int i = _betPlusList.Count - 1; i >= 0; i--)
            {
                if (CasinoToken[curCasino.TokenID] >= _betPlusList[i])
                {
                    betPlusIndex = i;
                    PlayFabMgr.Instance.UpdateUserDataValue("BetPlusIndex", betPlusIndex.ToString());
                    return _betPlusList[i];
                }
            }

            // When no entry is covered, the index resets to 0 and the literal 1 is returned, not
            // _betPlusList[0].
            betPlusIndex = 0;
            PlayFabMgr.Instance.UpdateUserDataValue("BetPlusIndex", betPlusIndex.ToString());
            return 1;
        }

        public bool IsMaxMagnification()
        {
            return betPlusIndex >= _betPlusList.Count - 1;
        }

        public int GetMaxShowdowMag()
        {
            return _betPlusList[_betPlusList.Count - 1];
        }

        /// <summary>
        /// Scanning from the last row, takes the first row whose Token threshold is at or below the
        /// balance. With thresholds 0, 1000 and 5000 and a balance of 2000, the 1000 row is chosen.
        /// If no row qualifies, the previous list and row stay.
        /// </summary>
        public void GetPokerMag()
        {
            var magList = _tables.TbPokerMagnification.DataList;
            for (int i = magList.Count - 1; i >= 0; i--)
            {
                if (CasinoToken[curCasino.TokenID] >= magList[i].Token)
                {
                    _betPlusList = magList[i].PokerMagnificationList;
                    _pokerMagnification = magList[i];
                    break;
                }
            }
        }
        #region Game_Data
        /// <summary>
        /// Does nothing without a casino. A negative count publishes a consumption event with the
        /// positive amount and logs an "item_change" cost with the signed amount: for -50, the
        /// event count is 50 and change_num is -50. The new balance is then saved for the event,
        /// the red point is re-evaluated, and the whole dictionary is uploaded.
        /// </summary>
        public void AddCasinoToken(int count)
        {
            if (curCasino != null)
            {
                if (count < 0)
                {
                    GContext.Publish(new ConditionTypeEvent
                    {
                        type = ConditionType.ConsumePokerChipCount,
                        count = -count
                    });
                }

                // The dictionary indexer reads before adding, so the token key must already exist,
                // as SetSmallGame ensures.
                CasinoToken[curCasino.TokenID] += count;
                GContext.container.Resolve<FishingEventData>().SaveTransitionData(eventId,
                    CasinoToken[curCasino.TokenID]);
                RedPointManager.Instance.SetRedPointState("Home.Showdown", CasinoToken[curCasino.TokenID] > redDot);
                if (count < 0)
                {
                    using (var evtBuilder = GEvent.GameEvent("item_change"))
                    {
                        evtBuilder.AddContent("item_id", 2501).AddContent("state_info", "cost")
                            .AddContent("change_num", count);
                    }
                }

                // Uploads the whole dictionary as JSON, including key 0 with the owning event ID.
                PlayFabMgr.Instance.UpdateUserDataValue("CasinoTokenData",
                    JsonMapper.ToJson(CasinoToken));
            }
        }

        /// <summary>
        /// Stores the caller's dictionary itself rather than a copy, so later changes here also
        /// change the caller's object.
        /// </summary>
        public void SetCasinoToken(Dictionary<int, int> CasinoToken)
        {
            this.CasinoToken = CasinoToken;
        }

        /// <summary>
        /// Returns 0 when no casino is set; otherwise the token key must exist.
        /// </summary>
        public int GetCasinoToken()
        {
            if (curCasino != null)
            {
                return CasinoToken[curCasino.TokenID];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The Set methods only assign the stored value locally; the Save methods increment by one
        /// and upload the new total.
        /// </summary>
        public void SetHeistGameCount(int value)
        {
            _heistGameCount = value;
        }

        public void SaveHeistGameCount()
        {
            _heistGameCount += 1;
            PlayFabMgr.Instance.UpdateUserDataValue("HeistGameCount", _heistGameCount.ToString());
        }

        public void SetBombGameCount(int value)
        {
            _bombGameCount = value;
        }

        public void SaveBombGameCount()
        {
            _bombGameCount += 1;
            PlayFabMgr.Instance.UpdateUserDataValue("BombGameCount", _bombGameCount.ToString());
        }

        public void SetFishHuntGameCount(int value)
        {
            _fishHuntGameCount = value;
        }

        public void SaveFishHuntGameCount()
        {
            _fishHuntGameCount += 1;
            PlayFabMgr.Instance.UpdateUserDataValue("FishHuntGameCount", _fishHuntGameCount.ToString());
        }
        #endregion

        #region Bomb_Data

        /// <summary>
        /// Map chosen for the prepared opponent. RobotSetMap sets it, and a real player's aquarium
        /// map replaces it in LoadNextOpponentResource.
        /// </summary>
        public int nextRobotMapId;

        #endregion

        #region Heist_Data

        /// <summary>
        /// Map of the opponent last handed out by RandomItem, copied from nextRobotMapId before a
        /// new map is chosen.
        /// </summary>
        public int RobotMapId;

        #endregion


        #region 下次对手
        /// <summary>
        /// When positive, replaces the BombID of the opponent returned by GetBankHeistOpponent.
        /// </summary>
        private int GMbobmName;

        public void GMSetBomb(string bobmName)
        {
            // int.Parse throws on text that is not a whole number.
            GMbobmName = int.Parse(bobmName);
        }
        
        /// <summary>
        /// Draws once from the robot pool so an opponent exists before any network call, then draws
        /// again after LoadData refreshes the pools.
        /// </summary>
        public async void LoginRandomOpponent()
        {
            GetRobotData();
            RandomOpponent();

            await LoadData();
            RandomOpponent();
        }

        /// <summary>
        /// opponentData is the opponent currently in play; nextOpponent is the one already drawn
        /// whose resources are being preloaded.
        /// </summary>
        public OpponentItemData opponentData;
        OpponentItemData nextOpponent;

        //nextOpponent = a,显示b 准备c
        private void RandomOpponent()
        {
            // Unlike RandomItem, this discards the previously prepared opponent instead of
            // returning it.
            Synchrodata();
            nextOpponent = NextOpponent();
            LoadNextOpponentResource();
        }

        public List<OpponentItemData> GetOpponentEnemy()
        {
            // Returns null when no enemy list has been loaded for the current type.
            return opponentEnemy.GetValueOrDefault(curEnemyType);
        }

        public OpponentItemData GetBankHeistOpponent(EnemyType enemyType)
        {
            // curEnemyType is set first because LoadData, which runs below, reads it for the
            // leaderboard step.
            curEnemyType = enemyType;

            // An empty robot staging pool triggers a synchronous rebuild of friends and robots, so
            // RandomItem has something to draw from.
            if (opponentItemDatasPre == null || opponentItemDatasPre.Count == 0)
            {
                ClearOpponent();
                GetFriendData();
                GetRobotData();
            }

            // LoadData and GetEnemyData are started and not awaited, so this call returns an
            // opponent from the pools as they were; the refreshed data serves later calls.
            opponentData = RandomItem();
            LoadData();
            GetEnemyData(curEnemyType);
            
            if (GMbobmName > 0)
            {
                opponentData.BombID = GMbobmName;
            }

            return opponentData;
        }

        /// <summary>
        /// 同步数据
        /// </summary>
        private void Synchrodata()
        {
            // Only references are copied, so a live list and its staging list are the same object
            // until ClearOpponent gives the staging side a new list.
            if (opponentItemDatasPre != null && opponentItemDatasPre.Count > 0)
            {
                opponentItemDatas = opponentItemDatasPre;
            }

            if (opponentFriendItemDatasPre != null && opponentFriendItemDatasPre.Count > 0)
            {
                opponentFriendItemDatas = opponentFriendItemDatasPre;
            }

            if (opponentNotFriendItemDatasPre != null && opponentNotFriendItemDatasPre.Count > 0)
            {
                opponentNotFriendItemDatas = opponentNotFriendItemDatasPre;
            }
        }

        //取出下一个，开始准备下一个资源
        public OpponentItemData RandomItem()
        {
            // Returns the opponent prepared on the previous call and prepares a new one.
            // RobotMapId takes the map chosen for the returned opponent before
            // LoadNextOpponentResource picks a new map.
            var old = nextOpponent;

            Synchrodata();

            nextOpponent = NextOpponent();
            RobotMapId = nextRobotMapId;
            LoadNextOpponentResource();
            return old;
        }

        //显示下次对手
        private async void LoadNextOpponentResource()
        {
            // RobotSetMap always picks a fresh robot map first. For a real player, the map from
            // their aquarium replaces it when the server returns one above 0. The fish resources
            // for that map and the bomb prefab of the opponent's construction are then preloaded.
            if (nextOpponent != null)
            {
                ILoadResourceService loadResourceServic = GContext.container.Resolve<ILoadResourceService>();
                RobotSetMap();

                int mapId;
                if (nextOpponent.isRobot)
                    mapId = nextRobotMapId;
                else
                {
                    mapId = await LoadAquariumResource(nextOpponent.playFabID);
                    if (mapId > 0)
                    {
                        nextRobotMapId = mapId;
                    }
                    else
                    {
                        mapId = nextRobotMapId;
                    }
                }

                Debug.Log($"nextOpponent Next MapID {mapId}");

                if (mapId > 0)
                {
                    // Maps with no download row skip the fish preload.
                    var pre = _tables.TbMapDownloadRes.GetOrDefault(mapId);
                    if (pre != null)
                    {
                        loadResourceServic.Load(pre.FishRes);
                    }
                }

                // A missing construction row gives a null prefab, which the check below skips.
                string prefab = _tables.TbConstruction.GetOrDefault(nextOpponent.BombID)?.BombPrefab;

                if (!string.IsNullOrEmpty(prefab))
                {
                    loadResourceServic.Load(new List<string>
                        {prefab});
                }
            }
        }

        /// <summary>
        /// Collects map IDs up to the player's lastMapId, leaving out the current nextRobotMapId so
        /// two draws in a row differ. The loop stops at the first ID above lastMapId, so it relies
        /// on ascending IDs. With IDs 1 to 5, lastMapId 3 and current 2, the candidates are 1 and
        /// 3.
        /// </summary>
        private void RobotSetMap()
        {
            int blacklistId = nextRobotMapId;
            var maps = _tables.TbMapData.DataList;

            var lastMapId = GContext.container.Resolve<PlayerData>().lastMapId;

            List<int> mapIds = new List<int>();
            for (int i = 0; i < maps.Count; i++)
            {
                if (maps[i].ID > lastMapId)
                {
                    break;
                }
                else
                {
                    if (maps[i].ID != blacklistId)
                    {
                        mapIds.Add(maps[i].ID);
                    }
                }
            }

            // With nothing left, for example a single unlocked map that is also the current one,
            // lastMapId is used even if it repeats.
            if (mapIds.Count == 0)
            {
                nextRobotMapId = lastMapId;
                return;
            }

            // The integer Random.Range excludes its upper bound, so every index of mapIds can be
            // chosen.
            nextRobotMapId = mapIds[UnityEngine.Random.Range(0, mapIds.Count)];
        }

        /// <summary>
        /// Returns the player's map ID when some slot's fish has hatched and neither the slot nor
        /// the result at the same index is resulted. A null response, a nonzero code, null slots or
        /// no such slot all give 0.
        /// </summary>
        async Task<int> LoadAquariumResource(string playFabId)
        {
            var param = new GetAquariumDataRequest
            {
                playFabId = playFabId
            };
            var responseStr = await customServerMgr.CustomServerPost("aquarium/GetAquariumData",
                JsonConvert.SerializeObject(param));
            if (responseStr != null)
            {
                GetAquariumDataResp response = JsonConvert.DeserializeObject<GetAquariumDataResp>(responseStr);
                if (response.code == 0)
                {
                    AquariumServerData rsp = response.data;
                    List<AquariumSlotData> fishDatas = rsp.slotDatas;
                    if (fishDatas == null)
                    {
                        return 0;
                    }

                    var now = ZZTimeHelper.UtcNow();
                    var results = rsp.aquariumResultDatas;
                    for (int i = 0; i < fishDatas.Count; i++)
                    {
                        var fishData = fishDatas[i];
                        // Each slot's index is set to its list position before its checks run.
                        fishData.index = i;
                        if (fishData.FishHatchTime() < now && !fishData.IsResult()
                                                           && results.Count > i && !results[i].IsResult())
                        {
                            //寻找真实对手
                            return response.data.mapId;
                        }
                    }
                }
            }

            return 0;
        }

        #region 组合下一个对手

        /// <summary>
        /// Weights are 20 per friend up to 100, then 70 for non-friends and 30 for robots; an empty
        /// pool gets weight 0. With 3 friends and some non-friends, the total is 60+70+30=160: a
        /// roll below 60 picks a friend, below 130 a non-friend, otherwise a robot. With both pools
        /// empty, a robot is always picked.
        /// </summary>
        public OpponentItemData NextOpponent()
        {
            int friendStay = Math.Min(100, opponentFriendItemDatas.Count * 20);
            if (opponentFriendItemDatas.Count == 0)
                friendStay = 0;

            int notFriendStay = 70;
            if (opponentNotFriendItemDatas.Count == 0)
                notFriendStay = 0;

            int robotStay = 30;

            int total = friendStay + notFriendStay + robotStay;

            int rand = UnityEngine.Random.Range(0, total);
            OpponentItemData item;
            if (friendStay > 0 && opponentFriendItemDatas.Count > 0 && rand < friendStay)
            {
                item = opponentFriendItemDatas[UnityEngine.Random.Range(0, opponentFriendItemDatas.Count)];
                // target_group is written onto the pool entry itself, so the same object keeps the
                // tag on later draws.
                item.target_group = 1;
            }
            else if (notFriendStay > 0 && opponentNotFriendItemDatas.Count > 0 && rand < (friendStay + notFriendStay))
            {
                item = opponentNotFriendItemDatas[UnityEngine.Random.Range(0, opponentNotFriendItemDatas.Count)];
                item.target_group = 2;
            }
            else
            {
                if (opponentItemDatas == null || opponentItemDatas.Count == 0)
                {
                    // If the live robot list is empty, robots are generated into staging and the
                    // live list is pointed at that same staging list.
                    GetRobotData();
                    opponentItemDatas = opponentItemDatasPre;
                    Debug.LogError("opponentItemDatas Count == 0");
                }

                item = opponentItemDatas[UnityEngine.Random.Range(0, opponentItemDatas.Count)];
                item.target_group = 3;
            }

            return item;
        }

        /// <summary>
        /// Synchrodata runs first so loaded data is promoted before the staging lists are replaced
        /// with new empty ones. The live lists stay intact, so draws keep working while a reload
        /// runs.
        /// </summary>
        private void ClearOpponent()
        {
            Synchrodata();
            opponentFriendItemDatasPre = new List<OpponentItemData>();
            opponentNotFriendItemDatasPre = new List<OpponentItemData>();
            opponentItemDatasPre = new List<OpponentItemData>();
            powerData = new Dictionary<string, float>();
            opponentFriend = new List<OpponentItemData>();
            opponentFriendDic = new Dictionary<string, OpponentItemData>();

        }

        /// <summary>
        /// Order matters: friends and recommended players write powerData before the leaderboard
        /// step, which skips IDs already present. Robots top up last. An exception in either
        /// network step is logged, skips the rest of the try block, and still lets robots be added.
        /// </summary>
        public async Task LoadData()
        {
            ClearOpponent();
            GetFriendData();
            try
            {
                await GetActiveNotFriendData();
                await GetLeaderboardData(curEnemyType);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }

            GetRobotData();
        }

        /// <summary>
        /// Get High Activity Not Friend Data
        /// 获取高活跃度非好友数据（包含主动好友邀请）
        /// </summary>
        /// <returns></returns>
        async Task GetActiveNotFriendData()
        {
            var request = new EventPartnerData.EventBuildRecommendPlayerRequest();

            var lv = GContext.container.Resolve<PlayerData>().lv;
            // The level window runs from half to double the player's level. Level 9 gives a
            // minimum of 4 (the cast truncates) and a maximum of 18.
            int minLv = (int) (lv * 0.5f);
            if (minLv < 0)
            {
                minLv = 0;
            }

            int maxLv = lv * 2;

            request.MinLevel = minLv;
            request.MaxLevel = maxLv;
            request.Exclude = new List<string>();

            var response = await customServerMgr.CustomServerPost("eventpartner/recommend",
                JsonConvert.SerializeObject(request));
            // An empty body or the text "[]" means no recommendations.
            if (!string.IsNullOrEmpty(response) && response != "[]")
            {
                var obj = JsonConvert.DeserializeObject<EventPartnerData.EventBuildRecommendPlayerResp>(response);
                if (obj.State == 0 && obj.Players != null)
                {
                    var constructions = _tables.TbConstruction.DataList;

                    for (int i = 0; i < obj.Players.Count; i++)
                    {
                        if (obj.Players[i].PlayFabId == userService.UserId)
                        {
                            continue;
                        }

                        var item = new OpponentItemData();
                        item.playFabID = obj.Players[i].PlayFabId;
                        item.target_source = 2;

                        userService.SetPlayInfo(obj.Players[i].PlayFabId, obj.Players[i].DisplayName,
                            obj.Players[i].AvatarUrl);
                        userService.SetPlayerLv(obj.Players[i].PlayFabId, obj.Players[i].Level);
                        var lv1 = obj.Players[i].Level;
                        // Scanning from the last construction, picks the first one whose
                        // InitialLevel is at or below the player's level, defaulting to the first
                        // row. With InitialLevel 1, 10 and 20 and level 15, the second row is
                        // used.
                        int index = constructions[0].ID;
                        for (int j = constructions.Count - 1; j >= 0; j--)
                        {
                            if (constructions[j].InitialLevel <= lv1)
                            {
                                index = constructions[j].ID;
                                break;
                            }
                        }

                        item.BombID = index;
                        // Integer division runs before the log. With Base 10, Level 5, Div 2 and
                        // level 15: 10+15/5=13, log10(13)≈1.114, and 1.114/2≈0.557.
                        item.power = (float) Math.Log10(BottleCashParamBase +
                            lv1 / BottleCashParamLevel) / BottleCashParamDiv;
                        powerData[item.playFabID] = item.power;
                        opponentNotFriendItemDatasPre.Add(item);
                    }
                }
            }
        }

        private void GetFriendData()
        {
            List<LeadboardItemData> friendDataList = GContext.container.Resolve<FriendService>().FriendList;

            // Only the staging friend list is cleared here; opponentFriend and opponentFriendDic
            // are reset in ClearOpponent.
            opponentFriendItemDatasPre.Clear();

            DateTime now = ZZTimeHelper.UtcNow();

            now = now.Date;
            now.AddDays(-1);
            if (friendDataList != null && friendDataList.Count > 0)
            {
                var constructions = _tables.TbConstruction.DataList;

                for (var i = 0; i < friendDataList.Count; i++)
                {
                    if (friendDataList[i].playFabId == userService.UserId)
                    {
                        continue;
                    }


                    var item = new OpponentItemData();
                    item.playFabID = friendDataList[i].playFabId;
                    item.target_source = 1;
                    opponentFriendItemDatasPre.Add(item);
                    // The level is the entry's value divided by LeadboardData.LV_MODELING with
                    // integer division.
                    int lv = friendDataList[i].value / LeadboardData.LV_MODELING;

                    int index = constructions[0].ID;
                    for (int j = constructions.Count - 1; j >= 0; j--)
                    {
                        if (constructions[j].InitialLevel <= lv)
                        {
                            index = constructions[j].ID;
                            break;
                        }
                    }

                    item.BombID = index;
                    item.power = (float) Math.Log10(BottleCashParamBase +
                        lv / BottleCashParamLevel) / BottleCashParamDiv;
                    powerData[item.playFabID] = item.power;
                    // Each friend goes into the staging pool, opponentFriend and the lookup
                    // dictionary as one shared object.
                    opponentFriend.Add(item);
                    opponentFriendDic[item.playFabID] = item;
                }
            }
        }

        /// <summary>
        /// Skips robots. Otherwise it sends the current opponentData as the enemy for this type and
        /// album event, with the amount as text. opponentData must be set.
        /// </summary>
        public async void SetEnemy(EnemyType enemyType, long glod)
        {
            if (opponentData.isRobot)
            {
                return;
            }

            var param = new SetEnemyIDRequest()
            {
                enemyType = enemyType,
                playerID = userService.UserId,
                albumEventID = AlbumEventID,
                enemyID = opponentData.playFabID,
                content = glod.ToString()
            };
            string response = await GContext.container.Resolve<ICustomServerMgr>().BombRequest(
                "SetEnemyID",
                param);
            if (!string.IsNullOrEmpty(response) && response != "[]")
            {
                var obj = JsonConvert.DeserializeObject<SetEnemyIDResponse>(response);
            }
        }

        /// <summary>
        /// Fetches enemy IDs for the type and rebuilds that type's list. Each entry gets its
        /// strength from powerData (1 if unknown) and an info text built from how many popup
        /// reports of the matching type came from that player. The text is copied onto the matching
        /// friend entry too.
        /// </summary>
        private async Task GetEnemyData(EnemyType enemyType)
        {
            GetEnemyIDRequest param = new GetEnemyIDRequest()
            {
                playerID = userService.UserId,
                enemyType = enemyType,
                albumEventID = AlbumEventID
            };
            string response =
                await GContext.container.Resolve<ICustomServerMgr>().BombRequest("GetEnemyID",
                    param);
            if (!string.IsNullOrEmpty(response) && response != "[]")
            {
                var obj = JsonConvert.DeserializeObject<GetEnemyIDResponse>(response);

                if (obj.enemyIDs == null)
                {
                    return;
                }

                var data = GContext.container.Resolve<ClubService>().eventPopupDatas;
                var reportDataType = ReportDataType.Bomb;
                // Enemy types outside the three cases keep the Bomb report type.
                switch (enemyType)
                {
                    case EnemyType.Bomb:
                        reportDataType = ReportDataType.Bomb;
                        break;
                    case EnemyType.Heist:
                        reportDataType = ReportDataType.Heist;
                        break;
                    case EnemyType.Aquarium:
                        reportDataType = ReportDataType.Aquarium;
                        break;
                }

                var list = new List<OpponentItemData>();
                opponentEnemy[enemyType] = list;

                data = data.Where(x => x.type == reportDataType).ToList();
                for (int i = 0; i < obj.enemyIDs.Count; i++)
                {
                    if (obj.enemyIDs[i] != userService.UserId)
                    {
                        var item = new OpponentItemData();
                        item.playFabID = obj.enemyIDs[i];
                        // The response's enemyType decides this, not the request parameter; campID
                        // is read at the same index as the enemy ID.
                        if (obj.enemyType == EnemyType.Bomb)
                        {
                            item.BombID = obj.campID[i];
                        }

                        if (powerData.ContainsKey(item.playFabID))
                            item.power = powerData[item.playFabID];
                        else
                            item.power = 1;

                        var count = data.Where(x => x.playerID == item.playFabID).Count();

                        if (reportDataType == ReportDataType.Aquarium)
                        {
                            // More than one report uses a text formatted with the count; one or
                            // none uses a different text formatted with 1.
                            if (count > 1)
                                item.info = LocalizationMgr.GetFormatTextValue("UI_EventBankHeistOpponentPopupPanel_3",
                                    count);
                            else
                                item.info = LocalizationMgr.GetFormatTextValue("UI_EventBankHeistOpponentPopupPanel_5",
                                    1);
                        }
                        else
                        {
                            if (count > 1)
                                item.info = LocalizationMgr.GetFormatTextValue(
                                    "UI_EventBankHeistOpponentPopupPanel_6",
                                    count);
                            else
                                item.info = LocalizationMgr.GetFormatTextValue(
                                    "UI_EventBankHeistOpponentPopupPanel_7",
                                    1);
                        }

                        if (opponentFriendDic.TryGetValue(item.playFabID, out var val))
                        {
                            val.info = item.info;
                        }

                        item.target_source = 4;

                        list.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Tops the robot pool up to 20 entries, or adds exactly one when it already has 20 or
        /// more. From 0, 20 are added; from 12, 8; from 25, 1. Within one call no robot repeats,
        /// because each pick is removed from a copied table list.
        /// </summary>
        private void GetRobotData()
        {
            int cur = opponentItemDatasPre.Count;

            #region 数量设置规则

            int count = 20;
            if (cur >= 20)
                count = cur + 1;

            #endregion

            var robots = new List<Robot>(_tables.TbRobot.DataList);
            Robot robot;

            int offset = campData.Id;

            var cTable = _tables.TbConstruction;
            // The lower bound is the first construction ID modulo 1000, while the upper bound is
            // the last ID as it stands; a first ID of 1001 gives a lower bound of 1.
            int minConsType = cTable.DataList[0].ID % 1000;
            var cs = cTable.DataList;
            int maxConsType = cs[cs.Count - 1].ID;

            int index;
            for (int i = cur; i < count; i++)
            {
                robot = robots[UnityEngine.Random.Range(0, robots.Count)];
                robots.Remove(robot);

                var item = new OpponentItemData();
                // The robot ID is stored as a hexadecimal string; GetLeaderboardData parses it
                // back with base 16.
                item.playFabID = robot.ID.ToString("X");
                item.target_source = -1;
                userService.SetPlayInfo(item.playFabID, LocalizationMgr.GetText(robot.Name_l10n_key), robot.Avatar);
                item.isRobot = true;

                // Construction is the robot's offset plus the camp ID, clamped between the two
                // bounds.
                index = robot.ConstructionOffset + offset;
                if (index < minConsType)
                {
                    index = minConsType;
                }

                if (index > maxConsType)
                {
                    index = maxConsType;
                }

                item.BombID = index;

                // i is the entry's position in the staging pool, so later robots get lower power.
                // With Base 100 and Div 2, i=0 gives 1.0 and i=19 gives log10(81)/2≈0.954.
                item.power = (float) Math.Log10(BottleCashParamBase - i) / BottleCashParamDiv;

                opponentItemDatasPre.Add(item);
            }
        }

        /// <summary>
        /// Runs only while the event rank is open and a current ranking exists. It skips the
        /// player, null IDs and IDs already in powerData. Bots go to the robot staging pool and
        /// humans to the non-friend pool, each with a power based on rank: log10(Base - rank)/Div,
        /// so a larger rank number gives less power.
        /// </summary>
        private async Task GetLeaderboardData(EnemyType enemyType)
        {
            if (!GContext.container.Resolve<FishingEventData>().IsOpenRank())
            {
                return;
            }

            var leadboardData = GContext.container.Resolve<LeadboardData>();

            if (leadboardData.curEventRank == null)
                return;
            Dictionary<int, Robot> robotMap = GContext.container.Resolve<Tables>().TbRobot.DataMap;
            GetLeaderboardsResp rank = leadboardData.curEventRank;
            Robot robotInfo;

            int offset = campData.Id;
            var cTable = _tables.TbConstruction;
            int minConsType = cTable.DataList[0].ID % 1000;
            var cs = cTable.DataList;
            int maxConsType = cs[cs.Count - 1].ID;
            // index carries over between entries. Humans, and bots missing from the robot table,
            // get whatever value it last had (at first the camp ID); for humans in Bomb mode,
            // GetCampID may replace it afterward.
            int index = offset;
            Dictionary<string, OpponentItemData> playerList = new Dictionary<string, OpponentItemData>();
            for (var i = 0; i < rank.data.Length; i++)
            {
                if (rank.data[i].isMe || rank.data[i].id == userService.UserId || rank.data[i].id == null)
                {
                    continue;
                }

                if (powerData.ContainsKey(rank.data[i].id))
                    continue;
                var item = new OpponentItemData();
                item.playFabID = rank.data[i].id;
                if (rank.data[i].isBot)
                {
                    // Convert.ToInt32 with base 16 throws FormatException for an ID that is not
                    // hexadecimal.
                    int id = Convert.ToInt32(item.playFabID, 16);
                    if (robotMap.TryGetValue(id, out robotInfo))
                    {
                        index = robotInfo.ConstructionOffset + offset;
                    }

                    if (index < minConsType)
                    {
                        index = minConsType;
                    }

                    if (index > maxConsType)
                    {
                        index = maxConsType;
                    }

                    item.isRobot = true;
                    item.target_source = -1;
                    opponentItemDatasPre.Add(item);
                }
                else
                {
                    playerList[item.playFabID] = item;
                    //userService脚本里面有调取playInfo获取好友头像
                    item.target_source = 3;
                    // Requests the player's profile so name and avatar become available for
                    // display.
                    userService.GetPlayInfo(item.playFabID);
                    opponentNotFriendItemDatasPre.Add(item);
                }

                item.BombID = index;
                item.power = (float) Math.Log10(BottleCashParamBase -
                        rank.data[i].rank) / BottleCashParamDiv;
                powerData[item.playFabID] = item.power;
            }

            if (playerList.Count > 0 && enemyType == EnemyType.Bomb)
            {
                await GetCampID(playerList);
            }
        }

        /// <summary>
        /// playerList holds the same objects already added to the non-friend staging pool, so
        /// setting BombID here updates that pool. Every returned key must be in playerList, or the
        /// indexer throws.
        /// </summary>
        private async Task GetCampID(Dictionary<string, OpponentItemData> playerList)
        {
            List<string> playerIDs = playerList.Values.Select(x => x.playFabID).ToList();
            GetCampIDRequest param = new GetCampIDRequest()
            {
                playerIDs = playerIDs
            };
            string response =
                await GContext.container.Resolve<ICustomServerMgr>().BombRequest("GetCampID",
                    param);

            if (!string.IsNullOrEmpty(response) && response != "[]")
            {
                var obj = JsonConvert.DeserializeObject<GetCampIDResponse>(response);

                if (obj != null && obj.campIDs != null && obj.campIDs.Count>0)
                {
                    foreach (var data in obj.campIDs)
                    {
                        playerList[data.Key].BombID = data.Value;
                    }
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Key 0 records which event owns the balances. When the event changes, every balance is
        /// dropped and the token is seeded with the welcome gift. Moving from stored event 0 to
        /// event 7 gives {0: 7, token: gift}, lights the red point and resets poker scores. Without
        /// a casino, nothing is touched and the chip methods do nothing.
        /// </summary>
        public void SetSmallGame(FishingEvent t)
        {
            eventId = t.ID;
            curCasino = _tables.TbCasino.GetOrDefault(t.RedirectID);
            if (curCasino != null)
            {
                if (!CasinoToken.ContainsKey(0))
                {
                    CasinoToken[0] = 0;
                }

                redDot = GContext.container.Resolve<FishingEventData>().GetRedDot(eventId);
                if (t.ID != CasinoToken[0])
                {
                    CasinoToken.Clear();
                    CasinoToken[0] = t.ID;
                    CasinoToken[curCasino.TokenID] =
                        GContext.container.Resolve<FishingEventData>().GetInitWelcomeGift(eventId);
                    RedPointManager.Instance.SetRedPointState("Home.Showdown", true);
                    GContext.container.Resolve<PokerScoreData>().ResetData();
                }
            }

            if (curCasino != null)
            {
                // After any reset, the red point reflects whether the balance exceeds the event's
                // threshold.
                RedPointManager.Instance.SetRedPointState("Home.Showdown", CasinoToken[curCasino.TokenID] > redDot);
            }
        }

        public DateTime GetEndTime()
        {
            return GContext.container.Resolve<FishingEventData>().GetEventEndTime(eventId);
        }

        /// <summary>
        /// Returns the player's current count of the casino's reward item, or 0 when no casino is
        /// set.
        /// </summary>
        public float GetRewardData()
        {
            if (curCasino != null)
            {
                return GContext.container.Resolve<PlayerItemData>().GetItemDataOne(curCasino.Reward).count;
            }

            return 0;
        }
    }
    
    /// <summary>
    /// Plain record of one trigger-pack purchase; it has no behavior of its own.
    /// </summary>
    public class TriggerPackBuyData
    {
        public int ID;//ID
        public int index;//第几次购买
        public int lastID;//上一次buy的ID
        public string time;//本日辈购买的时间
        public int vipLevel;//购买时的VIP等级
        public int mapID;//购买时的地图等级
    }

    /// <summary>
    /// Plain record of a VIP level change and how long it lasts.
    /// </summary>
    public class GiftVIPDData
    {
        public int oldVipLevel;//升级前的vip
        public int curVipLevel;//升级后的vip
        public int timer;//升级后的有效时间
    }

    /// <summary>
    /// Carries no members, so it works only as a type to publish or match on.
    /// </summary>
    public class TriggerPackEvent
    {
    }
}
