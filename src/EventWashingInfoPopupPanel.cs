/*
 * Info popup for the washing event. Start resolves the shared washing data manager from the
 * container and wires the close button. Closing shows the main washing panel first. It then hides
 * whichever popup type the manager reports as current, which reverses what the main panel's
 * question-mark button does.
 */
using System;
using asap.core;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

/// <summary>
/// 洗船事件信息弹窗
/// </summary>
public class EventWashingInfoPopupPanel : BasePanel
{
    /// <summary>
    /// 洗船事件数据管理
    /// </summary>
    private EventWashingDataManager m_DataManager;
    /// <summary>
    /// 关闭 按钮
    /// </summary>
    private Button btn_close;
    
    
    // Start is called before the first frame update
    protected override void Start()
    {
        m_DataManager = GContext.container.Resolve<EventWashingDataManager>();
        
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        // The child must be named exactly "btn_close"; otherwise Find returns null and this line
        // throws.
        btn_close.onClick.AddListener(OnBtnCloseClick);
    }

    protected override void OnDestroy()
    {
        btn_close.onClick.RemoveAllListeners();
    }
    
    
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private async void OnBtnCloseClick()
    {
        m_DataManager.GetCurrentEventWashing();
        // The hide is issued only after the ShowUI task completes, and the popup to hide is looked
        // up again from the data manager.
        await UIManager.Instance.ShowUI(UITypes.EventWashingPanel);
        UIManager.Instance.HideUI(m_DataManager.GetCurrentInfoPopupPanel());
    }
}
