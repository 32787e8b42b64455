/*
 * Shows a popup that lists each meditation stage's reward. OnInited builds the component, gives
 * the loop list a factory for its cells and makes both the close button and the mask close the
 * window. Each OnShow turns the mask on, binds the list to every stage record and shows the prize
 * item's icon, which opens an item tip when clicked. OnHide turns the mask off again.
 */
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.Event;
using LitJson;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MeditationPrizePopWindow : DoWindow
    {
        MeditationPrizePopComponent component;
        LoopScrollCellList RewardList;
        public int curLevel;
        public MeditationPrizePopWindow()
        {
            LoadViewPrefab("Meditation/MeditationPrizePop.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The pop area is the component's mainArea, so the component must already exist when
            // the base class calls this.
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Singleton<Lang>.Ins.Get("阶段奖励");
            component.stageTxt.text = Singleton<Lang>.Ins.Get("阶段");
            component.needTxt.text = Singleton<Lang>.Ins.Get("需求分数");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new(Transform);
            RewardList = component.rewardList.GetComponent<NormalLoopScrollCellList>();
            // The list calls this factory for each cell logic object it needs, and each item gets
            // a reference to this popup.
            RewardList.SetItemLogicDelegate(() =>
            {
                return new MeditationPrizeItem(this);
            });

            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }
        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }
        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask,true);
            OnShowList();
            // The icon always comes from stage 1's first prize entry, so stage 1 must exist and
            // have at least one entry, or First() throws.
            var itemId = ManagedSingleton<MeditationData>.Ins.GetStageDB(1).PRIZE_CurrencyStruct.First().Key;
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId).icon}", component.iconImg.image);
            // The click handler is replaced on every show and captures that show's itemId.
            component.iconImg.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(itemId);
            };
        }
        protected override void OnHide()
        {
            // The mask is turned off before base.OnHide, which reverses the OnShow step.
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        void OnShowList()
        {
            RewardList.SetDataList(ManagedSingleton<MeditationData>.Ins.GetAllStageDB());
        }

    }
}
