/*
 * Renders one reused row of the guild practice rank prize list from a TrainRoomRankPrizeDB.
 * SetData splits the rank section and picks either a badge layout or a range text. It then hides
 * every prize slot and shows one slot per prize through LoadPrizeItem, which grows a pool of
 * cloned slots as needed and loads images through the owning view.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 门派试炼排名奖励的一行：TrainRoomRankPrizeDB.section 写成 "起=止" 的名次段（如 "4=10"）和这段的奖励物品；
    /// 行的结构同门派排名奖励（GuildInfoRankPrizeItem）
    /// </summary>
    public class GuildPracticeCumulativeRankPrizeItem : LoopScrollCellItemDelegate
    {
        private Image colorBg;
        private Image rankBg;
        private Text rankTxt;
        private Text rankRangeTxt;
        private GameObject prizeItem;
        private Transform prizeGroup;
        private readonly BaseView view;
        private readonly List<GameObject> prizeItems = new List<GameObject>();

        /// <summary>
        /// The view passed in here loads every texture for this row.
        /// </summary>
        public GuildPracticeCumulativeRankPrizeItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            colorBg = transform.Find("ColorBg").GetComponent<Image>();
            rankBg = transform.Find("Rank").GetComponent<Image>();
            prizeItem = transform.Find("PrizeGroup/PrizeItem").gameObject;
            rankTxt = transform.Find("Rank/RankTxt").GetComponent<Text>();
            rankRangeTxt = transform.Find("RankRangeTxt").GetComponent<Text>();
            prizeGroup = transform.Find("PrizeGroup");
            // 模板格子就是第一个奖励格
            prizeItems.Add(prizeItem);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            var prizeDb = data as TrainRoomRankPrizeDB;
            // A section of "4=10" gives start 4 and end 10, while a section with no "=", such as
            // "2", gives start and end both equal to 2.
            var section = prizeDb.section.ToIntArr('=');
            var startNum = section[0];
            var endNum = section.Length > 1 ? section[1] : startNum;
            // 前三名显示名次徽章，之后显示“第几-几名”
            if (startNum <= 3)
            {
                GameObjectUtil.SetActive(rankBg.gameObject, true);
                GameObjectUtil.SetActive(rankRangeTxt.gameObject, false);
                GameObjectUtil.SetActive(colorBg.gameObject, true);
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(startNum), rankBg);
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(startNum), colorBg);
                rankTxt.text = $"<color={UIConfigure.GetRankingColor(startNum)}>{startNum}</color>";
            }
            else
            {
                GameObjectUtil.SetActive(rankBg.gameObject, false);
                GameObjectUtil.SetActive(rankRangeTxt.gameObject, true);
                GameObjectUtil.SetActive(colorBg.gameObject, false);
                // Ranks after three show only the localized range text, with the badge and colored
                // background hidden.
                rankRangeTxt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}-{1}名"), startNum, endNum);
            }
            // 行会被复用：先全部隐藏，再按这一段的奖励个数显示
            foreach (var vo in prizeItems)
            {
                GameObjectUtil.SetActive(vo, false);
            }
            int index = 0;
            // Prizes fill the slots in enumeration order, with each entry's key as the item id and
            // its value as the count; with no prize list, every slot stays hidden.
            if (prizeDb.PRIZE_ItemStruct != null)
            {
                foreach (var vo in prizeDb.PRIZE_ItemStruct)
                {
                    LoadPrizeItem(index, vo.Key, vo.Value);
                    index++;
                }
            }
        }

        /// <summary>
        /// index always arrives in sequence from zero, so each call adds at most one clone; for
        /// example, a pool of one slot with three prizes clones at index 1 and at index 2. The pool
        /// never shrinks, and spare slots stay hidden.
        /// </summary>
        private void LoadPrizeItem(int index, int prizeId, long prizeNum)
        {
            if (prizeItems.Count < index + 1)
            {
                prizeItems.Add(Object.Instantiate(prizeItem, prizeGroup));
            }
            var itemTrans = prizeItems[index].transform;
            GameObjectUtil.SetActive(itemTrans.gameObject, true);
            var itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId);
            // The slot's own image shows the quality frame, and the PrizeIcon child shows the item
            // icon.
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDb.quality), itemTrans.GetComponent<Image>());
            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, itemTrans.Find("PrizeIcon").GetComponent<Image>());
            itemTrans.Find("PrizeTxt").GetComponent<Text>().text = ManagedSingleton<BagData>.Ins.GetItemValueStr(prizeId, prizeNum);
            // Because the handler is assigned rather than added, a reused slot opens only its
            // current prize.
            itemTrans.GetComponent<S3Button>().OnClickEvent = () => TipsUtils.OpenCommonItemPop(prizeId);
        }
    }
}
