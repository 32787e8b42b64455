/*
 * Confirmation popup for resetting either one race's mastery skills or all talents. SwitchView
 * receives the mode and race and calls RefreshInfo. RefreshInfo works out the cost item and
 * amount, whether the bag can pay it, and how many points would come back, then fills the texts
 * and icons and sets the button's gray state. OnBtnReset repeats both checks, sends the matching
 * reset request and closes. The mark and the close button both close the popup.
 */
using System;
using System.Collections.Generic;


using AOT;

using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillResetPopWindow : DoWindow
    {
        //组件
        SkillResetPopComponent component;

        //数据
        private int costId;
        private int costNum;
        private int returnPoint;
        private int pointId;
        private int race;
        private string tips;
        /// <summary>
        /// Set only by RefreshInfo and read by OnBtnReset, so the click checks match what the popup
        /// last showed.
        /// </summary>
        private bool canReset;
        private WindowType type;

        public SkillResetPopWindow()
        {
            LoadViewPrefab("Skill/SkillResetPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SkillResetPopComponent(Transform);
            // Clicking the mark outside the content closes the popup, just like the close button.
            component.mark.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
            component.resetBtn.OnClickEvent = OnBtnReset;
            component.lingyu.OnClickEvent = OpenItemPop;
        }

        protected override void OnRegister()
        {
            base.OnRegister();

        }

        protected override void OnShow()
        {
            base.OnShow();
            // The mark is shown on show and hidden before the base hide runs.
            GameObjectUtil.SetActive(component.mark, true);
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Data openData = data as Data;
                type = openData.type;
                race = openData.race;
                RefreshInfo();
            }
        }

        //刷新面板信息
        private void RefreshInfo()
        {
            canReset = false;
            if (type == WindowType.Skill)
            {
                // In Skill mode, the row's gold_bound is checked first against the count of item
                // 1. When gold > 0, gold replaces the shown cost, and canReset ends true if either
                // amount is affordable. Example: gold_bound 100, gold 50 and 80 held fails the
                // first check but passes the second.
                CostDB costDb = DB.Get<CostDB>(RoleUtils.SundryDb.heroSpellResetCost);
                costNum = costDb.gold_bound;
                costId = 1;
                if (costNum <= ManagedSingleton<BagData>.Ins.GetValues(1))
                {
                    canReset = true;
                }
                if (costDb.gold > 0)
                {
                    costNum = costDb.gold;
                    costId = 1;
                    if (costNum <= ManagedSingleton<BagData>.Ins.GetValues(1))
                    {
                        canReset = true;
                    }
                }
                //技能
                pointId = ManagedSingleton<SkillData>.Ins.GetCurrencyIdByRace(race);
                returnPoint = ManagedSingleton<SkillData>.Ins.GetReturnSkillPoint(race);
            }
            else if (type == WindowType.Talent)
            {
                returnPoint = ManagedSingleton<TalentData>.Ins.GetReturnPoint();
                //需要消耗
                string[] cost = RoleUtils.SundryDb.talentResetCost.Split("=");
                // The talent cost is read as "id=amount", so "5=200" gives costId 5 and costNum
                // 200. canReset then compares costNum with the bag count of that item.
                costId = Convert.ToInt32(cost[0]);
                costNum = Convert.ToInt32(cost[1]);
                //天赋
                canReset = costNum <= ManagedSingleton<BagData>.Ins.GetValues(costId);
                pointId = 17;
            }
            // The title, the labels and the empty-reset tip are all picked by mode.
            component.nameTxt.text = type == WindowType.Skill ? Lang.Ins.Get("重置精通技能") : Lang.Ins.Get("重置天赋");
            component.tipsTxt.text = type == WindowType.Skill ? Lang.Ins.Get("可退还的精通点数") : Lang.Ins.Get("可退还的天赋点数");
            component.desTxt.text = type == WindowType.Skill ? Lang.Ins.Get("是否重置该职业的所有精通技能") : Lang.Ins.Get("是否重置所有天赋");
            component.resetTxt.text = type == WindowType.Skill ? Lang.Ins.Get("重置技能") : Lang.Ins.Get("重置天赋");
            tips = type == WindowType.Skill ? Lang.Ins.Get("当前无精通技能可重置") : Lang.Ins.Get("当前无学习天赋可重置");

            component.numTxt.text = string.Format("{0}", returnPoint);
            component.coin_Txt.text = string.Format("{0}", costNum);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId).icon, component.lingyu_Ima);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(pointId).icon, component.pointIconIma);

            // The button is grayed when the cost is unaffordable or nothing would be returned, but
            // it still receives clicks. OnBtnReset then shows the reason.
            if (!canReset || returnPoint == 0)
            {
                component.resetBtn.SetGray(false);
                return;
            }
            component.resetBtn.SetDefault();
        }
        //重置
        private void OnBtnReset()
        {
            // Nothing-to-return is checked first, so its tip wins when both checks fail.
            if (returnPoint == 0)
            {
                TipsUtils.OpenTips(tips);
                return;
            }
            if (!canReset)
            {
                TipsUtils.OpenCommonItemLackTips(costId, Lang.Ins.Get("{0}不足，无法重置"));
                return;
            }
            if (type == WindowType.Skill)
            {
                BaseRequester<SkillRequester>.Ins.SkillReset(race);
            }
            else if (type == WindowType.Talent)
            {
                BaseRequester<TalentRequester>.Ins.OnTalentReset();
            }
            // Closes right after sending, without waiting for a reply.
            Close();
        }

        //打开获取途径
        private void OpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(costId);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Uses the content panel as the pop area, which needs the component built in OnInited.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }


        public enum WindowType
        {
            Skill,
            Talent
        }
        public class Data
        {
            public WindowType type;
            public int race;
        }

    }
}
