/*
 * Shows one selectable avatar. Awake finds the icon, the selection marker and the loading
 * indicator under fixed child paths, and hooks the button to OnClick. SetUrlAsync shows the
 * loading indicator while the UI service fills the icon from a URL. OnClick passes the tap to the
 * onClick callback only when that indicator is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameCore;

internal class HeadItem : MonoBehaviour
{
    public Image icon_head;
    private Button btn_head;
    public GameObject selected;
    private GameObject loading;

    public Action onClick;

    void Awake()
    {
        btn_head = GetComponent<Button>();
        icon_head = transform.Find("mask/icon_head").GetComponent<Image>();
        selected = transform.Find("selected").gameObject;
        loading = transform.Find("loading").gameObject;

        btn_head.onClick.AddListener(OnClick);
    }
    public void SetSelected(bool value)
    {
        selected.SetActive(value);
    }

    void OnClick()
{
    // While the loading indicator is active, the tap is refused with a toast, so onClick never
    // fires in the middle of a load.
    if(loading.activeSelf)
    {
        //头像加载中，请稍后再试
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_102"));
        return;
    }
    onClick?.Invoke();
}


    public async void SetUrlAsync(string url )
    {
        // A null or empty url leaves both the current icon and the loading indicator as they are.
        if(!string.IsNullOrEmpty(url))
        {
                loading.SetActive(true);
                await asap.core.GContext.GetService<IUIService>().SetHeadImage(icon_head, url);

                // After the await, the item may already have been destroyed; Unity's == null is
                // true for a destroyed GameObject, so the call is then skipped.
                if(loading != null)
                {
                    loading.SetActive(false);
                }
        }
    }
}
