/*
 * Shows one fish card: SetFish fills the name, story, level, proficiency bar, star row and
 * attributes from config and player data, then hands the item to a caller-supplied callback and
 * waits for a 3D model. The model arrives through OnFishLoadEvent. SetFishAsync accepts it only
 * when its name matches the Fbx recorded by the latest SetFish, parents it under the avatar and
 * swaps the loading indicator for the RawImage. A private camera renders the avatar into a
 * RenderTexture shown by that RawImage, and horizontal drags on it spin the avatar. ID and
 * fishingName are the state that links these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cfg;
using GameCore;
using MH.WaterCausticsModules;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using asap.core;
using UniRx;

public class FishCardItem : PanelItemBase<FishCardItemData>
{
    /// <summary>
    /// Filled in Awake from children star1 to star5, so at most five stars can be lit.
    /// </summary>
    private List<GameObject> stars = new List<GameObject>();
    private WaterCausticsEffect waterCausticsEffect;
    private List<string[]> colorStr = new List<string[]>()
    {
        new string[] { "#021d5f", "#021d5f" },
        new string[] { "#a7caf8", "#e1ecff" },
        new string[] { "#f5a6f8", "#f6d2fe" },
        new string[] { "#ffe7a7", "#ffffeb" },
    };

    private Coroutine coroutine;

    private Image bg_quality;
    private TMP_Text text_name;
    private Image icon_fish;
    private GameObject icon_fish_empty;
    private TMP_Text text_info;
    public TMP_Text text_weight;
    public Button btn_rank;
    private Image bar;
    private GameObject bar_max;
    public TMP_Text text_bar;
    public TMP_Text text_level;
    public Transform avatar;
    private GameObject currentFish;
    private GameObject loading;
    public RawImage rawImageFish;
    public Camera _camera;
    public UIDrag uiDrag;
    public TMP_Text text_hp;
    public TMP_Text text_weight2;
    public TMP_Text text_extra;

    /// <summary>
    /// Last fish shown; SetFish ignores repeat calls for this ID.
    /// </summary>
    private int ID = 0;
    /// <summary>
    /// Fbx name of the model this item is waiting for; load events with any other name are ignored.
    /// </summary>
    private string fishingName = "";
    private IDisposable disposable;
    private RenderTexture rt;

    void Awake()
    {
        // Kept for the object's lifetime and disposed in OnDestroy; every item receives every load
        // event and filters it by fishingName.
        disposable = GContext.OnEvent<OnFishLoadEvent>().Subscribe(SetFishAsync);
        text_weight = transform.Find("text_num").GetComponent<TMP_Text>();
        btn_rank = transform.Find("text_record/btn_rank/btn_green_c").GetComponent<Button>();
        text_bar = transform.Find("text_progress").GetComponent<TMP_Text>();
        text_level = transform.Find("bg_grade/text_grade").GetComponent<TMP_Text>();
        avatar = transform.Find("icon_fish/Avatar").GetComponent<Transform>();
        _camera = transform.Find("icon_fish/Camera").GetComponent<Camera>();
        rawImageFish = transform.Find("RawImageFish").GetComponent<RawImage>();
        uiDrag = rawImageFish.transform.GetComponent<UIDrag>();
        text_hp = transform.Find("bg_attribute/blood/text_strength").GetComponent<TMP_Text>();
        text_weight2 = transform.Find("bg_attribute/weight/text_strength").GetComponent<TMP_Text>();
        text_extra = transform.Find("bg_attribute/addition/text_strength").GetComponent<TMP_Text>();
        loading = transform.Find("loading").gameObject;
        bg_quality = transform.Find("bg_quality").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        icon_fish_empty = transform.Find("icon_fish_empty").gameObject;
        text_info = transform.Find("text_info").GetComponent<TMP_Text>();
        var v = transform.Find("star/star");
        for (int i = 1; i < 6; i++)
        {
            stars.Add(v.Find("star" + i).gameObject);
        }

        bar = transform.Find("bg_bar/bar").GetComponent<Image>();
        bar_max = transform.Find("bg_bar/bar_max").gameObject;
        waterCausticsEffect = transform.Find("icon_fish/Avatar/WaterCausticsEffect").GetComponent<WaterCausticsEffect>();
        // 1024x512 colour target with a 24-bit depth buffer that the camera draws into and the
        // RawImage displays; it is released and destroyed in OnDestroy.
        rt = new RenderTexture(1024, 512, 24, RenderTextureFormat.ARGB32);
        _camera.targetTexture = rt;
        _camera.Render();
        rawImageFish.texture = rt;
        uiDrag.OnDragCall += OnDragFishing;
    }

    void OnEnable()
    {
        // Clearing both makes the next SetFish treat any fish as new, even the one shown before
        // disabling, so its model is requested again.
        ID = 0;
        fishingName = "";
    }

    IEnumerator Start()
    {
        btn_rank.onClick.AddListener(OnClickRank);
        // Waits one second before placing the caustics surface 2 units above the effect's current
        // world height.
        yield return new WaitForSeconds(1);
        waterCausticsEffect.surfaceY = waterCausticsEffect.transform.position.y + 2f;
    }

    private void OnDragFishing(PointerEventData eventData)
    {
        // Rotates about the avatar's local up axis by minus the drag delta times data.speed; e.g.
        // a 10-pixel drag right at speed 0.5 turns it by -5 degrees.
        avatar.Rotate(Vector3.up, -eventData.delta.x * data.speed);
    }

    private void SetFishAsync(OnFishLoadEvent fishData)
    {
        // Events for other models, or for a fish replaced by a later SetFish, fail this check.
        if (fishingName == fishData.fishName)
        {
            // The previous model is hidden only while it is still a child of the avatar; an event
            // with a null fish still hides it and leaves the loading indicator showing.
            if (currentFish != null && currentFish.transform.parent == avatar)
                currentFish.SetActive(false);
            if (fishData.fish != null)
            {
                currentFish = fishData.fish;
                currentFish.transform.SetParent(avatar);
                currentFish.transform.localPosition = Vector3.zero;
                currentFish.SetActive(true);
                // Each new model starts turned -90 degrees about Y, which undoes any earlier drag
                // rotation.
                avatar.localEulerAngles = Vector3.up * -90;
                rawImageFish.gameObject.SetActive(true);
                loading.SetActive(false);
            }
        }
    }

    public void SetFish(FishData fishData)
    {
        if (fishData != null)
        {
            if (fishData.ID == ID)
                return;
            // Order matters: the RawImage is hidden and fishingName set before data.action runs,
            // so a load event raised during that callback is already accepted.
            rawImageFish.gameObject.SetActive(false);
            loading.SetActive(true);
            fishingName = fishData.Fbx;
            data.action(this);
            ID = fishData.ID;
            text_name.text = LocalizationMgr.GetText(fishData.Name_l10n_key);
            text_info.text = LocalizationMgr.GetText(fishData.Story_l10n_key);
            var fishCard = GContext.container.Resolve<Tables>().TbFishCard[fishData.FishCardID];
            int count =
                GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(fishData.FishCardID);
            // count is an int, so this test means a count of 0 or less; with isMask set, such a
            // fish is drawn as a black silhouette.
            rawImageFish.color = (count < 0.01f && data.isMask) ? Color.black : Color.white;
            text_weight.text = count > 0 ? count.ToString() : "--";

            int level = GContext.container.Resolve<PlayerFishData>().GetDataLevel(fishData.ID);
            text_level.text = level.ToString();

            if (level < fishCard.MaxLevel)
            {
                // CardsRequiredList is treated as thresholds, and the bar shows progress from the
                // previous one to the next. E.g. list [10, 30, 60], level 1, count 18: front 10,
                // target 30, fill 8/20 = 0.4, text 8/20.
                int targetCount = fishCard.CardsRequiredList[level];
                int front = level > 0 ? fishCard.CardsRequiredList[level - 1] : 0;
                bar.fillAmount = (float)(count - front) / (targetCount - front);
                bar_max.SetActive(false);
                text_bar.text = $"<color=#4675e4>{count - front}</color>/{targetCount - front}";
            }
            else
            {
                bar_max.SetActive(true);
                text_bar.text = LocalizationMgr.GetText("UI_FishingPanel_101007");
            }

            // A negative count overrides the texts set above: the level is blanked and the bar
            // text becomes a fixed literal.
            if (count < 0)
            {
                text_level.text = "";
                text_bar.text = "未被发现";
            }

            // val is the weight multiplier for the current level and stays 0 at level 0; it drives
            // both the stars and the extra percentage.
            float val = 0;
            if (level > 0)
            {
                val = fishCard.WeightMagList[level - 1];
            }

            // E.g. val 0.3 with WeightMagPerStar 0.1 gives 3 stars and text_extra 30%. The clamp
            // lights at least one star even at level 0.
            int star = Mathf.RoundToInt(val / fishData.WeightMagPerStar);
            star = Mathf.Clamp(star, 1, fishData.MaxStar);
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].SetActive(i < star);
            }

            text_hp.text = fishData.HP.ToString();
            text_weight2.text = LocalizationMgr.GetWeight(fishData.AverageWeight);
            text_extra.text = Mathf.Round(val * 100).ToString() + "%";
        }
    }

    public async void OnClickRank()
    {
    }

    private void OnDestroy()
    {
        if (disposable is not null)
        {
            disposable.Dispose();
            disposable = null;
        }

        if (rt != null)
        {
            // Release frees the texture's GPU memory and Destroy removes the object created in
            // Awake.
            rt.Release();
            Destroy(rt);
            rt = null;
        }
    }

    public override void OnInit()
    {
        SetFish(data.fishData);
    }
}

/// <summary>
/// Per-item settings: the fish to show, a callback run with the item for each new fish, the
/// drag-rotation multiplier, and whether fish with no proficiency are masked.
/// </summary>
public class FishCardItemData
{
    public FishData fishData;
    public Action<FishCardItem> action;
    public float speed;
    public bool isMask;

    public FishCardItemData(FishData fishData, Action<FishCardItem> action, float speed, bool isMask)
    {
        this.fishData = fishData;
        this.action = action;
        this.speed = speed;
        this.isMask = isMask;
    }
}
