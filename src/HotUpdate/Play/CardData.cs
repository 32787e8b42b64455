/*
 * Keeps the client-side record of which bag cards each team wears in its six cells, and how many
 * worn cards fall in each suit type, and answers lookups against that record. SetTeamSize has to
 * run before SetCellIndex or any reader. It creates each team's cell array, filled with -1 for
 * empty cells, and a per-suit counter array sized from the suit table grouped by suitType.
 * SetCellIndex changes a cell's contents, updates the suit counters through AddSuitCount, and
 * raises Card_IsPutOn_State_Update. Most readers work on the current TeamId and look up card
 * details from BagData by bag index.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using Proto;
using UnityEngine;
using EventId = HotUpdate.Play.EventId;
using EventModule = HotUpdate.Event.EventModule;

namespace HotUpdate.Play
{
    public class CardData : DataSingleton<CardData>
    {
        public override void Initialize()
        {
            base.Initialize();
            // Clean clears this list rather than recreating it, so Clean depends on Initialize
            // having run first.
            currentCardItems = new List<CardItem>();
            RegisterHD();
        }

        /// <summary>
        /// 卡牌穿有的格子上  key 队伍id  
        /// </summary>
        private Dictionary<int, int[]> dicWearCard = new Dictionary<int, int[]>();
        /// <summary>
        /// key suitType   value:套装配置列表
        /// </summary>
        private Dictionary<int,List<CardSuitDB>> dicSuitInfo =new Dictionary<int, List<CardSuitDB>>();

        /// <summary>
        /// For each team, the number of worn cards per suit type, indexed directly by suitType. The
        /// array length is the number of distinct suit types when SetTeamSize created the team.
        /// </summary>
        private Dictionary<int, int[]> dicWearSuitCount = new Dictionary<int, int[]>();
        
        public string[,] materialCardColor =
        {
            {"dde0e2", "454340"},
            {"67f323", "1d361c"},
            {"3dbffb", "272c33"},
            {"e368ff", "42184c"},
            {"fdd23e", "542d0c"},
            {"fc5252", "4b1a15"},
            {"fc5252", "4b1a15"},
        };
        
        public int selectIndex = -2;
        /// <summary>
        /// The cell arrays built in SetTeamSize are six-element literals, so changing this value
        /// also requires changing those literals.
        /// </summary>
        public int CELL_COUNT = 6;
        public List<CardItem> currentCardItems { get; set; } = null;
        public int BagMaxCount => ManagedSingleton<BagData>.Ins.CardMaxCount;
        
        public int selectSuitIndex;//选中的套装index  -1其他套装

        public int ITEM_ID = 16;

        public int TeamId { get; set; }//队伍id

        public override void Clean()
        {
            base.Clean();
            dicSuitInfo.Clear();
            currentCardItems.Clear();
            dicWearCard.Clear();
            dicWearSuitCount.Clear();
        }

        /// <summary>
        /// Appends every CardSuitDB row to the list for its suitType, keeping table order within
        /// each list. Callers run it only while dicSuitInfo is empty, because a second pass would
        /// add every row again.
        /// </summary>
        public void InitDicSuitInfo()
        {
            foreach (var keyValuePair in DB.GetAll<CardSuitDB>())
            {
                if (dicSuitInfo.ContainsKey(keyValuePair.Value.suitType))
                {
                    dicSuitInfo[keyValuePair.Value.suitType].Add(keyValuePair.Value);
                }
                else
                {
                    dicSuitInfo.Add(keyValuePair.Value.suitType, new List<CardSuitDB>{keyValuePair.Value});
                }
            }
        }

        private void RegisterHD()
        {
            // One child node is added per cell, with an id built from the total node's id plus the
            // cell index.
            long parent = HDManager.GetHDID(HDDot.哈迪斯红点_卡牌系统总红点);
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(HDDot.哈迪斯红点_卡牌系统), parent);
            //装备位红点
            for (int i = 0; i < CELL_COUNT; i++)
            {
                // The lambda captures this copy, so each node checks its own cell rather than the
                // final loop value.
                int index = i;
                var node = Singleton<HDManager>.Ins
                    .AddNode(parent, HDManager.GetHDID(HDDot.哈迪斯红点_卡牌系统总红点, index),
                        () => { return dicWearCard.Count > TeamId && dicWearCard[TeamId] != null && CheckRed(index); });
                // Each of these events re-evaluates the node's predicate.
                node.RegisterEvent(EventId.View_CardBagItemChange);
                node.RegisterEvent(EventId.Card_IsPutOn_State_Update);
                node.RegisterEvent(EventId.System_Function_View_Inited);
            }
        }

        /// <summary>
        /// 设置队伍数量
        /// </summary>
        public void SetTeamSize(int size)
        {
            // The suit grouping is built first, because the per-team counter length below depends
            // on the number of suit types.
            if (dicSuitInfo == null || dicSuitInfo.Count == 0)
            {
                InitDicSuitInfo();
            }
            for (int i = 0; i < size; i++)
            {
                // Teams that already exist are left untouched, so calling this again never resets
                // their worn cards or counts.
                if (!dicWearCard.ContainsKey(i))
                {
                    dicWearCard.Add(i,new int[] {-1, -1, -1, -1, -1, -1});
                }
                if(!dicWearSuitCount.ContainsKey(i))
                {
                    dicWearSuitCount.Add(i,new int[dicSuitInfo.Keys.Count]);
                }
            }
        }

        /// <summary>
        /// 设置制定卡牌锁定状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isLock"></param>
        public void SetLockState(int index, bool isLock)
        {
            var itemEntity = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
            if (itemEntity != null)
            {
                // The event fires only on an actual change and carries the bag index as its
                // payload.
                if (isLock != itemEntity.itemProto.Poker.IsLocked)
                {
                    itemEntity.itemProto.Poker.IsLocked = isLock;
                    EventModule.Ins.TriggerEvent(EventId.OnLockStateChange, null, index, false);
                }
            }
        }

        public void SetCellIndex(int teamId, int index,int cell)
        {
            if (dicWearCard[teamId] != null)
            {
                // The previous card is read from the teamId argument, not the current TeamId,
                // because during OnGetInfoOk those two can differ.
                var preIndex = (cell < 0 || cell >= CELL_COUNT) ? -1 : dicWearCard[teamId][cell];
                // When the cell already holds this index, nothing changes and no event is raised.
                if (preIndex != index)
                {
                    //穿上
                    if (preIndex < 0 && index >= 0)
                    {
                        var entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
                        var cardDb = entity.itemBaseDB as CardDB;
                        AddSuitCount(teamId, cardDb.suitType, 1);
                    }
                    //脱下
                    else if (preIndex >= 0 && index < 0)
                    {
                        var entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(preIndex);
                        var cardDb = entity.itemBaseDB as CardDB;
                        AddSuitCount(teamId, cardDb.suitType, -1);
                    }
                    else if (preIndex >= 0 && index >= 0)
                    {
                        var entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(preIndex);
                        var cardDb = entity.itemBaseDB as CardDB;
                        AddSuitCount(teamId, cardDb.suitType, -1);
                        entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
                        cardDb = entity.itemBaseDB as CardDB;
                        AddSuitCount(teamId, cardDb.suitType, 1);
                    }
                    dicWearCard[teamId][cell] = index;
                    var args = new[] {preIndex, index, cell};
                    EventModule.Ins.TriggerEvent(EventId.Card_IsPutOn_State_Update, null, args, false);
                }
            }
        }

        /// <summary>
        /// A negative suitType, as with cards whose suitType is -1, leaves the counters unchanged.
        /// </summary>
        private void AddSuitCount(int teamId, int suitType,int value)
        {
            if (dicWearSuitCount[teamId] != null && suitType >= 0)
            {
                // Underflow is clamped to 0, but a suitType above the array's range still
                // throws.
                dicWearSuitCount[teamId][suitType] += value;
                //防脏数据
                if (dicWearSuitCount[teamId][suitType] < 0)
                    dicWearSuitCount[teamId][suitType] = 0;
            }
        }

        /// <summary>
        /// Sums the QualityAttr values of every card the current team wears, keyed by attribute
        /// type. Type and Value are read as parallel lists. For example, two cards each with type 3
        /// and value 100 give {3: 200}.
        /// </summary>
        public Dictionary<int,BigInt> GetAllWearCardAttrs()
        {
            Dictionary<int,BigInt> dicAttrs = new Dictionary<int, BigInt>();
            var list = dicWearCard[TeamId];
            for (int i = 0; i < list.Length; i++)
            {
                var itemEntity = ManagedSingleton<BagData>.Ins.GetCardByIndex(list[i]);
                // Empty cells hold -1; a cell with no resolvable card entity adds nothing.
                if (itemEntity != null)
                {
                    var attrPro = itemEntity.itemProto.Poker.QualityAttr;
                    for (int j = 0; j < attrPro.Type.Count; j++)
                    {
                        if (!dicAttrs.ContainsKey(attrPro.Type[j]))
                        {
                            dicAttrs.Add(attrPro.Type[j],new BigInt(0));
                        }
                        dicAttrs[attrPro.Type[j]] += new BigInt(attrPro.Value[j]);
                    }
                }
            }
            return dicAttrs;
        }

        /// <summary>
        /// Returns the bag index of the card in the current team's given cell, or -1 when the cell
        /// number is out of range, no team data exists, or the cell is empty.
        /// </summary>
        public int GetIndex(int cell)
        {
            if (cell < 0 || cell >= CELL_COUNT)
                return -1;
            if (dicWearCard == null || dicWearCard.Count == 0)
            {
                return -1;
            }
            if (dicWearCard[TeamId] != null)
            {
                return dicWearCard[TeamId][cell];
            }
            return -1;
        }

        /// <summary>
        /// Reverse lookup that returns the first cell of the current team holding this bag index,
        /// or -1. Passing -1 returns the first empty cell.
        /// </summary>
        public int GetCell(int index)
        {
            if (dicWearCard == null || dicWearCard.Count == 0)
            {
                return -1;
            }
            if (dicWearCard[TeamId] != null)
            {
                for (int i = 0; i < dicWearCard[TeamId].Length; i++)
                {
                    if (dicWearCard[TeamId][i] == index)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Before the grouping is built, this falls back to a table scan and returns only the first
        /// matching row, wrapped in a one-element list. After that, it returns the full cached list
        /// for the suit type.
        /// </summary>
        public List<CardSuitDB> GetSuit(int suitType)
        {
            if (dicSuitInfo.Count == 0)
            {
                foreach (var keyValuePair in DB.GetAll<CardSuitDB>())
                {
                    if (suitType == keyValuePair.Value.suitType)
                    {
                        List<CardSuitDB> l = new List<CardSuitDB>();
                        l.Add(keyValuePair.Value);
                        return l;
                    }
                }
                return null;
            }

            if (dicSuitInfo.ContainsKey(suitType))
            {
                return dicSuitInfo[suitType];
            }

            return null;
        }

        /// <summary>
        /// Reads the table directly, ignoring the cache, and returns the first row with this suit
        /// type.
        /// </summary>
        public CardSuitDB GetOtherSuit(int suitType)
        {
            foreach (var cardSuitDb in DB.GetAll<CardSuitDB>().Values)
            {
                if (cardSuitDb.suitType == suitType)
                    return cardSuitDb;
            }

            return null;
        }

        /// <summary>
        /// Returns -1 when no team has been set up; otherwise suitType is used directly as the
        /// array index.
        /// </summary>
        public int GetWearingSuitCount(int suitType)
        {
            if (dicWearSuitCount == null || dicWearSuitCount.Count == 0)
                return -1;
            if (dicWearSuitCount[TeamId] != null)
            {
                return dicWearSuitCount[TeamId][suitType];
            }

            return -1;
        }

        /// <summary>
        /// Walks the suit's rows from the last to the first and returns the first whose count
        /// threshold num reaches. For example, with thresholds [2, 4, 6] and num 5, the row with
        /// count 4 is returned; with num 1, the result is null.
        /// </summary>
        public CardSuitDB GetActiveSuit(int suitType,int num)
        {
            var l = GetSuit(suitType);
            if (l == null || l.Count == 0)
                return null;
            for (int i = l.Count - 1; i >= 0; i--)
            {
                if (num >= l[i].count)
                {
                    return l[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Converts a suit row's stored value from hundredths. clientShow, when positive, takes
        /// precedence and is returned divided by 100 and rounded to two decimals. Otherwise the
        /// last positive field in the order monsterKillPer, buff, hpAddPer, godProtectAddEnergy
        /// wins.
        /// </summary>
        public double GetSuitValue(CardSuitDB db)
        {
            int value = -1;
            if (db == null)
                return value;

            if (db.clientShow > 0)
            {
                value = db.clientShow;
                return System.Math.Round(value/100f, 2);
            }
            
            if (db.monsterKillPer > 0) 
                value = db.monsterKillPer;
            if (db.buff > 0)
                value = db.buff;
            if (db.hpAddPer > 0)
                value = db.hpAddPer;
            if (db.godProtectAddEnergy > 0)
                value = db.godProtectAddEnergy;

            // Multiples of 100 use integer division, so 300 becomes 3 while 250 becomes 2.5. When
            // no field is positive, -1 takes the rounding branch and yields -0.01.
            if (value % 100 == 0)
            {
                return value / 100;
            }
            else
            {
                return System.Math.Round(value/100f, 2);
            }
        }

        public int GetSuitTypeCount()
        {
            if (dicSuitInfo == null || dicSuitInfo.Count == 0)
            {
                InitDicSuitInfo();
            }
            return dicSuitInfo.Keys.Count;
        }

        /// <summary>
        /// 获得穿戴空位
        /// </summary>
        /// <returns></returns>
        public int GetEmptyCell()
        {
            // Returns the first cell of the current team that holds a negative index, or -1 when
            // all cells are filled.
            for (int i = 0; i < CELL_COUNT; i++)
            {
                if (dicWearSuitCount[TeamId] != null && dicWearCard[TeamId][i] < 0)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// 获得某个卡牌的当前品质信息
        /// </summary>
        public CardQualityDB GetCardQualityDB(int index)
        {
            var entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
            // The quality row key combines the card's configured quality with its current
            // strengthen level.
            return DB.Get<CardQualityDB>(DBId.GetId((entity.itemBaseDB as CardDB).quality, entity.itemProto.Poker.Strengthen));
        }

        public bool IsMaxLevel(int index)
        {
            var entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
            // A card counts as maxed when no quality row exists for the next strengthen level.
            return DB.Get<CardQualityDB>(DBId.GetId((entity.itemBaseDB as CardDB).quality, entity.itemProto.Poker.Strengthen+1)) == null;
        }
        
        /// <summary>
        /// Red-dot check for a cell of the current team: true as soon as any card in the bag passes
        /// CheckPutOn for that cell.
        /// </summary>
        public bool CheckRed(int index)
        {
            foreach (var kv in ManagedSingleton<BagData>.Ins.GetAllCard())
            {
                var cardDb = kv.Value.itemBaseDB as CardDB;
                if (CheckPutOn(cardDb,index))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true in two cases. The first is when the target cell holds a card of the same
        /// group with lower quality. The second is when no worn card shares the group and at least
        /// one cell is empty. A same-group worn card that the candidate does not beat makes the
        /// result false.
        /// </summary>
        public bool CheckPutOn(CardDB cardDb, int cell)
        {
            if (cardDb.suitType == -1)
                return false;
            var isGroup = false;
            var isPut = true;
            if (CheckReplace(cell, cardDb, ref isGroup, ref isPut))
                return true;
            if (isGroup)
                return false;
            for (int i = 0; i < CELL_COUNT; i++)
            {
                // The return value is ignored here; this pass only looks for a same-group card in
                // any cell and notes whether any cell is empty.
                CheckReplace(i, cardDb, ref isGroup, ref isPut);
                if (isGroup)
                    return false;
            }

            if (!isPut)
                return true;
            return false;
        }
        
        /// <summary>
        /// Sets isGroup when the cell holds a card of the same group, and clears isPut when the
        /// cell is empty. It returns true only for a same-group card of strictly lower quality than
        /// cardDB.
        /// </summary>
        private bool CheckReplace(int cell,CardDB cardDB,ref bool isGroup,ref bool isPut)
        {
            var index = CardData.Ins.GetIndex(cell);
            if (index >= 0)
            {
                ItemEntity entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
                var preCardDb = entity.itemBaseDB as CardDB;
                if (cardDB.group == preCardDb.group)
                {
                    isGroup = true;
                    if (cardDB.quality > preCardDb.quality)
                        return true;
                }
            }
            else
                isPut = false;
            return false;
        }

        /// <summary>
        /// Returns the first cell of the current team whose card belongs to the given group, or -1;
        /// cells with no card entity are skipped.
        /// </summary>
        public int GetSameGroupInCell(int group)
        {
            for (int i = 0; i < CELL_COUNT; i++)
            {
                var entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(GetIndex(i));
                if (entity != null)
                {
                    var cardDB = entity.itemBaseDB as CardDB;
                    if (cardDB != null && cardDB.group == group)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the worn card with the lowest actorQuality in the current team, or null when no
        /// cell yields a card. The first card found becomes the starting candidate, and ties keep
        /// the earlier cell.
        /// </summary>
        public ItemEntity GetweakCell()
        {
            ItemEntity entity = null;
            for (int i = 0; i < CELL_COUNT; i++)
            {
                if (entity == null)
                    entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(GetIndex(i));
                else
                {
                    var e = ManagedSingleton<BagData>.Ins.GetCardByIndex(GetIndex(i));
                    if (e != null && (entity.itemBaseDB as CardDB).actorQuality > (e.itemBaseDB as CardDB).actorQuality)
                        entity = e;
                }
            }

            return entity;
        }
    }
}
