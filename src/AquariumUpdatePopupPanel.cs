using UnityEngine.UI;
using asap.core;
using cfg;
using UnityEngine;

/// <summary>
/// Shows up to five opened reward boxes and, when closed, moves the counts of all opened boxes
/// into the new-box store.
/// </summary>
public class AquariumUpdatePopupPanel : MonoBehaviour
{
    private Transform map;
    private RewardItemNew[] rewards;
    private Button btn_sure;
    private bool isShowBox;
    private void Awake()
    {
        btn_sure = transform.Find("root/bg/btn_sure/btn_green").GetComponent<Button>();
        map = transform.Find("root/bg/rewards");
        rewards =map.GetComponentsInChildren<RewardItemNew>();
    }

    void Start()
    {
        OpenBox();
        btn_sure.onClick.AddListener(OnBtnSure);
    }

    private void OnBtnSure()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.AquariumUpdatePopupPanel);
    }

    private void OpenBox()
    {
        var fishingBoxs = GContext.container.Resolve<FishingBoxDataProvier>().Data.FishingBoxs;
        isShowBox = false;
        int idx = 0;
        // Order follows the dictionary's enumeration and stops at five; rewards must have at least
        // five children or indexing fails.
        foreach (var item in fishingBoxs)
        {
            var value = item.Value;
            if (value > 0)
            {
                var key = item.Key;
                isShowBox = true;
                rewards[idx].SetData(new GameCore.ItemData(key, value));
            }
            // Entries with a zero count hide the next display position but do not use it up.
            rewards[idx].gameObject.SetActive(value > 0);
            if (value > 0) idx++;
            if (idx >= 5) break;
        }
        map.gameObject.SetActive(isShowBox);
    }


    /// <summary>
    /// Runs on any disable, including destruction via OnBtnSure. The merge happens only when a box
    /// was shown, and it takes every entry, also those beyond the five shown in OpenBox.
    /// </summary>
    private void OnDisable()
    {
        if (isShowBox)
        {
            var fishingBoxDataProvier = GContext.container.Resolve<FishingBoxDataProvier>();
            var fishingBoxs = fishingBoxDataProvier.Data.FishingBoxs;
            var fishingNewBoxs = fishingBoxDataProvier.Data.FishingNewBoxs;
            foreach (var item in fishingBoxs)
            {
                var value = item.Value;
                if (value > 0)
                {
                    var key = item.Key;
                    // Counts accumulate on an existing key; e.g. 2 already stored plus 3 opened
                    // gives 5.
                    if (fishingNewBoxs.ContainsKey(key))
                    {
                        fishingNewBoxs[key] += value;
                    }
                    else
                    {
                        fishingNewBoxs.Add(key, value);
                    }
                }
            }
            // Clears all opened boxes, now merged, and then saves.
            fishingBoxDataProvier.Data.FishingBoxs.Clear();
            fishingBoxDataProvier.Data.Save();
            GContext.Publish(new game.ShowData(null, game.RewardType.FishBoxOpen, 1));
        }

        // Published on every close, whether or not boxes were shown.
        GContext.Publish(new FaceUICloseEvent());
    }
}
