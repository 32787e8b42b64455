/*
 * Shows a pop-up saying an item is lacking, with its icon, a line of text, ways to obtain it and
 * shop packs that can be bought. The constructor loads the view and six row prefabs. SwitchView
 * takes an ItemBaseDB, fills pooled ItemGetWayItem and ShopPackItem rows under one container and
 * starts a looping background rotation. Rows are reused across calls and surplus ones are hidden
 * rather than destroyed. OnHide unregisters the pack rows and pauses the tween so that a later
 * SwitchView resumes it.
 */
using AOT;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    // 通用道具不足弹窗
    public class CommonItemLockWindow : Window
    {
        private CommonItemLackTipComponent component;

        private GameObject itemWayObj;
        private GameObject shopPackItemObj;
        private GameObject currencyItemObj;
        private GameObject goodsItemObj;
        private GameObject addItemObj;
        private GameObject layoutItemObj;

        private Tweener tweener;

        private List<ItemGetWayItem> wayItems = new List<ItemGetWayItem>();
        private List<ShopPackItem> packItems = new List<ShopPackItem>();

        public CommonItemLockWindow()
        {
            LoadViewPrefab("Common/CommonItemLackTip.prefab");

            // Each callback stores its loaded asset in a field. SwitchView uses these fields as
            // Instantiate templates and passes them to ShopPackItem, so they must be set before a
            // SwitchView that needs new rows.
            LoadItemPrefab<GameObject>("UI/Common/Item/ItemGetWayItem.prefab", asset => { itemWayObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackItem.prefab", asset => { shopPackItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackCurrencyItem.prefab", asset => { currencyItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackGoodsItem.prefab", asset => { goodsItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopAndItem.prefab", asset => { addItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackLayoutItem.prefab", asset => { layoutItemObj = asset; });

        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CommonItemLackTipComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
        }
  
        public override bool Destroy()
        {
            // Kills the looping rotation tween before the base destroy; the tween was created with
            // auto-kill turned off.
            tweener.Kill();
            tweener = null;

            return base.Destroy();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            base.OnHide();

            // Each pack row gets OnUnRegister, matching the OnRegister that SwitchView called.
            // Pause keeps the tween alive so PlayAnim can resume it.
            for (int i = 0, max = packItems.Count; i < max; ++i)
            {
                var packItem = packItems[i];
                packItem.OnUnRegister();
            }
            tweener.Pause();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                var obj = data as ItemBaseDB;
                LoadTex2d(UIAssetDefine.AtLoadItem + obj.icon, component.itemIcon);
                component.tipTxt.text = string.Format(Singleton<Lang>.Ins.Get("道具{0}不足， 地主家也没余粮啊！"), Singleton<Lang>.Ins.DBGet(obj.name));

                //获取途径
                var wayDescribe = obj.sourceDescribe.ToIntList('=');
                // sourceDescribe is split on '=' into ints, one per way row; for example "3=7"
                // gives two rows fed 3 and 7. All rows are hidden first, then the first
                // wayDescribe.Count rows are shown, and a new row is created only when the pool is
                // too short.
                foreach (var item in wayItems)
                {
                    item.SetActive(false);
                }
                for (int wayIndex = 0, wayCount = wayDescribe.Count; wayIndex < wayCount; ++wayIndex)
                {
                    if (wayItems.Count < (wayIndex + 1))
                    {
                        GameObject wayItemObj = GameObject.Instantiate(itemWayObj, component.container.transform);
                        wayItems.Add(new ItemGetWayItem(this, wayItemObj.transform));
                    }
                    wayItems[wayIndex].SetActive(true);
                    wayItems[wayIndex].SetData(wayDescribe[wayIndex]);
                }

                // dataIndex is the index of the last pack row shown, so -1 means none has been
                // shown yet.
                var dataIndex = -1;
                if (!string.IsNullOrEmpty(obj.commodityId))
                {
                    // commodityId holds groups separated by '_', and each group is a list of
                    // '='-separated commodity ids. Within a group, the first id that parses,
                    // exists in ShopData, has not ended and is not sold out gets a row; break then
                    // moves on to the next group. Each group therefore yields at most one row.
                    // Example: with "101=102_201" and 101 expired, 102 is shown, then 201 if it is
                    // valid.
                    var array = obj.commodityId.Split('_');
                    for (int index = 0, max = array.Length; index < max; ++index)
                    {
                        var item = array[index];
                        var subArray = item.Split('=');
                        if (subArray.Length <= 0)
                            continue;

                        for (int subIndex = 0, subMax = subArray.Length; subIndex < subMax; ++subIndex)
                        {
                            var subItem = subArray[subIndex];
                            if (int.TryParse(subItem, out int subResult))
                            {
                                var commodityInfo = ManagedSingleton<ShopData>.Ins.GetCommodityInfoById(subResult);
                                if (null == commodityInfo)
                                    continue;
                                // An endTime of 0 or less means no end time; otherwise it must be
                                // later than the current server time.
                                if (commodityInfo.endTime <= 0 || commodityInfo.endTime > Singleton<ServerTime>.Ins.Time)
                                {
                                    // A limited commodity is skipped once its historyProto count
                                    // reaches limitCount; a null history counts as zero.
                                    if (commodityInfo.config.limitType != 0)
                                    {
                                        int limitResult = 0;
                                        if (commodityInfo.historyProto != null)
                                        {
                                            limitResult = commodityInfo.historyProto.Count;
                                        }
                                        if (limitResult >= commodityInfo.config.limitCount)
                                            continue;
                                    }
                                    ++dataIndex;
                                    ShopPackItem item1 = null;
                                    if (packItems.Count > dataIndex)
                                    {
                                        item1 = packItems[dataIndex];
                                    }
                                    else
                                    {
                                        item1 = new ShopPackItem(this, currencyItemObj, goodsItemObj, addItemObj, layoutItemObj);
                                        var obj1 = GameObject.Instantiate(shopPackItemObj, component.container.transform);
                                        item1.Initialize(obj1.transform);
                                        packItems.Add(item1);
                                    }
                                    GameObjectUtil.SetActive(item1.Transform, true);
                                    item1.SetData(commodityInfo);
                                    item1.OnRegister();
                                    // Moving the row to the end keeps pack rows after the way rows
                                    // in the shared container.
                                    item1.Transform.SetAsLastSibling();
                                    break;
                                }
                            }
                        }

                    }


                }

                // Rows past dataIndex are left over from earlier calls and are unregistered and
                // hidden. With no match, dataIndex is -1 and every pack row is hidden.
                if (packItems.Count > (dataIndex + 1))
                {
                    for (int i = dataIndex + 1, max = packItems.Count; i < max; ++i)
                    {
                        var packItem = packItems[i];
                        packItem.OnUnRegister();
                        GameObjectUtil.SetActive(packItem.Transform, false);
                    }
                }

                PlayAnim();
            }
        }

        /// <summary>
        /// On first use, builds a tween that turns bg's z rotation from 0 to 360 over 10 seconds,
        /// linear and looping forever. Auto-kill is off, so OnHide can pause it and later calls
        /// resume it with Play.
        /// </summary>
        private void PlayAnim()
        {
            if (tweener is null)
            {
                tweener = DOTween.To(() =>
                {
                    return new Vector3(0, 0, 0);
                }, v =>
                {
                    component.bg.GetComponent<RectTransform>().eulerAngles = v;
                }, new Vector3(0, 0, 360), 10).SetLoops(-1)
                    .SetAutoKill(false)
                    .SetEase(Ease.Linear);
            }
            else
            {
                tweener.Play();
            }
        }

    }
}
