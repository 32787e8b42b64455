/*
 * Runs the smelting screen. It lists every bag item whose base config allows smelting, lets the
 * player pick items through HuiLuItem cells, shows how much Panacea the picks would yield, and
 * sends the picks to the server. Each show asks the server to sort the bag and rebuilds the list
 * when the sort-done event arrives, and a smelting success repeats that cycle. listData is shared
 * with the scroll list and its cells, which write picked counts into it, and the
 * Panacea_Item_Choose event makes the view re-total those counts.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HuiLuView : UIView
    {
        /// <summary>
        /// 组件
        /// </summary>
        private HuiLuViewComponent component;
        
        /// <summary>
        /// 列表控件
        /// </summary>
        private LoopScrollCellList list;
        /// <summary>
        /// Row models handed to the scroll list; the same instances are reused between refreshes so
        /// picked counts can survive a re-sort.
        /// </summary>
        private List<HuiLuItemData> listData = new List<HuiLuItemData>();

        public HuiLuView()
        {
            LoadViewPrefab("HuiLu/HuiLuView.prefab");
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component = new HuiLuViewComponent(Transform);
            component.upBtn.OnClickEvent = DoHuiLu;
            component.help_Btn.OnClickEvent = ()=>{ TipsUtils.OpenCommonRulePop(103); };
            list = component.list.GetComponent<LoopScrollCellList>();
            // Each cell the list creates gets a new HuiLuItem bound to this view, which it uses to
            // load textures.
            list.SetItemLogicDelegate(() => new HuiLuItem(this));
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Lang.Ins.Get("回炉");
            component.up_txt.text = Lang.Ins.Get("回炉");
        }

        /// <summary>
        /// 每次显示界面的时候需要做的事情
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Panacea_Item_Choose, OnItemChoose);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Panacea_Success, RefreshBag);
        }

        /// <summary>
        /// 每次界面隐藏的时候需要做的事情
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Panacea_Item_Choose, OnItemChoose);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Panacea_Success, RefreshBag);
        }
        
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }
        
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            LoadTex2d("AtLoad/HuiLu/bg_huilu_lu.png", component.image);
            LoadTex2d("AtLoad/HuiLu/icon_huilu_dan_B.png", component.image1);
            LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB((int)CurrencyType.Panacea).icon, component.icon);
            RefreshBag();
            RefreshCurrency();
        }

        /// <summary>
        /// 回炉
        /// </summary>
        private void DoHuiLu()
        {
            // With nothing listed there is nothing to send, so the tap is ignored silently.
            if (listData.Count == 0)
            {
                return;
            }

            List<PanaceaInfo> infos = new List<PanaceaInfo>();
            for (int i = 0, l = listData.Count; i < l; i++)
            {
                // Only rows with a positive pick go into the request; e.g. picks of 0, 2 and 1
                // send two entries.
                if (listData[i].count > 0)
                {
                    infos.Add(new PanaceaInfo { itemId = listData[i].data.itemId, count = listData[i].count });
                }
            }

            if (infos.Count > 0)
            {
                ItemRequester.Ins.PanaceaItem(infos);
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("未选择回炉道具"));
            }
        }

        /// <summary>
        /// 货币变化
        /// </summary>
        /// <param name="data"></param>
        private void OnCurrencyChange(object data)
        {
            var s = (int)data;
            if (s == (int)CurrencyType.Panacea)
                RefreshCurrency();
        }
        
        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshCurrency()
        {
            component.itemTxt.text = BagData.Ins.GetValues(CurrencyType.Panacea).ToString(2);
        }

        private void OnItemChoose()
        {
            int count = 0;
            for (int i = 0, l = listData.Count; i < l; i++)
            {
                if (listData[i].count > 0)
                {
                    // Yield is the sum of each picked count times that item's panaceaCount; e.g. 2
                    // of an item worth 5 plus 1 worth 3 gives 13.
                    count += listData[i].count * listData[i].data.itemBaseDB.panaceaCount;
                }
            }
            
            // With no yield the button is grayed and the empty-furnace text replaces the yield
            // text.
            if (count <= 0)
            {
                component.upBtn.SetGray(true);
                component.numTxt.text = Lang.Ins.Get("炉里空空如也");
                return;
            }

            component.numTxt.text = string.Format(Lang.Ins.Get("回炉后可获得{0}个灵丹"), count);
            component.upBtn.SetDefault();
        }
        
        private void RefreshBag()
        {
            // Listens for the next bag-sort event before requesting the sort, so RefreshItems runs
            // on the reply.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagSort, RefreshItems, 1);
            ItemRequester.Ins.BagSortItem(BagType.bag, true);
        }

        private void RefreshItems()
        {
            List<ItemEntity> list = BagData.Ins.GetOtherPropList();
            List<ItemEntity> listP = new List<ItemEntity>();
            for (int i = 0, l = list.Count; i < l; i++)
            {
                // Items without base config are skipped, along with those not flagged canPanacea.
                if (list[i].itemBaseDB != null && list[i].itemBaseDB.canPanacea)
                {
                    listP.Add(list[i]);
                }
            }

            // count ends as the index of the last filled row, or -1 when no item qualifies.
            int count = -1;
            if (listP.Count > 1)
            {
                listP.Sort(Sort);
            }
            
            for (int i = 0, l = listP.Count; i < l; i++)
            {
                count++;
                if (listData.Count > count)
                {
                    // A row keeps its picked count only if the same item entity lands on the same
                    // position; any other item placed there starts unpicked.
                    listData[count].count = listData[count].data != listP[i] ? 0 : listData[count].count;
                    listData[count].data = listP[i];
                }
                else
                {
                    listData.Add(new HuiLuItemData { data = listP[i], count = 0 });
                }
            }

            // Drops leftover rows from a longer previous list; e.g. 5 old rows and 3 items remove
            // rows 3 and 4, and no items removes them all.
            if (listData.Count > count + 1)
            {
                listData.RemoveRange(count + 1, listData.Count - count - 1);
            }
            
            this.list.SetDataList(listData);
            
            // Re-totals the yield because reused rows may have had their counts reset.
            OnItemChoose();
        }

        /// <summary>
        /// Orders higher quality first, then lower itemId first; e.g. quality 3 comes before 2, and
        /// equal quality with ids 7 and 4 puts 4 first.
        /// </summary>
        private int Sort(ItemEntity a, ItemEntity b)
        {
            if (a.quality > b.quality)
            {
                return -1;
            }

            if (b.quality > a.quality)
            {
                return 1;
            }

            return a.itemId - b.itemId;
        }
    }
}
