/*
 * Popup variant for ETDropAfterDrop extra drops. It shows the token icon and the first extra
 * drop's first count as "+N". Awake caches both references before base.Awake, so they exist when
 * Init calls SetTargetExtra.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//替换材料
public class FishingTargetPopupPanelChangeMaterial : FishingTargetPopupPanelBase
{
    private TMP_Text text_num;
    private Image icon_target;

    protected override void Awake()
    {
        text_num = transform.Find("root/target_info/info/text_num").GetComponent<TMP_Text>();
        icon_target = transform.Find("root/target_info/info/text_num/icon_target").GetComponent<Image>();
        base.Awake();
    }
    protected override void SetTargetExtra(string icon)
    {
        //set up icon
        IUIService _uiService = GContext.container.Resolve<IUIService>();

        _uiService.SetImageSprite(icon_target, icon);

        //set up text
        var extraDrop = _fishingEventData.GetEventTargetExtraDrop();

        // Other drop types leave text_num unchanged, though the icon above is still set.
        if (extraDrop != null && extraDrop is cfg.ETDropAfterDrop)
        {
            cfg.ETDropAfterDrop eTDropAfterDrop = extraDrop as cfg.ETDropAfterDrop;
            var extraDropID = eTDropAfterDrop.ExtraDropList[0];
            var drop = GContext.container.Resolve<cfg.Tables>().TbDrop[extraDropID];
            text_num.text = string.Format("+{0}", drop.DropList.DropCountList[0]);
        }

    }
}
