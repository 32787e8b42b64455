/*
 * Displays a tooltip window for an immortal stone item, with a bag panel for the inspected stone
 * and, where a stone already sits in the same slot, a role panel for comparison. SwitchView or
 * Refresh takes the item, picks the panels and the action button from its stash type, and fills
 * each panel through RoleEquipInfo or BagEquipInfo. Those build their text with GetBsaeAttr,
 * SetProducterName and, for stones without rolled attributes, EquipShowDbInfo. Each fill ends with
 * RoleStretch or BagStretch, which stack the section titles using row counts and measured heights
 * held in shared fields. SetShowType has to be called before Refresh because colours and layout
 * read the show type, and OnUnRegister resets the type, effects, heights and callbacks for the
 * next opening.
 */
using System;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using Proto;
using SuperScrollView;

namespace HotUpdate.Play
{


    /// <summary>
    /// Tooltip window for a stone item, built from the NewStoneTip prefab. All per-item state lives
    /// in fields that Refresh overwrites and OnUnRegister resets, so one instance is reused across
    /// openings.
    /// </summary>
    public class NewStoneTipWindow : Window
    {
        /// <summary>
        /// Payload that SwitchView expects as its data argument: the item to show and an optional
        /// callback. When the callback is set, the cancel button is shown, and pressing it invokes
        /// the callback before the window closes.
        /// </summary>
        public class Data
        {
            public ItemEntity itemData;
            public Action cancleCallback;
        }

        /// <summary>
        /// Chooses between the two colour and layout variants. OnRefreshColor, SetTypeState and
        /// every colour choice in the fill methods read it, and it goes back to Normal when the
        /// window unregisters.
        /// </summary>
        private EquipTipShowType showType = EquipTipShowType.Normal;
    
        private Action<float> callBack;

        private NewStoneTipComponent component;
        /// <summary>
        /// Button types for each panel's scrolling list; they are cleared and sorted on every
        /// Refresh and read back by ControlPitchOrCancel when it rebinds the bag list.
        /// </summary>
        private List<EquipTipUtils.BtnEnumType> bagShowBtns = new List<EquipTipUtils.BtnEnumType>();
        private List<EquipTipUtils.BtnEnumType> roleShowBtns = new List<EquipTipUtils.BtnEnumType>();
        private RectTransform infoRect;
        private BagData bagData;
        /// <summary>
        /// Only the length is read: every attribute loop walks five rows, so both star groups in
        /// the prefab need at least five child rows.
        /// </summary>
        private bool[] stars = new bool[5];
        private List<string> keys = new List<string>();
        private List<string> keys2 = new List<string>();
        /// <summary>
        /// Attribute values keyed by attribute id, at level zero and at the stone's star level;
        /// GetBsaeAttr replaces both on every call.
        /// </summary>
        private Dictionary<int, long> values = new Dictionary<int, long>();
        private Dictionary<int, long> values2 = new Dictionary<int, long>();
        /// <summary>
        /// String accumulators for the name, value and bonus columns built by GetBsaeAttr; they are
        /// fields, so that method resets them at its start.
        /// </summary>
        private string des = "";
        private string basc = "";
        private string equi = "";
        /// <summary>
        /// The inspected item and its stone record, set by Refresh and read by the bag fill,
        /// EquipShowDbInfo and every button handler.
        /// </summary>
        public ItemEntity itemdata;
        public ImmortalStoneDB equipDB;
        private bool isShowWays = false;
        private bool isShowBagTips = false;
        private bool isManufactureEquip;
        /// <summary>
        /// Scrolling lists that render the button types; OnUnRegister and HideBtns empty them.
        /// </summary>
        private LoopScrollCellList bagShowBtnList;
        private LoopScrollCellList roleShowBtnList;
        /// <summary>
        /// Row counts written by GetBsaeAttr and the fill methods and read by RoleStretch and
        /// BagStretch to space the section titles. Both panels share them, so the last fill before
        /// a stretch decides that stretch's spacing.
        /// </summary>
        private int basicCount;
        private int bestCount;
        private EquipResolveData resolveData;
        /// <summary>
        /// Quality effects of the bag and role panels; each is released when the shown quality has
        /// no effect, and both are released on unregister.
        /// </summary>
        private Effect bagItemEffect;
        private Effect roleItemEffect;
        private Action cancleCallback;
        private ItemEntity oldItem;
        private List<ItemEntity> otherGems = null;
        /// <summary>
        /// Vertical gap in pixels added after each non-empty section when the stretch methods stack
        /// titles.
        /// </summary>
        private float distance = 40f;
        private int keyItem;
        private long valItem;
        private RectTransform basicAttrRect;
        private RectTransform bestAttrRect;
        private RectTransform productSkillRect;
        private RectTransform gemRect;
        private RectTransform groupRect;
        private RectTransform scrollMask;
        private RectTransform roleTabRect;
        /// <summary>
        /// Measured heights of the unique-trait text; SetProducterName writes both from whichever
        /// panel's text it just laid out.
        /// </summary>
        private float skillDescHeight = 0;
        private float roleGemHeight = 0;
        private float groupHeight = 0;
        private RectTransform bagBasicAttrRect;
        private RectTransform bagBestAttrRect;
        private RectTransform bagGroupRect;
        private RectTransform bagProductSkillRect;
        private RectTransform bagScrollMask;
        private RectTransform bagScroll;
        private RectTransform bagTabRect;
        private float bagGroupHeight;
        private float bagSkillDescHeight = 0;
        /// <summary>
        /// Out results of SetProducterName: whether the crafting data of the item shown in that
        /// panel carries any effect ids.
        /// </summary>
        private bool isBagExistEffect;
        private bool isExistEffEct;

        /// <summary>
        /// Loads the prefab as soon as the window object is built. LoadPrefab is virtual, so a
        /// subclass override runs here, before the subclass constructor body.
        /// </summary>
        public NewStoneTipWindow()
        {
            LoadPrefab();
        }

        protected virtual void LoadPrefab()
        {
            LoadViewPrefab("Meridian/NewStoneTip.prefab");
        }

        /// <summary>
        /// Runs once the prefab is instantiated. It wraps the transform in the generated component,
        /// caches the RectTransforms that the stretch methods move on every refresh, and wires the
        /// backdrop to Close, the action button to OnClickBtn and the cancel button to OnCancle.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component = new NewStoneTipComponent(Transform);
            InitLanguage();
            infoRect = component.info_Group.GetComponent<RectTransform>();
            bagShowBtnList = component.bagShowLoopList.GetComponent<LoopScrollCellList>();
            roleShowBtnList = component.roleShowLoopList.GetComponent<LoopScrollCellList>();
            basicAttrRect = component.baseAttrTitle_Txt.GetComponent<RectTransform>();
            bestAttrRect = component.bestAttrTitle_Txt.GetComponent<RectTransform>();
            scrollMask = component.scrollMask.GetComponent<RectTransform>();
            gemRect = component.gemGroupTitle_Txt.GetComponent<RectTransform>();
            groupRect = component.groupTitle_Txt.GetComponent<RectTransform>();
            productSkillRect = component.productSkillTitle_Txt.GetComponent<RectTransform>();
            bagTabRect = component.bagEquipInfoGroup.GetComponent<RectTransform>();
            roleTabRect = component.roleEquipInfoGroup.GetComponent<RectTransform>();
            bagBasicAttrRect = component.bagBaseAttrTitle_Txt.GetComponent<RectTransform>();
            bagBestAttrRect = component.bagBestAttrTitle_Txt.GetComponent<RectTransform>();
            bagScrollMask = component.bagScrollMask.GetComponent<RectTransform>();
            bagScroll = component.bagScroll.GetComponent<RectTransform>();
            bagGroupRect = component.bagGroupTitle_Txt.GetComponent<RectTransform>();
            bagProductSkillRect = component.bagProductSkillTitle_Txt.GetComponent<RectTransform>();
            component.bg_Btn.OnClickEvent = Close;
            component.ways_Btn2.OnClickEvent = OnClickBtn;
            component.cancleBtn.OnClickEvent = OnCancle;
        }

