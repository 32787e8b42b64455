/*
 * Shows a popup with the per-stage prizes of one WuxingInfo passed in as view data. SwitchView
 * stores it and its level, then LoadView fills up to two header icons from the first prize row and
 * hands every row to a recycling list scrolled to the current stage. ShowedCurStatePrize writes
 * the prize counts for that level. The click mask is shown on each switch and hidden in OnHide;
 * DoClose clears the list's cells.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using System;

namespace HotUpdate.Play
{
    public class DungeonWuxingPrizePopWindow : DoWindow
    {

        private DungeonWuxingPrizePopComponent component;
        private LoopScrollCellList prizePack;
        private WuxingInfo wuxingInfo;
        /// <summary>
        /// Readable from outside but set only from the WuxingInfo in SwitchView; it picks the list
        /// index and the prizes shown.
        /// </summary>
        public int Level { get; private set; }
        private List<Image> images = new List<Image>();

        public DungeonWuxingPrizePopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonWuxingPrizePop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonWuxingPrizePopComponent(Transform);
            prizePack = component.prizePack.GetComponent<LoopScrollCellList>();
            // The list builds one DungeonPrizeItem per cell through this factory.
            prizePack.SetItemLogicDelegate(() => { return new DungeonPrizeItem(); });
            images.Add(component.prize1.GetComponent<Image>());
            images.Add(component.prize2.GetComponent<Image>());
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            InitBtnEvents();
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }
        protected override void DoClose()
        {
            base.DoClose();
            prizePack.Clear(true);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title.text = Singleton<Lang>.Ins.Get("五行元素奖励图");
            component.level.text = Singleton<Lang>.Ins.Get("阶段");
        }
        public void InitBtnEvents()
        {
            component.closeBtn.OnClickEvent = Close;
            // Both buttons are assigned rather than added to, so repeated registration leaves a
            // single handler on each.
            component.mask.OnClickEvent = Close;
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            GameObjectUtil.SetActive(component.mask, true);
            if (data != null)
            {
                // With any other type, `as` yields null and the next line throws.
                wuxingInfo = data as WuxingInfo;
                this.Level = wuxingInfo.level;
                LoadView();
                ShowedCurStatePrize();
            }
        }
        private void LoadView()
        {
            // Index 0 is read below, so PrizeDbList must hold at least one row.
            List<WuxingPrizeDB> wuxingPrizes = wuxingInfo.PrizeDbList.Values.ToList();
            foreach(var img in images)
            {
                GameObjectUtil.SetActive(img, false);
            }
            int i = 0;
            if(wuxingPrizes[0].PRIZE_ItemStruct != null) {
                foreach (KeyValuePair<int, int> item in wuxingPrizes[0].PRIZE_ItemStruct)
                {
                    // Only two header icons exist, so any item after the second is skipped.
                    if (images.Count <= i)
                    {
                        break;
                    }
                    GameObjectUtil.SetActive(images[i], true);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(item.Key).icon, images[i]);
                    images[i].GetComponent<S3Button>().OnClickEvent = () => { OnOpenCurrency(item.Key); };
                    i++;
                }
            }
            // Level appears to count from 1, so Level-1 is the row index: level 5 scrolls row 4 to
            // the top.
            prizePack.OnlySetData(wuxingPrizes, Level-1, Alignment.Top);
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }
        public void ShowedCurStatePrize()
        {
            List<CommonItemData> datas = wuxingInfo.GetPrizes(Level);
            component.level_Txt.text = wuxingInfo.level.ToString();
            int i = 0;
            // The first item fills num1, and each later item overwrites num2, so with three items
            // num2 shows the third.
            foreach(var data in datas) {
                if (i == 0)
                {
                    component.num1.text = data.IntNum.ToString();
                }
                else
                {
                    component.num2.text = data.IntNum.ToString();
                }
                i++;
            }
        }
        private void OnOpenCurrency(int id)
        {
            TipsUtils.OpenCommonItemPop(id);
        }
    }
}
