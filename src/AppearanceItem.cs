/*
 * Forwards a click on its button to a callback with this item's index, so the owning list can tell
 * which entry was picked; the state objects are public fields that other code sets.
 */
using asap.core;
using game;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameCore;
using DG.Tweening;
using cfg;
using UnityEngine.EventSystems;
using System;
public class AppearanceItem : MonoBehaviour
{
    public Button btn_item;
    public Image icon;
    public RewardItemNew reward;
    public GameObject equipped;
    public GameObject newGo;
    public GameObject unlock;
    public GameObject selected;
    public int index;

    public Action<int> action;

    // Start is called before the first frame update
    void Start()
    {
        btn_item.onClick.AddListener(OnClickItem);
    }
    void OnClickItem()
    {
        action?.Invoke(index);
    }

}