        /// <summary>
        /// Sets the fixed section labels of both panels through localization lookup, so each label
        /// key is resolved once at init rather than on every refresh.
        /// </summary>
        private void InitLanguage()
        {
            component.bagPositionDes_Txt.text = Lang.Ins.Get("部位:");
            component.bagStateDes_Txt.text = Lang.Ins.Get("阶数:");
            component.bagWareLevelDes_Txt.text = Lang.Ins.Get("穿戴要求:");
            component.bagBaseAttrTitle_Txt.text = Lang.Ins.Get("基础属性");
            component.bagBestAttrTitle_Txt.text = Lang.Ins.Get("附加属性");
            component.bagProductSkillTitle_Txt.text = Lang.Ins.Get("唯一特性");
            component.bagGroupTitle_Txt.text = Lang.Ins.Get("套装属性");
            component.positionDes_Txt.text = Lang.Ins.Get("部位:");
            component.stateDes_Txt.text = Lang.Ins.Get("阶数:");
            component.wareLevelDes_Txt.text = Lang.Ins.Get("穿戴要求:");
            component.baseAttrTitle_Txt.text = Lang.Ins.Get("基础属性");
            component.bestAttrTitle_Txt.text = Lang.Ins.Get("附加属性");
            component.groupTitle_Txt.text = Lang.Ins.Get("套装属性");
            component.productSkillTitle_Txt.text = Lang.Ins.Get("唯一特性");
            component.equiped_Txt.text = Lang.Ins.Get("已镶嵌");
        }

