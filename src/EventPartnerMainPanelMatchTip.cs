/*
 * Fills the match notice with a localized line built from the partner and component names, plus
 * the partner's head image through the UI service. Showing the object is left to the caller.
 */
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventPartnerMainPanelMatchTip : MonoBehaviour
{
    [SerializeField] private TMP_Text text;
    [SerializeField] private Animator animator;
    [SerializeField] private Image iconHead;
    public void Show(string namePartner, string iconPartner, string nameComponent)
    {
        text.text = LocalizationMgr.GetFormatTextValue("UI_EventPartnerFishbowlPanel_25", namePartner, nameComponent);
        GContext.container.Resolve<IUIService>().SetHeadImage(iconHead, iconPartner);
    }
}
