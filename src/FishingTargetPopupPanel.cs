/*
 * Popup variant that picks one of three info sections by the runtime type of the event's extra
 * drop. Awake caches the three sections before the base setup runs. SetTargetExtra is called from
 * the base Init. It hides all three sections and fills the one matching ETDropByFish,
 * ETDropAfterDrop or ETNewItem. It then puts the token icon on each of that section's target
 * images.
 */
using UnityEngine;

public class FishingTargetPopupPanel : FishingTargetPopupPanelBase
{
    public TargetInfoBase curTargetInfoBase;
    public TargetInfoBase targetInfoBase1;
    public TargetInfoBase targetInfoBase2;
    public TargetInfoBase targetInfoBase3;

    protected override void Awake()
    {
        targetInfoBase1 = transform.Find("root/target_info1").GetComponent<TargetInfoBase>();
        targetInfoBase2 = transform.Find("root/target_info2").GetComponent<TargetInfoBase>();
        targetInfoBase3 = transform.Find("root/target_info3").GetComponent<TargetInfoBase>();
        // The sections are cached before base.Awake, so they exist when the base Start runs Init,
        // which calls SetTargetExtra.
        base.Awake();
    }
    protected override void SetTargetExtra(string icon)
    {
        var extraDrop = _fishingEventData.GetEventTargetExtraDrop();

        // Hiding all three first leaves at most the section matching the current drop type
        // visible.
        targetInfoBase1.gameObject.SetActive(false);
        targetInfoBase2.gameObject.SetActive(false);
        targetInfoBase3.gameObject.SetActive(false);

        if (extraDrop != null)
        {
            if (extraDrop is cfg.ETDropAfterDrop)
            {
                targetInfoBase2.SetData(extraDrop as cfg.ETDropAfterDrop);
                curTargetInfoBase = targetInfoBase2;
            }
            else if (extraDrop is cfg.ETNewItem)
            {
                targetInfoBase3.SetData(extraDrop as cfg.ETNewItem);
                curTargetInfoBase = targetInfoBase3;
            }
            else if (extraDrop is cfg.ETDropByFish)
            {
                targetInfoBase1.SetData(extraDrop as cfg.ETDropByFish);
                curTargetInfoBase = targetInfoBase1;
            }
        }

        IUIService _uiService = GContext.container.Resolve<IUIService>();
        // The icon loop uses whichever section curTargetInfoBase holds at this point.
        for (int i = 0; i < curTargetInfoBase.icon_target.Count; i++)
        {
            _uiService.SetImageSprite(curTargetInfoBase.icon_target[i], icon, BasePanel.PanelName);
        }
    }
}
