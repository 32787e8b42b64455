/*
 * Drives a window where stones from the bag are chosen and sent in a Rolve request, with a preview
 * of the items GetEquipResloveReward computes for the current selection. The player picks a
 * quality ceiling (Qua) and a tier ceiling (Jie) from two dropdown lists. Every stone BagData
 * returns for that pair is listed and preselected, and clicking a cell toggles it. Four
 * LoopScrollCellList lists are fed by four cell classes, each holding a back-reference to the
 * window and calling its public SetQua, SetJie, AddEquip, RemoveEquip and IsChoose. The selection
 * lives in RolveEquipLs, keyed by idx. When View_RolveStoneOk fires, OnRefresh shows the prize
 * window, clears the selection and refills both lists.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Cell for the tier dropdown. Its data is the tier plus 98, as built by OnChooseJie, so tier 0
    /// arrives as 98, and both SetData and OnClick subtract 98 to get the tier back.
    /// </summary>
    public class StoneResloveChooseJieItem : LoopScrollCellItemDelegate
    {
        private MeridianRolveWindow view;
        private int type;
        private Image Bg;
        private Image icon;
        private Image select;
        Text name;
        private TextOutline TextOutline;
        ItemEntity Item;
        string ischoose = "frame_lzxt_fanhei.png";
        string nochoose = "frame_lzxt_fanbai.png";
        public StoneResloveChooseJieItem(MeridianRolveWindow view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            select = transform.Find("select").GetComponent<Image>();
            name = transform.Find("qua_level_txt").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            // A null data value leaves the cell's frame, label and type as they were.
            if (data != null)
            {
                type = (int)data;
               
                // Example: with view.Jie = 3, the cell holding 101 matches, so it loads the
                // nochoose frame, shows an orange label and turns on its select marker; every
                // other cell loads ischoose and hides the marker.
                if (view.Jie == type - 98)
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + nochoose, Bg);
                    name.text = "<color=#e98e5c>"+string.Format(Singleton<Lang>.Ins.Get("{0}阶"), (type-98))+ "</color>";
                    GameObjectUtil.SetActive(select, true);
                }
                else
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + ischoose, Bg);
                    name.text = "<color=#e1d9dd>" + string.Format(Singleton<Lang>.Ins.Get("{0}阶"), (type - 98)) + "</color>";
                    GameObjectUtil.SetActive(select, false);
                }
            }
        }
        private void OnClick()
        {
            // Passes the tier rather than the raw data, so SetJie compares and stores values in
            // the same range that DrawJie and the Jie setting use.
            view.SetJie(type - 98);
        }
    }
    /// <summary>
    /// Cell for the quality dropdown. Its data is a quality index from 0 to 6, exactly the list
    /// that OnChooseQua builds.
    /// </summary>
    public class StoneResloveChooseQuaItem : LoopScrollCellItemDelegate
    {
        private MeridianRolveWindow view;
        private int type;
        private Image Bg;
        private Image icon;
        private Image select;
        Text name;
        private TextOutline TextOutline;
        ItemEntity Item;
        public StoneResloveChooseQuaItem(MeridianRolveWindow view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            select = transform.Find("select").GetComponent<Image>();
            name = transform.Find("qua_level_txt").GetComponent<Text>();
            TextOutline = transform.Find("qua_level_txt").GetComponent<TextOutline>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                string path = null;
                string str = null;string hex = null;
                type = (int)data;
                // Each index picks a frame file, a localized label and an outline color hex. Only
                // indices 0 to 6 have a case.
                switch ((int)data)
                {
                    case 0:
                        path = "frame_lzxt_baip.png";
                        str = Singleton<Lang>.Ins.Get("白色");hex = "8c714f";
                      
                        break;
                    case 1:
                        path = "frame_lzxt_lvp.png";
                        str = Singleton<Lang>.Ins.Get("绿色");
                        hex = "648927";
                        break;
                    case 2:
                        path = "frame_lzxt_lanp.png";
                        str = Singleton<Lang>.Ins.Get("蓝色");
                        hex = "3d467b";
                        break;
                    case 3:
                        path = "frame_lzxt_zip.png";
                        str = Singleton<Lang>.Ins.Get("紫色");
                        hex = "473471";
                        break;
                    case 4:
                        path = "frame_lzxt_chengp.png";
                        str = Singleton<Lang>.Ins.Get("橙色");
                        hex = "aa5f1c";
                        break;
                    case 5:
                        path = "frame_lzxt_hongp.png";
                        str = Singleton<Lang>.Ins.Get("红色");
                        hex = "ad3822";
                        break;
                    case 6:
                        path = "frame_lzxt_jingp.png";
                        str = Singleton<Lang>.Ins.Get("金色");
                        hex = "e3d436";
                        break;



                }
                // The frame file is appended to the AtLoadAwakenEquip folder prefix, and the hex
                // string is turned into a Color for the label outline.
                view.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + path,Bg);
                name.text = str;
                TextOutline.ModifyOutlineColor(ColorUtil.HexToColor(hex));

                // The marker follows view.Qua. SetQua hides the list without redrawing it, so the
                // new marker appears when OnChooseQua rebuilds the list next time.
                GameObjectUtil.SetActive(select, view.Qua == (int)data);
            }
        }
        private void OnClick()
        {
            // type holds the same value as data, so the quality index goes to SetQua unchanged.
            view.SetQua(type);
        }
    }
    /// <summary>
    /// Cell in the selectable stone list. Its data is an ItemEntity, and it shows the item icon
    /// over a quality-based square frame.
    /// </summary>
    public class StoneResloveEquippropItem : LoopScrollCellItemDelegate
    {
        private MeridianRolveWindow view;
        private int id;
        private Image Bg;
        private Image icon;
        private Image select;
        Text Jie;
        Text Level;
        ItemEntity Item;
        public StoneResloveEquippropItem(MeridianRolveWindow view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            icon = transform.Find("rewardIcon").GetComponent<Image>();
            select = transform.Find("select").GetComponent<Image>();
            Jie = transform.Find("rewardNum").GetComponent<Text>();
            Level = transform.Find("level").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                Item = data as ItemEntity;
                view.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon,icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg((Item.itemBaseDB.quality)),Bg);
                
                 // Expects every listed item's itemBaseDB to be an ImmortalStoneDB, since the as
                 // cast is read for jieLevel right away.
                 Jie.text = Singleton<Lang>.Ins.Get("{0}阶", (Item.itemBaseDB as ImmortalStoneDB).jieLevel);
                // Shows "+N" only for a positive QhLevel: QhLevel 2 gives "+2", while 0 gives an
                // empty label.
                Level.text = Item.ImmortalStoneProto.QhLevel > 0 ? string.Format("+{0}", Item.ImmortalStoneProto.QhLevel) : "";
                // The marker shows whether this entry's idx is a key in the window's selection
                // map, so selection follows idx, not itemId.
                GameObjectUtil.SetActive(select, view.IsChoose(Item.idx));
            }
        }
        private void OnClick()
        {
            // Toggles membership: a selected entry is removed, otherwise it is added. Both window
            // calls redraw all cells and the reward preview, which is how this cell's own marker
            // gets updated.
            if (view.IsChoose(Item.idx))
            {
                view.RemoveEquip(Item.idx);
            }
            else
            {
                view.AddEquip(Item);
            }
        }
    }
    /// <summary>
    /// Read-only cell in the reward preview. Its data is an ItemEntity from GetEquipResloveReward,
    /// shown with its icon, its quality frame and "x" followed by its count (for example "x12").
    /// </summary>
    public class StoneResloveEquipRewardItem : LoopScrollCellItemDelegate
    {
        private MeridianRolveWindow view;
        private int id;
        private Image Bg;
        private Image icon;
        Text Jie;
        ItemEntity Item;
        public StoneResloveEquipRewardItem(MeridianRolveWindow view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            icon = transform.Find("rewardIcon").GetComponent<Image>();
            Jie = transform.Find("rewardNum").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                Item = data as ItemEntity;
                view.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon, icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg((Item.itemBaseDB.quality)), Bg);

                Jie.text = "x"+Item.count+"";
            }
        }
        private void OnClick()
        {
            // Opens the common item popup for itemId and leaves the selection untouched.
            TipsUtils.OpenCommonItemPop(Item.itemId);
        }
    }
    public class MeridianRolveWindow : DoWindow
    {
        private AwakenEquipRolveComponent component;
        private LoopScrollCellList Rewards;//奖励
        private LoopScrollCellList equips;//装备

        LoopScrollCellList QuaList;
        LoopScrollCellList JieList; 
        public MeridianRolveWindow() {

            // Loads the AwakenEquip prefab, whose hierarchy AwakenEquipRolveComponent binds into
            // fields in OnInited.
            LoadViewPrefab("AwakenEquip/AwakenEquipRolve.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The window's whole RectTransform is registered as the MainArea.
            areas.Add(AreaType.MainArea, RectTransform);
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Each SwitchView reloads Qua and Jie from SettingData and repopulates both lists, so
            // the window reopens with the last chosen filters and a fresh full selection.
            Init();
          
        }
        protected override void OnInited()
        {
            base.OnInited();

            // Controls are bound once here. Each list's delegate creates one cell-logic object per
            // cell and hands it this window, so clicks call back into it.
            component = new AwakenEquipRolveComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
          
            component.getBtn.OnClickEvent = OnForgeEquip;
            component.qua.OnClickEvent = OnChooseQua;
            component.jie.OnClickEvent = OnChooseJie;
            // clickclose is shown whenever a dropdown opens, and clicking it hides both dropdowns
            // and itself.
            component.clickclose.OnClickEvent = OnClickQUAJIE;
            equips = component.firstPassList.GetComponent<LoopScrollCellList>();
            equips.SetItemLogicDelegate(() =>
            {
                return new StoneResloveEquippropItem(this);
            });

            Rewards = component.passList.GetComponent<LoopScrollCellList>();
            Rewards.SetItemLogicDelegate(() =>
            {
                return new StoneResloveEquipRewardItem(this);
            });

            QuaList= component.quaList.GetComponent<LoopScrollCellList>();
            QuaList.SetItemLogicDelegate(() =>
            {
                return new StoneResloveChooseQuaItem(this);
            });

            JieList =component.jieList.GetComponent<LoopScrollCellList>();
            JieList.SetItemLogicDelegate(() =>
            {
                return new StoneResloveChooseJieItem(this);
            });
        }

        protected override void DoClose()
        {
            base.DoClose();
            
        }

        protected override void OnShow()
        {
            
            base.OnShow();
            
        }

        protected override void OnHide()
        {
            
            base.OnHide();
            // Clearing RolveEquipLs here lets the next SwitchView start from an empty map, because
            // RefreshEquips adds every listed stone with Dictionary.Add, which throws on a key
            // that is already present.
            Rewards.Clear(true);
            equips.Clear(true);
            RolveEquipLs.Clear();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("分解装备");
            component.fJName.text = Singleton<Lang>.Ins.Get("分解收益");
            component.getTxt.text = Singleton<Lang>.Ins.Get("分解");
            component.qua_txt.text = Singleton<Lang>.Ins.Get("品质及以下");
            component.jie_txt.text = Singleton<Lang>.Ins.Get("及以下");
            
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // OnRefresh runs whenever View_RolveStoneOk fires while the window is registered, and
            // OnUnRegister removes the same handler.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_RolveStoneOk, OnRefresh, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_RolveStoneOk, OnRefresh);
        }
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }
        private void OnForgeEquip()
        {
            List<int> ids = new List<int> ();
            // With nothing selected, a tip is shown and no request is sent.
            if (RolveEquipLs.Count==0) {

                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有选择要分解的仙石"));
                return;
            }
            // Only the idx values are sent; these are also the map's keys. Example: selecting
            // entries with idx 5 and 9 sends both values, in the dictionary's enumeration order.
            foreach (var item in RolveEquipLs)
            {
                ids.Add(item.Value.idx);
            }
            // The window is not changed here; the lists change only once View_RolveStoneOk arrives
            // and OnRefresh runs.
            BaseRequester<ImmortalStoneRequester>.Ins.Rolve(ids);
            
        }
        void OnRefresh()
        {
            // The rewards are recomputed from the selection before it is cleared, so the prize
            // window lists what the selected stones yield. This matches the sent request only if
            // the selection was not edited in between.
            List<ItemEntity> list = RolveEquipLs.Values.ToList();
           
            List<ItemEntity > rolves = ManagedSingleton<ImmortalStoneData>.Ins.GetEquipResloveReward(list);
            List<CommonItemData> commonItemDatas = new List<CommonItemData>();
            foreach (var item in rolves)
            {
               // Each reward ItemEntity becomes a CommonItemData built from its itemId and count.
               CommonItemData commonItemData = new CommonItemData(item.itemId,item.count);
                commonItemDatas.Add(commonItemData);
            }
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, commonItemDatas);
            // The map must be cleared before RefreshEquips, which re-adds every listed stone with
            // Dictionary.Add and would throw on any leftover key.
            RolveEquipLs.Clear();
            RefreshEquips();
            RefreshRewards();

        }
        void RefreshEquips()
        {
            // Every stone BagData returns for the current Qua and Jie is added to the selection,
            // so a refreshed list starts fully selected. For example, four matching stones give
            // four marked cells and a preview covering all four.
            List<ItemEntity> list= ManagedSingleton<BagData>.Ins.GetBagStoneByQuaAndJie(Qua, Jie);

            
            foreach (var item in list)
            {
                RolveEquipLs.Add(item.idx, item);
            }
            equips.SetDataList(list);
        }

        void RefreshRewards()
        {
            // The preview is derived from the whole selection each time, and an empty selection
            // passes an empty list.
            List<ItemEntity> list = RolveEquipLs.Values.ToList();
            List<ItemEntity> rolves= ManagedSingleton<ImmortalStoneData>.Ins.GetEquipResloveReward(list);
            Rewards.SetDataList(rolves);
        }
        /// <summary>
        /// These are the current filter values, read by the cells. Qua is a quality index from 0 to
        /// 6. Jie is a tier from 0 up to the intValue of SundryClientDB record 97.
        /// </summary>
        public int Qua;
        public int Jie;
        void Init()
        {
            // Loads the persisted filters; SetQua and SetJie write them back through
            // SettingData.Set.
            Qua= ManagedSingleton<SettingData>.Ins.GetInt(SettingType.RolseStoneQua);
            Jie= ManagedSingleton<SettingData>.Ins.GetInt(SettingType.RolseStoneJie);
            DrawQua();
            DrawJie();
            GameObjectUtil.SetActive(component.clickclose, false);
            RefreshEquips();
            RefreshRewards();
        }
        void DrawQua()
        {
            // Writes the button label in a color chosen by the quality index. A value outside 0 to
            // 6 leaves the previous text in place.
            switch (Qua)
            {
                case 0:
                    component.qua_level_txt.text = "<color=#a89884>"+Singleton<Lang>.Ins.Get("白品")+"</color>";
                    break;
                case 1:
                    component.qua_level_txt.text = "<color=#0cb60c>" + Singleton<Lang>.Ins.Get("绿品") + "</color>";
                    break;
                case 2:
                    component.qua_level_txt.text = "<color=#629bec>" + Singleton<Lang>.Ins.Get("蓝品") + "</color>";
                    break;
                case 3:
                    component.qua_level_txt.text = "<color=#be65f1>" + Singleton<Lang>.Ins.Get("紫品") + "</color>";
                    break;
                case 4:
                    component.qua_level_txt.text = "<color=#f27e31>" + Singleton<Lang>.Ins.Get("橙品") + "</color>";
                    break;
                case 5:
                    component.qua_level_txt.text = "<color=#f14b2c>" + Singleton<Lang>.Ins.Get("红品") + "</color>";
                    break;
                case 6:
                    component.qua_level_txt.text = "<color=#f6c327>" + Singleton<Lang>.Ins.Get("金品") + "</color>";
                    break;
            }
            // Drawing also collapses the quality dropdown, so SetQua and Init leave it closed.
            GameObjectUtil.SetActive(component.quaList, false);
        }
        void DrawJie()
        {
            component.JieQua_level_txtT.text = string.Format(Singleton<Lang>.Ins.Get("{0}阶"), Jie);
            GameObjectUtil.SetActive(component.jieList, false);
        }
        void OnChooseQua()
        {
            // Acts as a toggle, so a second press closes the open list. Opening one dropdown hides
            // the other and shows the clickclose overlay.
            if (component.quaList.gameObject.activeSelf)
            {
                GameObjectUtil.SetActive(component.quaList, false);
                return;
            }
            
            GameObjectUtil.SetActive(component.jieList, false);
            GameObjectUtil.SetActive(component.quaList, true);
            GameObjectUtil.SetActive(component.clickclose, true);
            // These seven indices match the cases handled in StoneResloveChooseQuaItem and
            // DrawQua.
            List<int> quanumlist = new List<int>() { 0,1,2,3,4,5,6 };
            QuaList.SetDataList(quanumlist);
        }
          void OnChooseJie()
        {
            if (component.jieList.gameObject.activeSelf)
            {
                GameObjectUtil.SetActive(component.jieList, false);
                return;
            }
            GameObjectUtil.SetActive(component.quaList, false);
            GameObjectUtil.SetActive(component.jieList, true);
            GameObjectUtil.SetActive(component.clickclose, true);
            // Tier options run from 0 to intValue inclusive. For example, intValue 5 yields data
            // 98 to 103, which is six cells.
            var sundryDB = DB.Get<SundryClientDB>(97);
            List<int> jienumlist = new List<int>();
            for (int i = 0; i <= sundryDB.intValue; i++)
            {
                jienumlist.Add(i+98);
            }
            JieList.SetDataList(jienumlist);
            // Scrolls so the current tier's cell is aligned to the top; with Jie 2, the value 100
            // sits at index 2.
            int indx = jienumlist.IndexOf(Jie+98);
            JieList.MoveToCell(indx, Alignment.Top);
        }
        /// <summary>
        /// Always hides the dropdown and the overlay. Only a changed level persists the setting,
        /// redraws the label and rebuilds the selection and both lists.
        /// </summary>
        public void SetQua(int level)
        {
            GameObjectUtil.SetActive(component.quaList, false);
            GameObjectUtil.SetActive(component.clickclose, false);
            if (Qua == level)
            {
                return;
            }
            Qua = level;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.RolseStoneQua, Qua,true);
            DrawQua();
            // The selection is not kept across a filter change; it is reset to the full result for
            // the new filter.
            RolveEquipLs.Clear();
            RefreshEquips();
            RefreshRewards();
            
        }
         public void SetJie(int level)
        {
            GameObjectUtil.SetActive(component.jieList, false);
            GameObjectUtil.SetActive(component.clickclose, false);
            if (Jie== level)
            {
                return;
            }
            Jie = level;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.RolseStoneJie, Jie,true);
            DrawJie();
            RolveEquipLs.Clear();
            RefreshEquips();
            RefreshRewards();

        }
        public void AddEquip(ItemEntity item)
        {
            // Dictionary.Add is used because the cell calls this only when IsChoose returned
            // false, so the key is absent.
            RolveEquipLs.Add(item.idx, item);
            // RefreshAllItem redraws the cells so each marker reflects the changed map.
            equips.RefreshAllItem();
            RefreshRewards();
        }
        public void RemoveEquip(int itemID)
        {
            // Dictionary.Remove returns false for a missing key instead of throwing.
            RolveEquipLs.Remove(itemID);
            equips.RefreshAllItem();
            RefreshRewards();
        }
       
        /// <summary>
        /// Holds the selected stones keyed by ItemEntity.idx, and is the single source for the cell
        /// markers, the reward preview and the ids sent in the request.
        /// </summary>
        System.Collections.Generic.Dictionary<int, ItemEntity> RolveEquipLs = new System.Collections.Generic.Dictionary<int, ItemEntity>() ;
       public bool IsChoose(int idx)
        {
           return RolveEquipLs.ContainsKey(idx);
        }
        /// <summary>
        /// Overlay click handler: it closes both dropdowns and hides the overlay itself without
        /// changing Qua, Jie or the selection.
        /// </summary>
        public void OnClickQUAJIE() {
            GameObjectUtil.SetActive(component.quaList, false);
            GameObjectUtil.SetActive(component.jieList, false);
            GameObjectUtil.SetActive(component.clickclose, false);
        }
    }
}
