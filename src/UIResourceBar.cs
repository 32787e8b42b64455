/*
 * Shows the player's count of item ItemId and animates it when a ResAddEvent for that id arrives.
 * OnEnable reads the starting count and subscribes, each event tweens curResource from its shown
 * value to the new count over one second, and OnDisable ends the subscription.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UIResourceBar : MonoBehaviour
{
    public int ItemId;

    public TMP_Text text_resource;

    private int curResource;

    private Item item;

    private IDisposable _disposable;

    private void OnEnable()
    {
        var tables = GContext.container.Resolve<cfg.Tables>();
        item = tables.TbItem.GetOrDefault(ItemId);
        // If ItemId has no table entry the bar keeps its text and listens to no events.
        if (item != null)
        {
            curResource =(int) GContext.container.Resolve<PlayerItemData>().GetItemCount(item);
            text_resource.text = curResource.ToString();
            _disposable = GContext.OnEvent<ResAddEvent>().Where(x => x.id == ItemId).Subscribe(x =>
            {
                ResourceAdd();
            });
        }
    }

    private void ResourceAdd()
    {
        // The bar's own tween id stops its running count-up before a new one starts, so quick changes
        // don't compete.
        var tweenId = "UIResourceBar" + ItemId + "_" + GetInstanceID();
        DOTween.Kill(tweenId);
        // A killed tween leaves curResource at its last shown value, so the text is reset to it
        // and the new count-up starts from there.
        text_resource.text = ConvertTools.GetNumberString2(curResource);
        var count =(int) GContext.container.Resolve<PlayerItemData>().GetItemCount(item);
        DOTween.To(() => curResource, x => curResource = x, count, 1f).OnUpdate(() =>
        {
            text_resource.text = ConvertTools.GetNumberString2(curResource);
        }).SetId(tweenId);
    }

    private void OnDisable()
    {
        _disposable?.Dispose();
        _disposable = null;
    }
}
