/*
 * Drives one fish slot in the map panel's card list. The panel sets data and calls OnInit, which
 * binds the card and reads its proficiency. A tap forwards the slot to OnClickAction only when
 * proficiency is above zero; otherwise a toast is shown.
 */
using cfg;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using Game;
using GameCore;
using UnityEngine.Events;
using Object = UnityEngine.Object;
using Sequence = DG.Tweening.Sequence;

class FishItem : MonoBehaviour
{
    FishCardUI fishCard;
    Button btn_item;
    public FishData data;
    public  System.Action<FishItem> OnClickAction;
    public int index;
    bool isStart;
    void Awake()
    {
        if(isStart) return;
        fishCard = transform.Find("fish_card").GetComponent<FishCardUI>();
        btn_item = transform.GetComponent<Button>();
        isStart = true;
    }

    void Start()
    {
        btn_item.onClick.AddListener(OnClickItem);
    }

    void OnClickItem()
    {
        if (fishCard.curProficiency > 0)
        {
            OnClickAction.Invoke(this);
        }
        else
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_49"));
        }
    }

    public bool IsHas()
    {
        return fishCard.curProficiency > 0;
    }

    public void OnInit()
    {
        if (data != null)
        {
            // Slots are cloned from an inactive template and get this component while still
            // inactive, so Unity has not run Awake yet. Calling it here finds the card first, and
            // the isStart guard keeps the later automatic Awake from repeating it.
            if (!isStart)
            {
                Awake();
                isStart = true;
            }

            fishCard.data = data;
            fishCard.Init();
            fishCard.curProficiency = GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(data.FishCardID);
            GContext.container.Resolve<PlayerFishData>().SetDataNewFish(data.ID);
        }
    }
}
