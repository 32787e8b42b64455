/*
 * Fills one reused row of a looping scroll list from a RingRankAwardDB record. Initialize caches
 * the row's child widgets once. SetData, called for each record the row displays, reads the rank
 * range and shows either a rank icon with a number label or a range label. It then writes up to
 * three reward amounts. Because rows are recycled, SetData hides every rank label before showing
 * the one that applies.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UI;
    using HotUpdate.UIExtern;
    using Pb;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 戒灵排行奖励item
    /// </summary>
    public class DungeonRingRankRewardtem : LoopScrollCellItemDelegate
    {
        Transform transform;
        /// <summary>
        /// Owning window, used here only to load the rank icon texture.
        /// </summary>
        BaseWindow win;

        /// <summary>
        /// The record passed to the latest SetData call.
        /// </summary>
        private RingRankAwardDB data;
        //图片
        private Image rankImg;
        //排名数字
        private Text rankTxt1;
        private Text rankTxt2;
        private Text rankTxt3;
        private Text rankTxt4;
        //奖励
        private Text numTxt0;
        private Text numTxt1;
        private Text numTxt2;

        public DungeonRingRankRewardtem(BaseWindow basewin)
        {
            win = basewin;
        }

        /// <summary>
        /// Must run before SetData, since SetData writes to the widgets cached by InitCom.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;
            rankImg = this.transform.Find("RankImg").GetComponent<Image>();
            rankTxt1 = this.transform.Find("RankTxt1").GetComponent<Text>();
            rankTxt2 = this.transform.Find("RankTxt2").GetComponent<Text>();
            rankTxt3 = this.transform.Find("RankTxt3").GetComponent<Text>();
            rankTxt4 = this.transform.Find("OtherRankTxt").GetComponent<Text>();
            numTxt0 = this.transform.Find("NumTxt0").GetComponent<Text>();
            numTxt1 = this.transform.Find("NumTxt1").GetComponent<Text>();
            numTxt2 = this.transform.Find("NumTxt2").GetComponent<Text>();
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            data = info as RingRankAwardDB;
            // ranks[0] and ranks[1] are read as the low and high ends of the rank range, so the
            // parsed array must have at least two entries.
            int[] ranks = data.ranks.ToIntArr('=');
            //排名显示
            GameObjectUtil.SetActive(rankTxt1.gameObject, false);
            GameObjectUtil.SetActive(rankTxt2.gameObject, false);
            GameObjectUtil.SetActive(rankTxt3.gameObject, false);
            GameObjectUtil.SetActive(rankTxt4.gameObject, false);
            // A single rank, where both ends are equal, shows the icon for that rank. For example,
            // [2,2] loads rank 2's icon and shows rankTxt2 as "2". A single rank above 3 matches
            // no case, so it shows the icon with no number label.
            if (ranks.Length > 0 && ranks[0] == ranks[1])
            {
                win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(ranks[0]), rankImg, null);
                GameObjectUtil.SetActive(rankImg, true);

                int rank = ranks[0];
                switch (rank)
                {
                    case 1:
                        rankTxt1.text = ranks[1].ToString();
                        GameObjectUtil.SetActive(rankTxt1.gameObject, true);
                        break;
                    case 2:
                        rankTxt2.text = ranks[1].ToString();
                        GameObjectUtil.SetActive(rankTxt2.gameObject, true);
                        break;
                    case 3:
                        rankTxt3.text = ranks[1].ToString();
                        GameObjectUtil.SetActive(rankTxt3.gameObject, true);
                        break;
                }
            }
            else
            {
                // A range such as [4,10] shows only the text label, built from both ends, and
                // hides the icon.
                rankTxt4.text = "第" + ranks[0].ToString() + "-" + ranks[1].ToString() + "名";
                GameObjectUtil.SetActive(rankTxt4.gameObject, true);
                GameObjectUtil.SetActive(rankImg, false);
            }

            //奖励显示
            if (data.PRIZE_ring_item != 0)
                numTxt0.text = data.PRIZE_ring_item.ToString();
            // The first PRIZE_item entry goes to numTxt1. A second entry shows numTxt2, and a
            // single entry hides it. ExtractValue with ExtractType.num takes the count out of each
            // entry. With no entries, neither text is touched.
            int length = data.PRIZE_item.Length;
            if (length != 0)
            {
                numTxt1.text = UIConfigure.ExtractValue(data.PRIZE_item[0], ExtractType.num).ToString();
                if (length > 1)
                {
                    GameObjectUtil.SetActive(numTxt2, true);
                    numTxt2.text = UIConfigure.ExtractValue(data.PRIZE_item[1], ExtractType.num).ToString();
                }
                else
                    GameObjectUtil.SetActive(numTxt2, false);
            }
        }

        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }
    }
}
