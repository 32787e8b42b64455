/*
 * Shows a tooltip for one awakened equipment item, with a "bag" panel for the inspected item and a
 * "role" panel for the piece worn in the same slot, so the two can be compared. Refresh is the
 * entry point, called directly or through SwitchView with a Data object. It picks which panels are
 * visible from the item's stash type, then fills them through BagEquipInfo and RoleEquipInfo. Each
 * of those gathers attribute, producer and set text and finishes with BagStretch or RoleStretch,
 * which stack the section titles vertically. The stacking uses counters shared across these
 * methods: basicCount, bestCount and the skill and set heights. SetShowType has to run before
 * Refresh, because the colours, text and layout all branch on the Normal or FromWhite mode.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 觉醒装备tips界面 - 新样式tips
    /// </summary>
    public class NewEquipTipWindow : Window
    {
        /// <summary>
        /// 1、Normal（default）；2、FromWhite
        /// </summary>
        private EquipTipShowType showType;

        /// <summary>
        /// 显示属性界面图标的回调
        /// </summary>
        private Action<float> callBack;

        //页面组件
        private NewEquipTipComponent component;
        /// <summary>
        /// Root of the info group; SetTypeState moves it to a position that depends on the show
        /// type and isShowWays.
        /// </summary>
        private RectTransform infoRect;


        //base
        /// <summary>
        /// 背包Tip的显示按钮类型List
        /// </summary>
        private List<EquipTipUtils.BtnEnumType> bagShowBtns = new List<EquipTipUtils.BtnEnumType>();
        /// <summary>
        /// 装备Tip的显示按钮类型List
        /// </summary>
        private List<EquipTipUtils.BtnEnumType> roleShowBtns = new List<EquipTipUtils.BtnEnumType>();

        /// <summary>
        /// Only the array's Length (5) is used, as the number of child rows to fill in the star
        /// groups; the bool values themselves are not read.
        /// </summary>
        private bool[] stars = new bool[5];


        //data
        private BagData bagData;
        /// <summary>
        /// 操作对象
        /// </summary>
        public ItemEntity itemdata;
        /// <summary>
        /// 数据库装备
        /// <para>itemdata.dataBaseProto要转成AwakenEquipDB</para>
        /// </summary>
        public AwakenEquipDB equipDB;
        /// <summary>
        /// 基础属性条数
        /// </summary>
        private int basicCount;
		/// <summary>
		/// 精品属性条数
		/// </summary>
		private int bestCount;
		/// <summary>
		/// 是否显示升级方式界面
		/// </summary>
		private bool isShowWays;
		/// <summary>
		/// 是否显示背包的Tips
		/// </summary>
		private bool isShowBagTips;
		/// <summary> 装备分解数据 </summary>
		private EquipResolveData resolveData;
		/// <summary> 是否为制作装备 </summary>
		private bool isManufactureEquip;
		/// <summary> 背包的列表 </summary>
		private LoopScrollCellList bagShowBtnList;
		/// <summary> 角色的列表 </summary>
		private LoopScrollCellList roleShowBtnList;
		/// <summary> 背包特效 </summary>
		private Effect bagItemEffect;
		/// <summary> 角色特效 </summary>
		private Effect roleItemEffect;
		/// <summary> 取消回调 </summary>
		private Action cancleCallback;
		/// <summary> Role老装备 </summary>
		private ItemEntity oldItem;
		/// <summary>
		/// Gem list passed to Refresh; it is stored here and cleared to null in OnUnRegister.
		/// </summary>
		private List<ItemEntity> otherGems;


		//临时数据
		private List<string> keys = new List<string>();
		/// <summary>
		/// Scratch state for GetBsaeAttr: keyItem and valItem hold the attribute being formatted,
		/// values holds attributes at enhance level 0, and values2 holds them at the item's current
		/// enhance level.
		/// </summary>
		private List<string> keys2 = new List<string>();
		private int keyItem;
		private long valItem;
		private Dictionary<int, long> values = new Dictionary<int, long>();
		private Dictionary<int, long> values2 = new Dictionary<int, long>();

		/// <summary>
		/// Role-panel section title rects; RoleStretch sets their y positions in this order: basic,
		/// best, product skill, gem, set.
		/// </summary>
		private RectTransform basicAttrRect;
		private RectTransform bestAttrRect;
		private RectTransform productSkillRect;
		private RectTransform gemRect;
		private RectTransform groupRect;
		private RectTransform scrollMask;
		private RectTransform roleTabRect;
		/// <summary>
		/// Section heights in pixels that RoleStretch reads. skillDescHeight is written by
		/// SetProducterName, and groupHeight is added to by RoleEquipInfo and only zeroed in
		/// OnUnRegister.
		/// </summary>
		private float skillDescHeight = 0;
		private float roleGemHeight = 0;
		private float groupHeight = 0;


		/// <summary>
		/// Bag-panel counterparts of the role rects, laid out by BagStretch; this panel has no gem
		/// section.
		/// </summary>
		private RectTransform bagBasicAttrRect;
		private RectTransform bagBestAttrRect;
		private RectTransform bagGroupRect;
		private RectTransform bagProductSkillRect;
		private RectTransform bagScrollMask;
		private RectTransform bagScroll;
		private RectTransform bagTabRect;
		private float bagGroupHeight = 0;
		private float bagSkillDescHeight = 0;
		/// <summary>
		/// Gap added after every non-empty section when stacking titles.
		/// </summary>
		private float distance = 40; //两个属性相隔高度 40
		/// <summary>
		/// Newline-joined columns built by GetBsaeAttr: attribute names, base values and
		/// enhancement bonuses.
		/// </summary>
		private string des = "";
		private string basc = "";
		private string equi = "";
		/// <summary>
		/// Set through the out parameter of SetProducterName; true when the equipment proto carries
		/// at least one effect id.
		/// </summary>
		private bool isBagExistEffect = false;
		private bool isExistEffEct = false;
		/// <summary>
		/// Loads the prefab at construction, so the view exists before OnInited caches its parts.
		/// </summary>
		public NewEquipTipWindow()
		{
			LoadPrefab();
		}
		/// <summary>
		/// Virtual, so a subclass can load a different prefab path.
		/// </summary>
		protected virtual void LoadPrefab()
		{
			LoadViewPrefab("AwakenEquip/NewEquipTip.prefab");
		}
		/// <summary>
		/// Caches the widgets and rects that every later method reads and wires the fixed buttons.
		/// Refresh and the layout methods assume this has already run, because component is null
		/// until then.
		/// </summary>
		protected override void OnInited()
		{
			base.OnInited();
			component = new NewEquipTipComponent(this.Transform);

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
			// Tapping the background closes the window; ways_Btn2 is the wear/take-off action
			// button, and the cancel and force buttons get their own handlers.
			component.bg_Btn.OnClickEvent = Close;
			component.ways_Btn2.OnClickEvent = OnClickBtn;
			component.cancleBtn.OnClickEvent = OnCancle;
			component.forceBtn.OnClickEvent = OnForceBtn;
		}

		/// <summary>
		/// Sets the static localized labels of both panels; values that depend on the item are
		/// written in Refresh and the Info methods.
		/// </summary>
		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.bagPositionDes_Txt.text = Lang.Ins.Get("部位:");
			component.bagStateDes_Txt.text = Lang.Ins.Get("阶数:");
			component.bagBaseAttrTitle_Txt.text = Lang.Ins.Get("基础属性");
			component.bagBestAttrTitle_Txt.text = Lang.Ins.Get("附加属性");
			component.bagProductSkillTitle_Txt.text = Lang.Ins.Get("唯一特性");
			component.bagGroupTitle_Txt.text = Lang.Ins.Get("套装属性");

			component.positionDes_Txt.text = Lang.Ins.Get("部位:");
			component.stateDes_Txt.text = Lang.Ins.Get("阶数:");
			component.baseAttrTitle_Txt.text = Lang.Ins.Get("基础属性");
			component.bestAttrTitle_Txt.text = Lang.Ins.Get("附加属性");
			component.groupTitle_Txt.text = Lang.Ins.Get("套装属性");
			component.productSkillTitle_Txt.text = Lang.Ins.Get("唯一特性");
			component.forceBtnTxt.text = Lang.Ins.Get("强化");
		}

		/// <summary>
		/// data has to be a NewEquipTipWindow.Data, because the result of the as-cast is
		/// dereferenced without a check. The cancel callback is stored before Refresh because
		/// Refresh uses it to decide whether the cancel button shows.
		/// </summary>
		public override void SwitchView(int systemId, object data = null)
		{
			base.SwitchView(systemId, data);
			if (data != null)
			{
				NewEquipTipWindow.Data info = data as NewEquipTipWindow.Data;
				cancleCallback = info.cancleCallback;
				Refresh(info.itemData);
			}
		}

		/// <summary>
		/// 调整颜色
		/// <para>1、背包；2、角色界面；3、pitchOn（选择页面）</para>
		/// </summary>
		private void OnRefreshColor()
		{
			// Recolours only the bag panel's texts: light greys and creams in Normal mode,
			// near-black greys and darker green or purple in FromWhite mode. The role panel is
			// coloured through inline rich-text tags instead.
			if (showType == EquipTipShowType.Normal)
			{
				//背包
				//基础属性-部位：
				component.bagPositionDes_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
				component.bagPosition_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
				component.bagStateDes_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);
				component.bagState_Txt.color = new Color(0.89411765f, 0.89411765f, 0.89411765f);

				//属性
				component.bagBaseAttrTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
				component.bagBestAttrTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
				component.bagBaseAttrDes_Txt.color = new Color(0.7921569f, 0.7921569f, 0.7921569f);
				component.bagBaseAttr_Txt.color = new Color(0.7921569f, 0.7921569f, 0.7921569f);
				component.bagBaseEquipAttr_Txt.color = new Color(0.3137255f, 0.85490197f, 0.5058824f);

				//唯一特性
				component.bagProductSkillTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
				component.bagProductSkill_Txt.color = new Color(0.80784315f, 0.6039216f, 1);
				component.bagProductName.color = new Color(0.972549f, 0.94509804f, 0.8039216f);

				//套装属性
				component.bagGroupTitle_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
				component.bagGroupName_Txt.color = new Color(0.972549f, 0.94509804f, 0.8039216f);
			}
			else if (showType == EquipTipShowType.FromWhite)
			{
				//背包
				//基础属性-部位：
				component.bagPositionDes_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);
				component.bagPosition_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);
				component.bagStateDes_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);
				component.bagState_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);

				//属性
				component.bagBaseAttrTitle_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);
				component.bagBestAttrTitle_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);
				component.bagBaseAttrDes_Txt.color = new Color(0.3921569f, 0.3921569f, 0.3921569f);
				component.bagBaseAttr_Txt.color = new Color(0.3921569f, 0.3921569f, 0.3921569f);
				component.bagBaseEquipAttr_Txt.color = new Color(0.1843137f, 0.6235294f, 0.3411765f);

				//唯一特性
				component.bagProductSkillTitle_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);
				component.bagProductSkill_Txt.color = new Color(0.5803922f, 0.3215686f, 0.9607843f);
				component.bagProductName.color = new Color(0.1803922f, 0.172549f, 0.1921569f);

				//套装属性
				component.bagGroupTitle_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);
				component.bagGroupName_Txt.color = new Color(0.1803922f, 0.172549f, 0.1921569f);

			}
		}

		/// <summary>
		/// Maps a button type from the loop lists to its handler. intensify and bagIntensify share
		/// one handler, and any type not listed does nothing.
		/// </summary>
		private void OnClick(EquipTipUtils.BtnEnumType type)
		{
			switch (type)
			{
				case EquipTipUtils.BtnEnumType.intensify://装备强化
				case EquipTipUtils.BtnEnumType.bagIntensify://背包强化
					onBtnIntensify();
					break;
				case EquipTipUtils.BtnEnumType.bagEquip://穿戴装备
					onBtnEquip();
					break;
				case EquipTipUtils.BtnEnumType.bagResolve://分解装备
					onBtnResolve();
					break;
				case EquipTipUtils.BtnEnumType.bagCompound://研磨
					onBtnCompound();
					break;
				case EquipTipUtils.BtnEnumType.bagSell://出售
					onBtnSell();
					break;
				case EquipTipUtils.BtnEnumType.bagInlay:
					onBtnInLay();
					break;
				case EquipTipUtils.BtnEnumType.bagRacking://废弃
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
				case EquipTipUtils.BtnEnumType.demount://卸载
					onBtnDemount();
					break;
				case EquipTipUtils.BtnEnumType.Wash://洗炼
					onBtnWash();
					break;
			}

		}

		/// <summary>
		/// Must run before Refresh. OnUnRegister puts showType back to Normal and drops the
		/// callback, so a caller that wants FromWhite has to set it again every time the window
		/// opens.
		/// </summary>
		public void SetShowType(EquipTipShowType _showType, Action<float> _callBack = null)
		{
			showType = _showType;
			callBack = _callBack;
		}

		/// <summary>
		/// Applies the mode's visibility and position. Refresh calls it last, so in FromWhite mode
		/// it overrides panels Refresh turned on: the role panel, button lists and backgrounds are
		/// hidden, both scroll masks are disabled, and the info group is placed at the origin.
		/// </summary>
		private void SetTypeState()
		{
			switch (showType)
			{
				case EquipTipShowType.Normal:
					component.bg_Btn.gameObject.SetActive(true);

					component.bagTipsBg_Ima.enabled = true;

					component.bagTitleQuality_Ima.gameObject.SetActive(true);
					// The info group sits at (-100, 33) while the ways view is flagged and at
					// (-57, 72) otherwise; ResetWays clears the flag whenever the window registers
					// or becomes active.
					if (isShowWays)
					{
						infoRect.anchoredPosition = new Vector2(-100, 33);
					}
					else
					{
						infoRect.anchoredPosition = new Vector2(-57, 72);
					}
					break;
				case EquipTipShowType.FromWhite:
					component.bg_Btn.gameObject.SetActive(false);

					component.roleEquipInfoGroup.SetActive(false);
					component.bagBtn_GroupBack.gameObject.SetActive(false);

					component.bagTipsBg_Ima.enabled = false;
					component.bagTitleQuality_Ima.gameObject.SetActive(false);
					component.bagShowLoopList.gameObject.SetActive(false);
					component.bg_Btn.gameObject.SetActive(false);
					infoRect.anchoredPosition = Vector2.zero;
					component.bagScrollMask.enabled = false;
					component.scrollMask.enabled = false;
					break;
			}
		}

		/// <summary>
		/// Clears the ways flag when the window registers, and again on every activation below, so
		/// each showing starts from the default info position.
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
			{
				ResetWays();
			}
		}

		/// <summary>
		/// Returns the window to its default state for the next use. It releases any quality
		/// effects, zeroes the accumulated section heights that the Info methods add to, puts the
		/// mode back to Normal, empties both button lists and restores both tab heights to 550.
		/// </summary>
		protected override void OnUnRegister()
		{
			base.OnUnRegister();
			callBack = null;
			otherGems = null;
			this.bagItemEffect?.Release();
			this.roleItemEffect?.Release();
			this.bagItemEffect = null;
			this.roleItemEffect = null;
			isExistEffEct = false;
			isBagExistEffect = false;
			bagSkillDescHeight = 0;
			skillDescHeight = 0;
			groupHeight = 0;
			bagGroupHeight = 0;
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
		/// Fills the tip for item. A null item only sets oldItem and leaves the UI untouched. An
		/// item whose base record is not an AwakenEquipDB returns after the colours are reset and
		/// the button lists are cleared. The Showed stash type forces the manufacture flag on
		/// whatever the caller passed.
		/// </summary>
		public void Refresh(ItemEntity item, List<ItemEntity> gems = null, bool isOther = false, bool isManufactureEquip = false)
		{
			oldItem = item;
			if (item is null)
			{
				return;
			}

			DebugData.ItemID = item.itemId;
			DebugData.ItemType = (int)item.itemType;
			// Relies on cancleCallback already being set, which SwitchView does; when Refresh is
			// called directly, the value left from the last SwitchView applies until OnUnRegister
			// clears it.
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
			equipDB = itemdata.itemBaseDB as AwakenEquipDB;
			if (equipDB is null)
				return;

			item.IsEquipProNullOrEmpty();
			isShowBagTips = false;

			// The strengthen button is hidden by default and only the RoleEquip case can turn it
			// back on.
			component.forceBtn.SetActive(false);
			// Each case decides which panels show. Where a comparison applies, the worn item in
			// the same slot (equipDB.type) fills the role panel first, and then the inspected item
			// fills the bag panel. Each Info call runs its own Stretch right after its own
			// SetProducterName and GetBsaeAttr, so the shared counters belong to the panel being
			// laid out.
			switch (itemdata.stashType)
			{
				case StashType.Depot:
				case StashType.ShareDepot:
					{
						isShowBagTips = true;
						component.bagEquipInfoGroup.SetActive(true);
						component.roleEquipInfoGroup.SetActive(false);
						ItemEntity wearDTO = BagData.Ins.GetEquipWearItemByIdx(equipDB.type);
						if (wearDTO != null)
						{
							component.roleEquipInfoGroup.SetActive(true);
							RoleEquipInfo(wearDTO);
						}
						BagEquipInfo(itemdata.stashType);
						break;
					}

				// Bag items get the wear action. The bag panel sits at y 406 when a worn piece is
				// shown beside it and at 686 when it is shown alone.
				case StashType.Bag://背包
					{
						isShowBagTips = true;
						component.bagEquipInfoGroup.SetActive(true);
						component.roleEquipInfoGroup.SetActive(false);
						component.ways_Btn2.gameObject.SetActive(true);

						ItemEntity wearDTO = BagData.Ins.GetEquipWearItemByIdx(equipDB.type);
						if (wearDTO != null)
						{
							component.roleEquipInfoGroup.SetActive(true);
							RoleEquipInfo(wearDTO);
							component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition.x, 406);
						}
						else
						{
							component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition.x, 686);
						}
						BagEquipInfo(itemdata.stashType);
						component.blueIma.SetActive(false);
						string colour = "be4f30";
						component.ways_txt2.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(colour));
						component.ways_txt2.text = Lang.Ins.Get("穿戴");
						break;
					}
				case StashType.ChatShow:
				case StashType.Auction:
					{
						isShowBagTips = true;
						component.bagEquipInfoGroup.SetActive(true);
						component.roleEquipInfoGroup.SetActive(false);
						ItemEntity wearDTO = BagData.Ins.GetEquipWearItemByIdx(equipDB.type);
						if (wearDTO != null)
						{
							component.roleEquipInfoGroup.SetActive(true);
							RoleEquipInfo(wearDTO);
						}

						BagEquipInfo(itemdata.stashType);
						break;
					}

				// A worn item is shown alone in the bag panel with the take-off action. The
				// strengthen button appears only when SystemOpener reports system 124 as open.
				case StashType.RoleEquip:
					{
						component.roleEquipInfoGroup.SetActive(false);
						component.bagEquipInfoGroup.SetActive(true);
						component.ways_Btn2.gameObject.SetActive(true);
						isShowBagTips = false;
						component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().anchoredPosition.x, 686);
						BagEquipInfo(itemdata.stashType);
						component.blueIma.SetActive(true);
						string colour = "2966ae";
						component.ways_txt2.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(colour));
						component.ways_txt2.text = Lang.Ins.Get("卸下");

						component.forceBtn.SetActive(SystemOpener.Ins.IsOpened(124));
						break;
					}
				// Shows only the role panel, filled with the item itself instead of a worn
				// comparison piece.
				case StashType.EquipStone://装备缘石
					{
						component.roleEquipInfoGroup.SetActive(true);
						component.bagEquipInfoGroup.SetActive(false);
						isShowBagTips = false;
						RoleEquipInfo(itemdata);
						break;
					}

				case StashType.EquipBag://体服背包
					{
						isShowBagTips = true;
						component.bagEquipInfoGroup.SetActive(true);
						component.roleEquipInfoGroup.SetActive(false);
						ItemEntity wearDTO = BagData.Ins.GetEquipWearItemByIdx(equipDB.type);
						if (wearDTO != null)
						{
							component.roleEquipInfoGroup.SetActive(true);
							RoleEquipInfo(wearDTO);
						}
						component.ways_Btn2.gameObject.SetActive(true);
						BagEquipInfo(itemdata.stashType);
						break;
					}
				// Manufactured preview items show only the bag panel and have no action button.
				case StashType.Showed://觉醒装备-制作装备
					{
						component.roleEquipInfoGroup.SetActive(false);
						component.bagEquipInfoGroup.SetActive(true);
						isShowBagTips = false;
						BagEquipInfo(itemdata.stashType);
						component.ways_Btn2.gameObject.SetActive(false);
						break;
					}
			}

			// Every list cell passes its Data, cast to a button type, through OnClick. The
			// callbacks are set again on each Refresh.
			bagShowBtnList.SetItemInitedCallback((element) =>   //如果需要获得某个子项的引用，请不要使用这样的填充方式
		   {
			   OnClick((EquipTipUtils.BtnEnumType)element.Data);
		   });

			roleShowBtnList.SetItemInitedCallback((element) =>   //如果需要获得某个子项的引用，请不要使用这样的填充方式
			{
				OnClick((EquipTipUtils.BtnEnumType)element.Data);
			});
			// The comparator returns -1 when a > b, so buttons with larger enum values come first;
			// it never returns 0 for equal values.
			bagShowBtns.SortOn((a, b) => a > b ? -1 : 1);
			roleShowBtns.SortOn((a, b) => a > b ? -1 : 1);


			if (isOther)
			{
				component.roleShowLoopList.gameObject.SetActive(false);
			}
			else
			{
				component.roleShowLoopList.gameObject.SetActive(true);
			}
			// A button list shows only in Normal mode with at least one button. Its background
			// panel needs two or more buttons and is 60 px tall per button, so three buttons give
			// 175 by 180.
			component.bagShowLoopList.gameObject.SetActive(showType == EquipTipShowType.Normal && bagShowBtns.Count >= 1);
			component.bagBtn_GroupBack.gameObject.SetActive(showType == EquipTipShowType.Normal && bagShowBtns.Count > 1);
			component.bagBtn_GroupBack.GetComponent<RectTransform>().sizeDelta = new Vector2(175, bagShowBtns.Count * 60);
			component.roleShowLoopList.gameObject.SetActive(showType == EquipTipShowType.Normal && roleShowBtns.Count >= 1);
			// The role background also stays hidden when isOther is set.
			component.infoBtn_GroupBack.gameObject.SetActive(!isOther && showType == EquipTipShowType.Normal && roleShowBtns.Count > 1);
			component.infoBtn_GroupBack.GetComponent<RectTransform>().sizeDelta = new Vector2(175, roleShowBtns.Count * 60);

			SetTypeState();
		}

		/// <summary>
		/// Hides both button backgrounds and empties both lists, for callers that want the tip
		/// without actions.
		/// </summary>
		public void HideBtns()
		{
			component.bagBtn_GroupBack.gameObject.SetActive(false);
			component.infoBtn_GroupBack.gameObject.SetActive(false);
			roleShowBtnList.Clear(true);
			bagShowBtnList.Clear(true);
		}

		/// <summary>
		/// 角色装备信息
		/// </summary>
		/// <param name="_data">数据</param>
		private void RoleEquipInfo(ItemEntity _data)
		{
			ItemEntity dto = _data;
			AwakenEquipDB equipTmpltDB = dto.itemBaseDB as AwakenEquipDB;
			string colorName = showType == EquipTipShowType.Normal ? UIConfigure.GetFontColor(dto.itemBaseDB.quality) : "#" + UIConfigure.GetSpecialFontColor(dto.itemBaseDB.quality);
			component.equipTitle_Txt.text = "<color=" + colorName + ">" + Lang.Ins.DBGet(dto.itemBaseDB.name) + "</color>";
			//图标
			LoadTex2d(UIAssetDefine.AtLoadItem + dto.itemBaseDB.icon, component.equipIcon_Ima);
			////物品品质框
			LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(dto.itemBaseDB.quality), component.equipQuality_Ima);
			LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + UIConfigure.GetAwakenEquipQualityName(dto.itemBaseDB.quality), component.titleQuality_Ima);
			//部位
			component.position_Txt.text = UIConfigure.GetEquipPosName(equipTmpltDB.typeCopy);
			//阶数
			component.state_Txt.text = string.Format("{0}{1}", equipTmpltDB.jieLevel, Lang.Ins.Get("阶"));

			// When this quality has no effect (-1), any existing role effect is released.
			if (UIConfigure.GetQualityEffect(dto.itemBaseDB.quality) == -1 && this.roleItemEffect != null)
			{
				this.roleItemEffect.Release();
				this.roleItemEffect = null;
			}
			string hexColor = showType == EquipTipShowType.Normal ? UIConfigure.GetEquipGradeNormalColor(dto.itemBaseDB.quality) : UIConfigure.GetEquipGradeSpecialColor(dto.itemBaseDB.quality);

			component.binding_Txt.text = "<color=" + hexColor + ">" + equipTmpltDB.gradeStr + "</color>";
			component.binding_Ima.gameObject.SetActive(false);
			component.disable_Ima.gameObject.SetActive(false);

			SetProducterName(dto.equipClientProto, false, out isExistEffEct);
			// bestCount starts at 0 and is set only when the proto has QualityAttr; otherwise the
			// best section gets no height in RoleStretch.
			bestCount = 0;
			if (dto.equipClientProto != null)
			{
				//装备名称
				var hexColor2 = showType == EquipTipShowType.Normal ? "50da81" : "2f9f57";
				string qhLv = dto.equipClientProto.QhLevel > 0 ? string.Format("<color=#{0}>+{1}</color>", hexColor2, dto.equipClientProto.QhLevel) : "";
				component.equipTitle_Txt.text = $"{component.equipTitle_Txt.text} {qhLv}";

				//是否有最佳属性
				if (dto.equipClientProto.QualityAttr != null)
				{
					List<int> indexs = UIDataHelper.GetRareAtrrColorIdx(dto);
					List<string> list1 = showType == EquipTipShowType.Normal ? UIDataHelper.GetRareAttrList(dto) : UIDataHelper.GetRareAttrList(dto, false);
					bestCount = list1.Count;
					// Each of the five star rows takes one "name|value" string, split on '|', so
					// each entry needs that separator. A row's star image shows when its colour
					// index is 4 or more; for example, indexes [5, 2] light row 0 only, and rows
					// past the list are blanked.
					for (int i = 0, length = stars.Length; i < length; i++)
					{
						Transform star = component.star_Group.transform.GetChild(i);
						star.GetComponent<Image>().enabled = indexs.Count > i ? indexs[i] >= 4 : false;
						Text attr1_Txt = star.Find("BestAttr1_Txt").GetComponent<Text>();
						Text attr2_Txt = star.Find("BestAttr2_Txt").GetComponent<Text>();
						if (list1.Count > i)
						{
							string[] decol1 = list1[i].Split('|');
							attr1_Txt.text = decol1[0];
							attr2_Txt.text = decol1[1];
						}
						else
						{
							attr1_Txt.text = "";
							attr2_Txt.text = "";
						}
					}
				}
				else
				{
					component.bestAttrTitle_Txt.gameObject.SetActive(false);
				}
			}


			//基础属性
			List<string> basicAttr = GetBsaeAttr(dto);
			// An empty name column is replaced by the localized "unknown" label; the value and
			// bonus columns are used as returned.
			if (basicAttr[0] != "")
				component.baseAttrDes_Txt.text = basicAttr[0];
			else
				component.baseAttrDes_Txt.text = Lang.Ins.Get("未知");
			component.baseAttr_Txt.text = basicAttr[1];
			component.baseEquipAttr_Txt.text = basicAttr[2];


			component.gemGroupTitle_Txt.gameObject.SetActive(false);
			roleGemHeight = 0;



			// Overrides the earlier hide, so the best title's visibility always matches bestCount.
			component.bestAttrTitle_Txt.gameObject.SetActive(bestCount > 0);


			//装备套装相关
			int groupId = 0;
			if (equipTmpltDB.suitId > 0)
			{
				groupId = equipTmpltDB.suitId;
			}

			EquipGroupInfo serverGroupInfo = ManagedSingleton<EquipGroupData>.Ins.GetEquipGroupInfo(groupId, 0);
			if (serverGroupInfo != null)
			{
				component.groupTitle_Txt.gameObject.SetActive(true);
				component.groupTitle_Txt.text = Lang.Ins.Get("套装属性");
				int groupCount = 0;
				string groupItemNames = "";
				string nameSpace = "       ";
				List<int> groupIDs = serverGroupInfo.GetEquipIds();
				// groupCount counts the set's pieces that BagData finds by id. For example, 2 of a
				// 4-piece set found gives "(2/4)" in the set name.
				for (int i = 0, length = groupIDs.Count; i < length; i++)
				{
					var equipId = groupIDs[i];
					int type = DB.Get<AwakenEquipDB>(equipId).typeCopy;
					if (BagData.Ins.GetEquipById(equipId) != null)
					{
						groupCount++;
						groupItemNames += $"<color=#50da81>{UIConfigure.GetEquipPosName(type)}</color> " + nameSpace;
					}
					else
					{
						groupItemNames += $"<color=#E5E5E5>{UIConfigure.GetEquipPosName(type)}</color> " + nameSpace;
					}
				}

				component.groupName_Txt.text = string.Format("{0} ({1}/{2})", Lang.Ins.DBGet(serverGroupInfo.groupName), groupCount, serverGroupInfo.GetEquipIds().Count);
				component.groupItemNames_Txt.text = "";
				// Adds 50 for the set name line to a total that is only zeroed in OnUnRegister.
				groupHeight += 50;
				List<EquipGroupDB> groupServerDBList = serverGroupInfo.GetGroupChilds();
				float offectY = 0;
				// Up to five bonus rows named groupDesc0 to groupDesc4 are stacked downward. A row
				// turns green when the owned count reaches its required piece count, and a literal
				// "\n" in the localized text becomes a real line break. SetLayoutVertical runs
				// before the height is read so it reflects the new text. For example, rows 30 and
				// 50 tall sit at 0 and -40, offectY ends at -100, and groupHeight grows by 100.
				for (int i = 0; i < 5; i++)
				{
					Transform tran = component.groupDescGrid.transform.Find("groupDesc" + i);
					if (groupServerDBList.Count > i)
					{
						tran.gameObject.SetActive(true);
						tran.GetComponent<RectTransform>().anchoredPosition = new Vector2(tran.GetComponent<RectTransform>().anchoredPosition.x, offectY);
						if (groupCount >= groupServerDBList[i].equipCount)
						{
							tran.GetComponent<Text>().text = "<color=#50da81>" + Lang.Ins.DBGet(DB.Get<SkillDescribeDB>(groupServerDBList[i].describe).describe) + "</color>";
							tran.Find("groupItemNumber" + i).GetComponent<Text>().text = "<color=#50da81>" + groupServerDBList[i].equipCount.ToString() + Lang.Ins.Get("件") + "</color>";
							tran.GetComponent<Text>().text = tran.GetComponent<Text>().text.Replace("\\n", "\n");
						}
						else
						{
							tran.GetComponent<Text>().text = "<color=#E5E5E5>" + Lang.Ins.DBGet(DB.Get<SkillDescribeDB>(groupServerDBList[i].describe).describe) + "</color>";
							tran.Find("groupItemNumber" + i).GetComponent<Text>().text = "<color=#E5E5E5>" + groupServerDBList[i].equipCount.ToString() + Lang.Ins.Get("件") + "</color>";
							tran.GetComponent<Text>().text = tran.GetComponent<Text>().text.Replace("\\n", "\n");
						}
						tran.GetComponent<ContentSizeFitter>().SetLayoutVertical();
						offectY = offectY - tran.GetComponent<RectTransform>().sizeDelta.y - 10;
					}
					else
					{
						tran.gameObject.SetActive(false);
					}
				}
				groupHeight += Math.Abs(offectY);
			}
			else
			{
				component.groupTitle_Txt.gameObject.SetActive(false);
			}

			// Fits the base attribute texts before RoleStretch reads the counters.
			component.baseAttrDes_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
			component.baseAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
			component.baseEquipAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
			RoleStretch();
		}

		/// <summary>
		/// 背包装备信息
		/// </summary>
		private void BagEquipInfo(StashType mtype)
		{
			//是否有最佳属性
			var hexColor2 = showType == EquipTipShowType.Normal ? "50da81" : "2f9f57";
			var hexColor3 = showType == EquipTipShowType.Normal ? "E5E5E5" : "454545";
			string colorName = showType == EquipTipShowType.Normal ? UIConfigure.GetQualityColorName(itemdata.itemBaseDB.quality) : "#" + UIConfigure.GetSpecialFontColor(itemdata.itemBaseDB.quality);
			component.bagEquipTitle_Txt.text = "<color=" + colorName + ">" + Lang.Ins.DBGet(itemdata.itemBaseDB.name) + "</color>";
			//图标
			LoadTex2d(UIAssetDefine.AtLoadItem + itemdata.itemBaseDB.icon, component.bagEquipIcon_Ima);
			////物品品质框
			LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemdata.itemBaseDB.quality), component.bagEquipQuality_Ima);
			LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + UIConfigure.GetAwakenEquipQualityName(itemdata.itemBaseDB.quality), component.bagTitleQuality_Ima);
			//部位
			component.bagPosition_Txt.text = UIConfigure.GetEquipPosName(equipDB.typeCopy);
			//阶数
			component.bagState_Txt.text = string.Format("{0}{1}", equipDB.jieLevel, Lang.Ins.Get("阶"));

			// When this quality has no effect (-1), any existing bag effect is released.
			if (UIConfigure.GetQualityEffect(itemdata.itemBaseDB.quality) == -1)
			{
				if (this.bagItemEffect != null)
				{
					this.bagItemEffect.Release();
					this.bagItemEffect = null;
				}
			}
			string hexColor = showType == EquipTipShowType.Normal ? UIConfigure.GetEquipGradeNormalColor(itemdata.itemBaseDB.quality) : UIConfigure.GetEquipGradeSpecialColor(itemdata.itemBaseDB.quality);
			component.bagBinding_Txt.text = "<color=" + hexColor + ">" + equipDB.gradeStr + "</color>";
			component.bagStateGridBinding_ImaI.gameObject.SetActive(false);
			component.bagStateGridDisable_ImaI.gameObject.SetActive(false);
			//基础属性
			List<string> basicAttr = GetBsaeAttr(itemdata);
			if (basicAttr[0] != "")
				component.bagBaseAttrDes_Txt.text = basicAttr[0];
			else
				component.bagBaseAttrDes_Txt.text = Lang.Ins.Get("未知");
			component.bagBaseAttr_Txt.text = basicAttr[1];
			component.bagBaseEquipAttr_Txt.text = basicAttr[2];
			// Runs before BagStretch so bagSkillDescHeight reflects this item's effect text.
			SetProducterName(itemdata.equipClientProto, true, out isBagExistEffect);
			// A real item dereferences equipClientProto here, so a non-preview item needs a proto.
			// Items without QualityAttr fall back to the table ranges in EquipShowDbInfo.
			if (!itemdata.isPreShow)
			{
				component.bagBestAttrTitle_Txt.text = Lang.Ins.Get("附加属性") ?? "";
				string qhLv = itemdata.equipClientProto.QhLevel > 0 ? string.Format("<color=#{0}>+{1}</color>", hexColor2, itemdata.equipClientProto.QhLevel) : "";
				component.bagEquipTitle_Txt.text = $"{component.bagEquipTitle_Txt.text} {qhLv}";
				if (itemdata.equipClientProto.QualityAttr != null)
				{
					List<int> indexs = UIDataHelper.GetRareAtrrColorIdx(itemdata);
					List<string> list1 = showType == EquipTipShowType.Normal ? UIDataHelper.GetRareAttrList(itemdata) : UIDataHelper.GetRareAttrList(itemdata, false);
					bestCount = list1.Count;
					component.bagBestAttrTitle_Txt.gameObject.SetActive(bestCount > 0);
					if (bestCount > 0)
					{
						for (int i = 0; i < stars.Length; i++)
						{
							Transform star = component.bagStar_Group.transform.GetChild(i);
							star.GetComponent<Image>().enabled = indexs.Count > i ? indexs[i] >= 4 : false;
							Text attr1_Txt = star.Find("BestAttr1_Txt").GetComponent<Text>();
							Text attr2_Txt = star.Find("BestAttr2_Txt").GetComponent<Text>();
							if (list1.Count > i)
							{
								string[] decol1 = list1[i].Split('|');
								attr1_Txt.text = decol1[0];
								attr2_Txt.text = decol1[1];
							}
							else
							{
								attr1_Txt.text = "";
								attr2_Txt.text = "";
							}
						}
					}
				}
				else
				{//老装备处理
					EquipShowDbInfo();
				}
			}
			else //预览属性
			{
				// A preview item uses a Dictionary<int, int> in customParam as its rolled extra
				// attributes; any other customParam shows the table ranges instead.
				component.bagIntensifyCount_Txt.text = "";

				if (itemdata.customParam is Dictionary<int, int>)
				{
					List<int> indexs = UIDataHelper.GetRareAtrrColorIdx(itemdata);
					List<string> list1 = UIDataHelper.GetRareAttrList(itemdata);
					bestCount = list1.Count;
					component.bagBestAttrTitle_Txt.text = Lang.Ins.Get("附加属性") ?? "";
						  for (int i = 0; i < stars.Length; i++)
						  {
						Transform star = component.bagStar_Group.transform.GetChild(i);
						star.GetComponent<Image>().enabled = indexs.Count > i ? indexs[i] >= 4 : false;
						Text attr1_Txt = star.Find("BestAttr1_Txt").GetComponent<Text>();
						Text attr2_Txt = star.Find("BestAttr2_Txt").GetComponent<Text>();
						if (list1.Count > i)
						{
							string[] decol1 = list1[i].Split('|');
							attr1_Txt.text = decol1[0];
							attr2_Txt.text = decol1[1];
						}
						else
						{
							attr1_Txt.text = "";
							attr2_Txt.text = "";
						}
					}

				}
				else
				{//老装备处理
					component.bagIntensifyCount_Txt.text = "";
					EquipShowDbInfo();
				}
			}
			// Every branch above sets bestCount, so this final visibility matches this item.
			component.bagBestAttrTitle_Txt.gameObject.SetActive(bestCount > 0);

			//装备套装相关
			int groupId = 0;
			if (equipDB.suitId > 0)
			{
				groupId = equipDB.suitId;
			}
			// Same set logic as the role panel, but the colours follow the mode, and the total is
			// added to bagGroupHeight.
			EquipGroupInfo serverGroupInfo = ManagedSingleton<EquipGroupData>.Ins.GetEquipGroupInfo(groupId, 0);
			if (serverGroupInfo != null)
			{
				component.bagGroupTitle_Txt.gameObject.SetActive(true);
				component.bagGroupTitle_Txt.text = Lang.Ins.Get("套装属性");
				int groupCount = 0;
				string groupItemNames = "";
				string nameSpace = "       ";
				List<int> groupIDs = serverGroupInfo.GetEquipIds();
				for (int i = 0, length = groupIDs.Count; i < length; i++)
				{
					var equipId = groupIDs[i];
					int type = DB.Get<AwakenEquipDB>(equipId).typeCopy;
					if (BagData.Ins.GetEquipById(equipId) != null)
					{
						groupCount++;
						groupItemNames += $"<color=#{hexColor2}>{UIConfigure.GetEquipPosName(type)}</color> " + nameSpace;
					}
					else
					{
						groupItemNames += $"<color=#{hexColor3}>{UIConfigure.GetEquipPosName(type)}</color> " + nameSpace;
					}
				}

				component.bagGroupName_Txt.text = string.Format("{0} ({1}/{2})", Lang.Ins.DBGet(serverGroupInfo.groupName), groupCount, serverGroupInfo.GetEquipIds().Count);
				component.bagGroupItemNames_Txt.text = "";
				bagGroupHeight += 50;
				List<EquipGroupDB> groupServerDBList = serverGroupInfo.GetGroupChilds();
				float offectY = 0;
				for (int i = 0; i < 5; i++)
				{
					Transform tran = component.bagGroupDescGrid.transform.Find("bagGroupDesc" + i);
					if (groupServerDBList.Count > i)
					{
						tran.gameObject.SetActive(true);
						tran.GetComponent<RectTransform>().anchoredPosition = new Vector2(tran.GetComponent<RectTransform>().anchoredPosition.x, offectY);
						if (groupCount >= groupServerDBList[i].equipCount)
						{
							tran.Find("groupItemNumber" + i).GetComponent<Text>().text = $"<color=#{hexColor2}>{groupServerDBList[i].equipCount}{Lang.Ins.Get("件")}</color>";
							tran.GetComponent<Text>().text = "<color=#" + hexColor2 + ">" + Lang.Ins.DBGet(DB.Get<SkillDescribeDB>(groupServerDBList[i].describe).describe) + "</color>";
							tran.GetComponent<Text>().text = tran.GetComponent<Text>().text.Replace("\\n", "\n");
						}
						else
						{
							tran.Find("groupItemNumber" + i).GetComponent<Text>().text = $"<color=#{hexColor3}>{groupServerDBList[i].equipCount}{Lang.Ins.Get("件")}</color>";
							tran.GetComponent<Text>().text = "<color=#" + hexColor3 + ">" + Lang.Ins.DBGet(DB.Get<SkillDescribeDB>(groupServerDBList[i].describe).describe) + "</color>";
							tran.GetComponent<Text>().text = tran.GetComponent<Text>().text.Replace("\\n", "\n");
						}
						tran.GetComponent<ContentSizeFitter>().SetLayoutVertical();
						offectY = offectY - tran.GetComponent<RectTransform>().sizeDelta.y - 10;
					}
					else
					{
						tran.gameObject.SetActive(false);
					}
				}
				bagGroupHeight += Math.Abs(offectY);
			}
			else
			{
				component.bagGroupTitle_Txt.gameObject.SetActive(false);
			}

			// Fits the base attribute texts so BagStretch works with settled sizes.
			component.bagBaseAttrDes_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
			component.bagBaseAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
			component.bagBaseEquipAttr_Txt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
			BagStretch();
		}

		/// <summary>
		/// Shows the extra attributes the item's tables allow instead of rolled ones. The title
		/// states how many are generated, taken from WashBaseDB keyed by quality. Each row shows a
		/// "best" label with the min-max range from AttrRankDB.
		/// </summary>
		private void EquipShowDbInfo()
		{
			AwakenEquipDB equipDB = this.itemdata.itemBaseDB as AwakenEquipDB;
			component.bagBestAttrTitle_Txt.gameObject.SetActive(true);
			WashBaseDB washBaseDB = DB.Get<WashBaseDB>(equipDB.quality);
			int attrCount = 0;
			if (washBaseDB != null)
			{
				attrCount = DB.Get<WashBaseDB>(equipDB.quality).attrCount;
				component.bagBestAttrTitle_Txt.text = string.Format("{0}<size=18>({1}{2}{3})</size>", Lang.Ins.Get("附加属性"), Lang.Ins.Get("随机生成"), attrCount, Lang.Ins.Get("条"));
			}

			for (int i = 0, length = stars.Length; i < length; i++)
			{
				Transform star = component.bagStar_Group.transform.GetChild(i);
				star.GetComponent<Image>().enabled = false;
				Text attr1_Txt = star.Find("BestAttr1_Txt").GetComponent<Text>();
				Text attr2_Txt = star.Find("BestAttr2_Txt").GetComponent<Text>();
				attr1_Txt.text = "";
				attr2_Txt.text = "";
			}

			List<int> qAttrGroup = StringExtensions.ToIntList(equipDB.qualityAttrGroup, '_');
			// The rank row key is typeCopy times 10000 plus tier; for example, typeCopy 3 at tier
			// 5 reads row 30005.
			string[] attr = DB.Get<AttrRankDB>(equipDB.typeCopy * 10000 + this.equipDB.jieLevel).attr;
			List<string> allQualityAttrList = new List<string>();
			// Each '='-separated entry is kept when it has more than two numbers and its second
			// number, the attribute type, is in qualityAttrGroup (split on '_').
			for (int i = 0, length = attr.Length; i < length; i++)
			{
				if (attr[i] != null)
				{
					List<int> list1 = StringExtensions.ToIntList(attr[i], '=');
					if (list1 != null && list1.Count > 2)
					{
						if (qAttrGroup.Contains(list1[1]))
						{
							allQualityAttrList.Add(attr[i]);
						}
					}
				}
			}

			bestCount = allQualityAttrList.Count;
			string hexColor2 = showType == EquipTipShowType.Normal ? "#ff6c6c" : "#f65b5b";
			for (int i = 0; i < stars.Length; i++)
			{
				Transform star = component.bagStar_Group.transform.GetChild(i);
				star.GetComponent<Image>().enabled = false;
				Text attr1_Txt = star.Find("BestAttr1_Txt").GetComponent<Text>();
				Text attr2_Txt = star.Find("BestAttr2_Txt").GetComponent<Text>();
				if (allQualityAttrList.Count > i)
				{
					// A kept entry is read as type at index 1, minimum at index 2 and maximum at
					// index 3, so it needs four numbers. For example, [x, 12, 100, 200] with 12 in
					// the group shows type 12 with range 100 - 200.
					List<int> list2 = StringExtensions.ToIntList(allQualityAttrList[i], '=');
					int attrType = list2[1];
					attr1_Txt.text = $"<color={hexColor2}>({Lang.Ins.Get("最佳")}){AttrUtils.GetAttrDes(attrType)}</color>";
					attr2_Txt.text = $"<color={hexColor2}>{(AttrUtils.PersentValShow(attrType, new BigInt(list2[2])))} - {(AttrUtils.PersentValShow(attrType, new BigInt(list2[3])))}</color>";
				}
				else
				{
					attr1_Txt.text = "";
					attr2_Txt.text = "";
				}
			}
		}

		/// <summary>
		/// Returns three newline-joined strings: shown attribute names, base values at enhance
		/// level 0, and enhancement bonuses. When values2 has no entry, for example an unenhanced
		/// item, the bonus column gets a blank line so its rows stay aligned. For instance, attack
		/// 100 at level 0 and 130 at QhLevel 3 gives a bonus of 30, formatted by PersentValShow.
		/// The last trailing newline is cut once a string is longer than one character.
		/// </summary>
		private List<string> GetBsaeAttr(ItemEntity itemEntity)
		{
			des = basc = equi = string.Empty;
			this.keyItem = 0;
			this.valItem = 0;

			List<string> list = new List<string>();
			AwakenEquipDB equipDb = DB.Get<AwakenEquipDB>(itemEntity.itemId);

			// Replaces the values dictionary with a new result each call; values2 is cleared and
			// replaced only when the item is enhanced.
			values = AttrUtils.ShowNewAttr(equipDb,0);

			keys2.Clear();
			values2.Clear();
			if (itemEntity.equipClientProto != null)
			{
				if (itemEntity.equipClientProto.QhLevel > 0)
				{
					values2 = AttrUtils.ShowNewAttr(equipDb, itemEntity.equipClientProto.QhLevel);
				}

			}
			foreach (var terrainAmount in values)
			{
				this.keyItem = terrainAmount.Key;
				this.valItem = values[terrainAmount.Key];
				if (AttrUtils.IsShowAttr(this.keyItem))
				{
					this.des = this.des + AttrUtils.GetAttrDes(this.keyItem) + "\n";
					this.basc = this.basc + AttrUtils.PersentValShow(this.keyItem, this.valItem) + "\n";
					if (values2.ContainsKey(this.keyItem))
					{
						this.equi = this.equi + Lang.Ins.Get("强化") + "+" + AttrUtils.PersentValShow(this.keyItem, values2[this.keyItem]- valItem) + "\n";
					}
					else
					{
						this.equi = this.equi + "\n";
					}
				}
			}
			list.Add(this.des.Length > 1 ? this.des.Remove(this.des.Length - 1) : this.des);
			list.Add(this.basc.Length > 1 ? this.basc.Remove(this.basc.Length - 1) : this.basc);
			list.Add(this.equi.Length > 1 ? this.equi.Remove(this.equi.Length - 1) : this.equi);
			// Counts every attribute, including ones IsShowAttr filtered out, and the stretch
			// methods use this count for row height.
			basicCount = this.values.Count;
			return list;
		}

		/// <summary>
		/// 获得品质特效
		/// </summary>
		/// <returns>特效id</returns>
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
		/// 界面拉伸
		/// </summary>
		private void RoleStretch()
		{
			basicAttrRect.anchoredPosition = new Vector2(basicAttrRect.anchoredPosition.x, -20);
			var basicHeight = (basicCount > 0 ? (basicCount * 26) + distance : 0);
		    bestAttrRect.anchoredPosition = new Vector2(bestAttrRect.anchoredPosition.x, basicAttrRect.anchoredPosition.y - basicHeight);
			var bestHeight = (bestCount > 0 ? (bestCount * 28) + distance : 0);
			productSkillRect.anchoredPosition = new Vector2(groupRect.anchoredPosition.x, bestAttrRect.anchoredPosition.y - bestHeight);
			var skillDescHeight1 = (skillDescHeight > 0 ? skillDescHeight + distance + 5 : 0);
			gemRect.anchoredPosition = new Vector2(gemRect.anchoredPosition.x, productSkillRect.anchoredPosition.y - skillDescHeight1);
			var roleGemHeight1 = (roleGemHeight > 0 ? roleGemHeight + distance : 0);
			groupRect.anchoredPosition = new Vector2(groupRect.anchoredPosition.x, gemRect.anchoredPosition.y - roleGemHeight1);
			var groupHeight1 = (groupHeight > 0 ? groupHeight + distance : 0);

			var height = basicHeight + bestHeight + skillDescHeight1 + roleGemHeight1 + groupHeight1;

			scrollMask.anchoredPosition = new Vector2(scrollMask.anchoredPosition.x, 0);
			scrollMask.sizeDelta = new Vector2(491, height);
			// The role group height is fixed at 488 and takes its width from the bag group.
			component.roleEquipInfoGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta.x, 488);
		}

		/// <summary>
		/// 界面拉伸
		/// </summary>
		private void BagStretch()
		{
			bagBasicAttrRect.anchoredPosition = new Vector2(bagBasicAttrRect.anchoredPosition.x, -20);
			float basicHeight = (basicCount > 0 ? (basicCount * 26) + distance : 0);
			bagBestAttrRect.anchoredPosition = new Vector2(bagBestAttrRect.anchoredPosition.x, bagBasicAttrRect.anchoredPosition.y - basicHeight);
			float bestHeight = (bestCount > 0 ? (bestCount * 28) + distance : 0);
			bagProductSkillRect.anchoredPosition = new Vector2(bagProductSkillRect.anchoredPosition.x, bagBestAttrRect.anchoredPosition.y - bestHeight);
			var bagSkillDescHeight1 = (bagSkillDescHeight > 0 ? bagSkillDescHeight + distance + 6 : 0);
			bagGroupRect.anchoredPosition = new Vector2(bagGroupRect.anchoredPosition.x, bagProductSkillRect.anchoredPosition.y - bagSkillDescHeight1);
			var bagGroupHeight1 = (bagGroupHeight > 0 ? bagGroupHeight + distance + 22 : 0);
			var height = basicHeight + bestHeight + bagSkillDescHeight1 + bagGroupHeight1;

			bagScrollMask.anchoredPosition = new Vector2(bagScrollMask.anchoredPosition.x, 0);
			bagScrollMask.sizeDelta = new Vector2(491, height);
			component.bagScrollMask.enabled = true;
			// Next to a role panel the bag group stays 488 tall. Alone, it grows to 824 only when
			// both best attributes and set bonuses are present.
			if (component.roleEquipInfoGroup.activeSelf)
			{
				component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta.x, 488);
			}
			else
			{
				component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(component.bagEquipInfoGroup.GetComponent<RectTransform>().sizeDelta.x, ((bestCount > 0 && bagGroupHeight > 0) ? 824 : 488));
			}
		}

		private void OnBtnWays()
		{
		}

		#region  ButtonClick


		/// <summary>
		/// Checks leader level first, then race; a failure shows a tip. Only when both pass is the
		/// wear request sent. The window closes in every case.
		/// </summary>
		private void onBtnEquip()
		{
			if (!RoleUtils.LeaderLevel(itemdata.itemBaseDB.needLevel))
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

		//强化
		private void onBtnIntensify()
		{
		}

		//脱装备
		private void onBtnDemount()
		{
			// GetFirstSolt returns -1 when there is no free slot, and that path shows a tip and
			// then closes. A full equipment bag shows the same tip but returns early, so the
			// window stays open. Otherwise the item is taken off into the slot found.
			int solt = BagData.Ins.GetFirstSolt();
			if (solt != -1)
			{
				if (BagData.Ins.EquipMaxCount - BagData.Ins.EquipCount < 1)
				{
					TipsUtils.OpenTips(Lang.Ins.Get("装备背包已满，请及时清理"));
					return;
				}
				else
				{
					BaseRequester<ItemRequester>.Ins.EquipTakeOff(itemdata.idx, solt);
				}
			}
			else
			{
				TipsUtils.OpenTips(Lang.Ins.Get("装备背包已满，请及时清理"));
			}
			Close();
		}

		//分解
		private void onBtnResolve()
		{
		}

		//洗炼
		private void onBtnCompound()
		{
			Close();
		}

		//出售
		private void onBtnSell()
		{
		}
		private void onBtnInLay()
		{

		}
		//废弃
		private void onBtnRacking()
		{
		}
		//废弃 - 删除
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
		/// Removes the pitch-on or cancel button when its flag is set and the button is present,
		/// refreshes the list data, then resizes the background at 60 px per remaining button.
		/// </summary>
		public void ControlPitchOrCancel(bool p, bool c)
		{
			if (p && bagShowBtns.Contains(EquipTipUtils.BtnEnumType.bagPitchOn))
			{
				bagShowBtns.Remove(EquipTipUtils.BtnEnumType.bagPitchOn);
				bagShowBtnList.SetDataList(bagShowBtns);

			}
			if (c && bagShowBtns.Contains(EquipTipUtils.BtnEnumType.bagCancel))
			{
				bagShowBtns.Remove(EquipTipUtils.BtnEnumType.bagCancel);
				bagShowBtnList.SetDataList(bagShowBtns);
			}
			component.bagBtn_GroupBack.gameObject.SetActive(bagShowBtns.Count > 1);
			component.bagBtn_GroupBack.GetComponent<RectTransform>().sizeDelta = new Vector2(175, bagShowBtns.Count * 60);
		}
		#endregion
		/// <summary>
		/// 设置制作者
		/// </summary>
		/// <param name="equipClientProto"></param>
		private void SetProducterName(Proto.EquipProto equipClientProto, bool isBagShow, out bool isExistEffect)
		{
			isExistEffect = false;
			var nameBg = isBagShow ? component.bagProductSkillTitle_Txt.gameObject : component.productSkillTitle_Txt.gameObject;
			var productName = isBagShow ? component.bagProductName_Bg.gameObject : component.roleProductName_Bg.gameObject;
			productName.SetActive(false);
			var productSkill = isBagShow ? component.bagProductSkill_Txt : component.productSkill_Txt;
			nameBg.SetActive(false);
			if (equipClientProto == null)
			{
				productName.SetActive(false);
				return;
			}

			bool isEmpty = string.IsNullOrEmpty(equipClientProto.CompounderName);
			// The flag reflects the effect ids even when no producer name is present, but the
			// effect text is only built when a name exists.
			isExistEffect = equipClientProto.EffectId.Count > 0;
			if (!isEmpty)
			{
				productName.SetActive(true);
				productSkill.text = string.Empty;
				if (isExistEffect)
				{
					nameBg.SetActive(true);
					string text = string.Empty;
					int count = 0;
					// Builds one "name：description" line per effect id found in both tables and
					// skips missing ones; count keeps the first line free of a leading newline.
					for (int i = 0, length = equipClientProto.EffectId.Count; i < length; i++)
					{
						var dbEquipEffect = DB.Get<ManufactureEquipEffectDB>(equipClientProto.EffectId[i]);
						if (dbEquipEffect != null)
						{
							var descDB = DB.Get<SkillDescribeDB>(dbEquipEffect.describe);
							if (descDB != null)
							{
								if (count == 0)
								{
									text = Lang.Ins.DBGet(descDB.name) + "：" + Lang.Ins.DBGet(descDB.describe);
								}
								else
								{
									text = $"{text}\n{Lang.Ins.DBGet(descDB.name)}：{Lang.Ins.DBGet(descDB.describe)}";
								}
								count++;
							}
						}
					}
					productSkill.text = text;
				}
			}
			else
			{
				productName.SetActive(false);
			}

			// Both height fields take this panel's fitted text height, and the caller's following
			// Stretch call reads the one that belongs to it.
			productSkill.GetComponent<ContentSizeFitter>().SetLayoutVertical();
			bagSkillDescHeight = productSkill.GetComponent<RectTransform>().sizeDelta.y;
			skillDescHeight = productSkill.GetComponent<RectTransform>().sizeDelta.y;
		}

		/// <summary>
		/// Handles the action button. A Bag item sends the wear request directly and closes. Any
		/// other stash type, such as RoleEquip or EquipBag where Refresh shows this button, goes
		/// through the take-off path.
		/// </summary>
		private void OnClickBtn()
		{
			if (itemdata.stashType == StashType.Bag)
			{
				BaseRequester<ItemRequester>.Ins.WearEquip(this.itemdata.idx);
				Close();
			}
			else
			{
				onBtnDemount();
			}
		}

		/// <summary>
		/// Runs the caller's cancel callback, if any, before closing.
		/// </summary>
		private void OnCancle()
		{
			cancleCallback?.Invoke();
			Close();
		}

		/// <summary>
		/// Closes this tip first, then opens the awakened equipment main window on the UI root.
		/// </summary>
		private void OnForceBtn()
		{
			Close();
			WindowManager.Ins.Open<AwakenEquipMainWindow>(UIRootType.UI);
		}

		/// <summary>
		/// Payload that SwitchView expects: the item to show and an optional cancel callback, which
		/// also decides whether the cancel button appears.
		/// </summary>
		public class Data
		{
			/// <summary>  取消回调  </summary>
			public Action cancleCallback;
			/// <summary>  装备数据  </summary>
			public ItemEntity itemData;
		}
	}
}
