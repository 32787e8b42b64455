/*
 * Shows the completion popup for one cultivation entry: the constructor loads the prefab, OnInited
 * wraps its Transform in CultivateCompleteComponent, and later hooks read that component, so they
 * rely on OnInited having run first. SwitchView fills the name, level, icon and description from
 * CultivateData for the type passed as data and starts an effect, which OnHide releases; tapping
 * the mark closes the window.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using AOT;
using UnityEngine.EventSystems;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class CultivateCompleteWindow : Window
    {
        private CultivateCompleteComponent component;
        private Effect effect;

        public CultivateCompleteWindow()
        {
            LoadViewPrefab("Cultivate/CultivateComplete.prefab");
        }

        #region 生命周期函数

        protected override void OnInited()
        {
            base.OnInited();
            component = new CultivateCompleteComponent(Transform);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            component.mark.OnClickEvent = Close;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var rtr = component.light.GetComponent<RectTransform>();
            // Only the height changes: half the window height plus the light's anchored y plus the
            // bottom inset, e.g. a 1334-tall window, y of -200 and inset of 34 give 667 - 200 + 34
            // = 501; the width is kept.
            var height = RectTransform.rect.height / 2 + rtr.anchoredPosition.y + botHeight;
            rtr.sizeDelta = new Vector2(rtr.sizeDelta.x, height);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("修炼成功");
            component.quitTxt.text = Lang.Ins.Get("点击空白位置关闭界面");
        }

        protected override void OnHide()
        {
            base.OnHide();
            effect?.Release();
        }

        #endregion

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed int cultivation type, because the unboxing cast throws
            // otherwise; null leaves the previous contents in place and starts no effect.
            if (data != null)
            {
                CultivateInfo info = CultivateData.Ins.GetCultivateInfoByType((int)data);
                component.name.text = Lang.Ins.DBGet(info.describe.name);
                component.level_Txt.text = $"{info.level}/{info.describe.bestLevel}";
                LoadTex2d(UIAssetDefine.AtLoadSkill + info.describe.icon, component.icon);
                component.desTxt.text = TipsUtils.DescribeChange(info.db.describeParam.ToStringList('_'), Lang.Ins.DBGet(info.describe.describe), info.describe.id);
                effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero);
            }
        }
    }
}
