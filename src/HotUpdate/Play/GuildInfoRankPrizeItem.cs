/*
 * Fills one row of the guild rank reward list from a GuildRankPrizeDB row, which gives a rank
 * header and a varying number of reward slots. Initialize finds the header widgets and puts the
 * prefab's own PrizeItem into the pool as slot 0. SetData hides every pooled slot, then
 * LoadPrizeItem fills slots in order, item rewards first and currency rewards after, cloning the
 * template whenever the pool is too short. Slots left over from a longer earlier row stay hidden.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildInfoRankPrizeItem : LoopScrollCellItemDelegate
    {
        private Image colorBg;
        private Image rankBg;
        private Text rankTxt;
        private Text rankRangeTxt;
        private GameObject prizeItem;
        private Transform prizeGroup;
        GuildRankPrizeView guildRankPrizeView;
        /// <summary>
        /// Slot pool: index 0 is the prefab's own PrizeItem, and later entries are clones parented
        /// under PrizeGroup.
        /// </summary>
        private List<GameObject> prizeItems = new List<GameObject>();
        public GuildInfoRankPrizeItem(GuildRankPrizeView guildRankPrizeView)
        {
            this.guildRankPrizeView = guildRankPrizeView;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            colorBg = transform.Find("ColorBg").GetComponent<Image>();
            rankBg = transform.Find("Rank").GetComponent<Image>();
            this.prizeItem = transform.Find("PrizeGroup/PrizeItem").gameObject;
            rankTxt = transform.Find("Rank/RankTxt").GetComponent<Text>();
            rankRangeTxt = transform.Find("RankRangeTxt").GetComponent<Text>();
            prizeGroup = transform.Find("PrizeGroup");
            prizeItems.Add(prizeItem);
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            var guildRankPrizeDB = data as GuildRankPrizeDB;
            // section holds two integers separated by '=', the start and end of the rank band; for
            // example "4=10" gives startNum 4 and endNum 10.
            var startNum = guildRankPrizeDB.section.ToIntArr('=')[0];
            var endNum = guildRankPrizeDB.section.ToIntArr('=')[1];
            // A band that starts in the top three shows the badge and colored background for its
            // start rank. Any other band hides them and shows the range text instead, with 4 and
            // 10 formatted into the localized range string.
            if (startNum <= 3)
            {
                GameObjectUtil.SetActive(rankBg.gameObject, true);
                GameObjectUtil.SetActive(rankRangeTxt.gameObject, false);
                GameObjectUtil.SetActive(colorBg.gameObject, true);
                guildRankPrizeView.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(startNum), rankBg);
                guildRankPrizeView.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(startNum), colorBg);
                rankTxt.text = $"<color={UIConfigure.GetRankingColor(startNum)}>{startNum}</color>";
            }
            else
            {
                GameObjectUtil.SetActive(rankBg.gameObject, false);
                GameObjectUtil.SetActive(rankRangeTxt.gameObject, true);
                GameObjectUtil.SetActive(colorBg.gameObject, false);
                rankRangeTxt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}-{1}名"), startNum, endNum);
            }
            // All slots are hidden first so that slots past this row's reward count do not show an
            // earlier row's rewards.
            foreach (var vo in prizeItems)
            {
                GameObjectUtil.SetActive(vo, false);
            }
            // index keeps counting across both loops, so with two item rewards and one currency
            // reward the currency goes into slot 2.
            int index = 0;
            if (guildRankPrizeDB.PRIZE_ItemStruct != null)
            {
                foreach (var vo in guildRankPrizeDB.PRIZE_ItemStruct)
                {
                    LoadPrizeItem(index, vo.Key, vo.Value);
                    index++;
                }
            }

            if (guildRankPrizeDB.PRIZE_CurrencyStruct1 != null)
            {
                foreach (var vo in guildRankPrizeDB.PRIZE_CurrencyStruct1)
                {
                    LoadPrizeItem(index, vo.Key, vo.Value);
                    index++;
                }
            }
        }
        /// <summary>
        /// Shows one reward in slot index and grows the pool by one clone when index equals the
        /// pool size. Callers pass indices in order from 0, so adding one clone per call is enough.
        /// </summary>
        private void LoadPrizeItem(int index, int prizeId, long prizeNum)
        {
            Transform itemTrans;
            if (prizeItems.Count < index + 1)
            {
                var temp = GameObject.Instantiate(prizeItem, prizeGroup);
                prizeItems.Add(temp);
            }

            itemTrans = prizeItems[index].transform;
            GameObjectUtil.SetActive(itemTrans.gameObject, true);
            // The frame sprite comes from the item's quality and the icon and amount text from its
            // BagData entry, all looked up by prizeId.
            guildRankPrizeView.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId).quality), itemTrans.GetComponent<Image>());
            guildRankPrizeView.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId).icon, itemTrans.Find("PrizeIcon").GetComponent<Image>());
            itemTrans.Find("PrizeTxt").GetComponent<Text>().text = ManagedSingleton<BagData>.Ins.GetItemValueStr(prizeId, prizeNum);
            // Assigning instead of adding replaces the handler a reused slot already had, so a
            // click opens only the current reward's tip; prizeId is captured for each call.
            itemTrans.GetComponent<S3Button>().OnClickEvent = () => { OnOpenItemPop(prizeId); };
        }
        private void OnOpenItemPop(int prizeId)
        {
            TipsUtils.OpenCommonItemPop(prizeId);
        }
    }
}
