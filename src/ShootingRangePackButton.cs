/*
 * Shows a button that opens a shooting-range pack panel and starts hidden. The panel it opens
 * depends on whether the chain pack is depleted.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class ShootingRangePackButton : MonoBehaviour
{
    [SerializeField]
    private TMPro.TMP_Text textTimer;
    [SerializeField]
    private Button btn;
    [SerializeField]
    private Image icon;
    private EventShootingRangeData _data;
    /// <summary>
    /// This returns the chain pack panel while the chain pack is not depleted, and the normal pack
    /// panel after that. It reads _data when the button is clicked.
    /// </summary>
    private GameCore.UIType PackPanelUi {
        get
        {
            if (!_data.IsChainPackDepleted)
            {
                return UITypes.ShootingChainPackPanel;
            }
            return UITypes.ShootingNormalPackPanel;
        }
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    private async void OnClickOpen()
    {
        // A null panel from the awaited load is only logged and not retried.
        var panel = await UIManager.Instance.ShowUILoad(PackPanelUi);
        if (panel == null)
        {
            Debug.LogWarning("[ShootingRange] ShootingRange Pack panel not loaded correctly.");
        }
    }
}
