/*
 * Binds the named children of several leaderboard prefabs to typed fields, and fills recycled
 * prize cells in a looping scroll list. Each component class takes a root Transform and resolves
 * every child by a fixed slash-separated path in its constructor. It exposes the results as public
 * fields, so callers reach widgets directly instead of searching the hierarchy each time.
 * TopRankCellItem gets its Transform in Initialize. Each time SetData hands it a CommonItemData,
 * it first clears the previous item's effect, then draws the item's icon, quality frame, grade
 * text, count and background effect.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Widget handles for one ranking-row prefab, grouped as the paths show: background layers
    /// (ColorBg, Di, Diwen), RankIcon with its RankNum, HeadBg with photo, frame and title,
    /// Name_Txt, VIP_Icon with Star_Tm, PropCount with its clickable icon, the OtherCount pair and
    /// the NullOne group with its condition text.
    /// </summary>
    public class TopRankCommonItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button icon;
        [HideInInspector] public Image colorBg;
        [HideInInspector] public Image di;
        [HideInInspector] public Image diwen;
        [HideInInspector] public Image rankIcon;
        [HideInInspector] public Image headBg;
        [HideInInspector] public Image headPhoto;
        [HideInInspector] public Image kuang;
        [HideInInspector] public Image titleIcon;
        [HideInInspector] public Image propCount;
        [HideInInspector] public Image vIP_Icon;
        [HideInInspector] public Text otherCount_Txt;
        [HideInInspector] public Text otherTitle_Txt;
        [HideInInspector] public Text star_Tm;
        [HideInInspector] public Text name_Txt;
        [HideInInspector] public Text nullName;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text rankNum;
        [HideInInspector] public Text propCount_Txt;
        [HideInInspector] public Text condition;
        [HideInInspector] public GameObject otherCount;
        [HideInInspector] public GameObject nullOne;

        /// <summary>
        /// Every path is relative to mTransform, read after base(transform) has run. Transform.Find
        /// returns null for a missing child, and the chained GetComponent or gameObject call on
        /// that null throws, so the prefab must contain every listed path. A child that exists but
        /// lacks the requested component leaves its field null instead.
        /// </summary>
        public TopRankCommonItemComponent(Transform transform) : base(transform)
        {
            // The clickable icon is a child of PropCount, so deactivating PropCount's GameObject
            // also hides the icon.
            this.icon = mTransform.Find("PropCount/icon").GetComponent<S3Button>();
            this.colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            this.di = mTransform.Find("Di").GetComponent<Image>();
            this.diwen = mTransform.Find("Diwen").GetComponent<Image>();
            this.rankIcon = mTransform.Find("RankIcon").GetComponent<Image>();
            this.headBg = mTransform.Find("HeadBg").GetComponent<Image>();
            this.headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            this.kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            this.titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
            this.propCount = mTransform.Find("PropCount").GetComponent<Image>();
            this.vIP_Icon = mTransform.Find("VIP_Icon").GetComponent<Image>();
            this.otherCount_Txt = mTransform.Find("OtherCount/OtherCount_Txt").GetComponent<Text>();
            this.otherTitle_Txt = mTransform.Find("OtherCount/OtherTitle_Txt").GetComponent<Text>();
            this.star_Tm = mTransform.Find("VIP_Icon/Star_Tm").GetComponent<Text>();
            this.name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
            this.nullName = mTransform.Find("NullOne/NullName").GetComponent<Text>();
            this.title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            this.rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<Text>();
            this.propCount_Txt = mTransform.Find("PropCount/PropCount_Txt").GetComponent<Text>();
            this.condition = mTransform.Find("NullOne/condition").GetComponent<Text>();
            // These two are kept as GameObjects rather than components, so callers can switch each
            // whole group with GameObject.SetActive; their child Texts are resolved separately
            // above.
            this.otherCount = mTransform.Find("OtherCount").gameObject;
            this.nullOne = mTransform.Find("NullOne").gameObject;
        }
    }

    /// <summary>
    /// Four-widget prize cell whose children all sit directly under the root: a clickable
    /// PrizeIcon, a PrizeNum count text and two grade texts, QuaTxt and Actor_Qua.
    /// </summary>
    public class TopRankItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button prizeIcon;
        [HideInInspector] public Text prizeNum;
        [HideInInspector] public Text quaTxt;
        [HideInInspector] public Text actor_Qua;

        public TopRankItemComponent(Transform transform) : base(transform)
        {
            this.prizeIcon = mTransform.Find("PrizeIcon").GetComponent<S3Button>();
            this.prizeNum = mTransform.Find("PrizeNum").GetComponent<Text>();
            this.quaTxt = mTransform.Find("QuaTxt").GetComponent<Text>();
            this.actor_Qua = mTransform.Find("Actor_Qua").GetComponent<Text>();
        }
    }

    /// <summary>
    /// Handles for the whole leaderboard screen under MainArea: the TopGroup header with No1 to No3
    /// buttons and time texts, the Tab toggle group with its slider, RankingView with its MyRankBg
    /// row, RankRewardView with its own MyRankBg reward row, and BotContainer with QuitBtn and
    /// TabGroup.
    /// </summary>
    public class TopRankMainComponent : ComponentBase
    {
        [HideInInspector] public S3Button icon;
        [HideInInspector] public S3Button help_btn;
        [HideInInspector] public S3Button quitBtn;
        [HideInInspector] public S3Button no1;
        [HideInInspector] public S3Button no2;
        [HideInInspector] public S3Button no3;
        [HideInInspector] public Image mainArea;
        [HideInInspector] public Image propCount;
        [HideInInspector] public Image vIP_Icon;
        [HideInInspector] public Image dungeonItem;
        [HideInInspector] public Image kuang;
        [HideInInspector] public Image headPhoto;
        [HideInInspector] public Image rankIcon;
        [HideInInspector] public Image diwen;
        [HideInInspector] public Image colorBg;
        [HideInInspector] public Image di;
        [HideInInspector] public Image titleIcon;
        [HideInInspector] public Image myRankBg;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image botContainer;
        [HideInInspector] public Image cellGroup;
        [HideInInspector] public Image slider_Ima;
        [HideInInspector] public Image rankCommonItem;
        [HideInInspector] public GameObject topGroup;
        [HideInInspector] public GameObject toggle;
        [HideInInspector] public GameObject tabGroup;
        [HideInInspector] public GameObject slider;
        [HideInInspector] public GameObject rankingView;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject myRankInfo;
        [HideInInspector] public GameObject myRankReward;
        [HideInInspector] public GameObject rankRewardView;
        [HideInInspector] public GameObject otherCount;
        [HideInInspector] public Image TabGroupViewportI;
        [HideInInspector] public Image RankRewardViewViewportI;
        [HideInInspector] public Image RankRewardViewMyRankBgI;
        [HideInInspector] public Image MyRankBgRankCommonItemI;
        [HideInInspector] public Image MyRankRewardDiI;
        [HideInInspector] public Image MyRankRewardDiwenI;
        [HideInInspector] public Image MyRankRewardColorBgI;
        [HideInInspector] public Image MyRankRewardRankIconI;
        [HideInInspector] public Text txt;
        [HideInInspector] public Text tip_Txt;
        [HideInInspector] public Text emptyTxt;
        [HideInInspector] public Text myPrize;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text propCount_Txt;
        [HideInInspector] public Text otherTitle_Txt;
        [HideInInspector] public Text time;
        [HideInInspector] public Text otherCount_Txt;
        [HideInInspector] public Text timeTip;
        [HideInInspector] public Text rankNum;
        [HideInInspector] public Text name_Txt;
        [HideInInspector] public Text qua_Txt;
        [HideInInspector] public Text dungeon_Txt;
        [HideInInspector] public Text title;
        [HideInInspector] public Text pet_Lv_Txt;
        [HideInInspector] public Text star_Tm;
        [HideInInspector] public Text petQua_Txt;
        [HideInInspector] public Text des;
        [HideInInspector] public Text ToggleTxtT;
        [HideInInspector] public Text RankCommonItemEmptyTxtT;
        [HideInInspector] public Text MyRankRewardRankNumT;
        [HideInInspector] public GameObject LabelBtn_ToggleGroupToggle;
        [HideInInspector] public GameObject ViewportContent;
        [HideInInspector] public GameObject ViewportContent1;
        [HideInInspector] public GameObject ViewportContent2;
        [HideInInspector] public GameObject CellGroupViewport;
        [HideInInspector] public ToggleGroupEX labelBtn_ToggleGroup;

        public TopRankMainComponent(Transform transform) : base(transform)
        {
            // As in the row component, any missing node on these deep paths throws during
            // construction. Renaming an intermediate node such as MyRankBg breaks every lookup
            // beneath it.
            this.icon = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/PropCount/icon").GetComponent<S3Button>();
            this.help_btn = mTransform.Find("MainArea/help_btn").GetComponent<S3Button>();
            this.quitBtn = mTransform.Find("MainArea/BotContainer/QuitBtn").GetComponent<S3Button>();
            this.no1 = mTransform.Find("MainArea/TabInfo/TopGroup/No1").GetComponent<S3Button>();
            this.no2 = mTransform.Find("MainArea/TabInfo/TopGroup/No2").GetComponent<S3Button>();
            this.no3 = mTransform.Find("MainArea/TabInfo/TopGroup/No3").GetComponent<S3Button>();
            this.mainArea = mTransform.Find("MainArea").GetComponent<Image>();
            this.propCount = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/PropCount").GetComponent<Image>();
            this.vIP_Icon = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/VIP_Icon").GetComponent<Image>();
            this.dungeonItem = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/DungeonItem").GetComponent<Image>();
            this.kuang = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            this.headPhoto = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/HeadBg/HeadPhoto").GetComponent<Image>();
            this.rankIcon = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/RankIcon").GetComponent<Image>();
            this.diwen = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Diwen").GetComponent<Image>();
            this.colorBg = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/ColorBg").GetComponent<Image>();
            this.di = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Di").GetComponent<Image>();
            this.titleIcon = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/TitleIcon").GetComponent<Image>();
            this.myRankBg = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg").GetComponent<Image>();
            this.bg = mTransform.Find("MainArea/bg").GetComponent<Image>();
            this.viewport = mTransform.Find("MainArea/TabInfo/RankingView/Viewport").GetComponent<Image>();
            this.botContainer = mTransform.Find("MainArea/BotContainer").GetComponent<Image>();
            this.cellGroup = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/CellGroup").GetComponent<Image>();
            this.slider_Ima = mTransform.Find("MainArea/TabInfo/Tab/Slider/Slider_Ima").GetComponent<Image>();
            this.rankCommonItem = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem").GetComponent<Image>();
            this.TabGroupViewportI = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport").GetComponent<Image>();
            this.RankRewardViewViewportI = mTransform.Find("MainArea/TabInfo/RankRewardView/Viewport").GetComponent<Image>();
            this.RankRewardViewMyRankBgI = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg").GetComponent<Image>();
            this.MyRankBgRankCommonItemI = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem").GetComponent<Image>();
            this.MyRankRewardDiI = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/Di").GetComponent<Image>();
            this.MyRankRewardDiwenI = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/Diwen").GetComponent<Image>();
            this.MyRankRewardColorBgI = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/ColorBg").GetComponent<Image>();
            this.MyRankRewardRankIconI = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/RankIcon").GetComponent<Image>();
            // txt and ToggleTxtT resolve the identical path, as do toggle and
            // LabelBtn_ToggleGroupToggle, so each pair holds the same object and a change made
            // through one field shows through the other.
            this.txt = mTransform.Find("MainArea/TabInfo/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            this.tip_Txt = mTransform.Find("MainArea/TabInfo/RankRewardView/Tip_Txt").GetComponent<Text>();
            this.emptyTxt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/EmptyTxt").GetComponent<Text>();
            this.myPrize = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/MyPrize").GetComponent<Text>();
            this.title_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/TitleIcon/Title_Txt").GetComponent<Text>();
            this.propCount_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/PropCount/PropCount_Txt").GetComponent<Text>();
            this.otherTitle_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/OtherCount/OtherTitle_Txt").GetComponent<Text>();
            this.time = mTransform.Find("MainArea/TabInfo/TopGroup/Time").GetComponent<Text>();
            this.otherCount_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/OtherCount/OtherCount_Txt").GetComponent<Text>();
            this.timeTip = mTransform.Find("MainArea/TabInfo/TopGroup/TimeTip").GetComponent<Text>();
            this.rankNum = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/RankIcon/RankNum").GetComponent<Text>();
            this.name_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Name_Txt").GetComponent<Text>();
            this.qua_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Qua_Txt").GetComponent<Text>();
            this.dungeon_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Dungeon_Txt").GetComponent<Text>();
            this.title = mTransform.Find("MainArea/TabInfo/TopGroup/Title").GetComponent<Text>();
            this.pet_Lv_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Pet_Lv_Txt").GetComponent<Text>();
            this.star_Tm = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/Star_Tm").GetComponent<Text>();
            this.petQua_Txt = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/PetQua_Txt").GetComponent<Text>();
            this.des = mTransform.Find("MainArea/TabInfo/TopGroup/Des").GetComponent<Text>();
            this.ToggleTxtT = mTransform.Find("MainArea/TabInfo/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            this.RankCommonItemEmptyTxtT = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/EmptyTxt").GetComponent<Text>();
            this.MyRankRewardRankNumT = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/RankNum").GetComponent<Text>();
            this.topGroup = mTransform.Find("MainArea/TabInfo/TopGroup").gameObject;
            this.toggle = mTransform.Find("MainArea/TabInfo/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            this.tabGroup = mTransform.Find("MainArea/BotContainer/TabGroup").gameObject;
            this.slider = mTransform.Find("MainArea/TabInfo/Tab/Slider").gameObject;
            this.rankingView = mTransform.Find("MainArea/TabInfo/RankingView").gameObject;
            // content, ViewportContent, ViewportContent1 and ViewportContent2 are four different
            // Content objects, told apart only by their paths: under RankingView, under
            // RankRewardView, under the reward row's CellGroup and under BotContainer's TabGroup.
            this.content = mTransform.Find("MainArea/TabInfo/RankingView/Viewport/Content").gameObject;
            this.myRankInfo = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo").gameObject;
            this.myRankReward = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward").gameObject;
            this.rankRewardView = mTransform.Find("MainArea/TabInfo/RankRewardView").gameObject;
            this.otherCount = mTransform.Find("MainArea/TabInfo/RankingView/MyRankBg/RankCommonItem/MyRankInfo/OtherCount").gameObject;
            this.CellGroupViewport = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/CellGroup/Viewport").gameObject;
            this.LabelBtn_ToggleGroupToggle = mTransform.Find("MainArea/TabInfo/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            this.ViewportContent = mTransform.Find("MainArea/TabInfo/RankRewardView/Viewport/Content").gameObject;
            this.ViewportContent1 = mTransform.Find("MainArea/TabInfo/RankRewardView/MyRankBg/RankCommonItem/MyRankReward/CellGroup/Viewport/Content").gameObject;
            this.ViewportContent2 = mTransform.Find("MainArea/BotContainer/TabGroup/Viewport/Content").gameObject;
            // The ToggleGroupEX is taken from the LabelBtn_ToggleGroup node itself, which is the
            // parent of the Toggle resolved above.
            this.labelBtn_ToggleGroup = mTransform.Find("MainArea/TabInfo/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }

    /// <summary>
    /// Reward-row prefab: background layers, RankIcon and RankNum, and a CellGroup scroll area
    /// whose Viewport and Content are exposed as GameObjects.
    /// </summary>
    public class TopRankPrizeComponent : ComponentBase
    {
        [HideInInspector] public Image colorBg;
        [HideInInspector] public Image di;
        [HideInInspector] public Image diwen;
        [HideInInspector] public Image rankIcon;
        [HideInInspector] public Image cellGroup;
        [HideInInspector] public Text rankNum;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;

        /// <summary>
        /// All eight paths are relative to this row's root and must exist, or construction throws.
        /// </summary>
        public TopRankPrizeComponent(Transform transform) : base(transform)
        {
            this.colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            this.di = mTransform.Find("Di").GetComponent<Image>();
            this.diwen = mTransform.Find("Diwen").GetComponent<Image>();
            this.rankIcon = mTransform.Find("RankIcon").GetComponent<Image>();
            this.cellGroup = mTransform.Find("CellGroup").GetComponent<Image>();
            this.rankNum = mTransform.Find("RankNum").GetComponent<Text>();
            this.viewport = mTransform.Find("CellGroup/Viewport").gameObject;
            this.content = mTransform.Find("CellGroup/Viewport/Content").gameObject;
        }
    }
    
    
    /// <summary>
    /// Scroll-list cell for one prize item. Initialize builds the widget handles and wires the
    /// click. SetData can run repeatedly on the same instance, because it first stops any effect
    /// left by the previous call.
    /// </summary>
    public class TopRankCellItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Created in Initialize, so SetData and DrawEffect depend on Initialize having run first.
        /// </summary>
        private PrizeItemComponent component;
        private BaseView view;
        /// <summary>
        /// Item id cached by SetData for OnClick; it stays 0 until the first SetData with non-null
        /// data.
        /// </summary>
        private int id;
        /// <summary>
        /// Background effect started by DrawEffect for the current item, held so the next SetData
        /// can stop it.
        /// </summary>
        private Effect effect;
        /// <summary>
        /// Last entry passed to SetData; a later call with null data leaves it unchanged.
        /// </summary>
        private CommonItemData itemData;

        /// <summary>
        /// The view performs all texture loading for this cell and is kept for every later SetData.
        /// </summary>
        public TopRankCellItem(BaseView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Base initialization runs first, then the handles are resolved against this cell's own
        /// Transform.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new PrizeItemComponent(transform);
            // Assignment replaces any handler already on the button rather than adding another, so
            // a click opens a single popup.
            component.prizeIcon.GetComponent<S3Button>().OnClickEvent = OnClick;
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            // Clearing first matters when a cell moves from a quality-4 item to a quality-1 item:
            // DrawEffect starts a new effect only for quality 3 or more, so without this the old
            // effect would stay on the cell.
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }

            // With null data only the effect is cleared; icons, texts, id and itemData keep the
            // previous entry's values.
            if (data != null)
            {
                // data must be a CommonItemData. Any other type makes the as-cast yield null, and
                // reading Id on the next line then throws.
                itemData = data as CommonItemData;
                id = itemData.Id;
                // The icon path is the item-atlas prefix plus the item's icon name, loaded with
                // prizeIcon as the target. The quality frame on the next line is loaded into the
                // cell root's own Image.
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, this.component.prizeIcon, null);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), this.component.mTransform.GetComponent<Image>(), null);
                // First pass at the grade badge: Actor_Qua is visible only for AddActorItem. For a
                // Card, this line hides it and the branch below shows it again. For every other
                // type it stays hidden through all three branches.
                GameObjectUtil.SetActive(this.component.actor_Qua.gameObject, itemData.ItemBaseDB.itemType == ItemType.AddActorItem);
                // The type check comes first, so an AddActorItem or Card uses Actor_Qua, filled
                // from quality, even if it has a JieLevel. Other items with a non-empty JieLevel
                // get QuaTxt, built from the level string and quality. All remaining items show
                // neither text.
                if (itemData.ItemBaseDB.itemType == ItemType.AddActorItem || itemData.ItemBaseDB.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive(this.component.quaTxt, false);
                    GameObjectUtil.SetActive(this.component.actor_Qua, true);
                    this.component.actor_Qua.text = UIConfigure.GetSpriteByQua(itemData.ItemBaseDB.quality);
                }
                else if (!string.IsNullOrEmpty(itemData.JieLevel))
                {
                    GameObjectUtil.SetActive(this.component.quaTxt, true);
                    GameObjectUtil.SetActive(this.component.actor_Qua, false);
                    this.component.quaTxt.text = UIConfigure.NumToSprite(itemData.JieLevel, itemData.ItemBaseDB.quality);
                }
                else
                {
                    // Only QuaTxt needs hiding here, since the SetActive call before the branches
                    // already hid Actor_Qua for every type that reaches this branch.
                    GameObjectUtil.SetActive(this.component.quaTxt, false);
                }

                // The count string comes from GetNumStr. The effect is drawn last, once itemData
                // holds this entry.
                this.component.prizeNum.text = itemData.GetNumStr();
                DrawEffect();
            }
        }

        /// <summary>
        /// Opens the item popup for the id cached by the latest SetData with non-null data.
        /// </summary>
        private void OnClick()
        {
            TipsUtils.OpenCommonItemPop(id, null);
        }
        
        /// <summary>
        /// Public, but it reads itemData and component, so it needs Initialize and a non-null
        /// SetData first. Each call overwrites the effect field, so only the latest effect is held
        /// for SetData to stop.
        /// </summary>
        public void DrawEffect()
        {
            // Quality gate: at quality 2 nothing plays. At quality 3 or 5, the effect id comes
            // from GetItemBgEffectByQuality for that exact quality.
            if (itemData.ItemBaseDB.quality >= 3)
            {
                int effId = UIConfigure.GetItemBgEffectByQuality(itemData.ItemBaseDB.quality);
                // The returned Effect is stored in the field. The callback's parameter has the
                // same name as the field and shadows it inside the lambda, but it refers to the
                // effect being set up.
                this.effect = EffectUtils.PlayEffecting(effId, this.component.mTransform, Vector3.zero, (effect) =>
                {
                    // Moving the effect to the first sibling position makes Unity UI draw it
                    // before its siblings, so it appears behind them; it is then scaled to 0.8.
                    effect.EffTrans.SetAsFirstSibling();
                    effect.SetScale(0.8f);
                });
            }
        }
    }
}
