using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rod in the duel rod picker: the card of DuelRewardRodItem plus a lock mask, an equipped mark,
/// a selection frame and a click that reports the item to the picker.
/// </summary>
public class DuelRodItem : DuelRewardRodItem
{
    public Action<DuelRodItem> onClick;

    GameObject mask_lock;
    GameObject equiped;
    GameObject selected;

    protected override void Awake()
    {
        base.Awake();
        mask_lock = transform.Find("mask_lock").gameObject;
        equiped = transform.Find("equiped").gameObject;
        selected = transform.Find("selected").gameObject;
        GetComponent<Button>().onClick.AddListener(() => onClick?.Invoke(this));
    }

    public override void Init(DuelRodItemData itemData)
    {
        base.Init(itemData);
        mask_lock.SetActive(itemData.isLock);
        // A locked rod shows no level or stars.
        text_level.gameObject.SetActive(!itemData.isLock);
        text_star.gameObject.SetActive(!itemData.isLock);
        equiped.SetActive(itemData.isEquiped);
        selected.SetActive(false);
    }

    public void SetSelected(bool value)
    {
        selected.SetActive(value);
    }
}
