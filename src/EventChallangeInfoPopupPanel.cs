/*
 * Builds the challenge info popup, whose two tabs show the winner and elimination rewards for the
 * current match level. Start shows tab 1 and wires the close button and titles. It then fills each
 * RewardItemNew array from a drop list and hides the slots past the list's end.
 */
using GameCore;
using asap.core;
using UnityEngine;
using UnityEngine.UI;

public class EventChallangeInfoPopupPanel : MonoBehaviour
{
    public Button btn_close;

    public Toggle toggle1;
    public Toggle toggle2;
    public GameObject selected_tab1;
    public GameObject selected_tab2;

    public GameObject content_1;
    public GameObject content_2;

    public TMPro.TMP_Text text_title1;
    public RewardItemNew[] rewardItemNews1;
    public TMPro.TMP_Text text_title2;
    public RewardItemNew[] rewardItemNews2;

    FishingChallengeCenter FCC;

    void Start()
    {
        FCC = GContext.container.Resolve<FishingChallengeCenter>();

        toggle1.onValueChanged.AddListener((value) => OnToggle1(value));
        toggle2.onValueChanged.AddListener((value) => OnToggle2(value));
        // The code sets both tab states directly and sets the toggles without notifying, so the
        // listeners do not fire again during setup.
        OnToggle1(true);
        OnToggle2(false);
        toggle1.SetIsOnWithoutNotify(true);
        toggle2.SetIsOnWithoutNotify(false);

        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.EventChallangeInfoPopupPanel);
        });

        text_title1.text = LocalizationMgr.GetFormatTextValue("ChallengeMatch_3002", FCC.challengeMatchMain.Level);
        text_title2.text = LocalizationMgr.GetFormatTextValue("ChallengeMatch_3005", FCC.challengeMatchMain.Level);

        var lst = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(FCC.challengeMatchMain.WinnerReward, FCC.challengeData.mapId);
        // A null list ends Start here, leaving this array's slots and the whole second array
        // unfilled.
        if (lst == null) return;
        int n = lst.Count;
        // Slots are matched to items by index; for example, 3 items with 5 slots fill slots 0 to 2
        // and hide 3 and 4, while any items past the slot count are not shown.
        for (int i = 0; i < rewardItemNews1.Length; i++)
        {
            if (i < n)
            {
                rewardItemNews1[i].SetData(lst[i], true, false, false);
            }
            else
            {
                rewardItemNews1[i].gameObject.SetActive(false);
            }
        }

        lst = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(FCC.challengeMatchMain.EliminateReward, FCC.challengeData.mapId);
        if (lst == null) return;
        n = lst.Count;
        for (int i = 0; i < rewardItemNews2.Length; i++)
        {
            if (i < n)
            {
                rewardItemNews2[i].SetData(lst[i], true, false, false);
            }
            else
            {
                rewardItemNews2[i].gameObject.SetActive(false);
            }
        }
    }

    void OnToggle1(bool value)
    {
        // The tab highlight and its content always switch together.
        selected_tab1.SetActive(value);
        content_1.SetActive(value);
    }

    void OnToggle2(bool value)
    {
        selected_tab2.SetActive(value);
        content_2.SetActive(value);
    }
}
