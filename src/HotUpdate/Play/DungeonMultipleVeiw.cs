/*
 * Sets up a sub-view whose two buttons get localized labels; the team button opens
 * MultipleRoomWindow through WindowManager under the UI root.
 */
using UnityEngine;
using UnityEngine.UI;

using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;

using Cysharp.Threading.Tasks;
using LitJson;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class DungeonMultipleVeiw : UIView
    {
        MultipleDungeonComponent component;

        public DungeonMultipleVeiw()
        {
            LoadViewPrefab("MultipleDungeon/MultipleDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MultipleDungeonComponent(Transform);
            // The handler is assigned rather than added, so later inits replace it instead of
            // stacking a second one.
            component.teamBtn.OnClickEvent = OnBtnTeam;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.treasureBtnTxt.text = AOT.Singleton<Lang>.Ins.Get("藏宝阁");
            component.teamBtnTxt.text = AOT.Singleton<Lang>.Ins.Get("队伍大厅");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets stretch the rect to its anchors, the same fit DungeonMaterialVeiw
            // applies on show.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        #region BTNEvent
        private void OnBtnTeam()
        {
            AOT.Singleton<WindowManager>.Ins.Open<MultipleRoomWindow>(UIRootType.UI);
        }
        #endregion
    }
}
