/*
 * Reward pop-up shown after a fragment conversion. SwitchView takes a Data object whose PrizeData
 * entries (source item id, its count and the items received) fill a recycling scroll list, and it
 * plays effect 2100006 under component.effect. DoAdapt sizes the light image against the window
 * height. OnHide releases the effect and clears the list, and tapping the mask closes the window.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MagicWeaponTransformPrizePopWindow : Window
    {
        public class Data
        {
            public List<PrizeData> list;
        }

        public class PrizeData
        {
            public int sourceItemId;
            public int sourceCount;
            public List<CommonItemData> prizeList;
        }
        
        private MagicWeaponTransformPrizePopComponent component;
        private UIExtern.LoopScrollCellList scrollView;
        private Effect effect;

        public MagicWeaponTransformPrizePopWindow()
        {
            LoadViewPrefab("MagicWeapon/MagicWeaponTransformPrizePop.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if(data != null)
            {
                // data is expected to be a Data, whose list becomes the scroll's data.
                Data d = data as Data;
                scrollView.SetDataList(d.list);
                // The effect is kept in a field so that OnHide can release it.
                effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero);
            }
        }

        /// <summary>
        /// Merges entries with the same Id into one, in order of first appearance. index maps each
        /// Id to its slot in newList, and repeats are combined with CommonItemData's + operator.
        /// Example: [A, B, A] gives two entries, with both A entries combined. The first occurrence
        /// is stored as a new CommonItemData built from it. A null or empty list is returned as it
        /// is.
        /// </summary>
        private List<CommonItemData> MergeData(List<CommonItemData> list)
        {
            if (list == null || list.Count == 0)
            {
                return list;
            }

            List<CommonItemData> newList = new List<CommonItemData>();
            Dictionary<int, int> index = new Dictionary<int, int>();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                var id = item.Id;
                if (index.ContainsKey(id))
                {
                    newList[index[id]] += item;
                }
                else
                {
                    index.Add(id, newList.Count);
                    newList.Add(new CommonItemData(item));
                }
            }
            return newList;
        }
        
        protected override void OnInited()
        {
            base.OnInited();

            component = new MagicWeaponTransformPrizePopComponent(Transform);
            scrollView = component.prizeGroup.GetComponent<UIExtern.LoopScrollCellList>();
            scrollView.SetItemLogicDelegate(() =>
            {
                return new MagicWeaponTransformPrizeItem(this);
            });
            component.mark.OnClickEvent = Close;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform lightRT = component.light.GetComponent<RectTransform>();
            // Example: a window height of 1600, a light y of 200 and a botHeight of 50 give hh =
            // 800 + 200 + 50 = 1050.
            float hh = RectTransform.rect.height/2 + lightRT.anchoredPosition.y + botHeight;
            lightRT.sizeDelta = new Vector2(lightRT.sizeDelta.x,hh);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("恭喜获得");
            component.desTxt.text = Singleton<Lang>.Ins.Get("已拥有的法宝将自动转换成碎片");
        }
        
        protected override void OnHide()
        {
            base.OnHide();
            // effect stays null if SwitchView never received data.
            if (effect!= null)
            {
                effect.Release();
            }
            scrollView.Clear(true);
        }
    }
}
