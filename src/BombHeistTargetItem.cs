using System;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the island bomb targets: a button over a building's bomb position that reports its
/// index, a selection frame, and the reward revealed under it after the blast.
/// </summary>
public class BombHeistTargetItem : MonoBehaviour
{
    private int index;
    private Action<int> onClick;
    private Button btn_target;
    private GameObject select;
    private RewardItemNew reward;

    void Awake()
    {
        btn_target = transform.Find("btn_target").GetComponent<Button>();
        select = transform.Find("select").gameObject;
        reward = transform.Find("reward").GetComponent<RewardItemNew>();
        select.SetActive(false);
        reward.gameObject.SetActive(false);
        btn_target.onClick.AddListener(() => onClick?.Invoke(index));
    }

    public void Init(int index, Action<int> onClick)
    {
        this.index = index;
        this.onClick = onClick;
    }

    /// <summary>
    /// Called on every target once one is chosen: only one bomb is set off, so all stop taking
    /// clicks and only the chosen one keeps its frame.
    /// </summary>
    public void OnSelect(bool value)
    {
        select.SetActive(value);
        btn_target.interactable = false;
    }

    /// <summary>The chosen target's reward, revealed first.</summary>
    public void MainShowData(ItemData itemData)
    {
        ShowData(itemData);
        select.SetActive(true);
    }

    public void ShowData(ItemData itemData)
    {
        reward.gameObject.SetActive(true);
        reward.SetData(itemData, false);
    }

    /// <summary>Shows the reward times the multiplier; the item data itself is left unchanged.</summary>
    public void Multiply(ItemData itemData, int multiple)
    {
        reward.SetData(new ItemData { id = itemData.id, count = itemData.count * multiple }, false);
    }
}
