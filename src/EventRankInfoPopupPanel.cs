/*
 * Closes the event rank info popup when the player clicks either the close button or the
 * background mask, since both route to one handler that asks the UI manager to destroy this panel
 * type.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class EventRankInfoPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private Button btn_mask;
    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
    }
    private void Start()
    {
        btn_close.onClick.AddListener(OnClose);
        btn_mask.onClick.AddListener(OnClose);
    }

        private void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventRankInfoPopupPanel, 0);
    }
}
