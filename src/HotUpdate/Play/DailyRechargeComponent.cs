/*
 * Looks up and caches the daily recharge panel's buttons, images, texts and containers by their
 * hierarchy paths under the given transform, so the window can wire and fill them without
 * searching again. All lookups run once, in the constructor. Each path must exist, because
 * Transform.Find returns null for a missing path and the chained GetComponent or gameObject access
 * then throws. The window later clones two of these objects as templates: the single reward item
 * for extra prize slots, and the single tab toggle for extra tiers.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
  public class DailyRechargeComponent : ComponentBase
  {
    [HideInInspector]
    public S3Button blackMask;
    [HideInInspector]
    public S3Button closeBtn;
    [HideInInspector]
    public S3Button buyBtn;
    [HideInInspector]
    public S3Button refreshIcon;
    [HideInInspector]
    public S3Button rewardItem;
    [HideInInspector]
    public Image lvMaxImg;
    [HideInInspector]
    public Image vipGroup;
    [HideInInspector]
    public Image hasGetIcon;
    [HideInInspector]
    public Image hasGetMask;
    [HideInInspector]
    public Image hD;
    [HideInInspector]
    public Image icon;
    [HideInInspector]
    public Image questionIcon;
    [HideInInspector]
    public Image slider;
    [HideInInspector]
    public Image mainArea;
    [HideInInspector]
    public Image toggleEx;
    [HideInInspector]
    public Image BuyBtnHDI;
    [HideInInspector]
    public Text tip1Txt;
    [HideInInspector]
    public Text titleTxt;
    [HideInInspector]
    public Text txt;
    [HideInInspector]
    public Text vip_Txt;
    [HideInInspector]
    public Text buyTxt;
    [HideInInspector]
    public Text time;
    [HideInInspector]
    public Text qua1Txt;
    [HideInInspector]
    public Text quaTxt;
    [HideInInspector]
    public Text closeTipTxt;
    [HideInInspector]
    public Text numTxt;
    [HideInInspector]
    public GameObject toggleLayout;
    [HideInInspector]
    public GameObject rewardPanel1;
    [HideInInspector]
    public GameObject rewardGroupContent;
    [HideInInspector]
    public GameObject infoGroup;
    [HideInInspector]
    public GameObject effectParent;
    [HideInInspector]
    public ToggleGroupEX labelBtn_ToggleGroup;
    /// <summary>
    /// Every reference below is resolved relative to mTransform, which is inherited from
    /// ComponentBase and used only after base(transform) has run; the window builds this component
    /// once, in its OnInited.
    /// </summary>
    public DailyRechargeComponent(Transform transform) : base(transform)
    {
      blackMask = mTransform.Find("BlackMask").GetComponent<S3Button>();
      closeBtn = mTransform.Find("MainArea/CloseBtn").GetComponent<S3Button>();
      buyBtn = mTransform.Find("MainArea/BuyBtn").GetComponent<S3Button>();
      // RefreshIcon and RewardItem both carry S3Button. RewardItem is the one reward slot in the
      // prefab, and its GameObject is the window's template for extra slots.
      refreshIcon = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/RefreshIcon").GetComponent<S3Button>();
      rewardItem = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem").GetComponent<S3Button>();
      lvMaxImg = mTransform.Find("MainArea/BuyBtn/LvMaxImg").GetComponent<Image>();
      vipGroup = mTransform.Find("MainArea/BuyBtn/VipGroup").GetComponent<Image>();
      hasGetIcon = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/HasGetIcon").GetComponent<Image>();
      hasGetMask = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/HasGetMask").GetComponent<Image>();
      hD = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/HD").GetComponent<Image>();
      icon = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/InfoGroup/Icon").GetComponent<Image>();
      questionIcon = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/QuestionIcon").GetComponent<Image>();
      // The window sets this image's width to the toggle layout width divided by the tier count.
      slider = mTransform.Find("MainArea/LabelBtn_ToggleGroup/Slider").GetComponent<Image>();
      mainArea = mTransform.Find("MainArea").GetComponent<Image>();
      // ToggleEx is the only tab toggle in the prefab; the window clones it under ToggleLayout
      // when there are more tiers than toggles.
      toggleEx = mTransform.Find("MainArea/LabelBtn_ToggleGroup/ToggleLayout/ToggleEx").GetComponent<Image>();
      // Distinct from hD, which sits under the reward item: this image sits under BuyBtn, and the
      // window shows it only while the shown tier's Status is 1.
      BuyBtnHDI = mTransform.Find("MainArea/BuyBtn/HD").GetComponent<Image>();
      tip1Txt = mTransform.Find("MainArea/Tip1Txt").GetComponent<Text>();
      titleTxt = mTransform.Find("MainArea/TitleTxt").GetComponent<Text>();
      txt = mTransform.Find("MainArea/BuyBtn/LvMaxImg/txt").GetComponent<Text>();
      vip_Txt = mTransform.Find("MainArea/BuyBtn/VipGroup/Vip_Txt").GetComponent<Text>();
      buyTxt = mTransform.Find("MainArea/BuyBtn/BuyTxt").GetComponent<Text>();
      time = mTransform.Find("MainArea/time").GetComponent<Text>();
      qua1Txt = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/Qua1Txt").GetComponent<Text>();
      quaTxt = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/QuaTxt").GetComponent<Text>();
      closeTipTxt = mTransform.Find("MainArea/CloseTipTxt").GetComponent<Text>();
      numTxt = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/InfoGroup/NumTxt").GetComponent<Text>();
      // toggleLayout and rewardGroupContent are kept as GameObjects because they are the parents
      // that cloned toggles and reward items are added to.
      toggleLayout = mTransform.Find("MainArea/LabelBtn_ToggleGroup/ToggleLayout").gameObject;
      rewardPanel1 = mTransform.Find("MainArea/RewardPanel1").gameObject;
      rewardGroupContent = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent").gameObject;
      infoGroup = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/InfoGroup").gameObject;
      effectParent = mTransform.Find("MainArea/RewardPanel1/RewardGroupContent/RewardItem/effectParent").gameObject;
      // Fetched as ToggleGroupEX here; the window reads the same object again as
      // SliderToggleGroupEX to set its switch callback.
      labelBtn_ToggleGroup = mTransform.Find("MainArea/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
    }
  }
}
