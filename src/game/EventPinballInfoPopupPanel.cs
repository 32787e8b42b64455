/*
 * Closes the pinball info popup: clicking the close button first awaits showing the pinball
 * event's main panel, then destroys this info panel, both panels supplied by the resolved
 * EventPinballDataManager.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
	public class EventPinballInfoPopupPanel : BasePanel
	{
		private Button btn_close;

		private async void OnBtnCloseClickListener()
		{
			var dataManager = GContext.container.Resolve<EventPinballDataManager>();
			await UIManager.Instance.ShowUI(dataManager.GetUIPanel());
			UIManager.Instance.DestroyUI(dataManager.GetInfoPanel(), 0);
		}

		protected override void Start()
		{
			btn_close = transform.Find("btn_close").GetComponent<Button>();
			btn_close.onClick.RemoveAllListeners();
			btn_close.onClick.AddListener(OnBtnCloseClickListener);
			base.Start();
		}
	}
}
