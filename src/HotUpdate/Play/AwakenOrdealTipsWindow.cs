/*
 * Popup with the requirements of the next awaken stage. The stage title comes from the config of
 * Stage + 1, and the required bead level from the current stage's maxLevel. The component is
 * created in OnInited, and OnInitArea depends on it. The mask and the close button both only close
 * the popup.
 */
using System.Collections.Generic;
using HotUpdate;

namespace HotUpdate.Play
{
    public class AwakenOrdealTipsWindow : DoWindow
    {
        AwakenOrdealTipsComponent component;

        public AwakenOrdealTipsWindow()
        {
            LoadViewPrefab("Awaken/AwakenOrdealTips.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<UnityEngine.RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new AwakenOrdealTipsComponent(Transform);
            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("觉醒考验");
            component.condition2_txt.text = Lang.Ins.Get("成功战胜心魔");
        }

        protected override void OnDynamicLanguage()
        {
            base.OnDynamicLanguage();
            int nextStage = ManagedSingleton<AwakenData>.Ins.Stage + 1;
            AwakenStageDB db = DB.Get<AwakenStageDB>(nextStage);
            // Stage ids start at 0, so the label adds one to the config id. With current stage 2,
            // config 3 is read and shown as stage 4.
            component.stage_txt.text = Lang.Ins.Get("第{0}阶段：{1}", nextStage + 1, Lang.Ins.DBGet(db.titleName));
            db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
            component.condition1_txt.text = Lang.Ins.Get("将所有的破魔珠升级到{0}级", db.maxLevel);
        }

        private void BindBtn()
        {
            component.mask_btn.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
        }
    }
}
