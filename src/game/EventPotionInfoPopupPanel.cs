/*
 * Popup panel whose close button, wired up in Start, resolves the event potion data manager,
 * awaits showing its main UI panel, then destroys the info panel.
 */
using asap.core;
using Cysharp.Threading.Tasks;
using GameCore;
 using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace game
{

    public class EventPotionInfoPopupPanel : global::BasePanel
    {
        private Button btn_close;

        async void OnBtnCloseClickListener()
        {

            var dataManager = GContext.container.Resolve<EventPotionDataManager>();
            // Awaiting here means the info panel is destroyed only after the main panel has been
            // shown.
            await UIManager.Instance.ShowUI(dataManager.GetUIPanel());
            GameCore.UIManager.Instance.DestroyUI(dataManager.GetInfoPanel(), 0);
        }

        protected override void Start()
        {
            // Requires a child named btn_close with a Button component, or this line throws.
            btn_close = transform.Find("btn_close").GetComponent<Button>();
            btn_close.onClick.AddListener(OnBtnCloseClickListener);
            base.Start();
        }
    }
}
