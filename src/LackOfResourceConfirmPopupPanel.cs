/*
 * Popup that confirms a jump to the fishing shop: on confirm it waits for the shop panel,
 * announces the choice through LackOfResourceConfirmEvent, closes itself and hides the home panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;
using asap.core;

public class LackOfResourceConfirmEvent
{
    /// <summary>
    /// Confirm publishes 1; LackOfResourcePopupPanel reacts to any such event by closing itself
    /// toward the shop.
    /// </summary>
    public int state;
}

public class LackOfResourceConfirmPopupPanel : MonoBehaviour
{
    private Button confirmButton;
    private Button cancelButton;

    private void Awake()
    {
        // 初始化按钮引用
        confirmButton = transform.Find("root/btn_confrim/btn_green").GetComponent<Button>();
        cancelButton = transform.Find("btn_close").GetComponent<Button>();

    }

    private void Start()
    {
        // 添加按钮点击事件
        confirmButton.onClick.AddListener(OnConfirmButtonClick);
        cancelButton.onClick.AddListener(OnCancelButtonClick);
    }

    // 确定按钮点击事件
    private async void OnConfirmButtonClick()
    {
        // Waits for the shop panel request to complete so that listeners are told only afterwards.
        await UIManager.Instance.GetUIAsync(UITypes.FishingShopPanel);
        GContext.Publish(new LackOfResourceConfirmEvent()
        {
            state = 1,
        });
        UIManager.Instance.DestroyUI(UITypes.LackOfResourceConfirmPopupPanel);
        GContext.Publish(new HideHomePanelEvent());
        
        
        
    }

    // 取消按钮点击事件
    private void OnCancelButtonClick()
    {
        UIManager.Instance.DestroyUI(UITypes.LackOfResourceConfirmPopupPanel);
        
    }


  
}
