/*
 * Shows a confirm-or-cancel dialog whose mask and cancel button both destroy the panel through
 * UIManager, while the continue button calls OnBtnSure.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class DeleteAccountPopupPanel : MonoBehaviour
{
    public Button btn_close;
    public Button btn_sure;
    public Button btn_cancel;
    void Awake()
    {
        // The mask is used as a button, so tapping outside the dialog dismisses it as cancel does.
        btn_close = transform.Find("mask").GetComponent<Button>();
        btn_sure = transform.Find("root/btn_continue/btn_green").GetComponent<Button>();
        btn_cancel = transform.Find("root/btn_cancel/btn_green").GetComponent<Button>();
    }
    void Start()
    {          
        btn_close.onClick.AddListener(OnClose);
        btn_sure.onClick.AddListener(OnBtnSure);
        btn_cancel.onClick.AddListener(OnClose);
    }
    private void OnClose() {

        UIManager.Instance.DestroyUI(UITypes.DeleteAccountPopupPanel);
    }
    private void OnBtnSure() {
        
    }
}
