/*
 * Window for the multiple-dungeon room. The prefab is loaded in the constructor and its component
 * is bound in OnInited. On show, the rect's offsets are zeroed so it fills its anchors, and the
 * whole window rect is reported as its main area.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    //多人副本游戏房间界面
    public class MultipleRoomWindow : DoWindow
    {
        private MultipleRoomComponent component;
        public MultipleRoomWindow()
        {
            this.LoadViewPrefab("MultipleDungeon/MultipleRoom.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MultipleRoomComponent(Transform);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        protected override void OnShow()
        {
            base.OnShow();
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
    }
}
