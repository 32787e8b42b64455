/*
 * Holds an item's id and counts, plus an optional chain of derived exchange items linked level by
 * level; serializers that honor NonSerialized skip those links.
 */
using System;
using UnityEngine;

namespace GameCore
{
    public class ItemData
    {
        //道具ID
        public int id;
        //数量
        public int curCount;
        public float count;

        //衍生道具数据
        [NonSerialized]
        public ExchangeItemData exchangeItemData;

        public ItemData()
        {
        }
        public ItemData(int id, int count)
        {
            this.id = id;
            // The count argument goes into the float count field, so curCount stays zero.
            this.count = count;
        }
        
    }

    public class ExchangeItemData
    {
        //衍生道具ID
        public int exchangeId;
        //数量
        public int exchangeCount;
        //下一级
        [NonSerialized]
        public ExchangeItemData nextExchangeItemData;
    }

}
