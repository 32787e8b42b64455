/*
 * Opens the appearance panel when the attached button is clicked, marks it as opened from the home
 * panel, and publishes events that hide the home panel while keeping the map shown.
 */
using asap.core;
using game;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameCore;
using DG.Tweening;
using cfg;
using UnityEngine.EventSystems;
using System;
public class AppearanceBtn : MonoBehaviour
{
    Button btn_appearance;
    private void Awake()
    {
        btn_appearance = GetComponent<Button>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // The listener is async because it has to wait for ShowUI to hand back the panel object
        // before setting its open type.
        btn_appearance.onClick.AddListener(async () =>
        {
            var panel = await UIManager.Instance.ShowUI(UITypes.AppearancePanel);
            panel.GetComponent<AppearancePanel>().appearanceOpenType = AppearanceOpenType.HomePanel;
            GContext.Publish(new HideHomePanelEvent { IsHideMap = false });
            GContext.Publish(new MapShowEvent { isShow = true });
        });
    }
}
