/*
 * Pop-up that converts surplus magic weapon fragments into the current compose target. OnShow
 * reads the compose info for CurComposeTargetId and builds sourceList from the source fragment ids
 * that are held in the bag, excluding any fragment whose weapon info is below max star level. Row
 * items toggle ids through SelectedOrNotItem, and SelectAllOrNot toggles every id. Both recount
 * through RefreshTransformCount, which pools bag counts by per-target cost in costdic and shows
 * how many targets result. OnTransform turns costdic into one request entry per recipe, with a
 * choice string, and sends the list. OnHide clears every list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MagicWeaponTransformPopWindow : DoWindow
    {
        private MagicWeaponTransformPopComponent component;
        private MagicWeaponComposeAndTransformItemInfo transformInfo;
        private UIExtern.LoopScrollCellList fragmentScroll;
        /// <summary>
        /// Holds the fragment ids offered as material. OnShow rebuilds it and OnHide empties it.
        /// </summary>
        private List<int> sourceList = new List<int>();
        /// <summary>
        /// Created in OnInited. Row items add and remove ids through SelectedOrNotItem.
        /// </summary>
        public List<int> selectedIdList;
        /// <summary>
        /// Maps a per-target cost to the total bag count of the selected fragments that have that
        /// cost. RefreshTransformCount rebuilds it and OnTransform reads it.
        /// </summary>
        private Dictionary<int, int> costdic = new Dictionary<int, int>();

        public MagicWeaponTransformPopWindow()
        {
            LoadViewPrefab("MagicWeapon/MagicWeaponTransformPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Toggles the id and returns true if it is now selected or false if it was removed, then
        /// refreshes the shown target count.
        /// </summary>
        public bool SelectedOrNotItem(int itemId)
        {
            bool ret = false;
            if (selectedIdList.Contains(itemId))
            {
                selectedIdList.Remove(itemId);
                ret = false;
            }
            else
            {
                selectedIdList.Add(itemId);
                ret = true;
            }
            RefreshTransformCount();
            return ret;
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MagicWeaponTransformPopComponent(Transform);
            selectedIdList = new List<int>();
            fragmentScroll = component.cost_scroll.GetComponent<UIExtern.LoopScrollCellList>();
            fragmentScroll.SetItemLogicDelegate(() =>
            {
                return new MagicWeaponTransformItem(this);
            });
            BindBtn();
        }

        protected override void OnShow()
        {
            base.OnShow();
            if(Singleton<WindowManager>.Ins.IsShowed<BagPropTipPop>())
            {
                Singleton<WindowManager>.Ins.Close<BagPropTipPop>(true);
            }
            transformInfo = ManagedSingleton<MagicWeaponData>.Ins.GetComposeInfo(ManagedSingleton<MagicWeaponData>.Ins.CurComposeTargetId);
            // Where keeps the order of SourceIdList, so rows and their costs line up with the
            // compose info.
            sourceList = transformInfo.SourceIdList.Where(x => ManagedSingleton<BagData>.Ins.GetBagItemCount(x) > 0).ToList();
            // The loop runs backwards so that RemoveAt never shifts an entry that has not been
            // checked yet. Fragments with no weapon info stay in the list.
            for (int i = sourceList.Count-1; i >=0 ; i--)
            {
                var info = ManagedSingleton<MagicWeaponData>.Ins.GetInfoByFragmentId(sourceList[i]);
                if (info != null)
                {
                    // Example: a weapon at StarLevel 3 of MAX_StarLevel 5 is removed, so only
                    // fragments of fully starred weapons are offered.
                    if (info.StarLevel < info.MAX_StarLevel)
                    {
                        sourceList.RemoveAt(i);
                    }
                }
            }
            fragmentScroll.SetDataList(sourceList);
            LoadTargetCom();
            RefreshSelectAllBtn();
        }

        protected override void OnHide()
        {
            selectedIdList.Clear();
            fragmentScroll.Clear(true);
            sourceList.Clear();
            costdic.Clear();
            base.OnHide();
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("碎片转换");
            component.transform_btn_txt.text = Singleton<Lang>.Ins.Get("确认转换");
            component.select_all_btn_txt.text = Singleton<Lang>.Ins.Get("一键选择");
            component.des_txt.text = Singleton<Lang>.Ins.Get("请选择溢出的碎片作为材料");
        }

        private void BindBtn()
        {
            component.mask.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
            component.select_all_btn.OnClickEvent = SelectAllOrNot;
            component.item.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(transformInfo.TargetId);
            };
            component.transform_btn.OnClickEvent = OnTransform;
        }
        
        private void LoadTargetCom()
        {
            ItemBaseDB itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(transformInfo.TargetId);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), component.item.GetComponent<Image>());
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.item_icon_img);
            RefreshTransformCount();
        }

        /// <summary>
        /// Example: selected A (cost 10, 25 held), B (cost 10, 7 held) and C (cost 5, 4 held) give
        /// costdic {10: 32, 5: 4}, so sum = 32/10 + 4/5 = 3 + 0 = 3. Pooling by cost lets fragments
        /// with the same cost add up before the integer division.
        /// </summary>
        private void RefreshTransformCount()
        {
            costdic.Clear();
            var sum = 0;
            foreach (var id in selectedIdList)
            {
                // Each selected id must appear in SourceIdList, and the CostNumList entry at the
                // same index is its cost per target.
                var index = transformInfo.SourceIdList.IndexOf(id);
                var cost = transformInfo.CostNumList[index];
                if (!costdic.ContainsKey(cost))
                {
                    costdic.Add(cost, 0);
                }
                costdic[cost] += ManagedSingleton<BagData>.Ins.GetBagItemCount(id);
            }
            foreach (KeyValuePair<int,int> kv in costdic)
            {
                sum += kv.Value / kv.Key;
            }
            component.item_num_txt.text = string.Format("{0}",sum);
            // The transform button is greyed while the selection yields no whole target.
            if (sum <= 0)
            {
                component.transform_btn.SetGray(false);
            }
            else
            {
                component.transform_btn.SetDefault();
            }
        }

        private void RefreshSelectAllBtn()
        {
            // The select-all button is hidden when there is nothing to pick.
            if (sourceList == null || sourceList.Count <= 0)
            {
                GameObjectUtil.SetActive(component.select_all_btn, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.select_all_btn, true);
            }
        }

        private void SelectAllOrNot()
        {
            bool selectAll;
            // Only the counts are compared. With 3 of 3 selected, the selection is cleared; with 2
            // of 3, every source id is selected.
            if (selectedIdList.Count == sourceList.Count)
            {
                selectAll = false;
                selectedIdList.Clear();
            }
            else
            {
                selectAll = true;
                selectedIdList.Clear();
                selectedIdList.AddRange(sourceList);
            }
            // Only cells the scroll has created are updated, which brings their selected state
            // into line with the list.
            foreach (var item in fragmentScroll.GetAllCellItemDelegate())
            {
                (item as MagicWeaponTransformItem).SelectAllOrNot(selectAll);
            }
            RefreshTransformCount();
        }

        private void OnTransform()
        {
            if (selectedIdList.Count <= 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("未选中所需转换材料"));
                return;
            }
            StringBuilder sb = new StringBuilder();
            List<MagicWeaponRequester.TransformData> transformList = new List<MagicWeaponRequester.TransformData>();
            MagicWeaponRequester.TransformData data;
            // Each CostDic entry pairs a fragment-transform DB id with its source ids, and
            // db.count is the cost per target used as the costdic key.
            foreach (var costInfo in transformInfo.CostDic)
            {
                MagicWeaponFragmentTranformDB db = DB.Get<MagicWeaponFragmentTranformDB>(costInfo.Key);
                if (costdic.ContainsKey(db.count))
                {
                    data = new MagicWeaponRequester.TransformData();
                    data.id = costInfo.Key;
                    // Example: costdic[10] = 32 gives count 3, which spends 30 fragments.
                    data.count = costdic[db.count] / db.count;
                    if (data.count > 0)
                    {
                        transformList.Add(data);
                        
                        int cost = data.count * db.count;
                        int sort = 0;
                        // The builder is reused for each recipe, so it is cleared before the
                        // choice string for this recipe is built.
                        sb.Clear();
                        foreach (var sid in costInfo.Value)
                        {
                            if(selectedIdList.Contains(sid))
                            {
                                var count = ManagedSingleton<BagData>.Ins.GetBagItemCount(sid);
                                // Takes the smaller of the bag count and the remaining cost.
                                // Example: with cost 30, A holding 25 and B holding 7, this gives
                                // A=25, then B=5, and the choice string is "A=25_B=5".
                                count = cost - count >= 0 ? count : cost;
                                if(count > 0)
                                {
                                    // '_' is written only between entries, never before the first
                                    // one.
                                    if (sort != 0)
                                    {
                                        sb.Append('_');
                                    }
                                    cost -= count;
                                    sb.Append($"{sid}={count}");
                                    sort++;
                                }
                            }
                        }

                        data.choose = sb.ToString();
                    }
                }
            }

            // No recipe reached one whole target, so a tip is shown and nothing is sent.
            if (transformList.Count <= 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("法宝碎片不足"));
                return;
            }
            BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponFragmentTransfrom(transformList);
        }
    }
}
