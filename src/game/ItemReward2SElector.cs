/*
 * Holds plain data carriers. TargetAddData records an id, its current count, the amount added and
 * a startPos flag. ShowData is the payload for the event box, and each constructor fills either a
 * card-gift list, an item list, a single item, or only a reward type with a text key.
 * CurRewardQCount wraps a count in a class so that holders share and change one value by
 * reference.
 */
using Cysharp.Threading.Tasks;
using Game;
using GameCore;
using UniRx;
using UnityEngine;

namespace game
{
    public struct TargetAddData
    {
        public int id;
        public int curCount;
        public int addCount;
        public bool startPos;

        public TargetAddData(int id, int curCount, int addCount, bool startPos = false)
        {
            this.id = id;
            this.curCount = curCount;
            this.addCount = addCount;
            this.startPos = startPos;
        }
    }

    //事件框中展示的数据体
    public struct ShowData
    {
        public System.Collections.Generic.List<DropFishCardData> itemDataGifts;
        public System.Collections.Generic.List<global::GameCore.ItemData> itemDatas;
        public RewardType rewardType;
        public int id;
        public string textKey;

        /// <summary>
        /// The list must not be empty: the items are taken from the first gift's FishCardItemList,
        /// and an empty list throws at index 0.
        /// </summary>
        public ShowData(System.Collections.Generic.List<DropFishCardData> itemDataGifts)
        {
            this.itemDataGifts = itemDataGifts;
            itemDatas = itemDataGifts[0].FishCardItemList;
            rewardType = RewardType.CardHolder;
            id = 0;
            textKey = "";
        }
        public ShowData(System.Collections.Generic.List<global::GameCore.ItemData> itemDatas, RewardType rewardType = RewardType.Normal, int id = 0)
        {
            itemDataGifts = null;
            this.itemDatas = itemDatas;
            this.rewardType = rewardType;
            this.id = id;
            textKey = "";
        }

        /// <summary>
        /// The single item is wrapped in a one-element list and marked Normal.
        /// </summary>
        public ShowData(global::GameCore.ItemData itemData)
        {
            itemDataGifts = null;
            itemDatas = new System.Collections.Generic.List<global::GameCore.ItemData> { itemData };
            rewardType = RewardType.Normal;
            id = 0;
            textKey = "";
        }

        /// <summary>
        /// Carries no items, only a type, id and text key; an argument-free new ShowData() gives
        /// the zeroed default struct instead of calling this constructor, so at least one argument
        /// is needed to get Open.
        /// </summary>
        public ShowData(RewardType rewardType = RewardType.Open, int id = 0,string textKey ="")
        {
            itemDataGifts = null;
            itemDatas = null;
            this.rewardType = rewardType;
            this.id = id;
            this.textKey = textKey;
        }
    }
    public class CurRewardQCount
    {
        public int count;
    }
}
