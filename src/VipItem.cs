/*
 * Marks one VIP level row as selected in the level list. It uses SelectedVipData in two steps:
 * first it publishes with isSet false so that a subscriber can write in the current selection, and
 * then with isSet true to make this row the new selection. Only the "selected" child of a row is
 * toggled.
 */
using asap.core;
using GameCore;
using UnityEngine;

public class VipItem : MonoBehaviour
{
    public int Level;
    public void OnSelected(){
        SelectedVipData data1 = new SelectedVipData();
        data1.isSet = false;
        GContext.Publish(data1);

        // This reads back whatever a subscriber wrote into data1 during the first publish;
        // VipPopupPanel.GetSelectedVipData fills it with its current selection.
        if (data1.currrentlySelected != null)
        {
            data1.currrentlySelected.transform.Find("selected").gameObject.SetActive(false);
        }

        data1.isSet = true;
        data1.currrentlySelected = this;
        GContext.Publish(data1);

        transform.Find("selected").gameObject.SetActive(true);
    }
}

/// <summary>
/// A shared message for both asking for the current selection (isSet false) and setting it (isSet
/// true).
/// </summary>
public class SelectedVipData
{
    public bool isSet;
    public VipItem currrentlySelected;
}
