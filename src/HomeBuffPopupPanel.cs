/*
 * Popup that announces one newly gained buff: Init looks the buff up in the FishBuff config table,
 * shows its icon and localized title, plays its sound, and plays the buff_show animation. While
 * subscribed, it answers GetBuffPosEvent with its icon position, which HomeBuffPanel uses as the
 * start of each fly-in. Hide only hides the root, while Close destroys the popup through
 * UIManager.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Game;
using GameCore;

// ReSharper disable once CheckNamespace
public class HomeBuffPopupPanel : MonoBehaviour
{
    private Image icon_buff;
    private TMP_Text text_info;

    private BuffDataCenter buffDataCenter;
    private FishingData fishingData;
    private GameObject root;

    private Animation _ani;
    private IDisposable disposable;

    private void Awake()
    {
        _ani = GetComponent<Animation>();
        root = transform.Find("root").gameObject;
        buffDataCenter = GContext.container.Resolve<BuffDataCenter>();
        fishingData = GContext.container.Resolve<FishingData>();
        icon_buff = transform.Find("root/icon_buff").GetComponent<Image>();
        text_info = transform.Find("root/bg/text_info").GetComponent<TMP_Text>();
        // Subscribed in Awake and released in OnDisable.
        disposable = GContext.OnEvent<GetBuffPosEvent>().Subscribe(GetBuffPosEvent);
    }

    private void GetBuffPosEvent(GetBuffPosEvent getBuffPosEvent)
    {
        getBuffPosEvent.Pos = icon_buff.transform.position;
    }
    
    public void Init(FishBuffTimeData fishBuffTimeData)
    {
        FishBuff fishBuff = GContext.container.Resolve<Tables>().TbFishBuff.GetOrDefault(fishBuffTimeData.buffID);
        // An unknown buffID leaves the previous icon and text in place, but the root is still
        // shown and the animation still plays.
        if (fishBuff != null)
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(icon_buff, fishBuff.Icon);
            text_info.text = LocalizationMgr.GetText(fishBuff.Title_l10n_key);
            GContext.Publish(new EventUISound(fishBuff.Audio));
        }
        root.SetActive(true);
        _ani.Play("buff_show");
    }
    
    public void Hide()
    {
        root.SetActive(false);
    }

    public void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.HomeBuffPopupPanel, 0);
    }

    private void OnDisable()
    {
        disposable?.Dispose();
        disposable = null;
    }
}

/// <summary>
/// Empty marker event. Publishing it makes an enabled HomeBuffPanel rebuild through RefreshPanel.
/// </summary>
public class EventHomeBuffPanelRefresh
{
    // 空类型
}
