/*
 * Shows a popup table of odds per level. SwitchView reads a Data bundle, turns on the mask, sets
 * the three captions and the current level, then calls LoadData. LoadData builds one header cell
 * per entry in the first pool row and passes all rows to a recycling list whose cells are
 * OddsPoolItem objects. Header cells are pooled: the prefab's QualityItem is used first, and
 * clones are added only when needed. The mask and the close button both close the window, and
 * hiding turns the mask off again.
 */
using AOT;
using HotUpdate.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class PopOddsPoolWindow : DoWindow
    {
        private PopOddsPoolComponent component;

        private LoopScrollCellList oddsGroup;
        private GameObject qualityItemObj;
        /// <summary>
        /// Public and reset from Data on every SwitchView, so it matches the rows passed to the
        /// list.
        /// </summary>
        public int CurLevel { get; set; }

        private List<GameObject> qualityItems = new List<GameObject>();

        public PopOddsPoolWindow() : base()
        {
            LoadViewPrefab("PopWindows/PopOddsPool.prefab");
        }

        public class Data
        {
            public string titleTxt;
            public string desTxt;
            public string columnTxt;
            public int curLevel;
            public List<float[]> pools;
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new PopOddsPoolComponent(this.Transform);
            oddsGroup = component.oddsGroup.GetComponent<LoopScrollCellList>();
            oddsGroup.SetItemLogicDelegate(() => { return new OddsPoolItem(this); });
            qualityItemObj = component.leftContent.transform.Find("QualityItem").gameObject;
            qualityItems.Add(qualityItemObj);
            component.mark.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            //开启遮罩
            GameObjectUtil.SetActive(component.mark, true);
            // Data must be a Data instance, because its fields are read without a null check.
            Data poolData = data as Data;
            // curLevel is 1-based, while the list takes a 0-based row: level 3 passes row 2 as the
            // position to show, aligned to the top.
            CurLevel = poolData.curLevel;   
            component.titleTxt.text = poolData.titleTxt;
            component.desTxt.text = poolData.desTxt;
            component.columnTxt.text = poolData.columnTxt;
            //加载资源
            LoadData(poolData.pools);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.oddsTxt.text = Lang.Ins.Get("概率");
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        private void LoadData(List<float[]> pools)
        {
            foreach (GameObject item in qualityItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            // The column count comes from the first row, so pools needs at least one row. Three
            // entries in pools[0] give three header cells with quality indexes 0, 1 and 2.
            for (int i = 0; i < pools[0].Length; i++)
            {
                if (qualityItems.Count < i + 1)
                {
                    GameObject go = GameObject.Instantiate(qualityItemObj, component.leftContent.transform);
                    qualityItems.Add(go);
                }
                GameObjectUtil.SetActive(qualityItems[i], true);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaPoolImg(i), qualityItems[i].GetComponent<Image>());
                qualityItems[i].transform.Find("Txt").GetComponent<Text>().text = UIConfigure.GetHeroQuaStr(i);
            }
            //参数2：居中显示位置
            oddsGroup.OnlySetData(pools, CurLevel - 1, Alignment.Top);
        }

    }
}
