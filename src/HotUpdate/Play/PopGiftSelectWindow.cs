/*
 * Shows a popup list of selectable gift items placed over a given button. SwitchView takes a Data
 * bundle, keeps its close action and calls SetData. SetData places the main area above the button,
 * fills a pool of item objects, binds each to close the window and report its item, then sizes and
 * shifts the scroll area so it fits the canvas. Item objects are reused across calls: the prefab's
 * own item is the first pool entry, and copies are made only when more are needed. Closing by an
 * item or by the mask runs the stored close action.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using System;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class PopGiftSelectWindow : Window
    {
        private PopGiftSelectComponent component;
        private RectTransform canvas;
        private Action<int> selectAC;
        private Action closeAC;

        /// <summary>
        /// Pool of item objects. OnInited seeds it with the template item, so it is never empty
        /// when SetData runs.
        /// </summary>
        private List<GameObject> giftItems = new List<GameObject>();

        public PopGiftSelectWindow() : base()
        {
            LoadViewPrefab("PopWindows/PopGiftSelect.prefab");
        }

        public class Data
        {
            public BaseView view;
            public Transform transform;
            public Action<CommonItemData> selectAC;//item数据
            public List<CommonItemData> itemDatas;//礼包列表
            public Action closeAC;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Data tempData = data as Data;
                closeAC = tempData.closeAC;
                SetData(tempData.view, tempData.transform, tempData.itemDatas, tempData.selectAC);
            }
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new PopGiftSelectComponent(this.Transform);
            // Converts the button's position into canvas units for the horizontal fit. It requires
            // an object at path UI/UI.
            canvas = GameObject.Find("UI/UI").GetComponent<RectTransform>();
            giftItems.Add(component.giftItem.gameObject);

            //点击防穿透
            component.mask.OnClickEvent = Close;
        }

        protected override void Close()
        {
            base.Close();
            closeAC?.Invoke();
        }

        public void SetData(BaseView view, Transform transform, List<CommonItemData> itemDatas, Action<CommonItemData> selectAC)
        {
            // Half the button's width. It is used below as the upward offset of the main area.
            float selfWidth = transform.GetComponent<RectTransform>().rect.width / 2;//自身宽度
            component.mainArea.transform.position = transform.position;
            //Y方向进行一个单位偏移
            RectTransform mainRect = component.mainArea.GetComponent<RectTransform>();
            mainRect.anchoredPosition3D = new Vector3(mainRect.anchoredPosition.x, mainRect.anchoredPosition.y + selfWidth, 0);

            // Canvas-unit distance from the canvas centre to the button. A positive value means
            // the button is left of centre.
            float offsetX = canvas.rect.center.x - canvas.InverseTransformPoint(transform.position).x;//x偏移(偏移+,左;偏移-,右)

            //隐藏所有item
            foreach (GameObject item in giftItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            //将礼包按钮装载到目标容器上且赋值
            for (int i = 0; i < itemDatas.Count; i++)
            {
                if (giftItems.Count < i+1)
                {
                    // Adds one clone of the template, parented to the layout, only when index i
                    // has no object yet.
                    giftItems.Add(GameObject.Instantiate(component.giftItem, component.giftLayout.transform).gameObject);
                }
                GameObjectUtil.SetActive(giftItems[i], true);
                // itemData is declared inside the loop, so each click handler reports its own
                // item. The handler calls Close first, so closeAC fires before selectAC.
                CommonItemData itemData = itemDatas[i];
                //品质底框
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), giftItems[i].transform.GetComponent<Image>());
                //Icon
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, giftItems[i].transform.Find("GiftItemIcon").GetComponent<Image>());
                //数量
                giftItems[i].transform.Find("GiftItemQuaTxt").GetComponent<Text>().text = UIConfigure.NumToSprite(itemData.JieLevel, itemData.ItemBaseDB.quality);
                //绑定点击回调
                giftItems[i].GetComponent<S3Button>().OnClickEvent = ()=> 
                {
                    Close();
                    selectAC.Invoke(itemData);
                };
            }

            //计算滚动区域的x偏移
            int maxItem = 6;//最大显示
            RectTransform listRect = component.scrollView.GetComponent <RectTransform>();//scrollView
            RectTransform layoutRect = component.giftLayout.GetComponent<RectTransform>();//内部容器
            //内部容器重建，这时候layoutRect.rect.width才能正确计算
            LayoutRebuilder.ForceRebuildLayoutImmediate(layoutRect);
            //根据放入的更大的容器判断居中显示依据
            RectTransform checkRect = layoutRect;//用来判定移动的X偏移
            float moveX = 0;
            // With six or more items, the scroll view keeps its width and is the rect checked for
            // fit, it takes offsetX as its shift, the layout is offset by half the width
            // difference, and scrolling is elastic. With fewer items, the viewport shrinks to the
            // layout width at height 130 and scrolling is clamped.
            if (itemDatas.Count >= maxItem)
            { 
                checkRect = listRect;
                moveX = offsetX;
                layoutRect.anchoredPosition = new Vector2((layoutRect.rect.width - listRect.rect.width) / 2, 0);
                component.scrollView.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
            }
            else
            {
                component.viewport.GetComponent<RectTransform>().sizeDelta = new Vector2(layoutRect.sizeDelta.x, 130);
                component.scrollView.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
            }

            float checkWidth = checkRect.rect.width / 2;//x宽度
            // Reached when no shift is set yet: fewer than six items, or six or more with an
            // offsetX of 0. Example: canvas 1080 wide, offsetX 300, checkWidth 300. 600 exceeds
            // 540, so moveX = 600 - 520 = 80. The second test compares 0 with 520 and does not
            // apply. If both tests hold, the second result wins.
            if (moveX == 0)
            {
                float chRight = canvas.rect.width / 2 - 20;//右边允许的最大偏移
                if (MathF.Abs(offsetX + checkWidth) > canvas.rect.width / 2)
                {
                    moveX = MathF.Abs(offsetX + checkWidth) - chRight;
                }
                if (MathF.Abs(offsetX - checkWidth) > chRight)
                {
                    moveX = chRight - MathF.Abs(offsetX - checkWidth);
                }
            }
            listRect.anchoredPosition = new Vector2(moveX, listRect.anchoredPosition.y);
            //背景拉伸到scrollView的左右两边
            component.right.GetComponent<RectTransform>().sizeDelta = new Vector2(checkWidth + moveX, 150);
            component.left.GetComponent<RectTransform>().sizeDelta = new Vector2(checkWidth - moveX, 150);
        }
    }
}
