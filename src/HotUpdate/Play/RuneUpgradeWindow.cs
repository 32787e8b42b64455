/*
 * Result window for a batch of rune upgrades: each show reloads the rune list from RuneModule into
 * the scroll list and starts an effect, which OnHide releases.
 */
using AOT;
using HotUpdate;
using HotUpdate.UIExtern;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class RuneUpgradeWindow : Window
    {
        public RuneUpgradeWindow()
        {
            LoadViewPrefab("Rune/RuneUpgrade.prefab");
        }
        private RuneUpgradeComponent component;
        private NormalLoopScrollCellList runePack;

        protected override void OnInited()
        {
            base.OnInited();
            component = new RuneUpgradeComponent(Transform);
            runePack = component.runePack.GetComponent<NormalLoopScrollCellList>();
            component.titleTxt.text = Lang.Ins.Get("完成符印升级");
            runePack.SetItemLogicDelegate(() =>
            {
                // Each list cell gets a new RuneUpgradeItem.
                return new RuneUpgradeItem();
            });
        }

        protected override void OnShow()
        {
            base.OnShow();
            LoadData();
            PlayEffect();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Handlers attach on register, and a click on the mask closes the window.
            InitBtnEvents();
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Releases the effect started by the last show.
            effect?.Release();
        }
        private void InitBtnEvents()
        {
            component.mask.OnClickEvent = Close;
        }
        private void LoadData()
        {
            // The list is re-read on every show, so it reflects the latest batch.
            List<RuneInfo> list = ManagedSingleton<RuneModule>.Ins.Data.GetUpgradeRuneInfos();
            runePack.SetDataList(list);
        }

        Effect effect;
        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, UnityEngine.Vector2.zero);
        }
    }
}
