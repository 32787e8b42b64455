/*
 * Shows the stone in the selected slot, with its current and next star-level attributes and the
 * cost of the next star, and sends upgrade requests. OnInited wraps the prefab and wires the
 * buttons and slot clicks. SwitchView calls OpenForgeEquip, which picks a default slot and calls
 * ForgeRefaresh. ForgeRefaresh also handles the forge-done event: it redraws every slot cell and
 * then the detail panel. curForgeEquipIdx is the shared state and drives the slot highlight, the
 * detail panel, the forge request and the tip window.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using AOT; 
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class MeridianStoneForgeView : UIView
	{ 
		/// <summary>
		/// Built in OnInited and null before it, so every method that reads it must run after
		/// initialisation.
		/// </summary>
		private MeridianForgeViewComponent component;
		private int curSystemId = -1;
		private List<string> keys = new List<string>();
		private Dictionary<int, long> values = new Dictionary<int, long>();
		private Dictionary<int, long> values2 = new Dictionary<int, long>();
		private int costId = -1;
		private HotUpdate.UIExtern.LoopScrollCellList costlist;
		private HotUpdate.UIExtern.LoopScrollCellList FrogeEquipAtt;
		/// <summary>
		/// Selected slot, or -1 for none; the same number is used as a child index of
		/// component.equip and as the BagData stone index.
		/// </summary>
		private int curForgeEquipIdx;
		public int CurEqyuipType = 0;
 
		public MeridianStoneForgeView() : base()
		{ 
			LoadViewPrefab("Meridian/MeridianForgeView.prefab"); 
		}
 
		public override void SwitchView(int systemId, object data = null)
		{
			base.SwitchView(systemId, data);
			// Runs on every switch, so the selection goes back to the default slot each time the
			// view is shown.
			OpenForgeEquip (); 
		}

		protected override void OnInited()
		{ 
			base.OnInited();
			component = new MeridianForgeViewComponent(this.Transform);
			component.help_Btn.OnClickEvent = OnOpenRulePop;
			component.forgeBtn.OnClickEvent = OnForgeEquip;
			component.fastForgeBtn.OnClickEvent = OnFastBtn;
			// The plus icon opens the tip window for the selected stone only.
			component.jiaicon.GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent=OnEquipTip;
			FrogeEquipAtt = component.arrlist.GetComponent<HotUpdate.UIExtern.LoopScrollCellList> ();
			// Each cell list gets a factory that builds item logic bound to this view.
			FrogeEquipAtt.SetItemLogicDelegate(() => new AwakenEquipFrogeAttItem(this));
			costlist = component.costList.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
			costlist.SetItemLogicDelegate(() => new AwakentEquipCostItem(this));
			InitEquipsClick ();
		}

		private void InitEquipsClick()
		{
			int count = component.equip.transform.childCount;
			for (int i = 0; i < count; i++) {
				Transform t = component.equip.transform.GetChild (i);
				// A per-iteration copy is needed because a C# for-loop variable is shared, so
				// closures capturing i would all see count after the loop.
				int idx = i;
				t.GetComponent<HotUpdate.UIExtern.S3Button> ().OnClickEvent = () => {
					EquipClick(idx);
				};
			}
		}

		protected override void DoClose()
		{
			curSystemId = -1;
			base.DoClose();
		}
 
		protected override void OnShow()
		{
			base.OnShow();
			RefreshSystemOpen();
		}
 
		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.group_Txt.text = Lang.Ins.Get("锻造");
			component.title_txt.text = Lang.Ins.Get ("升星效果");
			component.forge_txt.text = Lang.Ins.Get ("升星");
			component.fastForge_txt.text = Lang.Ins.Get ("一键升星"); 
		}
 
		protected override void OnRegister()
		{
			base.OnRegister();
			// Must be paired with RemoveEvent in OnUnRegister with the same handler, or a closed
			// view would keep receiving refreshes.
			EventModule.Ins.WatchEvent(EventId.View_ImmortalForgeOk, ForgeRefaresh); 
		}
 
		protected override void OnUnRegister()
		{
			base.OnUnRegister();
			EventModule.Ins.RemoveEvent(EventId.View_ImmortalForgeOk, ForgeRefaresh); 
		}
		protected override void OnRegisterHD()
		{
			base.OnRegisterHD ();
			// The id built from 138L and 9L must match the one released in OnUnRegisterHD for the
			// release to find this registration.
			HDManager.Ins.RegisterMultHD (HDManager.GetHDID(138L, 9L), component.FastForgeBtnHDI.gameObject);
		}
		protected override void OnUnRegisterHD()
		{
			base.OnUnRegisterHD ();
			HDManager.Ins.ReleaseMultHD (HDManager.GetHDID(138L, 9L), component.FastForgeBtnHDI.gameObject);
		}

		private void RefreshSystemOpen()
		{  
		}

		private void OpenForgeEquip()
		{
			component.group_Txt.text = Lang.Ins.Get("仙石升星");
			GameObjectUtil.SetActive (component.qHbg, true);
			GameObjectUtil.SetActive(component.forge, true);
			// The index is chosen before the refresh so the highlight and the detail panel both
			// use it.
			SetdefultEquipidx ();
			ForgeRefaresh (null);
		}

		private void ForgeRefaresh(object data)
		{
			// A null payload comes from local calls; an event payload must be a List<int> of slot
			// indices, and each listed slot plays the effect on its icon child.
			if (data != null) {
				foreach (int idx in (data as List<int>)) {
					Transform t = component.equip.transform.GetChild (idx).Find("icon");
					EffectUtils.PlayEffect (2100008, t, Vector3.zero);
				}
			}
			RefreshAllEquips ();
			setForgeView ();
		}

		private void setForgeView()
		{
			ItemEntity equip = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx (curForgeEquipIdx);  
			// Follows the selected slot's forge check, even when that slot holds no stone.
			GameObjectUtil.SetActive (component.ForgeBtnHDI, ManagedSingleton<BagData>.Ins.IsStoneCanForgeByPos (curForgeEquipIdx));
            if (equip != null)
			{ 
				GameObjectUtil.SetActive (component.level_txt, true);
				GameObjectUtil.SetActive (component.nextLevel_txt, true);
				GameObjectUtil.SetActive (component.noEquipTips, false);
				GameObjectUtil.SetActive (component.forgeBtns, true);
				GameObjectUtil.SetActive(component.bg, true);
				GameObjectUtil.SetActive(component.icon, true);
				FrogeEquipAtt.Clear (true);
				LoadTex2d (UIAssetDefine.AtLoadItem + equip.itemBaseDB.icon, component.icon);
				LoadTex2d (UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg (equip.quality), component.bg);
				GameObjectUtil.SetActive(component.qHlevel, equip.ImmortalStoneProto.QhLevel > 0);
				component.level_txt.text =string.Format(Lang.Ins.Get("当前星级：{0}"), equip.ImmortalStoneProto.QhLevel);
				component.nextLevel_txt.text = string.Format("{0}", equip.ImmortalStoneProto.QhLevel + 1);
				// A level-0 stone shows a blank star label, matching the qHlevel object hidden
				// just above.
				component.qHlevel.text = equip.ImmortalStoneProto.QhLevel == 0 ? "" : string.Format(" {0}", equip.ImmortalStoneProto.QhLevel);
				component.qHqua.text = string.Format(Lang.Ins.Get("{0}阶"), (equip.itemBaseDB as ImmortalStoneDB).jieLevel);
				List<ForgeAttrInfo> attrList = new List<ForgeAttrInfo> ();
				ImmortalStoneDB db = DB.Get<ImmortalStoneDB> (equip.itemId);
				// values holds the attributes at the current star and values2 those at the next;
				// values2 stays empty at max level.
				values = AttrUtils.ShowNewAttr (db, equip.ImmortalStoneProto.QhLevel);
				values2.Clear ();
				// At max level the next label reads "Max", the buttons are hidden and the tip text
				// is shown; with values2 empty the loop below adds no rows.
				if(!ManagedSingleton<ImmortalStoneData>.Ins.IsMaxLevel(equip))
				{
					values2 = AttrUtils.ShowNewAttr (db, equip.ImmortalStoneProto.QhLevel + 1);
				}
				else 
				{
					component.nextLevel_txt.text = "Max";
					GameObjectUtil.SetActive (component.noEquipTips, true);
					GameObjectUtil.SetActive (component.forgeBtns, false);
					component.noEquipTips.text = Lang.Ins.Get ("已达到最高星级");
				}
                // Rows come from next-level keys only, so a key present only at the current level
                // is not listed.
                foreach (var item in values2)
                {
                    if (AttrUtils.IsShowAttr(item.Key))
                    {
                        ForgeAttrInfo info = new ForgeAttrInfo();
                        info.name = AttrUtils.GetAttrDes(item.Key) + "\n";
                        // Each field ends in a newline; a missing or non-positive value prints a
                        // bare line. For example, current 100 and next 150 give "+" and the
                        // formatted 100, then "+" and the formatted 150.
                        info.value = values.ContainsKey(item.Key) && values[item.Key] > 0 ? "+" + AttrUtils.PersentValShow(item.Key, values[item.Key]) + "\n" : "\n";
                        info.nextValue = values2.ContainsKey(item.Key) && values2[item.Key] > 0 ? "+" + AttrUtils.PersentValShow(item.Key, values2[item.Key]) + "\n" :"  Max\n" ;
                        attrList.Add(info);
                    }
                } 
                FrogeEquipAtt.SetDataList<ForgeAttrInfo>(attrList);
				SetCostList (db, equip);
			}
			else
			{ 
				component.level_txt.text ="";
				component.nextLevel_txt.text = "";
				component.qHlevel.text ="";
				component.qHqua.text ="";
				GameObjectUtil.SetActive (component.level_txt, false);
				GameObjectUtil.SetActive (component.nextLevel_txt, false);
				GameObjectUtil.SetActive (component.noEquipTips, true);
				GameObjectUtil.SetActive (component.forgeBtns, false);
				GameObjectUtil.SetActive(component.qHlevel, false);
				GameObjectUtil.SetActive(component.bg, false);
				GameObjectUtil.SetActive(component.icon, false);
				component.noEquipTips.text = Lang.Ins.Get ("请选择需要升星的仙石");
				// The empty sprite and the quality-0 background make the slot look blank without
				// keeping the last stone's art.
				component.icon.sprite = HotUpdate.UI.UIStaticTemplate.EmptySprite;
				LoadTex2d (UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg (0), component.bg);
				FrogeEquipAtt.Clear (true);
				costlist.Clear(true);
	            
			} 

		}

		/// <summary>
		/// Costs are for QhLevel + 1; GetItemCost returns counts and fills sdpsIds through ref, and
		/// counts are paired with ids by position. For example, ids [A, B] with counts [3, 5] give
		/// two entries, A×3 and B×5.
		/// </summary>
		public void SetCostList(ImmortalStoneDB equipDb, ItemEntity item)
		{ 
			List<int> sdpsIds = new List<int> ();
			List<int> costs = AttrUtils.GetItemCost (equipDb, item.ImmortalStoneProto.QhLevel + 1, ref sdpsIds);
			List<ItemEntity> list = new List<ItemEntity> ();
			for (int i = 0; i < sdpsIds.Count; i++) {
				list.Add (new ItemEntity (sdpsIds [i], costs [i]));
			} 
			costlist.SetDataList (list);
        }

		/// <summary>
		/// Stays -1 when the bag has no stones; otherwise it takes the idx of the stone
		/// GetStoneCanFroge returns.
		/// </summary>
		private void SetdefultEquipidx()
		{
			curForgeEquipIdx = -1;
			if (ManagedSingleton<BagData>.Ins.GetAllStoneList ().Count == 0) {
				return;
			} 
			curForgeEquipIdx = ManagedSingleton<BagData> .Ins.GetStoneCanFroge().idx; 
		}

		public void RefreshAllEquips()
		{
			int count = component.equip.transform.childCount;
			for (int i = 0; i < count; i++) {
				RefreshEquipItem (i);
			}
		}

		/// <summary>
		/// Each slot child needs Bg, icon, select, level, qua and HD children; the highlight
		/// follows curForgeEquipIdx and HD follows the forge check for that slot.
		/// </summary>
		public void RefreshEquipItem(int idx)
		{
			Transform t = component.equip.transform.GetChild (idx);
			 
			Image Img_Bg = t.Find ("Bg").GetComponent<Image> ();
			Image Img_icon = t.Find ("icon").GetComponent<Image> ();
			Image Img_select = t.Find ("select").GetComponent<Image> ();
			Text level = t.Find ("level").GetComponent<Text> ();
			Text qualevel = t.Find ("qua").GetComponent<Text>();
			Image img_hd = t.Find ("HD").GetComponent<Image> ();
			ItemEntity obj = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx (idx); 
			if (obj != null) {
				GameObjectUtil.SetActive (Img_Bg,true);
				GameObjectUtil.SetActive (Img_icon,true);
				LoadTex2d (UIAssetDefine.AtLoadItem + obj.itemBaseDB.icon, Img_icon);
				LoadTex2d (UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg (obj.quality), Img_Bg);
				qualevel.text = string.Format(Lang.Ins.Get("{0}阶"), (obj.itemBaseDB as ImmortalStoneDB).jieLevel);
				// The level label is hidden at 0, though its text is still set.
				GameObjectUtil.SetActive (level,obj.ImmortalStoneProto.QhLevel>0);
				level.text = string.Format (" {0}", obj.ImmortalStoneProto.QhLevel);
			} else { 
				GameObjectUtil.SetActive (Img_Bg,false);
				GameObjectUtil.SetActive (Img_icon,false); 
				GameObjectUtil.SetActive (level,false);
				qualevel.text = "";
				level.text = "";
			}
			GameObjectUtil.SetActive (Img_select, curForgeEquipIdx == idx);
			GameObjectUtil.SetActive (img_hd,  ManagedSingleton<BagData>.Ins.IsStoneCanForgeByPos(idx));
		}
		private void OnOpenRulePop()
		{
			TipsUtils.OpenCommonRulePop (99);
		}
		/// <summary>
		/// The decision reads the slot's HD object, so RefreshEquipItem must have run since the bag
		/// last changed. The request sends a one-element list of slot indices, the same shape
		/// ForgeRefaresh reads.
		/// </summary>
		private void OnForgeEquip()
		{
			ItemEntity item = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx (curForgeEquipIdx);
			List<int> list = new List<int> ();
			list.Add (curForgeEquipIdx);
			if ((component.equip.transform.GetChild (curForgeEquipIdx).Find ("HD")).gameObject.activeSelf) {
				BaseRequester<ImmortalStoneRequester>.Ins.Forge (true, false,list);
			}
			else 
			{
				TipsUtils.OpenTips (Lang.Ins.Get ("材料不足，无法升星"));
			}
		}

		private void EquipClick(int idx)
		{ 
			// Clicks on the current slot or an empty slot are ignored, so a click never moves the
			// selection to an empty slot.
			if (curForgeEquipIdx == idx)
				return;
			if (ManagedSingleton<BagData> .Ins.GetStoneItemByIdx (idx)== null)
				return;  
			curForgeEquipIdx = idx;
			ForgeRefaresh (null);
		}
		private void OnFastBtn()
		{
			// No local state changes here; the view redraws only through its event handlers.
			ManagedSingleton<ImmortalStoneData>.Ins.FastForge ();
		}
		public void OnEquipTip()
		{
			ItemEntity equip = ManagedSingleton<BagData>.Ins.GetStoneItemByIdx (curForgeEquipIdx);  
			// Does nothing when no slot is selected or the slot is empty.
			if (equip != null) {
				WindowManager.Ins.Open<NewStoneTipWindow> (UIRootType.PopUI, new NewStoneTipWindow.Data() { itemData = equip});
			}
		}
	}
}
