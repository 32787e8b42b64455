/*
 * Fills one scroll-list row from a "label=count" string, tinting both texts green when the count
 * equals CanEatPillCount for the window's current career and pill.
 */
using System;
using AOT;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class QuenchedBodyRuleitem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
    {
        private QenchedBodyRuleItemComponent component;
        private QuenchedBodyWindow win;
        private int costId;

        public QuenchedBodyRuleitem(QuenchedBodyWindow window)
        {
            win = window;
        }

        public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new QenchedBodyRuleItemComponent(trans);
        }
        public override void SetData(object data)
        {
            // Expects a string containing '='; for "3=5", num shows "3" and max formats the "{0}粒"
            // template with "5".
            var item = (data as string).Split('=');
            var can = ManagedSingleton<QuenchedBodyData>.Ins.CanEatPillCount(win.curCarrer, win.curPill);
            // The count is compared numerically, so only rows whose count matches the current
            // allowance are highlighted.
            if (item[1].ToInt() == can)
            {
                component.num.text = $"<color=#1fd760>{item[0]}</color>";
                component.max.text = $"<color=#1fd760>{string.Format(Singleton<Lang>.Ins.Get("{0}粒"), item[1])}</color>";
            }
            else
            {
                component.num.text = item[0];
                component.max.text = string.Format(Singleton<Lang>.Ins.Get("{0}粒"), item[1]);
            }
        }
    }
}