        /// <summary>
        /// Non-null data has to be a Data instance: the as cast yields null otherwise, and the next
        /// line throws. The callback is stored before Refresh because Refresh shows the cancel
        /// button based on it. With null data the window keeps whatever the last Refresh filled.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                var viewData = data as Data;
                cancleCallback = viewData.cancleCallback;
                Refresh(viewData.itemData);
            }
        }

        /// <summary>
        /// Recolours only the bag-panel texts, with one fixed palette per show type. Show types
        /// other than these two cases keep the colours from the previous refresh.
        /// </summary>
        private void OnRefreshColor()
        {
            switch (showType)
            {
                case EquipTipShowType.Normal:
                    component.bagPositionDes_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
                    component.bagPosition_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
                    component.bagStateDes_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
                    component.bagState_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
                    component.bagWareLevelDes_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
                    component.bagWareLevel_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
                    component.bagBaseAttrTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
                    component.bagBestAttrTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
                    component.bagBaseAttrDes_Txt.color = new Color(0.7921569f, 0.7921569f, 0.7921569f);
                    component.bagBaseAttr_Txt.color = new Color(0.7921569f, 0.7921569f, 0.7921569f);
                    component.bagBaseEquipAttr_Txt.color = new Color(0.3137255f, 0.85490197f, 0.5058824f);
                    component.bagProductSkillTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
                    component.bagProductSkill_Txt.color = new Color(0.80784315f, 0.6039216f, 1);
                    component.bagProductName.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
                    component.bagGroupTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
                    component.bagGroupName_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
                    break;
                case EquipTipShowType.FromWhite:
                    component.bagPositionDes_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagPosition_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagStateDes_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagState_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagWareLevelDes_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagWareLevel_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagBaseAttrTitle_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagBestAttrTitle_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagBaseAttrDes_Txt.color = new Color(0.39215687f, 0.39215687f, 0.39215687f);
                    component.bagBaseAttr_Txt.color = new Color(0.39215687f, 0.39215687f, 0.39215687f);
                    component.bagBaseEquipAttr_Txt.color = new Color(0.18431373f, 0.62352943f, 0.34117648f);
                    component.bagProductSkillTitle_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagProductSkill_Txt.color = new Color(0.5803922f, 0.32156864f, 0.9607843f);
                    component.bagProductName.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagGroupTitle_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    component.bagGroupName_Txt.color = new Color(0.18039216f, 0.17254902f, 0.19215687f);
                    break;
            }
        }

        /// <summary>
        /// Maps a button type from the scrolling lists to its handler. intensify and bagIntensify
        /// share one handler, and any type that is not listed is ignored.
        /// </summary>
        private void OnClick(EquipTipUtils.BtnEnumType type)
        {
            switch (type)
            {
                case EquipTipUtils.BtnEnumType.demount:
                    onBtnDemount();
                    break;
                case EquipTipUtils.BtnEnumType.Wash:
                    onBtnWash();
                    break;
                case EquipTipUtils.BtnEnumType.intensify:
                case EquipTipUtils.BtnEnumType.bagIntensify:
                    onBtnIntensify();
                    break;
                case EquipTipUtils.BtnEnumType.bagEquip:
                    onBtnEquip();
                    break;
                case EquipTipUtils.BtnEnumType.bagResolve:
                    onBtnResolve();
                    break;
                case EquipTipUtils.BtnEnumType.bagCompound:
                    onBtnCompound();
                    break;
                case EquipTipUtils.BtnEnumType.bagSell:
                    onBtnSell();
                    break;
                case EquipTipUtils.BtnEnumType.bagInlay:
                    onBtnInLay();
                    break;
                case EquipTipUtils.BtnEnumType.bagRacking:
                    onBtnRacking();
                    break;
                case EquipTipUtils.BtnEnumType.bagDiscard:
                    onBtnDiscard();
                    break;
                case EquipTipUtils.BtnEnumType.bagPutin:
                    onBtnPutin();
                    break;
                case EquipTipUtils.BtnEnumType.bagTakeout:
                    onBtnTakeout();
                    break;
                case EquipTipUtils.BtnEnumType.bagPitchOn:
                    OnBtnPitch();
                    break;
                case EquipTipUtils.BtnEnumType.bagCancel:
                    onBtnCancel();
                    break;
            }
        }

        /// <summary>
        /// Takes effect only if called before Refresh or SwitchView, because Refresh reads the type
        /// for colours, layout and text colour strings. OnUnRegister sets it back to Normal, so
        /// callers set it again on each opening. The float callback is stored here and cleared on
        /// unregister.
        /// </summary>
        public void SetShowType(EquipTipShowType _showType, Action<float> _callBack = null)
        {
            showType = _showType;
            callBack = _callBack;
        }

        /// <summary>
        /// Runs at the end of Refresh so its settings override what the fill methods did. In
        /// particular, BagStretch enables the bag scroll mask and FromWhite disables it again here.
        /// </summary>
        private void SetTypeState()
        {
            switch (showType)
            {
                case EquipTipShowType.Normal:
                    component.bg_Btn.gameObject.SetActive(true);
                    component.bagTipsBg_Ima.enabled = true;
                    component.bagTitleQuality_Ima.gameObject.SetActive(true);
                    // The info group sits at one of two fixed offsets depending on isShowWays,
                    // which ResetWays clears on registration and on every activation.
                    if (isShowWays)
                        infoRect.anchoredPosition = new Vector2(-100, 33);
                    else
                        infoRect.anchoredPosition = new Vector2(-57, 72);
                    break;
                case EquipTipShowType.FromWhite:
                    component.bg_Btn.gameObject.SetActive(false);
                    component.roleEquipInfoGroup.SetActive(false);
                    component.bagTipsBg_Ima.enabled = false;
                    component.bagTitleQuality_Ima.gameObject.SetActive(false);
                    component.bg_Btn.gameObject.SetActive(false);
                    infoRect.anchoredPosition = Vector2.zero;
                    component.bagScrollMask.enabled = false;
                    component.scrollMask.enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Clears the ways flag each time the window registers, and OnActiveChanged does the same
        /// each time the window becomes active, so SetTypeState starts from the default offset.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            ResetWays();
        }

        public override void OnActiveChanged(bool active)
        {
            base.OnActiveChanged(active);
            if (active)
                ResetWays();
        }

        /// <summary>
        /// Returns the reused window to its default state. It releases both quality effects, zeroes
        /// the measured section heights, empties both button lists, restores both info groups to a
        /// height of 550 and drops the callbacks, so nothing from the previous item carries into
        /// the next opening.
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            callBack = null;
            otherGems = null;
            bagItemEffect?.Release(); roleItemEffect?.Release();
            bagItemEffect = null; roleItemEffect = null;
            isExistEffEct = false;
            isBagExistEffect = false;
            bagSkillDescHeight = 0; skillDescHeight = 0; groupHeight = 0; bagGroupHeight = 0;
            showType = EquipTipShowType.Normal;
            bagShowBtnList.Clear(true);
            roleShowBtnList.Clear(true);
            bagTabRect.sizeDelta = new Vector2(bagTabRect.sizeDelta.x, 550);
            roleTabRect.sizeDelta = new Vector2(roleTabRect.sizeDelta.x, 550);
            cancleCallback = null;
        }

        private void ResetWays()
        {
            isShowWays = false;
        }

        /// <summary>
        /// Entry point for filling the window; a null item leaves everything untouched. An item
        /// whose base record is not an ImmortalStoneDB returns after colours, debug data and fields
        /// are set but before any panel is filled. Showed items are always treated as manufactured,
        /// whatever the argument says.
        /// </summary>
        public void Refresh(ItemEntity item, List<ItemEntity> gems = null, bool isOther = false, bool isManufactureEquip = false)
        {
            if (item == null)
                return;
            oldItem = item;
            DebugData.ItemID = item.itemId;
            DebugData.ItemType = (int)item.itemType;
            // Reads cancleCallback, which SwitchView sets just before calling here. A direct call
            // sees the callback from the last SwitchView until OnUnRegister clears it.
            component.cancleBtn.SetActive(cancleCallback != null);
            if (item.stashType == StashType.Showed)
            {
                isManufactureEquip = true;
            }
            this.isManufactureEquip = isManufactureEquip;
            bagShowBtns.Clear();
            roleShowBtns.Clear();
            otherGems = gems;
            OnRefreshColor();
            itemdata = item;
            equipDB = itemdata.itemBaseDB as ImmortalStoneDB;

            if (equipDB == null)
                return;
            isShowBagTips = false;
            if (item.IsEquipProNullOrEmpty())
            {
                int sId = equipDB.showId;
            }
            // The stash type decides which panels show. Depot, shared depot, bag, chat, auction
            // and equip-bag items fill the bag panel with the item, and they fill the role panel
            // with the stone already in the matching slot when there is one. RoleEquip shows only
            // the bag panel with a remove action, EquipStone shows only the role panel, and Showed
            // shows the bag panel without the action button. Types without a case leave both
            // panels as the previous refresh left them.
            switch (itemdata.stashType)
            {
                case StashType.Depot:
                case StashType.ShareDepot:
                    isShowBagTips = true;
                    component.bagEquipInfoGroup.SetActive(true);
                    component.roleEquipInfoGroup.SetActive(false);
                    // The equipped stone for this item's slot is looked up at type minus one. A
                    // null result means the slot is empty, and the comparison panel stays hidden.
                    ItemEntity yzEntity = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(equipDB.type - 1);
                    if (yzEntity != null)
                    {
                        component.roleEquipInfoGroup.SetActive(true);
                        RoleEquipInfo(yzEntity);
                    }

                    // Filled after the comparison panel. RoleEquipInfo has already stretched its
                    // own panel, so the shared counts and heights overwritten here affect only the
                    // bag layout.
                    BagEquipInfo(itemdata.stashType);
                    break;
                case StashType.Bag:
                    isShowBagTips = true;
                    component.bagEquipInfoGroup.SetActive(true);
                    component.roleEquipInfoGroup.SetActive(false);
                    component.ways_Btn2.gameObject.SetActive(true);
                    ItemEntity itemEntity = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(equipDB.type - 1);
                    if (itemEntity != null)
                    {
                        component.roleEquipInfoGroup.SetActive(true);
                        RoleEquipInfo(itemEntity);
                        // With the comparison panel shown, the bag panel moves to y 406 so both
                        // panels fit; shown alone, it sits at 686. The x position is kept.
                        component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition.x, 406);
                    }
                    else
                    {
                        component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition.x, 686);
                    }
                    BagEquipInfo(itemdata.stashType);
                    component.blueIma.SetActive(false);
                    // The action button's outline colour and label are switched per stash type.
                    // Here the button becomes the wear action, which OnClickBtn carries out for
                    // bag items.
                    string clolr = "be4f30";
                    component.ways_txt2.GetComponent<TextOutline>().ModifyOutlineColor(clolr.HexToColor());
                    component.ways_txt2.text = Lang.Ins.Get("穿戴");
                    break;
                case StashType.ChatShow:
                case StashType.Auction:
                    isShowBagTips = true;
                    component.bagEquipInfoGroup.SetActive(true);
                    component.roleEquipInfoGroup.SetActive(false);
                    component.ways_Btn2.gameObject.SetActive(false);
                    ItemEntity itemEntity1 = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(equipDB.type - 1);
                    if (itemEntity1 != null)
                    {
                        component.roleEquipInfoGroup.SetActive(true);
                        RoleEquipInfo(itemEntity1);
                    }

                    BagEquipInfo(itemdata.stashType);
                    break;
                case StashType.RoleEquip:
                    component.roleEquipInfoGroup.SetActive(false);
                    component.bagEquipInfoGroup.SetActive(true);
                    component.ways_Btn2.gameObject.SetActive(true);
                    isShowBagTips = false;
                    component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition.x, 686);
                    BagEquipInfo(itemdata.stashType);
                    component.blueIma.SetActive(true);
                    // Equipped items reuse the same button as a remove action, since OnClickBtn
                    // sends every non-bag stash type to onBtnDemount.
                    string clolr1 = "2966ae";
                    component.ways_txt2.GetComponent<TextOutline>().ModifyOutlineColor(clolr1.HexToColor());
                    component.ways_txt2.text = Lang.Ins.Get("卸下");
                    break;
                case StashType.EquipStone:
                    component.roleEquipInfoGroup.SetActive(true);
                    component.bagEquipInfoGroup.SetActive(false);
                    isShowBagTips = false;
                    // For a stone that is already equipped, the item itself fills the role panel
                    // and no comparison is looked up.
                    RoleEquipInfo(itemdata);
                    break;
                case StashType.EquipBag:
                    isShowBagTips = true;
                    component.bagEquipInfoGroup.SetActive(true);
                    component.roleEquipInfoGroup.SetActive(false);
                    ItemEntity itemEntity2 = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(equipDB.type - 1);
                    if (itemEntity2 != null)
                    {
                        component.roleEquipInfoGroup.SetActive(true);
                        RoleEquipInfo(itemEntity2);
                    }

                    component.ways_Btn2.gameObject.SetActive(true);
                    BagEquipInfo(itemdata.stashType);
                    break;
                case StashType.Showed:
                    component.roleEquipInfoGroup.SetActive(false);
                    component.bagEquipInfoGroup.SetActive(true);
                    isShowBagTips = false;
                    BagEquipInfo(itemdata.stashType);
                    component.ways_Btn2.gameObject.SetActive(false);
                    break;
            }

            // Clicks on any button element go through OnClick, which casts the element's data back
            // to the button enum. The callbacks are rebound on every refresh.
            bagShowBtnList.SetItemInitedCallback(element => { OnClick((EquipTipUtils.BtnEnumType)element.Data); });
            roleShowBtnList.SetItemInitedCallback(element => { OnClick((EquipTipUtils.BtnEnumType)element.Data); });
            // Orders the button types by descending enum value, so higher-numbered actions come
            // first.
            bagShowBtns.SortOn((a, b) => ((int)a > (int)b ? -1 : 1));
            roleShowBtns.SortOn((a, b) => ((int)a > (int)b ? -1 : 1));
            SetTypeState();
        }

        /// <summary>
        /// Empties both rendered lists at once; the button type lists are kept, so
        /// ControlPitchOrCancel can still rebind from them.
        /// </summary>
        public void HideBtns()
        {
            roleShowBtnList.Clear(true);
            bagShowBtnList.Clear(true);
        }

        /// <summary>
        /// Fills the comparison panel from the given item: the quality-coloured title with its star
        /// level, icon, frame, slot, stage, requirement, grade, traits, extra attributes and base
        /// attributes, followed by RoleStretch. The local equipDB hides the field, so the slot and
        /// stage shown come from the passed item rather than the inspected one.
        /// </summary>
        private void RoleEquipInfo(ItemEntity _data)
        {
            ItemEntity data = _data;
            var equipDB = data.itemBaseDB as ImmortalStoneDB;
            // Normal mode uses the colour string exactly as returned; the other mode gets a hex
            // string, so the # prefix is added here.
            string colorStr = showType == EquipTipShowType.Normal
                ? UIConfigure.GetFontColor(data.itemBaseDB.quality)
                : "#" + UIConfigure.GetSpecialFontColor(data.itemBaseDB.quality);
            component.equipTitle_Txt.text = $"<color={colorStr}>" + Lang.Ins.DBGet(data.itemBaseDB.name) + $"</color>";
            LoadTex2d(UIAssetDefine.AtLoadItem + data.itemBaseDB.icon, component.equipIcon_Ima, null, false);
            LoadTex2d(
                UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(data.itemBaseDB.quality),
                component.equipQuality_Ima, null, false);
            LoadTex2d(
                UIAssetDefine.AtLoadAwakenEquip + UIConfigure.GetAwakenEquipQualityName(data.itemBaseDB.quality),
                component.titleQuality_Ima);
            component.position_Txt.text = ManagedSingleton<MeridianData>.Ins.GetMerdianNameBgIdx(equipDB.type);
            component.state_Txt.text = string.Format("{0}{1}", equipDB.jieLevel, Lang.Ins.Get("阶"));
            // The requirement turns red when the meridian stage is below the stone's needLevel,
            // while the text itself shows the stone's stage level.
            component.wareLevel_Txt.text = ManagedSingleton<MeridianData>.Ins.Stage < equipDB.needLevel
                ? $"<color=#FF5050>{Lang.Ins.Get("经脉")}{equipDB.jieLevel}{Lang.Ins.Get("阶")}</color>"
                : $"<color=#E4E4E4>{Lang.Ins.Get("经脉")}{equipDB.jieLevel}{Lang.Ins.Get("阶")}</color>";

            // When the quality has no effect (-1), any effect left from an earlier item is
            // released so it does not stay on the panel.
            if (UIConfigure.GetQualityEffect(data.itemBaseDB.quality) == -1)
            {
                if (roleItemEffect != null)
                {
                    roleItemEffect.Release();
                    roleItemEffect = null;
                }
            }

            string colorStr1 = showType == EquipTipShowType.Normal
                ? UIConfigure.GetEquipGradeNormalColor(data.itemBaseDB.quality)
                : UIConfigure.GetEquipGradeSpecialColor(data.itemBaseDB.quality);
            component.binding_Txt.text = $"<color={colorStr1}>{equipDB.gradeStr}</color>";
            component.binding_Ima.gameObject.SetActive(false);
            component.disable_Ima.gameObject.SetActive(false);

            // Writes isExistEffEct and both measured trait heights before RoleStretch reads
            // skillDescHeight below.
            SetProducterName(data.equipClientProto, false, out isExistEffEct);
            // Stones without server data get no star level and no extra attribute rows; bestCount
            // then keeps the value it was last given.
            if (data.ImmortalStoneProto != null)
            {
               string starColor = showType == EquipTipShowType.Normal ? "50da81" : "2f9f57";
               // Example: QhLevel 3 appends a coloured 3 after the name and shows the star icon;
               // level 0 appends only a space.
               string qhStr = data.ImmortalStoneProto.QhLevel > 0 ? $"<color=#{starColor}>{data.ImmortalStoneProto.QhLevel}</color>": "";
               component.qhstar.SetActive(data.ImmortalStoneProto.QhLevel > 0);
               component.equipTitle_Txt.text = component.equipTitle_Txt.text + " " + qhStr;
                 if (data.ImmortalStoneProto.QualityAttr != null)
                 {
                     var rareAtrrColorIdx = UIDataHelper.GetStoneRareAtrrColorIdx(data);
                     var attrs = showType == EquipTipShowType.Normal ? UIDataHelper.GetStoneRareAttrList(data, true, false) : UIDataHelper.GetStoneRareAttrList(data, false, false);
                     bestCount = attrs.Count;
                     // Fills five rows: row i shows the i-th extra attribute, and its star image
                     // is lit only when that row's colour index is 4 or more. Rows beyond the
                     // attribute count are blanked. Example: two attributes with colour indices 4
                     // and 2 light only the first star and leave rows 2 to 4 empty.
                     for (int i = 0, count = stars.Length; i < count; i++)
                     {
                         var starTrans = component.star_Group.transform.GetChild(i);
                         starTrans.GetComponent<Image>().enabled = rareAtrrColorIdx.Count > i &&
                                                                      rareAtrrColorIdx[i] >= 4;
                         var attr1 = starTrans.Find("BestAttr1_Txt").GetComponent<Text>();
                         var attr2 = starTrans.Find("BestAttr2_Txt").GetComponent<Text>();
                         if (attrs.Count > i)
                         {
                             // Each attribute string needs a '|' between its name and value,
                             // because index 1 is read without a check.
                             var splitStr = attrs[i].Split('|');
                             attr1.text = splitStr[0];
                             attr2.text = splitStr[1];
                         }
                         else
                         {
                             attr1.text = "";
                             attr2.text = "";
                         }
                     }
                 }
                 else
                 {
                     component.bestAttrTitle_Txt.gameObject.SetActive(false);
                 }
            }

            // GetBsaeAttr always returns three entries: names, values and star-level bonuses, each
            // joined by newlines so the columns line up row by row. An empty name column shows the
            // localized unknown text instead.
            List<string> attrResult = GetBsaeAttr(data);
            if (attrResult[0] != "")
            {
                component.baseAttrDes_Txt.text = attrResult[0];
            }
            else
            {
                component.baseAttrDes_Txt.text = Lang.Ins.Get("未知");
            }

            component.baseAttr_Txt.text = attrResult[1];
            component.baseEquipAttr_Txt.text = attrResult[2];
            // The gem and set sections are not used for stones. Their titles are hidden and the
            // gem height is zeroed, so RoleStretch gives them no space.
            component.gemGroupTitle_Txt.gameObject.SetActive(false);
            roleGemHeight = 0;
            component.bestAttrTitle_Txt.gameObject.SetActive(bestCount > 0);
            component.groupTitle_Txt.gameObject.SetActive(false);

            // Forces the three text boxes to resize to their new content now instead of waiting
            // for the next layout pass.
            component.baseAttrDes_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            component.baseAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            component.baseEquipAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            RoleStretch();
        }

        /// <summary>
        /// Fills the bag panel from itemdata and the equipDB field, both of which Refresh sets
        /// first. The extra-attribute section depends on whether the item is a real one or a
        /// preview.
        /// </summary>
        private void BagEquipInfo(StashType mtype)
        {
            string color = showType == EquipTipShowType.Normal ? "50da81" : "2f9f57";
            string nameColor = showType == EquipTipShowType.Normal
                ? UIConfigure.GetQualityColorName(itemdata.itemBaseDB.quality)
                : "#" + UIConfigure.GetSpecialFontColor(itemdata.itemBaseDB.quality);
            component.bagEquipTitle_Txt.text =
                $"<color={nameColor}>" + Lang.Ins.DBGet(itemdata.itemBaseDB.name) + $"</color>";
            LoadTex2d(UIAssetDefine.AtLoadItem + itemdata.itemBaseDB.icon, component.bagEquipIcon_Ima, null, false);
            LoadTex2d(
                UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemdata.itemBaseDB.quality),
                component.bagEquipQuality_Ima, null, false);
            LoadTex2d(
                UIAssetDefine.AtLoadAwakenEquip + UIConfigure.GetAwakenEquipQualityName(itemdata.itemBaseDB.quality),
                component.bagTitleQuality_Ima);
            component.bagPosition_Txt.text = ManagedSingleton<MeridianData>.Ins.GetMerdianNameBgIdx(equipDB.type);
            component.bagState_Txt.text = string.Format("{0}{1}", equipDB.jieLevel, Lang.Ins.Get("阶"));
            var race = RoleUtils.LeaderRace(equipDB.heroRace);
            // The requirement line turns red when the leader does not reach the stone's stage
            // level.
            var roleRace = RoleUtils.LeaderMeridianLevel(equipDB.jieLevel);

            component.bagWareLevel_Txt.text = roleRace == false
                ? $"<color=#FF5050>{Lang.Ins.Get("经脉")}{equipDB.jieLevel}{Lang.Ins.Get("阶")}</color>"
                : $"<color=#E4E4E4>{Lang.Ins.Get("经脉")}{equipDB.jieLevel}{Lang.Ins.Get("阶")}</color>";

            if (UIConfigure.GetQualityEffect(itemdata.itemBaseDB.quality) == -1)
            {
                if (bagItemEffect != null)
                {
                    bagItemEffect.Release();
                    bagItemEffect = null;
                }
            }

            string equipGradeColor = showType == EquipTipShowType.Normal
                ? UIConfigure.GetEquipGradeNormalColor(itemdata.itemBaseDB.quality)
                : UIConfigure.GetEquipGradeSpecialColor(itemdata.itemBaseDB.quality);
            component.bagBinding_Txt.text = $"<color={equipGradeColor}>{equipDB.gradeStr}</color>";
            component.bagStateGridBinding_ImaI.gameObject.SetActive(false);
            component.bagStateGridDisable_ImaI.gameObject.SetActive(false);
            List<string> baseAttrList = GetBsaeAttr(itemdata);
            if (baseAttrList[0] != "")
            {
                component.bagBaseAttrDes_Txt.text = baseAttrList[0];
            }
            else
            {
                component.bagBaseAttrDes_Txt.text = Lang.Ins.Get("未知");
            }

            component.bagBaseAttr_Txt.text = baseAttrList[1];
            component.bagBaseEquipAttr_Txt.text = baseAttrList[2];
            SetProducterName(itemdata.equipClientProto, true, out isBagExistEffect);
            // Real items read ImmortalStoneProto directly, so it has to be present. Their rolled
            // attributes are shown when the server sent them, and the possible ranges from the
            // tables are shown otherwise.
            if (itemdata.isPreShow == false)
            {
                var existEquip = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(equipDB.type);
                component.bagBestAttrTitle_Txt.text = Lang.Ins.Get("附加属性") ?? "";
                string qhStr = itemdata.ImmortalStoneProto.QhLevel > 0
                    ? $"<color=#{color}>{itemdata.ImmortalStoneProto.QhLevel}</color>"
                    : "";
                component.bagqhstar.SetActive(itemdata.ImmortalStoneProto.QhLevel > 0);
                component.bagEquipTitle_Txt.text = component.bagEquipTitle_Txt.text + " " + qhStr;
                if (itemdata.ImmortalStoneProto.QualityAttr != null)
                {
                    var rareAtrrColorIdx = UIDataHelper.GetStoneRareAtrrColorIdx(itemdata);
                    var attrs = showType == EquipTipShowType.Normal
                        ? UIDataHelper.GetStoneRareAttrList(itemdata, true, false)
                        : UIDataHelper.GetStoneRareAttrList(itemdata, false, false);
                    bestCount = attrs.Count;
                    component.bagBestAttrTitle_Txt.gameObject.SetActive(bestCount > 0);
                    // The five rows are written only when at least one attribute exists; with
                    // none, the title is hidden here and again at the end.
                    if (bestCount > 0)
                    {
                        for (int i = 0, count = stars.Length; i < count; i++)
                        {
                            var starTrans = component.bagStar_Group.transform.GetChild(i);
                            starTrans.GetComponent<Image>().enabled = rareAtrrColorIdx.Count > i &&
                                                                         rareAtrrColorIdx[i] >= 4;
                            var attr1 = starTrans.Find("BestAttr1_Txt").GetComponent<Text>();
                            var attr2 = starTrans.Find("BestAttr2_Txt").GetComponent<Text>();
                            if (attrs.Count > i)
                            {
                                var splitStr = attrs[i].Split('|');
                                attr1.text = splitStr[0];
                                attr2.text = splitStr[1];
                            }
                            else
                            {
                                attr1.text = "";
                                attr2.text = "";
                            }
                        }
                    }
                }
                else
                {
                    EquipShowDbInfo();
                }
            }
            else
            {
                component.bagIntensifyCount_Txt.text = "";
                // Preview items carry any rolled attributes in customParam, and only an int-to-int
                // dictionary counts. Unlike the real-item branch, this branch always asks for the
                // normal-mode list.
                if (itemdata.customParam is Dictionary<int, int>)
                {
                    var rareAtrrColorIdx = UIDataHelper.GetStoneRareAtrrColorIdx(itemdata);
                    var attrs = UIDataHelper.GetStoneRareAttrList(itemdata, true, false);
                    bestCount = attrs.Count;
                    component.bagBestAttrTitle_Txt.text = Lang.Ins.Get("附加属性") ?? "";
                    for (int i = 0, count = stars.Length; i < count; i++)
                    {
                        var starTrans = component.bagStar_Group.transform.GetChild(i);
                        starTrans.GetComponent<Image>().enabled = rareAtrrColorIdx.Count > i &&
                                                                     rareAtrrColorIdx[i] >= 4;
                        var attr1 = starTrans.Find("BestAttr1_Txt").GetComponent<Text>();
                        var attr2 = starTrans.Find("BestAttr2_Txt").GetComponent<Text>();
                        if (attrs.Count > i)
                        {
                            var splitStr = attrs[i].Split('|');
                            attr1.text = splitStr[0];
                            attr2.text = splitStr[1];
                        }
                        else
                        {
                            attr1.text = "";
                            attr2.text = "";
                        }
                    }
                }
                else
                {
                    component.bagIntensifyCount_Txt.text = "";
                    EquipShowDbInfo();
                }
            }

            // Final visibility of the title, set after EquipShowDbInfo may have switched it on:
            // when no table attributes matched, it is hidden again.
            component.bagBestAttrTitle_Txt.gameObject.SetActive(bestCount > 0);
            component.bagGroupTitle_Txt.gameObject.SetActive(false);

            component.bagBaseAttrDes_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            component.bagBaseAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            component.bagBaseEquipAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            BagStretch();
        }

        /// <summary>
        /// Shows, with their ranges, the attributes a stone of this quality and stage can roll, for
        /// use when no rolled values exist. It titles the section with the random-attribute count
        /// from StoneWashBaseDB, blanks all five rows, then lists the rank-table entries whose key
        /// is in the stone's quality attribute group.
        /// </summary>
        private void EquipShowDbInfo()
        {
            var equipDB = itemdata.itemBaseDB as ImmortalStoneDB;
            component.bagBestAttrTitle_Txt.gameObject.SetActive(true);
            var weaponDB = DB.Get<StoneWashBaseDB>(equipDB.quality);
            int attrWashCount = 0;
            if (weaponDB != null)
            {
                // The title gets a small suffix with the count of randomly generated attributes.
                // Without a wash record, the plain title set earlier stays.
                attrWashCount = DB.Get<StoneWashBaseDB>(equipDB.quality).attrCount;
                component.bagBestAttrTitle_Txt.text =
                    Lang.Ins.Get("附加属性") +
                    $"<size=18>({Lang.Ins.Get("随机生成")}{attrWashCount}{Lang.Ins.Get("条")})</size>";
            }

            for (int i = 0, count = stars.Length; i < count; i++)
            {
                var starTrans = component.bagStar_Group.transform.GetChild(i);
                starTrans.GetComponent<Image>().enabled = false;
                var attr1 = starTrans.Find("BestAttr1_Txt").GetComponent<Text>();
                var attr2 = starTrans.Find("BestAttr2_Txt").GetComponent<Text>();
                attr1.text = "";
                attr2.text = "";
            }

            // The quality group is an '_'-separated list of attribute keys. The rank table is
            // keyed by type * 10000 + stage, so type 3 at stage 5 reads record 30005; a missing
            // record throws at the next line.
            var qualityAttrs = equipDB.qualityAttrGroup.ToIntList('_');
            var attrRankDb = DB.Get<StoneAttrRankDB>(equipDB.type * 10000 + equipDB.jieLevel);
            var attrList = attrRankDb.attr;
            var showAttrs = new List<string>();
            for (int i = 0, count = attrList.Length; i < count; i++)
            {
                if (attrList[i] != null)
                {
                    // Each rank entry is an '='-separated int list in which index 1 is the
                    // attribute key and indices 2 and 3 are the low and high bounds. For example,
                    // parts [x, 101, 50, 80] with 101 in the quality group become a row with 101's
                    // name and a 50 – 80 range.
                    var attrs = attrList[i].ToIntList('=');
                    if (attrs != null && attrs.Count > 2)
                    {
                        if (qualityAttrs.Contains(attrs[1]))
                        {
                            showAttrs.Add(attrList[i]);
                        }
                    }
                }
            }

            // bestCount now counts the table rows, so BagStretch spaces the section for them.
            bestCount = showAttrs.Count;
            // All range rows are drawn in one highlight colour with the best label, and no star is
            // lit.
            string color = showType == EquipTipShowType.Normal ? "#ff6c6c" : "#f65b5b";
            for (int i = 0; i < stars.Length; i++)
            {
                var starTrans = component.bagStar_Group.transform.GetChild(i);
                starTrans.GetComponent<Image>().enabled = false;
                var attr1 = starTrans.Find("BestAttr1_Txt").GetComponent<Text>();
                var attr2 = starTrans.Find("BestAttr2_Txt").GetComponent<Text>();
                if (showAttrs.Count > i)
                {
                    var splitStr = showAttrs[i].ToIntList('=');
                    var attrKey = splitStr[1];
                    attr1.text = $"<color={color}>({Lang.Ins.Get("最佳")}){AttrUtils.GetAttrDes(attrKey)}</color>";
                    attr2.text = $"<color={color}>{AttrUtils.PersentValShow(attrKey, new BigInt(splitStr[2]))} - {AttrUtils.PersentValShow(attrKey, new BigInt(splitStr[3]))}</color>";
                }
                else
                {
                    attr1.text = "";
                    attr2.text = "";
                }
            }
        }

        /// <summary>
        /// Builds the three base-attribute columns for a stone. Base values come from ShowNewAttr
        /// at level 0; when the stone has a star level, the values at that level are computed too
        /// and the third column shows the gain. Example: a shown attribute with 100 base and 150 at
        /// level 2 gives 100 in the value column and the star label plus 50 in the bonus column. An
        /// attribute missing at the higher level gets an empty bonus row, so the columns stay
        /// aligned.
        /// </summary>
        private List<string> GetBsaeAttr(ItemEntity itemEntity)
        {
            des = basc = equi = string.Empty;
            keyItem = 0;
            valItem = 0;
            List<string> result = new List<string>(); // 列表
            var stoneDB = DB.Get<ImmortalStoneDB>(itemEntity.itemId);  //根据ID获取道具表数据
            values = AttrUtils.ShowNewAttr(stoneDB, 0);  //根据道具数据和强化等级找加强后的属性
            keys2.Clear();
            if (itemEntity.ImmortalStoneProto != null && itemEntity.ImmortalStoneProto.QhLevel > 0)
                values2 = AttrUtils.ShowNewAttr(stoneDB, itemEntity.ImmortalStoneProto.QhLevel);
            else
                values2 = new Dictionary<int, long>();
            foreach (var item in values)
            {
                keyItem = item.Key;
                valItem = item.Value;
                // Hidden attributes add no row, but basicCount below counts every entry, so the
                // stretch methods size the section for all of them.
                if (AttrUtils.IsShowAttr(keyItem))
                {
                    des = des + AttrUtils.GetAttrDes(keyItem) + "\n";
                    basc = basc + AttrUtils.PersentValShow(keyItem, valItem) + "\n";
                    if (values2.ContainsKey(keyItem))
                    {
                        equi = equi + Lang.Ins.Get("星级") +"+"+ AttrUtils.PersentValShow(keyItem, values2[keyItem] - valItem) + "\n";
                    }
                    else
                    {
                        equi = equi + "\n";
                    }

                }

            }
            // Drops the trailing newline only from strings longer than one character, so a lone
            // newline is kept as it is. Example: "A\nB\n" becomes "A\nB".
            result.Add(des.Length > 1 ? des.Remove(des.Length - 1) : des);
            result.Add(basc.Length > 1 ? basc.Remove(basc.Length - 1) : basc);
            result.Add(equi.Length > 1 ? equi.Remove(equi.Length - 1) : equi);
            basicCount = values.Count;
            return result;
        }

        /// <summary>
        /// Maps an item quality to a background effect id for the four listed qualities and returns
        /// -1 for every other quality, the same no-effect value the fill methods check for.
        /// </summary>
        public int GetBgQualityEffect(int quality)
        {
            switch (quality.ToEnum<ItemQuality>())
            {
                case ItemQuality.Orange:
                    return 2000228;
                case ItemQuality.Gold:
                    return 2000229;
                case ItemQuality.Red:
                    return 2000230;
                case ItemQuality.Feng:
                    return 2000231;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Stacks the role panel's titles downward from y -20. Each non-empty section takes its row
        /// count or measured height plus the 40-pixel gap, and an empty section takes nothing.
        /// Example: 3 base rows take 3*26+40 = 118, so the extra title lands at -138. 2 extra rows
        /// take 2*28+40 = 96, so the trait title lands at -234. A 50-pixel trait text takes 50+40+5
        /// = 95, so with zero gem and set heights both of those titles sit at -329. The mask then
        /// becomes 309 high.
        /// </summary>
        private void RoleStretch()
        {
            basicAttrRect.anchoredPosition = new Vector2(basicAttrRect.anchoredPosition.x, -20);
            float basicHeight = basicCount > 0 ? (basicCount * 26 + distance) : 0;
            bestAttrRect.anchoredPosition = new Vector2(bestAttrRect.anchoredPosition.x,
                basicAttrRect.anchoredPosition.y - basicHeight);
            float bestHeight = bestCount > 0 ? (bestCount * 28 + distance) : 0;
            productSkillRect.anchoredPosition =
                new Vector2(groupRect.anchoredPosition.x, bestAttrRect.anchoredPosition.y - bestHeight);
            float skillHeight = skillDescHeight > 0 ? (skillDescHeight + distance + 5) : 0;
            gemRect.anchoredPosition =
                new Vector2(gemRect.anchoredPosition.x, productSkillRect.anchoredPosition.y - skillHeight);
            float gemHeight = roleGemHeight > 0 ? (roleGemHeight + distance) : 0;
            groupRect.anchoredPosition = new Vector2(groupRect.anchoredPosition.x, gemRect.anchoredPosition.y - gemHeight);
            float groupSizeHeight = groupHeight > 0 ? (groupHeight + distance) : 0;
            float totleHeight = basicHeight + bestHeight + skillHeight + gemHeight + groupSizeHeight;
            scrollMask.anchoredPosition = new Vector2(scrollMask.anchoredPosition.x, 0);
            // The mask keeps a fixed width of 491 and takes the summed section height. The role
            // group is then fixed at a height of 488, using the bag group's width.
            scrollMask.sizeDelta = new Vector2(491, totleHeight);
            component.roleEquipInfoGroup.GetComponent<RectTransform>().sizeDelta =
                new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta.x, 488);
        }

        /// <summary>
        /// Same stacking for the bag panel, without a gem section: 6 extra pixels follow the traits
        /// and 22 follow the set section.
        /// </summary>
        private void BagStretch()
        {
            bagBasicAttrRect.anchoredPosition = new Vector2(bagBasicAttrRect.anchoredPosition.x, -20);
            float basicHeight = basicCount > 0 ? (basicCount * 26 + distance) : 0;
            bagBestAttrRect.anchoredPosition = new Vector2(bagBestAttrRect.anchoredPosition.x,
                bagBasicAttrRect.anchoredPosition.y - basicHeight);
            float bestHeight = bestCount > 0 ? (bestCount * 28 + distance) : 0;
            bagProductSkillRect.anchoredPosition =
                new Vector2(bagProductSkillRect.anchoredPosition.x, bagBestAttrRect.anchoredPosition.y - bestHeight);
            float skillHeight = bagSkillDescHeight > 0 ? (bagSkillDescHeight + distance + 6) : 0;
            bagGroupRect.anchoredPosition = new Vector2(bagGroupRect.anchoredPosition.x,
                bagProductSkillRect.anchoredPosition.y - skillHeight);
            // Example: 2 base rows (92) and no extra attributes put the extra and trait titles
            // both at -112. A 30-pixel trait text adds 30+40+6 = 76, so the set title lands at
            // -188 and the mask is 168 high.
            float groupSizeHeight = bagGroupHeight > 0 ? (bagGroupHeight + distance + 22) : 0;
            float totleHeight = basicHeight + bestHeight + skillHeight + groupSizeHeight;
            bagScrollMask.anchoredPosition = new Vector2(bagScrollMask.anchoredPosition.x, 0);
            bagScrollMask.sizeDelta = new Vector2(491, totleHeight);
            component.bagScrollMask.enabled = true;
            // Next to a comparison panel, the bag panel stays 488 high. Shown alone, it grows to
            // 824 only when both extra attributes and a set section are present.
            if (component.roleEquipInfoGroup.activeSelf)
            {
                component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta.x, 488);
            }
            else
            {
                component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta.x,
                        (bestCount > 0) && (bagGroupHeight > 0) ? 824 : 488);
            }
        }

        /// <summary>
        /// Checks the leader's level against needLevel, then the race, and shows a tip for the
        /// first check that fails. The wear request, carrying the item's index, is sent only when
        /// both checks pass, and the window closes in every case.
        /// </summary>
        private void onBtnEquip()
        {
            if (!RoleUtils.LeaderMeridianLevel(itemdata.itemBaseDB.needLevel))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，角色等级不足，无法穿戴"));
            }
            else if (!RoleUtils.LeaderRace(itemdata.itemBaseDB.heroRace))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，无法穿戴非本职业装备"));
            }
            else
            {
                BaseRequester<ItemRequester>.Ins.WearEquip(itemdata.idx);
            }

            Close();
        }

        private void onBtnWash()
        {

        }

        private void onBtnIntensify()
        {

        }

        /// <summary>
        /// GetFirstStoneSolt returns -1 when no free slot exists, and then only a tip is shown.
        /// Otherwise the removal request carries the stone's index and the free slot it goes to.
        /// The window closes either way.
        /// </summary>
        private void onBtnDemount()
        {
            var emptyIdx = ManagedSingleton<BagData>.Ins.GetFirstStoneSolt();
            if (emptyIdx != -1)
            {
                BaseRequester<ImmortalStoneRequester>.Ins.Off(itemdata.idx, emptyIdx);
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，背包空间不足，无法卸下"));
            }

            Close();
        }

        private void onBtnResolve()
        {

        }

        private void onBtnCompound()
        {

            Close();
        }

        private void onBtnSell()
        {

        }

        private void onBtnInLay()
        {

        }

        private void onBtnRacking()
        {

        }

        private void onBtnDiscard()
        {

        }

        private void onBtnPutin()
        {

        }

        private void onBtnTakeout()
        {

        }

        private void OnBtnPitch()
        {

        }

        private void onBtnCancel()
        {

        }

        /// <summary>
        /// Removes the select and/or cancel button from the bag buttons. The list is rebound only
        /// when the button was actually present, so repeated calls change nothing.
        /// </summary>
        public void ControlPitchOrCancel(bool p, bool c)
        {
            if (p)
            {
                if (bagShowBtns.Contains(EquipTipUtils.BtnEnumType.bagPitchOn))
                {
                    bagShowBtns.Remove(EquipTipUtils.BtnEnumType.bagPitchOn);
                    bagShowBtnList.SetDataList(bagShowBtns);
                }
            }

            if (c)
            {
                if (bagShowBtns.Contains(EquipTipUtils.BtnEnumType.bagCancel))
                {
                    bagShowBtns.Remove(EquipTipUtils.BtnEnumType.bagCancel);
                    bagShowBtnList.SetDataList(bagShowBtns);
                }
            }
        }

        /// <summary>
        /// Fills one panel's unique-trait section from the crafting data. The title and the name
        /// background start hidden and stay hidden when there is no crafting data, with the out
        /// flag false. A crafter name shows the name background, and any effects are listed one
        /// line per id that resolves through ManufactureEquipEffectDB to a SkillDescribeDB entry,
        /// as name and description. Ids that resolve to nothing are skipped without leaving a blank
        /// line.
        /// </summary>
        private void SetProducterName(EquipProto equipClientProto, bool isBagShow, out bool isExistEffect)
        {
            isExistEffect = false;
            GameObject contentTitle = isBagShow ? component.bagProductSkillTitle_Txt.gameObject :  component.productSkillTitle_Txt.gameObject;
            GameObject nameBg = isBagShow ? component.bagProductName_Bg.gameObject : component.roleProductName_Bg.gameObject;
            
            nameBg.SetActive(false);
            Text contentTxt = isBagShow ? component.bagProductSkill_Txt : component.productSkill_Txt;
            contentTitle.SetActive(false);
            if (equipClientProto == null)
            {
                nameBg.SetActive(false);
                return;
            }

            bool isExistName = !string.IsNullOrEmpty(equipClientProto.CompounderName);
            isExistEffect = equipClientProto.EffectId.Count > 0;
            if (isExistName)
            {
                nameBg.SetActive(true);
                contentTxt.text = string.Empty;
                if (isExistEffect)
                {
                    contentTitle.SetActive(true);
                    string compoundStr = string.Empty;
                    int effectCount = 0;
                    for (int i = 0; i < equipClientProto.EffectId.Count; i++)
                    {
                        ManufactureEquipEffectDB compareEquipDB = DB.Get<ManufactureEquipEffectDB>(equipClientProto.EffectId[i]);
                        if (compareEquipDB != null)
                        {
                            SkillDescribeDB descriB = DB.Get<SkillDescribeDB>(compareEquipDB.describe);
                            if (descriB != null)
                            {
                                // The counter counts only resolved effects, so the first line that
                                // actually prints has no leading newline, even when earlier ids
                                // were skipped.
                                if (effectCount == 0)
                                {
                                    compoundStr = descriB.name + "：" + descriB.describe;
                                }
                                else
                                {
                                    compoundStr = compoundStr + "\n" + descriB.name + "：" + descriB.describe;
                                }

                                effectCount += 1;
                            }
                        }
                    }

                    contentTxt.text = compoundStr;
                }
            }
            else
            {
                nameBg.SetActive(false);
            }

            // The text has to be laid out before its height is read; otherwise sizeDelta would
            // still hold the previous content's height.
            contentTxt.GetComponent<ContentSizeFitter>().SetLayoutVertical();

            // Both height fields take this panel's measurement, so the panel filled last sets the
            // value that the next stretch of either panel reads.
            bagSkillDescHeight = contentTxt.GetComponent<RectTransform>().sizeDelta.y;
            skillDescHeight = contentTxt.GetComponent<RectTransform>().sizeDelta.y;
        }

        /// <summary>
        /// Handles the single action button. For bag items it wears the stone after checking the
        /// meridian stage; for any other stash type it runs the remove flow.
        /// </summary>
        private void OnClickBtn()
        {
           if(itemdata.stashType == StashType.Bag)
           {
              var immStoneDB = itemdata.itemBaseDB as ImmortalStoneDB;
              var curStage = ManagedSingleton<MeridianData>.Ins.Stage;
              // A meridian stage below the stone's stage level blocks wearing: a tip is shown and
              // the window closes without sending a request.
              if(curStage < immStoneDB.jieLevel)
              {
                 TipsUtils.OpenTips(Lang.Ins.Get("镶嵌条件不足"));
                 Close();
                 return;
              }
              // Sends the wear request with the stone's bag index, then closes the window.
              BaseRequester<ImmortalStoneRequester>.Ins.Wear(itemdata.idx);
              Close();
              return; 
           }

           onBtnDemount();
        }
        /// <summary>
        /// Invokes the caller's cancel callback, if there is one, before closing, so the callback
        /// runs while the window still holds the current item.
        /// </summary>
        private void OnCancle()
        {
            cancleCallback?.Invoke();
            Close();
        }
    }
}
