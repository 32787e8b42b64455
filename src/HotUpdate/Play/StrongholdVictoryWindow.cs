/*
 * Shows the stronghold victory view. The constructor loads the prefab, and OnInited builds the
 * component from the window transform. The whole window is placed in the main area. The show, hide
 * and register overrides only call the base class.
 */
using System.Collections.Generic;
using DG.Tweening;
using Google.Protobuf.Collections;
using Proto;

namespace HotUpdate.Play
{
    public class StrongholdVictoryWindow : DoWindow
    {
        private StrongholdVictoryComponent component;

        public StrongholdVictoryWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdVictory.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            this.component = new StrongholdVictoryComponent(Transform);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }
        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }
    }
}
