/*
 * Shows a reward pop-up with a title, a scrolling list of item cells and an effect, closed by
 * tapping the mark. SwitchView takes a Data holding a title and an item list. It merges entries
 * that share an item id and hands the result to a LoopScrollCellList whose cells are PrizeItem
 * delegates. OnHide releases the effect and clears the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    //通用奖励展示弹窗
    //支持配置标题
    public class CommonPrizeWindow : Window
    {
        private CommonPrizePopComponent component;
        private LoopScrollCellList scrollView;

        private Effect effect;

        public CommonPrizeWindow()
        {
            LoadViewPrefab("Common/CommonPrizePop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CommonPrizePopComponent(Transform);
            scrollView = component.prizeGroup.GetComponent<LoopScrollCellList>();
            // The list calls this factory for each cell it creates, giving every cell its own
            // PrizeItem tied to this window for texture loading.
            scrollView.SetItemLogicDelegate(() =>
            {
                return new PrizeItem(this);
            });
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            component.mark.OnClickEvent = Close;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var lightImg = component.light.GetComponent<RectTransform>();

            // Sets the light image's height to half the window height plus its anchored y plus the
            // bottom inset. For example, a height of 1600, y of 200 and bottom of 50 give 800 +
            // 200 + 50 = 1050.
            var total = RectTransform.rect.height / 2 + lightImg.anchoredPosition.y + botHeight;
            lightImg.sizeDelta = new Vector2(lightImg.sizeDelta.x, total);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            base.OnHide();
            effect?.Release();
            scrollView.Clear(true);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                var obj = data as Data;
                component.titleTxt.text = obj.title;
                scrollView.SetDataList(MergeData(obj.itemData));
                // The returned handle is kept so that OnHide can release it.
                effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero);
            }
        }

        public class Data
        {
            public string title;
            public List<CommonItemData> itemData;
        }

        /// <summary>
        /// Combines entries that share an Id and keeps first-seen order. idMap maps each id to its
        /// slot in newLst. The first entry is wrapped with new CommonItemData(model), and later
        /// ones are added to that slot with the + operator. Example: ids 5, 7, 5 give two entries,
        /// with the second 5 added into slot 0. A null or empty list is returned unchanged.
        /// </summary>
        public List<CommonItemData> MergeData(List<CommonItemData> lst)
        {
            if (lst is null || lst.Count == 0) return lst;
            List<CommonItemData> newLst = new List<CommonItemData>();
            Dictionary<int, int> idMap = new Dictionary<int, int>();
            for (int i = 0; i < lst.Count; i++)
            {
                CommonItemData model = lst[i];
                int id = model.Id;
                if (idMap.ContainsKey(id))
                {
                    newLst[idMap[id]] += model;
                }
                else
                {
                    idMap.Add(id, newLst.Count);
                    newLst.Add(new CommonItemData(model));
                }
            }
            return newLst;
        }

        private class PrizeItem : LoopScrollCellItemDelegate
        {
            private PrizeItemComponent component;
            private BaseView view;

            public PrizeItem(BaseView view)
            {
                this.view = view;
            }

            public override void Initialize(LoopScrollCellItem item, Transform transform)
            {
                base.Initialize(item, transform);
                component = new PrizeItemComponent(transform);
                // The effect is played once, when the cell is created, not on each SetData.
                EffectUtils.PlayEffect(2100009, component.prizeIcon.transform, Vector3.zero);
            }

            public override void SetData(object data)
            {
                base.SetData(data);

                if(data != null)
                {
                    var obj = data as CommonItemData;
                    //头像背景
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + obj.ItemBaseDB.icon, component.prizeIcon);
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(obj.ItemBaseDB.quality),
                        component.mTransform.GetComponent<Image>());

                    // Actor-add items and cards show a quality sprite in actor_Qua and hide
                    // quaTxt. Other items show quaTxt only when JieLevel is set, drawn with their
                    // quality.
                    GameObjectUtil.SetActive(component.actor_Qua.gameObject, obj.ItemBaseDB.itemType == ItemType.AddActorItem || obj.ItemBaseDB.itemType == ItemType.Card);

                    if (obj.ItemBaseDB.itemType == ItemType.AddActorItem || obj.ItemBaseDB.itemType == ItemType.Card)
                    {
                        GameObjectUtil.SetActive(component.quaTxt, false);
                        component.actor_Qua.text = UIConfigure.GetSpriteByQua(obj.ItemBaseDB.quality);
                    }
                    else if (!string.IsNullOrEmpty(obj.JieLevel))
                    {
                        GameObjectUtil.SetActive(component.quaTxt, true);
                        component.quaTxt.text = UIConfigure.NumToSprite(obj.JieLevel, obj.ItemBaseDB.quality);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.quaTxt, false);
                    }
                    
                    component.prizeNum.text = obj.GetNumStr();
                }
                
            }
        }
    }
}
