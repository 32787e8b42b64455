/*
 * Shows the VIP level reached. Show plays a success vibration and sets the VIP icon and text from
 * the player's current VIP data. The receive button publishes a Destroy ShowData and disables
 * itself, so a second tap cannot publish twice. OnEnable turns the button back on so a reused view
 * can be closed again.
 */
using cfg;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using asap.core;
using GameCore;
using game;

public class RewardVIP : MonoBehaviour
{
    public Button btnClose;
    public Image icon_vip;
    public TMP_Text text_info;

    private void Awake()
    {
        btnClose = transform.Find("reward/btn_receive/btn_green").GetComponent<Button>();
        icon_vip = transform.Find("icon_vip").GetComponent<Image>();
        text_info = transform.Find("bg_info/text_info").GetComponent<TMP_Text>();
    }

    void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);
    }

    private void OnEnable()
    {
        btnClose.enabled = true;
    }

    private async void OnClickClose()
    {
        btnClose.enabled = false;
        GContext.Publish(new ShowData(RewardType.Destroy));
    }

    public void Show()
    {
        GContext.Publish(new VibrationData(HapticTypes.Success));
        var playerData = GContext.container.Resolve<PlayerData>();
        // The sprite name is icon_vip followed by the VIP ID, loaded under HomePanel's name.
        GContext.container.Resolve<IUIService>().SetImageSprite(icon_vip, $"icon_vip{playerData.curVipData.ID}", nameof(HomePanel));
        text_info.text = LocalizationMgr.GetFormatTextValue("UI_RewardPopupPanel_1", playerData.curVipData.ID);
    }
}
