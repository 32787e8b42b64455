/*
 * Popup announcing an unlocked map, showing the current map's localized name and its buff with a
 * countdown to the buff's end. The close button plays an exit animation and waits two seconds. It
 * then returns to the home UI and destroys the panel.
 */
using GameCore;
using TMPro;
using UnityEngine.UI;
using cfg;
using game;
using GameCore;
using System;
using asap.core;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class UnlockNewMapPopupPanel : MonoBehaviour
{
    public Button btn_close;
    private TMP_Text text_name;
    private buff_tips buff_Tips;
    private Animation anim;

    private void Awake()
    {
        anim = GetComponent<Animation>();

        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_name = transform.Find("map_unlock/text_name").GetComponent<TMP_Text>();

        buff_Tips = transform.Find("map_unlock/buff").GetComponent<buff_tips>();
    }

    /// <summary>
    /// Runs after Awake has found the widgets, so Show can fill them.
    /// </summary>
    void Start()
    {
        btn_close.onClick.AddListener(OnGoto);
        Show();
    }

    public void Show()
    {
        var fishingData = GContext.container.Resolve<FishingData>(); // 当前钓鱼数据
        var mapId = fishingData.MapId; // 当前钓鱼的地图数据ID

        Tables config = GContext.container.Resolve<Tables>(); // 配置表数据
        MapData mapData = config.TbMapData.GetOrDefault(mapId); // 钓鱼该地图数据ID对应的地图数据
        if (mapData != null)
        {
            text_name.text = LocalizationMgr.GetText(mapData.Name_l10n_key);
        }

        BuffDataCenter buffDataCenter = GContext.container.Resolve<BuffDataCenter>(); // 增益数据中心
        FishBuffTimeData buffTimeData = buffDataCenter.GetMapBuffTimeData(mapId); // 当前地图的增益时间数据
        FishBuff buffData = config.TbFishBuff.GetOrDefault(buffTimeData.buffID); // 增益配置表数据
        buff_Tips.InitPanel(buffData); // 展示增益公式效果(增益类型，增益类型对应的数值，增益最大值，当前增益生效倒计时)

        // 计算增益的持续时间(增益过期的时间 - 当前时间)
        var t1 = buffTimeData.buffEndTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
        // Remaining seconds until the buff ends; an end time 90 s from now gives 90, which sets
        // the timer length.
        var second = t1.TotalSeconds;

        GameCore.Timer map_buff_timer = null;

        // The callback works out the remaining time from the clock on each call, not from elapsed.
        // It stops updating the label once that time reaches zero.
        map_buff_timer = this.AttachTimer((float)second, null,
            (elapsed) =>
            {
                // 地图的增益倒计时时间
                var t2 = buffTimeData.buffEndTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
                if (t2.TotalSeconds <= 0f)
                {
                    map_buff_timer = null;
                    return;
                }

                buff_Tips.SetBuffTime(ConvertTools.ConvertTime2(t2));
            }, false, true);
    }

    private async void OnGoto()
    {
        // Disabling the button blocks repeated taps during the two-second wait.
        btn_close.enabled = false;
        GContext.Publish(new VibrationData(HapticTypes.Success));
        anim.Play("UnlockNewMap_out");
        GContext.Publish(new CameraAnimatorSpeedEvent());
        await Awaiters.Seconds(2f);
        // The home UI restart is published before this panel is destroyed.
        GContext.Publish(new RestartShowHomeUIEvent());
        UIManager.Instance.DestroyUI(UITypes.UnlockNewMapPopupPanel, 0);
    }
}
