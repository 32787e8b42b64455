/*
 * Shows one reward in a popup. Init looks up the item data for the given drop ID and passes it to
 * the reward slot. Clicking the mask or the close button destroys the panel through UIManager.
 */
using GameCore;
using asap.core;
using UnityEngine;
using UnityEngine.UI;

public class PlayerGradeAquariumInfoPanel : MonoBehaviour
{
    Button mask;
    Button btn_close;
    RewardItemNew rewardItemNew;

    void Awake()
    {
        rewardItemNew = transform.Find("root/info2/reward").GetComponent<RewardItemNew>();
        mask = transform.Find("mask").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    void Start()
    {
        mask.onClick.AddListener(Close);
        btn_close.onClick.AddListener(Close);
    }

    public void Init(int dorpID)
    {
        var data = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(dorpID);
        rewardItemNew.SetData(data,true);
    }

    void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.PlayerGradeAquariumInfoPanel);
    }

}
