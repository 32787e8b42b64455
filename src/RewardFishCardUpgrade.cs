/*
 * Shows fish cards that gain levels in a reward grid, each with its attribute multipliers from
 * before the upgrade. InitAsync fetches the card ids from PlayerFishData, builds rows from the row
 * template, records each card's pre-upgrade weight and damage multipliers, then calls
 * AutoUpgradeFishCardAll and reveals the cards one by one. Skip clicked twice stops the pacing,
 * and close destroys the rows and publishes a Destroy ShowData.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using game;
using UnityEngine;
using UnityEngine.UI;
public class RewardFishCardUpgrade : MonoBehaviour
{
    [SerializeField]
    private Transform tran_rewardParent;
    [SerializeField]
    private GameObject go_row;
    [SerializeField]
    private PanelScroll ps;
    [SerializeField]
    private Button btn_close;
    [SerializeField]
    private Button btn_skip;
    /// <summary>
    /// Looks up references by fixed child paths, overwriting the inspector values, and activates
    /// the object.
    /// </summary>
    void Init()
    {
        tran_rewardParent = transform.Find("ScrollView/Viewport/Content").GetComponent<Transform>();
        go_row = transform.Find("ScrollView/Viewport/Content/reward_group1").gameObject;
        ps = transform.Find("ScrollView").GetComponent<PanelScroll>();
        btn_close = transform.Find("reward/btn_play/btn_green").GetComponent<Button>();
        btn_skip = transform.Find("btn_skip").GetComponent<Button>();
        gameObject.SetActive(true);
    }
    int childCount;

    private List<FishCard> fishCards = new List<FishCard>();
    /// <summary>
    /// Holds one cell's card and attribute views with the multipliers read before the upgrade; the
    /// constructor hides both views and Init shows them.
    /// </summary>
    private class FishCard
    {
        public Transform root;
        public FishCardUI FishCardUI;
        public MapFishAttribute attribute;
        public float startAttribute1;
        public float startAttribute2;
        public FishCard(FishData data, Transform root, float startAttribute1, float startAttribute2)
        {
            this.root = root;
            FishCardUI = root.Find("card").GetComponent<FishCardUI>();
            attribute = root.Find("card/bg_attribute").GetComponent<MapFishAttribute>();
            FishCardUI.gameObject.SetActive(false);
            attribute.gameObject.SetActive(false);
            FishCardUI.data = data;
            this.startAttribute1 = startAttribute1;
            this.startAttribute2 = startAttribute2;
        }
        public void Init()
        {
            FishCardUI.Init();
            FishCardUI.gameObject.SetActive(true);
            attribute.gameObject.SetActive(true);
            attribute.SetRewardShowData(FishCardUI.data, startAttribute1, startAttribute2);
        }
    }

    public float RewardPopSpeed = 0.1f;
    private void Awake()
    {
        btn_close.onClick.AddListener(OnClose);
        btn_skip.onClick.AddListener(OnClick);
        // The template row is hidden, so each row cloned from it starts inactive until its first
        // card is revealed; its child count sets how many cards fit per row.
        go_row.SetActive(false);
        childCount = go_row.transform.childCount;
    }
    bool jump;
    private List<GameObject> rows = new List<GameObject>();
    int clickCount = 0;
    public bool IsShow = false;
    private void OnClick()
    {
        if (IsShow)
        {
            clickCount++;
            if (clickCount == 2)
            {
                jump = true;
            }
        }
    }
    private void OnClose()
    {
        // Rows are destroyed rather than pooled, so every run builds fresh ones.
        rows.ForEach(x => Destroy(x.gameObject));
        rows.Clear();
        IsShow = false;
        GContext.Publish(new ShowData(RewardType.Destroy));
    }

    public async void InitAsync(int mapID)
    {
        Init();
        clickCount = 0;
        jump = false;
        IsShow = true;
        gameObject.SetActive(true);
        btn_skip.gameObject.SetActive(true);
        btn_close.gameObject.SetActive(false);

        var player = GContext.container.Resolve<PlayerFishData>();
        var cards = player.GetFishCardIdsCanLevelUpAll();
        var cardTab = GContext.container.Resolve<Tables>().TbFishCard;
        var fishTab = GContext.container.Resolve<Tables>().TbFishData;

        // Steps one row at a time. Example: 7 cards with 3 cells per row start rows at 0, 3 and 6,
        // the last with one visible cell.
        for (int i = 0; i < cards.Count; i += childCount)
        {
            var row = Instantiate(go_row, tran_rewardParent);
            rows.Add(row.gameObject);
            var count = cards.Count - i;
            for (int x = 0; x < childCount; x++)
            {
                row.transform.GetChild(x).gameObject.SetActive(x < count);
                // Hides each cell's first child until its card is revealed.
                row.transform.GetChild(x).GetChild(0).gameObject.SetActive(false);
            }
            await Awaiters.NextFrame;
            for (int t = 0; t < childCount; t++)
            {
                if (t < count)
                {
                    var id = cards[i + t];
                    var fish = fishTab.Get(cardTab.Get(id).FishID);
                    var trans = row.transform.GetChild(t);
                    // Read before AutoUpgradeFishCardAll below, so these are the values for the
                    // level before the upgrade.
                    var attributes = GetFishCardAtrributes(fish);
                    var attribute1 = attributes.Item1;
                    var attribute2 = attributes.Item2;
                    fishCards.Add(new FishCard(fish, trans.transform, attribute1, attribute2));
                }
            }
        }

        player.AutoUpgradeFishCardAll();
        foreach (var data in fishCards)
        {
            data.Init();
            // Activates the row, which was cloned from the inactive template.
            data.root.parent.gameObject.SetActive(true);
            // After the second skip click the remaining cards are shown without scrolling or
            // waiting.
            if (jump)
            {
                continue;
            }
            await Awaiters.NextFrame;
            ps.DONormalizedPos(Vector2.zero, RewardPopSpeed);
            await new WaitForSeconds(RewardPopSpeed);

        }
        GContext.Publish(new SRefreshFishCardEvent());
        await Awaiters.NextFrame;
        ps.DONormalizedPos(Vector2.zero, RewardPopSpeed);

        btn_skip.gameObject.SetActive(false);
        btn_close.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns weight and damage multipliers for the fish's current level: level 0 gives (0, 0),
    /// levels at or above MaxLevel are clamped to the last entry, otherwise index level - 1 is
    /// used. Example: MaxLevel 5 and level 7 read index 4, level 3 reads index 2.
    /// </summary>
    private (float, float) GetFishCardAtrributes(FishData fishData)
    {
        var level = GContext.container.Resolve<PlayerFishData>().GetDataLevel(fishData.ID);
        var fishCard = GContext.container.Resolve<Tables>().TbFishCard[fishData.FishCardID];
        if (level >= fishCard.MaxLevel)
        {
            return (fishCard.WeightMagList[fishCard.MaxLevel - 1], fishCard.DamageMagList[fishCard.MaxLevel - 1]);
        }
        if (level == 0)
        {
            return (0, 0);
        }
        return (fishCard.WeightMagList[level - 1], fishCard.DamageMagList[level - 1]);
    }
}
