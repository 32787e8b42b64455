/*
 * Fills one row of the rank reward list from a StrongpointBaseRankAwardDB. The ranks field is
 * split on '=' into a first and a last rank. A single rank from 1 to 3 gets medal art, and any
 * other case gets localized range text. Currency and item rewards are then laid out as icons taken
 * from a pool. The pool starts with the template prize item and grows by cloning it into the prize
 * group, so a reused cell keeps its clones and hides the ones it does not use.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class StrongholdPrizeItem : LoopScrollCellItemDelegate
    {
        private BaseView view;
        private StrongholdPrizeItemComponent component;
        /// <summary>
        /// Index 0 is the template itself. Entries are never removed, only hidden and shown again.
        /// </summary>
        private List<GameObject> pool = new List<GameObject>();

        public StrongholdPrizeItem(BaseWindow basewin)
        {
            this.view = basewin;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new StrongholdPrizeItemComponent(transform);
            pool.Add(component.prizeItem.gameObject);
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            StrongpointBaseRankAwardDB info = data as StrongpointBaseRankAwardDB;
            var coin = info.PRIZE_CurrencyStruct;
            var item = info.PRIZE_ItemStruct;
            var ranks = info.ranks.ToIntArr('=');

            // Example: ranks "2=2" is a single rank 2 and gets the medal and background. "2=5" and
            // "4=4" both show the range text with their two numbers instead.
            GameObjectUtil.SetActive(component.colorBg, ranks[0] <= 3 && ranks[0] == ranks[1]);
            GameObjectUtil.SetActive(component.rank, ranks[0] <= 3 && ranks[0] == ranks[1]);
            GameObjectUtil.SetActive(component.rankRangeTxt, !(ranks[0] <= 3 && ranks[0] == ranks[1]));
            if (ranks[0] <= 3 && ranks[0] == ranks[1])
            {
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(ranks[0]), component.colorBg);
                component.rankTxt.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(ranks[0]), ranks[0]);
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(ranks[0]), component.rank);
            }
            else
            {
                component.rankRangeTxt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}-{1}名"), ranks[0], ranks[1]);
            }

            // Every pooled icon is hidden first. LoadPrizeItem then shows one per reward,
            // currencies before items, using the shared running index i.
            foreach (var pri in pool)
            {
                GameObjectUtil.SetActive(pri, false);
            }

            int i = 0;
            if (coin != null)
            {
                foreach (var pri in coin)
                {
                    LoadPrizeItem(i++, pri.Key, ManagedSingleton<BagData>.Ins.GetItemValueStr(pri.Key, pri.Value));
                }
            }

            if (item != null)
            {
                if (item != null)
                {
                    foreach (var prt in item)
                    {
                        LoadPrizeItem(i++, prt.Key, ManagedSingleton<BagData>.Ins.GetItemValueStr(prt.Key, prt.Value));
                    }
                }
            }
        }

        private void LoadPrizeItem(int index, int itemId, string num)
        {
            // Example: with 2 pooled entries, index 2 clones one more. Indexes arrive in sequence,
            // so one clone per call is enough.
            if (pool.Count < index + 1)
            {
                pool.Add(GameObject.Instantiate(component.prizeItem.gameObject, component.prizeGroup.transform));
            }
            GameObjectUtil.SetActive(pool[index], true);
            var itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDb.quality), pool[index].transform.GetComponent<Image>());

            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, pool[index].transform.Find("PrizeIcon").GetComponent<Image>());
            pool[index].transform.Find("PrizeTxt").GetComponent<Text>().text = num;
            // itemId is captured separately for each call, so each icon opens its own item.
            // Assigning the handler replaces the one from an earlier use of the cell.
            pool[index].GetComponent<S3Button>().OnClickEvent = () =>
            {
                OnOpenItemPop(itemId);
            };
        }

        private void OnOpenItemPop(int prizeId)
        {
            TipsUtils.OpenCommonItemPop(prizeId, null);
        }
    }
}
