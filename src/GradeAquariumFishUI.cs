/*
 * One fish slot in an aquarium grade view. Reset wires the public fields from fixed child paths.
 * SetData fills the name, best weight and best mastery points from player data, shows the loading
 * indicator and disables the button. It also marks the slot as having an avatar when a weight has
 * been recorded. FishModelPos gives where the model sits relative to this slot's parent.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using cfg;
using asap.core;
using GameCore;
using DG.Tweening;

public class GradeAquariumFishUI : MonoBehaviour
{
    public enum FishDirection
    {
        Left,
        Right
    }
    public FishDirection fishDirection;
    public Button button;
    public GameObject fish;
    public Transform model;
    public TMP_Text text_name;
    public TMP_Text text_weight;
    public TMP_Text text_pts;
    public Image empty_icon;
    public GameObject loading;

    public FishData fishData { get; set; }
    public Transform AvatarPos { get; set; }
    public Fish FishGo { get; set; }

    public bool isAvatar { get; set; }

    public int index { get; set; }

    void Reset()
    {
        button = GetComponent<Button>();
        fish = transform.Find("fish").gameObject;
        model = transform.Find("model").GetComponent<Transform>();
        text_name = transform.Find("fish/text_name").GetComponent<TMP_Text>();
        text_weight = transform.Find("fish/info/text_weight").GetComponent<TMP_Text>();
        text_pts = transform.Find("fish/info/text_pts").GetComponent<TMP_Text>();
        empty_icon = transform.Find("empty/icon").GetComponent<Image>();
        loading = transform.Find("loading").gameObject;
    }

    public void SetData(FishData fishData, int index)
    {
        this.index = index;
        this.fishData = fishData;
        var playerData = GContext.container.Resolve<PlayerFishData>();
        float maxWeight = playerData.GetDataMaxWeight(fishData.ID);
        int pts = playerData.GetMaxMastery(fishData.ID);


        fish.gameObject.SetActive(true);
        loading.SetActive(true);
        // The Button component itself is disabled, not made non-interactable, so clicks are
        // ignored entirely.
        button.enabled = false;
        text_name.text = GameCore.LocalizationMgr.GetText(fishData.Name_l10n_key);
        text_pts.text = LocalizationMgr.GetFormatTextValue("UI_FishingRewardPanel_101014", ConvertTools.GetNumberString2(pts));
        text_weight.text = GameCore.LocalizationMgr.GetWeight(maxWeight);

        // A recorded best weight of 0 means no avatar.
        isAvatar = (maxWeight > 0);
    }

    public Vector3 FishModelPos()
    {
        // Adds the model's local offset to this slot's local position, which matches the model's
        // position in the parent's space only while this transform has no scale or rotation.
        return transform.localPosition + model.localPosition;
    }
}
