/*
 * Shows the result of a sweep: the window title, a scrolling list of prizes, and a footer that
 * offers another sweep when a free run or enough cost items remain. SwitchView unpacks a Data
 * object into SetShowViewData, and SetShowViewData chooses which footer parts to show. The
 * callback in that Data is kept so that OnAgainBtn can run it. OnShow and OnHide start and release
 * the window effect as a pair, and each prize cell in the list is bound through the nested
 * PrizeItem.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class DungeonSweepWindow : Window
    {
        /// <summary>
        /// Carries everything SwitchView needs in one object; times, free and maxAdd drive the
        /// free-count text, and costId and costNum drive the paid path.
        /// </summary>
        public class Data
        {
            public string name;
            public int times;
            public int free;
            public int maxAdd;
            public int challengeTimes;
            public int challengeMax;
            public int costId;
            public int costNum;
            public List<CommonItemData> prizeList;
            /// <summary>
            /// When null, the footer is hidden and no further sweep is offered.
            /// </summary>
            public System.Action aganstAC;
        }
        
        private DungeonSweepComponent component;
        private LoopScrollCellList scrollView;
        private Effect effect;
        /// <summary>
        /// Callback run by the again button; it is set only when the footer is shown.
        /// </summary>
        private System.Action aganstAC;
        
        public DungeonSweepWindow()
        {
            LoadViewPrefab("Dungeon/DungeonSweep.prefab");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            base.OnHide();
            effect?.Release();
        }

        /// <summary>
        /// Builds the component wrapper first, because the scroll list, mask and button bindings
        /// below all read from it.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonSweepComponent(Transform);
            scrollView = component.prizeGroup.GetComponent<LoopScrollCellList>();
            // The list calls this factory for each cell it creates, so every cell can use this
            // window's texture loading.
            scrollView.SetItemLogicDelegate(delegate { return new PrizeItem(this); });
            component.mask.OnClickEvent = Close;
            component.againBtn.OnClickEvent = OnAgainBtn;
        }

        /// <summary>
        /// Stretches the light element from its anchor down to the bottom inset, for example 1334 /
        /// 2 + (-200) + 34 = 501 height.
        /// </summary>
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var rTransform = component.light.GetComponent<UnityEngine.RectTransform>();
            var rHeight = RectTransform.rect.height / 2 + rTransform.anchoredPosition.y + botHeight;
            rTransform.sizeDelta = new UnityEngine.Vector2(rTransform.sizeDelta.x, rHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Each show creates a new effect, which OnHide releases.
            PlayEffect();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Expects data to be a Data instance.
            var d = data as Data;
            SetShowViewData(d.name, d.times, d.free, d.maxAdd, d.challengeTimes, d.challengeMax, d.costId, d.costNum, d.prizeList, d.aganstAC);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.againBtnTxt.text = Singleton<Lang>.Ins.Get("继续扫荡");
            component.closeTxt.text = Singleton<Lang>.Ins.Get("点击关闭界面");
            component.sweepTxt.text = Singleton<Lang>.Ins.Get("扫荡成功");
        }

        /// <summary>
        /// Fills the title and prize list, then picks a footer state, checking in this order: no
        /// callback, challenge limit reached, free runs left, cost items owned, and otherwise
        /// everything hidden.
        /// </summary>
        private void SetShowViewData(string name, int times, int free, int maxAdd, int challengeTimes, int challengeMax, int costId, int costNum, List<CommonItemData> prizeList, System.Action aganstAC)
        {
            component.name.text = name;
            scrollView.SetDataList(prizeList);

            if(aganstAC == null)
            {
                GameObjectUtil.SetActive(component.free.gameObject, false);
                GameObjectUtil.SetActive(component.cost.gameObject, false);
                GameObjectUtil.SetActive(component.againBtn.gameObject, false);
                return;
            }

            this.aganstAC = aganstAC;

            // For example, with challengeTimes 10 and challengeMax 10, no further sweep is offered
            // even if free runs remain.
            if(challengeTimes >= challengeMax)
            {
                GameObjectUtil.SetActive(component.free.gameObject, false);
                GameObjectUtil.SetActive(component.cost.gameObject, false);
                GameObjectUtil.SetActive(component.againBtn.gameObject, false);
                return;
            }

            if(times > 0)
            {
                GameObjectUtil.SetActive(component.free.gameObject, true);
                GameObjectUtil.SetActive(component.cost.gameObject, false);
                GameObjectUtil.SetActive(component.againBtn.gameObject, true);
                // The total is coloured once the remaining count reaches maxAdd; for times=3,
                // free=5 and maxAdd=3 this shows 3/5 with the 5 coloured.
                if (times >= maxAdd)
                    component.num.text = string.Format("{0}{1}/<color=#c74834>{2}</color>", Singleton<Lang>.Ins.Get("剩余免费次数"), times, free);
                else
                    component.num.text = string.Format("{0}{1}/{2}", Singleton<Lang>.Ins.Get("剩余免费次数"), times, free);
            }
            else
            {
                // A costId of 0 means there is no paid option, so the footer stays hidden.
                if (costId != 0 && ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) >= costNum )
                {
                    GameObjectUtil.SetActive(component.free.gameObject, false);
                    GameObjectUtil.SetActive(component.cost.gameObject, true);
                    GameObjectUtil.SetActive(component.againBtn.gameObject, true);

                    // Shows the bag count against the required count, such as 7/5.
                    component.costNum.text = string.Format("{0}/{1}", ManagedSingleton<BagData>.Ins.GetBagItemCount(costId), costNum);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId).icon, component.costIcon);
                }
                else
                {
                    GameObjectUtil.SetActive(component.free.gameObject, false);
                    GameObjectUtil.SetActive(component.cost.gameObject, false);
                    GameObjectUtil.SetActive(component.againBtn.gameObject, false);
                }
            }
        }

        private void OnAgainBtn()
        {
            // Runs the callback before closing, so it is called while this window is still open.
            aganstAC?.Invoke();
            this.Close();
        }

        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, UnityEngine.Vector3.zero);
        }

        /// <summary>
        /// A reusable list cell; Initialize runs once per cell object, while SetData runs again
        /// each time the cell is recycled for another prize.
        /// </summary>
        private class PrizeItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
        {
            private PrizeItemComponent component;
            private BaseView view;

            public PrizeItem(BaseView view)
            {
                this.view = view;   
            }

            public override void Initialize(LoopScrollCellItem item, UnityEngine.Transform transform)
            {
                base.Initialize(item, transform);
                component = new PrizeItemComponent(transform);
                // The effect is attached once when the cell is created, not on each rebind.
                EffectUtils.PlayEffect(2100009, component.prizeIcon.transform, UnityEngine.Vector3.zero);
            }

            public override void SetData(object data)
            {
                base.SetData(data);
                if (data != null)
                {
                    var info = data as CommonItemData;
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + info.ItemBaseDB.icon, component.prizeIcon);
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.ItemBaseDB.quality), component.mTransform.GetComponent<UnityEngine.UI.Image>());

                    // The quality visibility is set both ways on every bind, so a recycled cell
                    // does not keep a badge from its previous item.
                    GameObjectUtil.SetActive(component.actor_Qua.gameObject, info.ItemBaseDB.itemType == ItemType.AddActorItem || info.ItemBaseDB.itemType == ItemType.Card);
                    if (info.ItemBaseDB.itemType == ItemType.AddActorItem || info.ItemBaseDB.itemType == ItemType.Card)
                    {
                        GameObjectUtil.SetActive(component.quaTxt, false);
                        component.actor_Qua.text = UIConfigure.GetSpriteByQua(info.ItemBaseDB.quality);
                    }
                    else
                    {
                        // For other item types, the level badge appears only when JieLevel is
                        // non-empty.
                        if (!string.IsNullOrEmpty(info.JieLevel))
                        {
                            GameObjectUtil.SetActive(component.quaTxt, true);
                            component.quaTxt.text = UIConfigure.NumToSprite(info.JieLevel, info.ItemBaseDB.quality);
                        }
                        else
                        {
                            GameObjectUtil.SetActive(component.quaTxt, false);
                        }
                    }
                    component.prizeNum.text = info.GetNumStr();
                }
            }
        }
    }
}
