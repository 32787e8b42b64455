/*
 * Closes the fishing reward popup. Awake finds the close button, Start wires it, and a click
 * announces ShowNewMapEvent before destroying the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using cfg;
using asap.core;

/// <summary>
/// 钓鱼奖励信息弹窗
/// </summary>
public class FishingRewardInfoPopupPanel : MonoBehaviour
{
    private Button btn_close;

    private void Awake()
    {
        // Expects a child named btn_close that has a Button component.
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    private void Start()
    {
        btn_close.onClick.AddListener(OnClosePanel);
    }

    private void OnClosePanel()
    {
        GContext.Publish<ShowNewMapEvent>(new ShowNewMapEvent());

        GameCore.UIManager.Instance.DestroyUI(UITypes.FishingRewardInfoPopupPanel, 0);
    }
}
