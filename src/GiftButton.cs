/*
 * Gift button that opens a given UI type. When the event package is not yet downloaded, it goes
 * through a cloud transition panel instead.
 */
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GiftButton : MonoBehaviour
{
	private Button btn_gift;
	private TMP_Text text_time;
	private Image bg;
	private Image icon;
	private GameObject redpoint;
	private UIType uIType;

	private void Awake()
	{
		btn_gift = GetComponent<Button>();
		text_time = transform.Find("text_time").GetComponent<TMP_Text>();
		bg = transform.Find("bg").GetComponent<Image>();
		icon = transform.Find("icon").GetComponent<Image>();
		redpoint = transform.Find("redpoint").gameObject;
		btn_gift.onClick.AddListener(OnClickTargetGift);
	}
	public void Init(UIType uIType, string icon)
	{
		this.uIType = uIType;
		GContext.container.Resolve<IUIService>().SetImageSprite(this.icon, icon);
	}
	/// <summary>
	/// Does nothing until collectingTargetInit is set. The Button component is disabled across the
	/// awaits so repeat clicks are ignored, and it is re-enabled after the target or transition
	/// panel has been shown.
	/// </summary>
	async void OnClickTargetGift()
	{
		if (GContext.container.Resolve<FishingEventData>().collectingTargetInit != null)
		{
			btn_gift.enabled = false;
			if (await GContext.container.Resolve<FishingEventData>().IsDownLoadPkg())
			{
				await UIManager.Instance.ShowUI(uIType);
			}
			else
			{
				var cloud = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
				// Without the downloaded package, the target UI is opened only from the transition
				// panel's callback.
				cloud.GetComponent<CloudTransitionPanel>().SetBtn(false, () =>
				{
					UIManager.Instance.ShowUI(uIType);
				});
			}
			btn_gift.enabled = true;
		}

	}
	public void SetTime(string value)
	{
		text_time.text = value;
	}
}
