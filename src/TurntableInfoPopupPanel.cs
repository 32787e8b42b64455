/*
 * Fills the turntable info popup from the current wheel level: three reward slots from entries 0,
 * 1 and 3 of its WheelDrop list, and the player's coupon count against the level's cost, shown in
 * red when too few are held. The close button destroys the popup through UIManager.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class TurntableInfoPopupPanel: MonoBehaviour
{
    Button btn_close;

    TurntableRewardItem rewardItem1;
    TurntableRewardItem rewardItem2;
    TurntableRewardItem rewardItem4;

    TMP_Text text_num;

    private void Awake()
    {
        // Children are found by fixed hierarchy paths; if one is renamed or moved, Find returns
        // null and the GetComponent call throws.
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        rewardItem1 = transform.Find("root/info2/reward1").GetComponent<TurntableRewardItem>();
        rewardItem2 = transform.Find("root/info2/reward2").GetComponent<TurntableRewardItem>();
        rewardItem4 = transform.Find("root/info2/reward4").GetComponent<TurntableRewardItem>();
        text_num = transform.Find("root/info1/icon_ticket/text_num").GetComponent<TMP_Text>();

    }

    void Start()
    {
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingTurntableInfoPopupPanel);
        });
        WheelLevel wheelLevel = GContext.container.Resolve<FishingEventData>().wheelLevel;
        Tables tb = GContext.container.Resolve<Tables>();

        rewardItem1.wheelDrop = tb.TbWheelDrop.Get(wheelLevel.WheelDrop[0]);
        rewardItem1.Init(false);

        rewardItem2.wheelDrop = tb.TbWheelDrop.Get(wheelLevel.WheelDrop[1]);
        rewardItem2.Init(false);

        // Entry index 2 is skipped, so the level's WheelDrop list needs at least four entries.
        rewardItem4.wheelDrop = tb.TbWheelDrop.Get(wheelLevel.WheelDrop[3]);
        rewardItem4.Init(false);
        int coupon = GContext.container.Resolve<PlayerShopData>().TurntableCoupon;
        int coupon1 = wheelLevel.CostNumber;
        // Example: 3 coupons against a cost of 5 is shown in red as 3/5.
        if (coupon < coupon1)
            text_num.text = $"<color=red>{ConvertTools.GetNumberString(coupon)}/{coupon1}</color>";
        else
            text_num.text = $"{ConvertTools.GetNumberString(coupon)} /{coupon1}";
    }
}
