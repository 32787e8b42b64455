/*
 * Shows a short buff popup. Start sets the icon from the collecting-target init data, plays the
 * sound of the active CollectionTargetWeight buff if there is one, and destroys the panel about
 * 2.5 seconds later. While enabled, it answers GetBuffPosEvent by writing the icon's world
 * position into the event.
 */
using asap.core;
using cfg;
using game;
using Game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class HomeTargetBuffPopupPanel : MonoBehaviour
{
    private Image icon_buff;
    private System.IDisposable disposable;

    private void Awake()
    {
        icon_buff = transform.Find("root/icon_buff").GetComponent<Image>();
        // The subscription is disposed in OnDisable, so position requests are answered only while
        // the panel is enabled.
        disposable = GContext.OnEvent<GetBuffPosEvent>().Subscribe(GetBuffPosEvent);
    }

    private void GetBuffPosEvent(GetBuffPosEvent getBuffPosEvent)
    {
        // Replies by mutating the received event object.
        getBuffPosEvent.Pos = icon_buff.transform.position;
    }

    private void Start()
    {
        CollectingTargetInit collectingTargetInit = GContext.container.Resolve<FishingEventData>().collectingTargetInit;
        if (collectingTargetInit != null)
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(icon_buff, collectingTargetInit.BuffIcon);
        }
        var buffData = GContext.container.Resolve<BuffDataCenter>().GetBuffData<CollectionTargetWeight>();
        if (buffData != null)
        {
            var buff = GContext.container.Resolve<Tables>().TbFishBuff.GetOrDefault(buffData.buffID);
            if (buff != null)
            {
                // Nothing plays if no such buff is active or its id has no TbFishBuff row.
                GContext.Publish(new EventUISound(buff.Audio, 0));
            }
        }
        Close();
    }

    private async void Close()
    {
        // Start does not await this async void method; destruction happens 2.5 seconds plus one
        // frame after Start.
        await Awaiters.Seconds(2.5f);
        await Awaiters.NextFrame;

        UIManager.Instance.DestroyUI(UITypes.HomeTargetBuffPopupPanel);
    }


    private void OnDisable()
    {
        disposable?.Dispose();
        disposable = null;
    }

}
