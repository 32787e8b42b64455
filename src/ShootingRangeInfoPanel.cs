/*
 * Info popup that fills an ammo icon and a localized explanation on Awake, using the shared event
 * data resolved from the container, and destroys itself when closed.
 */
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShootingRangeInfoPanel : MonoBehaviour
{
    [SerializeField] private Button btnClose;
    [SerializeField] private Image ammoIcon;
    [SerializeField] private TMP_Text textExplain;

    private EventShootingRangeData _data;
    
    private void Awake()
    {
        btnClose.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.ShootingRangeInfoPanel);
        });

        _data = GContext.container.Resolve<EventShootingRangeData>();

        var uiService = GContext.container.Resolve<IUIService>();
        uiService.SetImageSprite(ammoIcon, _data.AmmoIconUrl);
        
        // The ammo name is localized first and then inserted into the formatted explanation text.
        textExplain.text = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_7", LocalizationMgr.GetText(_data.AmmoNameUrl));
    }
}
