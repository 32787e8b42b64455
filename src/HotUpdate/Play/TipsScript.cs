/*
 * Fills the item comparison tooltip for several kinds of bag items, with one wrapper class for
 * each kind that binds a UI component and loads its icons, names and attribute rows.
 * TipsContentItem reads the item id from the ContrastTipsWindows, looks up its item type and
 * builds the matching wrapper on the "TIps" child. For most types it also builds a second wrapper
 * on the optional "oldTIps" child, for the equipped or owned side. Attribute rows are pooled: they
 * are created by instantiating a template only when the list is shorter than needed, and reused on
 * later refreshes. TipsContentItem.clear destroys or clears the pooled objects of the wrappers it
 * tracks and drops its references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using AOT;
using UnityEngine.Events;
namespace HotUpdate.Play
{
    /// <summary>
    /// Shows the tip for a frame-type decoration or a title, both fed from an item id. Each refresh
    /// first hides the quality image and the title icon, then turns on the one that the chosen
    /// branch uses.
    /// </summary>
    public class headTipItem
    {
        HeadTIpsComponent component;
        DecorationInfo info;
        RoleTitleItemPackChildItem title;
        AddFrameItemDB itemDB;
        AddtitleitemDB TitleDB;
        /// <summary>
        /// Fixed number of attribute text slots in the prefab; InitCom adds exactly this many Text
        /// references, and both refresh loops index the list up to this count.
        /// </summary>
        private const int MAX_ATTRIBUTE_COUNT = 3;
        List<Text>   attTxtList;
        ContrastTipsWindows win;
        /// <summary>
        /// The component must exist before InitCom runs, because InitCom reads its text fields.
        /// </summary>
        public headTipItem(Transform transform,ContrastTipsWindows view)
        {
            component = new HeadTIpsComponent(transform);
            win = view;
            InitCom();
        }
        /// <summary>
        /// The item type comes from win.itemId, not from data; data only supplies the row id for
        /// the chosen DB table.
        /// </summary>
        public void SetData(object data)
        {
            // Both optional images are hidden before the null check, so a null call leaves the
            // panel without either image.
            GameObjectUtil.SetActive(component.quaImg, false);
            GameObjectUtil.SetActive(component.titleIcon, false);
            if (data == null) return;
            var itemBaseDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(win.itemId);
            // data is unboxed as int, so it must hold a boxed int; TipsContentItem passes item.id
            // here.
            var id = (int)data;

            // Any item type other than AddTitleItem is read as a frame item, so the frame path is
            // the default.
            if (itemBaseDb.itemType != ItemType.AddTitleItem)
            {
                itemDB = DB.Get<AddFrameItemDB>(id);
                // The frame row's type is shifted by one to form the DecorationType; for example a
                // stored type 0 is looked up as DecorationType value 1.
                info = ManagedSingleton<PhotoFrameData>.Ins.GetInfoByAddFramId((DecorationType)(itemDB.type + 1), id);
                RefreshCom();
            }
            else
            {
                TitleDB = DB.Get<AddtitleitemDB>(id);
                title = ManagedSingleton<RoleTitleData>.Ins.GetTitleData(TitleDB.titleId);
                RefreshTitle();
            }
        }
        /// <summary>
        /// Only empties the list of Text references; the Text objects belong to the prefab and are
        /// not destroyed.
        /// </summary>
        public void Clear()
        {
            attTxtList.Clear();
        }
        /// <summary>
        /// Binds the three attribute Text fields in slot order and sets the three identical
        /// localized headers once, since they do not change between refreshes.
        /// </summary>
        void InitCom()
        {
            attTxtList = new List<Text>(MAX_ATTRIBUTE_COUNT);
            attTxtList.Add(component.att_Txt1);
            attTxtList.Add(component.att_Txt2);
            attTxtList.Add(component.att_Txt3);
            component.hold_Txt1.text = Lang.Ins.Get("拥有效果");
            component.hold_Txt2.text = Lang.Ins.Get("拥有效果");
            component.hold_Txt3.text = Lang.Ins.Get("拥有效果");
        }
        /// <summary>
        /// Loads the icon and square quality frame from the decoration's item base row, then fills
        /// the attribute slots for the decoration's current Level.
        /// </summary>
        private void RefreshCom()
        {
            GameObjectUtil.SetActive(component.quaImg, true);
            ItemBaseDB itembase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.db.itemId);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itembase.icon, component.icon);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itembase.quality), component.quaImg);
            List<string> strarr = info.GetAttStr(info.Level);
            // Fills slots in order and pads the rest with a localized placeholder; with 2
            // attribute strings, slots 0 and 1 get them and slot 2 gets the placeholder, and any
            // strings past the third are not shown.
            for (int i = 0; i < MAX_ATTRIBUTE_COUNT; i++)
            {
                if (i < strarr.Count) attTxtList[i].text = strarr[i];
                else attTxtList[i].text = Lang.Ins.Get("无");
            }
            component.nameTxt.text = Lang.Ins.DBGet(info.db.name);
            var type = string.Empty;
            // Decoration types not listed here leave type empty, so the type label is still
            // formatted, with an empty argument.
            switch (info.type)
            {
                case DecorationType.Bubble:
                    type = Lang.Ins.Get("气泡");
                    break;
                case DecorationType.Photo:
                    type = Lang.Ins.Get("相框");
                    break;
                case DecorationType.Head:
                    type = Lang.Ins.Get("头像");
                    break;
                default:
                    break;
            }
            component.typeTxt.text = Lang.Ins.Get("类型：{0}",type);
        }

        /// <summary>
        /// Shows a title: its icon, its colored name text with an outline color parsed from the
        /// row's hex string, and its attributes.
        /// </summary>
        private void RefreshTitle()
        {
            GameObjectUtil.SetActive(component.titleIcon, true);
            win.LoadTex2d(UIAssetDefine.AtLoadTitle + title.db.icon, component.titleIcon);
            component.title_Txt.text = Lang.Ins.DBGet(title.db.colorname);
            component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(title.db.OutLineColor));
            List<string> strarr = null;
            // A nonzero limitType takes attributes straight from the title row; zero takes them
            // from the title's level row at level 1.
            if (title.db.limitType != 0)
            {
                strarr = ManagedSingleton<RoleTitleData>.Ins.GetAttStr(title.db.ATTR_AttributeStruct);

            }
            else
            {
                TitleLevelDB levelDB = ManagedSingleton<RoleTitleData>.Ins.GetLevelDB(title.db.id, 1);
                strarr = ManagedSingleton<RoleTitleData>.Ins.GetAttStr(levelDB.ATTR_AttributeStruct);
            }

            // Same slot padding as RefreshCom: the first three strings are shown and missing slots
            // get the placeholder.
            for (int i = 0; i < MAX_ATTRIBUTE_COUNT; i++)
            {
                if (i < strarr.Count) attTxtList[i].text = strarr[i];
                else attTxtList[i].text = Lang.Ins.Get("无");
            }
            // Name and type text both start with three spaces, unlike the frame branch.
            component.nameTxt.text = "   " + Lang.Ins.DBGet(title.db.name);
            var type = "   " + Lang.Ins.Get("装饰：称号");
            component.typeTxt.text = type;
        }
    }

    /// <summary>
    /// Shows a magic weapon tip built from a magic weapon item id, with basic and passive attribute
    /// rows laid out in two columns each.
    /// </summary>
    public class MagicWeaponTipItem
    {
        MagicWeaponTipsComponent component;
        ContrastTipsWindows view;
        MagicWeaponInfo info;
        List<AttrInfoItem> basicAttrItems;
        List<AttrInfoItem> passiveAttrItems;
        private const int Left_Attr_Count = 2;

        public MagicWeaponTipItem(Transform transform, ContrastTipsWindows view)
        {
            component = new MagicWeaponTipsComponent(transform);
            this.view = view;
            InitCom();
        }
        /// <summary>
        /// The item row gives magicWeaponId; a new MagicWeaponInfo is built from it and its Db is
        /// set from that id before UpdateDB is called. Background, header and attributes are then
        /// loaded in that order.
        /// </summary>
        public void SetData(object data)
        {
            if (data == null) return;
            var id = (int)data;
            var item = DB.Get<MagicWeaponItmeDB>(id);
            info = new MagicWeaponInfo(item.magicWeaponId);
            info.Db = DB.Get<MagicWeaponDB>(info.Id);
            info.UpdateDB();
            GameObjectUtil.SetActive(component.mTransform, true);
            LoadBgImg();
            LoadItem();
                LoadAttrEffect();
        }
        /// <summary>
        /// Destroys the GameObjects of every pooled basic and passive attribute row, then empties
        /// both pools so the next SetData instantiates fresh rows.
        /// </summary>
        public void Clear()
        {
            for(int i = 0; i < basicAttrItems.Count; i++)
            {
                UnityEngine.Object.Destroy(basicAttrItems[i]._transform.gameObject);
            }
            for(int i = 0; i < passiveAttrItems.Count; i++)
            {
                UnityEngine.Object.Destroy(passiveAttrItems[i]._transform.gameObject);
            }
            basicAttrItems.Clear();
            passiveAttrItems.Clear();
        }
        /// <summary>
        /// Sets the two section headers once and creates the empty pools that LoadAttrEffect fills.
        /// </summary>
        void InitCom()
        {
            component.basic_attr_title_txt.text = Lang.Ins.Get("基础属性");
            component.passive_attr_title_txt.text = Lang.Ins.Get("被动效果");

            basicAttrItems = new List<AttrInfoItem>();
            passiveAttrItems = new List<AttrInfoItem>();
        }

        /// <summary>
        /// Qualities 0 through 9 each map to a background file in the tips atlas; any other quality
        /// leaves path null, and the concatenation then yields only the folder prefix.
        /// </summary>
        private void LoadBgImg()
        {
            string path = null;
            switch(info.Db.quality)
            {
                case 0:
                    path = "framebg_tips_bai.png";
                    break;
                case 1:
                    path = "framebg_tips_lv.png";
                    break;
                case 2:
                    path = "framebg_tips_lan.png";
                    break;
                case 3:
                    path = "framebg_tips_zi.png";
                    break;
                case 4:
                    path = "framebg_tips_cheng.png";
                    break;
                case 5:
                    path = "framebg_tips_hong.png";
                    break;
                case 6:
                    path = "framebg_tips_jing.png";
                    break;
                case 7:
                    path = "framebg_tips_qing.png";
                    break;
                case 8:
                    path = "framebg_tips_feng.png";
                    break;
                case 9:
                    path = "framebg_tips_cai.png";
                    break;
            }
            view.LoadTex2d(UIAssetDefine.AtLoadTips + path, component.mTransform.GetComponent<Image>());
        }
        /// <summary>
        /// The icon comes from the magic weapon item row named by info.Db.magicWeaponItemID; the
        /// hexagon quality frame, name color and name come from info.Db.
        /// </summary>
        private void LoadItem()
        {
            var db = DB.Get<MagicWeaponItmeDB>(info.Db.magicWeaponItemID);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg(info.Db.quality), component.qua_img);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.icon_img);
            component.resonance_txt.text = info.ResonanceLevel.ToString();
            component.star_txt.text = info.StarLevel.ToString();
            component.name_txt.text = Lang.Ins.DBGet(info.Db.name);
            component.name_txt.color = ColorUtil.HexToColor(UIConfigure.GetQualityColor(info.Db.quality));
            component.type_txt.text = view.GetTypeString(ItemType.MagicWeapon);
        }
        /// <summary>
        /// Basic attributes first, then passive ones, each reusing its own pool; the index restarts
        /// at 0 for the second pass.
        /// </summary>
        private void LoadAttrEffect()
        {
            var basicAttrs = info.GetBasicAttr();
            int index = 0;
            foreach (var item in basicAttrs)
            {
                // A row is instantiated only when the pool has fewer entries than index + 1, so
                // rows made on earlier calls are reused.
                if (basicAttrItems.Count < index + 1)
                {
                    var go = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    basicAttrItems.Add(new AttrInfoItem(go.transform));
                }
                basicAttrItems[index].SetActive(true);
                // Rows alternate columns by index: with 5 attributes, rows 0, 2 and 4 go to
                // fightAttr and rows 1 and 3 go to growthAttr.
                if(index % 2 == 0)
                {
                    basicAttrItems[index].SetParent(component.fightAttr.transform);
                }
                else
                {
                    basicAttrItems[index].SetParent(component.growthAttr.transform);
                }
                basicAttrItems[index].SetData(item.Key, item.Value);
                index++;
            }
            // Resets the row index so passive rows start at slot 0 of their own pool.
            index = 0;
            var passiveAttrs = info.GetPassiveAttr();
            foreach (var item in passiveAttrs)
            {
                if (passiveAttrItems.Count < index + 1)
                {
                    var go = UnityEngine.Object.Instantiate(component.attrItem, component.passive_attr_groupFightAttr.transform);
                    passiveAttrItems.Add(new AttrInfoItem(go.transform));
                }
                passiveAttrItems[index].SetActive(true);
                // Passive rows use the same even/odd column split, into the passive group's two
                // containers.
                if (index % 2 == 0)
                {
                    passiveAttrItems[index].SetParent(component.passive_attr_groupFightAttr.transform);
                }
                else
                {
                    passiveAttrItems[index].SetParent(component.passive_attr_groupGrowthAttr.transform);
                }
                passiveAttrItems[index].SetData(item.Key, item.Value);
                index++;
            }
        }
    }
    /// <summary>
    /// Shows a pet tip in one of two modes: SetData shows the pet from win.nowPetinfo, and
    /// SetGetData shows win.oldPetinfo with the "already deployed" marker.
    /// </summary>
    public class petTipItem
    {
        Transform transform;
        PetTIpsComponent component;
        ContrastTipsWindows win;
        PetInfo pet;
        /// <summary>
        /// Pool of attribute rows, reused across refreshes; RefreshAttrGroup hides all of them
        /// before showing the ones it needs.
        /// </summary>
        private List<AttrInfoItem> attrItems = new List<AttrInfoItem>();
        /// <summary>
        /// The parameterless constructor leaves component and transform unset, so SetData or
        /// SetGetData would fail on an instance built this way.
        /// </summary>
        public petTipItem()
        {

        }
        public petTipItem(Transform transform)
        {
            component = new PetTIpsComponent(transform);
            InitCom(transform);
        }
        void InitCom(Transform transform)
        {
            this.transform = transform;
            component.getUp_txt.text = Lang.Ins.Get("已上阵");
            component.fightTxt.text = Lang.Ins.Get("上阵效果");
            component.growthTxt.text = Lang.Ins.Get("拥有效果");
        }
        /// <summary>
        /// Builds a new PetInfo from the current pet's DB row with 1 as the second argument, shows
        /// the up icon and hides the deployed marker, then refreshes the header, attributes and
        /// bonus label.
        /// </summary>
        public void SetData(ContrastTipsWindows win)
        {
            this.win = win;
            var NowDb = win.nowPetinfo.DB;
            pet = new PetInfo(NowDb, 1);
            GameObjectUtil.SetActive(component.getUp, false);
            GameObjectUtil.SetActive(component.upIcon, true);
            LoadBgImg();
            RefreshTop();
            RefreshAttrGroup();
            component.addName_Txt.text = Lang.Ins.Get("预计战力加成");
            SetAdd();
        }
        /// <summary>
        /// A null oldPetinfo hides the whole panel and returns before any loading; otherwise the
        /// panel is shown with the deployed marker instead of the up icon.
        /// </summary>
        public void SetGetData(ContrastTipsWindows win)
        {
            this.win = win;
            pet = win.oldPetinfo;
            if (pet == null)
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.upIcon, false);
            GameObjectUtil.SetActive(component.getUp, true);
            LoadBgImg();
            RefreshTop();
            RefreshAttrGroup();
            component.addName_Txt.text = Lang.Ins.Get("战力加成");
            SetAdd();
        }
        /// <summary>
        /// Always hides the bonus object, so the text set just before it is not visible.
        /// </summary>
        private void SetAdd()
        {
            GameObjectUtil.SetActive(component.add.gameObject,false);
        }
        private void RefreshTop()
        {
            PetInfo();
            component.name_Txt.text = "<color=#" + UIConfigure.GetQualityColor(pet.DB.quality) + ">" + Lang.Ins.DBGet(pet.DB.name) + "</color>";
            component.type_Txt.text = win.GetTypeString(ItemType.PetItem);
        }
        /// <summary>
        /// Loads the quality frame, pet icon and race icon, and writes the tier and level texts.
        /// </summary>
        private void PetInfo()
        {
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(pet.DB.quality), component.itemBg_Ima);
            win.LoadTex2d(UIAssetDefine.AtLoadPet + pet.DB.icon, component.itemIcon_ima);
            // The race row id is the pet's type plus one; type 0 reads RaceDB row 1.
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + DB.Get<RaceDB>(pet.DB.type + 1).icon, component.wuxing_Img);
            component.qua_Txt.text = UIConfigure.NumToSprite(pet.DB.jieLevel, pet.DB.quality);
            // A level of 0 is shown as 1, so the label never reads 0.
            component.pro_Txt.text = string.Format("{0}", pet.Level == 0 ? 1 : pet.Level);
        }
        /// <summary>
        /// Same quality-to-background mapping as the magic weapon tip, keyed on the pet's quality.
        /// </summary>
        private void LoadBgImg()
        {
            string path = null;
            switch (pet.DB.quality)
            {
                case 0:
                    path = "framebg_tips_bai.png";
                    break;
                case 1:
                    path = "framebg_tips_lv.png";
                    break;
                case 2:
                    path = "framebg_tips_lan.png";
                    break;
                case 3:
                    path = "framebg_tips_zi.png";
                    break;
                case 4:
                    path = "framebg_tips_cheng.png";
                    break;
                case 5:
                    path = "framebg_tips_hong.png";
                    break;
                case 6:
                    path = "framebg_tips_jing.png";
                    break;
                case 7:
                    path = "framebg_tips_qing.png";
                    break;
                case 8:
                    path = "framebg_tips_feng.png";
                    break;
                case 9:
                    path = "framebg_tips_cai.png";
                    break;
            }
            win.LoadTex2d(UIAssetDefine.AtLoadTips + path, component.mTransform.GetComponent<Image>());
        }
        /// <summary>
        /// The skill and both stat rows are computed for TempLevel, so an inactive pet is shown at
        /// level 1 whatever its stored Level.
        /// </summary>
        private void RefreshAttrGroup()
        {
            foreach (var item in attrItems)
            {
                item.SetActive(false);
            }
            var TempLevel = pet.IsActive ? pet.Level : 1;
            var skillId = ManagedSingleton<PetAbsData>.Ins.GetSkill(pet.DB.id, TempLevel);
            var db = DB.Get<PetSkillDB>(skillId);
            var temppetdb = DB.Get<PetDB>(pet.DB.id);    
            component.skillDes_Txt.text = Lang.Ins.DBGet(db.upSkillDesc, db.describeParam);
            int index = 0;
            // The break stops the loop at the first entry whose key is 0 or more, so at most one
            // fight attribute is shown.
            foreach (var item in pet.DB.FIGHT_INIT_AttributeStruct1)
            {
                if (item.Key >=0)
                {
                    if (attrItems.Count < index + 1)
                    {
                        var go = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                        attrItems.Add(new AttrInfoItem(go.transform));
                    }
                    // Value is the initial value plus the per-level gain for each level past 1;
                    // with an initial 100, a gain of 20 and TempLevel 5 this gives 100 + 4 × 20 =
                    // 180. The sum is done in int before it is wrapped in BigInt.
                    int value = item.Value + (TempLevel - 1) * temppetdb.FIGHT_AttributeStruct1[item.Key];
                    attrItems[index].SetParent(component.fightAttr.transform);
                    attrItems[index].SetActive(true);
                    attrItems[index].SetData(item.Key, new BigInt(value));
                    index++;

                    break;
                }
            }
            // Growth values come from the PetDB row fetched by id, while the fight loop above
            // reads pet.DB; this loop also shows at most one entry.
            foreach(var itme1 in temppetdb.GROWTH_INIT_AttributeStruct1)
            {
                if (itme1.Key >=0)
                {
                    if (attrItems.Count < index + 1)
                    {
                        // New rows are instantiated under fightAttr and then moved to growthAttr
                        // by SetParent.
                        var go = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                        attrItems.Add(new AttrInfoItem(go.transform));
                    }
                    int value = itme1.Value + (TempLevel - 1) * temppetdb.GROWTH_AttributeStruct1[itme1.Key];
                    attrItems[index].SetParent(component.growthAttr.transform);
                    attrItems[index].SetActive(true);
                    attrItems[index].SetData(itme1.Key, new BigInt(value));
                    index++;
                    break;
                }
            }
            win.LoadTex2d(UIAssetDefine.AtLoadSkill + db.showHalfSkillName, component.skillIcon_Img);
            // Uses the stored Level, not TempLevel, with 0 shown as 1.
            component.skillLvTxt.text = (pet.Level == 0 ? 1 : pet.Level).ToString();
        }
        /// <summary>
        /// Destroys the GameObject of each non-null pooled row; the list itself is left as it is.
        /// </summary>
        public void clear()
        {
            for (int i = 0; i < attrItems.Count; i++)
            {
                if (attrItems[i] != null)
                {
                    UnityEngine.Object.Destroy(attrItems[i]._transform.gameObject);
                }
            }
        }

    }
    /// <summary>
    /// Picks and drives the tip wrappers for one item, using the "TIps" child for the current side
    /// and the "oldTIps" child, when present, for the owned or equipped side.
    /// </summary>
    public class TipsContentItem
    {   
        Transform transform;
        Transform NowItem;
        Transform oldItem;
        ContrastTipsWindows win;
        actorTipItem actoritem;
        actorTipItem oldactoritem;
        petTipItem petitem;
        petTipItem oldpetitem;
        cardTipItem carditem;
        cardTipItem oldcarditem;
        weaponTipItem weaponitem;
        weaponTipItem oldweaponitem;
        headTipItem headItem;
        WeaponSpiritTipItem weaponSpiritItem;
        WeaponSpiritTipItem oldWeaponSpiritItem;
        MagicWeaponTipItem magicWeaponItem;
        public TipsContentItem()
        {

        }
        public TipsContentItem(Transform transform)
        {
            InitCom(transform);
        }
        /// <summary>
        /// "TIps" must exist under the given transform; "oldTIps" may be absent, in which case
        /// oldItem stays null.
        /// </summary>
        void InitCom(Transform transform)
        {
            this.transform = transform;
            NowItem = transform.Find("TIps").transform;
            var _oldItem = transform.Find("oldTIps");
            oldItem = _oldItem != null ? _oldItem.transform : null;
        }
        /// <summary>
        /// Each call builds new wrapper objects; clear() is what releases the pooled objects of the
        /// previous ones. An item id with no base row shows nothing.
        /// </summary>
        public void SetData(ContrastTipsWindows win)
        {
            this.win = win;
            var item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(win.itemId);
          
            if (item != null)
            {

                // Paired types build a current wrapper filled by SetData and an old wrapper filled
                // by SetGetData, both reading from the same window.
                switch (item.itemType)
                {
                    case ItemType.AddActorItem:
                        actoritem = new actorTipItem(NowItem);
                        oldactoritem = new actorTipItem(oldItem);
                        actoritem.SetData(win);
                        oldactoritem.SetGetData(win);
                        break;
                    case ItemType.PetItem:
                        petitem = new petTipItem(NowItem);
                        oldpetitem = new petTipItem(oldItem);
                        petitem.SetData(win);
                        oldpetitem.SetGetData(win);
                        break;
                    case ItemType.Card:
                        carditem = new cardTipItem(NowItem);
                        oldcarditem = new cardTipItem(oldItem);
                        carditem.SetData(win);
                        oldcarditem.SetGetData(win);
                        break;
                    case ItemType.AddEquipItem:
                        weaponitem = new weaponTipItem(NowItem);
                        oldweaponitem = new weaponTipItem(oldItem);
                        weaponitem.SetData(win);
                        oldweaponitem.SetGetData(win);
                        break;
                    // Frame and title items share headTipItem, which chooses its frame or title
                    // branch from the item type on its own.
                    case ItemType.AddFrameItem:
                        headItem = new headTipItem(NowItem,win);
                        headItem.SetData(item.id);
                        break;
                    case ItemType.AddTitleItem:
                        headItem = new headTipItem(NowItem, win);
                        headItem.SetData(item.id);
                        break;
                    case ItemType.WeaponSpirit:
                        weaponSpiritItem = new WeaponSpiritTipItem(NowItem);
                        oldWeaponSpiritItem = new WeaponSpiritTipItem(oldItem);
                        weaponSpiritItem.SetData(win);
                        oldWeaponSpiritItem.SetGetData(win);
                        break;
                    // Magic weapons only fill the current side; no old wrapper is built.
                    case ItemType.MagicWeapon:
                        magicWeaponItem = new MagicWeaponTipItem(NowItem, win);
                        magicWeaponItem.SetData(item.id);
                        break;
                    default:
                        break;
                }
            }

        }
        /// <summary>
        /// Calls the cleanup of the actor, pet, weapon, head, weapon-spirit and magic-weapon
        /// wrappers that are set, on both sides where they exist.
        /// </summary>
        public void clear()
        {
            if (actoritem != null)
            {
                actoritem.clear();
            }
            if (petitem != null)
            {
                petitem.clear();
            }
            if (weaponitem != null)
            {
                weaponitem.clear();
            }
            if (oldactoritem != null)
            {
                oldactoritem.clear();
            }
            if (oldpetitem != null)
            {
                oldpetitem.clear();
            }
            if (oldweaponitem != null)
            {
                oldweaponitem.clear();
            }
            if(headItem != null)
            {
                headItem.Clear();
            }
            if(weaponSpiritItem != null)
            {
                weaponSpiritItem.Clear();
            }
            if(oldWeaponSpiritItem != null)
            {
                oldWeaponSpiritItem.Clear();
            }
            if(magicWeaponItem != null)
            {
                magicWeaponItem.Clear();
            }
            // The references are dropped after cleanup so a repeated clear() does not act on the
            // same wrappers again.
            actoritem = null;
            petitem = null;
            weaponitem = null;
            oldactoritem = null;
            oldpetitem = null;
            oldweaponitem = null;
            headItem = null;
            weaponSpiritItem = null;
            oldWeaponSpiritItem = null;
            magicWeaponItem = null;
        }
    }

    /// <summary>
    /// Shows a weapon spirit tip: its header, level-based attributes and star-based skill
    /// descriptions; SetData shows the selected or current spirit and SetGetData shows the one held
    /// by an actor.
    /// </summary>
    public class WeaponSpiritTipItem
    {
        WeaponSpiritTipsComponent component;
        ContrastTipsWindows view;
        ItemEntity info;
        List<WeaponSpiritAttrItem> attrItems;        
        List<Text> skillItems;
        /// <summary>
        /// The first LEFT_ATTR_COUNT attribute rows go into fightAttr and the rest into growthAttr.
        /// </summary>
        private const int LEFT_ATTR_COUNT = 2;
        /// <summary>
        /// The prefab's skill_txt is stored as entry 0 of skillItems, and later skill lines are
        /// cloned from it. The info button opens the skill window for the info loaded at that time.
        /// </summary>
        public WeaponSpiritTipItem(Transform transform)
        {
            component = new WeaponSpiritTipsComponent(transform);
            component.attr_title_txt.text = Lang.Ins.Get("穿戴效果");
            component.current_up_txt.text = Lang.Ins.Get("当前穿戴");
            component.info_btn.OnClickEvent = OnOpenSkillTip;
            attrItems = new List<WeaponSpiritAttrItem>();
            skillItems = new List<Text>();
            skillItems.Add(component.skill_txt);
        }

        /// <summary>
        /// Skill entries start at index 1 because entry 0 is the prefab's own text, not an
        /// instantiated copy.
        /// </summary>
        public void Clear()
        {
            for(int i = 0; i < attrItems.Count; i++)
            {
                if (attrItems[i] != null) UnityEngine.Object.Destroy(attrItems[i].transform.gameObject);
            }
            for(int i = 1; i < skillItems.Count; i++)
            {
                if(skillItems[i] != null) UnityEngine.Object.Destroy(skillItems[i].gameObject);
            }
            skillItems.Clear();
            attrItems.Clear();
        }
        /// <summary>
        /// Starts from the window's current spirit, but when the select window is showing and has a
        /// selected info, that selection is shown instead.
        /// </summary>
        public void SetData(ContrastTipsWindows win)
        {
            view = win;
            info = win.nowWeaponSpiritInfo;
            if(AOT.Singleton<WindowManager>.Ins.IsShowActiveSelf<WeaponSpiritSelectWindow>() && AOT.Singleton<WindowManager>.Ins.Get<WeaponSpiritSelectWindow>().curInfo != null)
            {
                info = AOT.Singleton<WindowManager>.Ins.Get<WeaponSpiritSelectWindow>().curInfo;
            }
            GameObjectUtil.SetActive(component.current_up_img, false);
            LoadBgImg();
            LoadItem();
            LoadAttrEffect();
        }
        /// <summary>
        /// Uses the select window's current actor id when that window is showing, else actor id 0,
        /// and asks WeaponSpiritData for the spirit held by that actor.
        /// </summary>
        public void SetGetData(ContrastTipsWindows win)
        {
            view = win;
            int actorId = 0;
            if (AOT.Singleton<WindowManager>.Ins.IsShowActiveSelf<WeaponSpiritSelectWindow>())
            {
                actorId = AOT.Singleton<WindowManager>.Ins.Get<WeaponSpiritSelectWindow>().curActorId;
            }
            info = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actorId);

            // The panel is shown first and hidden again when no spirit is found, so a null result
            // leaves it hidden and skips all loading.
            GameObjectUtil.SetActive(component.mTransform, true);
            if(info == null)
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            GameObjectUtil.SetActive(component.current_up_img, true);
            LoadBgImg();
            LoadItem();
            LoadAttrEffect();
        }
        /// <summary>
        /// The item base row is cast to WeaponSpiritDB, so info must hold a weapon spirit item.
        /// </summary>
        private void LoadItem()
        {
            var db = (WeaponSpiritDB)info.itemBaseDB;
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg(db.actorQuality), component.qua_img);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.icon_img);
            component.star_txt.text = info.weaponSpiritProto.Star.ToString();
            component.level_txt.text = info.weaponSpiritProto.Level.ToString();

            // raceLimit is split on '='. One id loads that race's icon if the row exists, more
            // than one loads a shared background, and an empty result loads nothing.
            int []raceLimit = db.raceLimit.ToIntArr('=');
            if(raceLimit.Length == 1)
            {
                var raceDB = DB.Get<RaceDB>(raceLimit[0]);
                if (raceDB != null)
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + raceDB.icon, component.race_icon_img);
                }
            }
            else if(raceLimit.Length > 1)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_icon_img);
            }
            // When an actor limit row exists its head icon is requested into the same race icon
            // image after the race branch, so it is the last image asked for there.
            var actorDB = DB.Get<ActorDB>(db.actorLimit);
            if(actorDB != null)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.headIcon, component.race_icon_img);
            }
            // The equipped actor's head is loaded only for a positive ActorId, and the actor
            // background is shown only in that case.
            if(info.weaponSpiritProto.ActorId > 0)
            {
                actorDB = DB.Get<ActorDB>(info.weaponSpiritProto.ActorId);
                view.LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.headIcon, component.actor_img);
            }
            GameObjectUtil.SetActive(component.actor_bg_img, info.weaponSpiritProto.ActorId > 0);
            // The info button is hidden on every load, so OnOpenSkillTip can only be reached if
            // other code shows it.
            GameObjectUtil.SetActive(component.info_btn, false);

            component.name_txt.text = Lang.Ins.DBGet(db.weaponSoulName);
            component.name_txt.color = ColorUtil.HexToColor(UIConfigure.GetQualityColor(db.actorQuality));
            component.type_txt.text = view.GetTypeString(db.itemType);
        }
        private void LoadBgImg()
        {
            string path = null;
            switch (((WeaponSpiritDB)info.itemBaseDB).actorQuality)
            {
                case 0:
                    path = "framebg_tips_bai.png";
                    break;
                case 1:
                    path = "framebg_tips_lv.png";
                    break;
                case 2:
                    path = "framebg_tips_lan.png";
                    break;
                case 3:
                    path = "framebg_tips_zi.png";
                    break;
                case 4:
                    path = "framebg_tips_cheng.png";
                    break;
                case 5:
                    path = "framebg_tips_hong.png";
                    break;
                case 6:
                    path = "framebg_tips_jing.png";
                    break;
                case 7:
                    path = "framebg_tips_qing.png";
                    break;
                case 8:
                    path = "framebg_tips_feng.png";
                    break;
                case 9:
                    path = "framebg_tips_cai.png";
                    break;
            }
            view.LoadTex2d(UIAssetDefine.AtLoadTips + path, component.mTransform.GetComponent<Image>());
        }
        /// <summary>
        /// Hides and resets every pooled attribute row first, so rows not needed for this spirit's
        /// level stay hidden.
        /// </summary>
        private void LoadAttrEffect()
        {
            foreach (var item in attrItems)
            {
                item.SetActive(false);
                item.ResetData();
            }
            var baseDb = (WeaponSpiritDB)info.itemBaseDB;
            int index = 0;
            var attrs = ManagedSingleton<WeaponSpiritData>.Ins.GetAttrByLevel(baseDb.levelGroup, info.weaponSpiritProto.Level);
            foreach (var attr in attrs)
            {
                if (attrItems.Count < index + 1)
                {
                    var go = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new WeaponSpiritAttrItem(go.transform));
                }
                // With 5 attributes, rows 0 and 1 go to fightAttr and rows 2, 3 and 4 go to
                // growthAttr.
                attrItems[index].SetParent(index < LEFT_ATTR_COUNT ? component.fightAttr.transform : component.growthAttr.transform);
                attrItems[index].SetActive(true);
                attrItems[index].SetData(attr.Key, attr.Value);
                index++;
            }
            // The race image follows the same raceLimit rules as LoadItem, except that a single id
            // with no race row loads the shared background. An actor limit then sets the skill
            // title and the actor head.
            var actorDB = DB.Get<ActorDB>(baseDb.actorLimit);
            int[] raceLimit = baseDb.raceLimit.ToIntArr('=');
            if (raceLimit.Length == 1)
            {
                var raceDB = DB.Get<RaceDB>(raceLimit[0]);
                if (raceDB != null)
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + raceDB.icon, component.race_img);
                }
                else
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_img);
                }
            }
            else if (raceLimit.Length > 1)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_img);
            }
            if (actorDB != null)
            {
                component.skill_title_txt.text = Lang.Ins.Get("[{0}]专属效果", Lang.Ins.DBGet(actorDB.name));
                view.LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.headIcon, component.race_img);
            }
            else component.skill_title_txt.text = Lang.Ins.Get("武魂效果");
            
            // Every skill line is hidden first; a line stays hidden when its description id has no
            // SkillDescribeDB row.
            foreach (var item in skillItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            var starDB = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel(baseDb.starGroup, info.weaponSpiritProto.Star);
            // describe ids are split on '=', and describeParam is split on '_' into one group for
            // each description, with each group split again on '='. For example ids "11=12" with
            // params "3=5_7" give skill 11 the args 3 and 5, and skill 12 the arg 7.
            int []describe = starDB.describe.ToIntArr('=');
            string []describeParam = starDB.describeParam.Split('_');
            for(int i = 0; i < describe.Length; i++)
            {
                var skillDB = DB.Get<SkillDescribeDB>(describe[i]);
                if(skillDB != null)
                {
                    // Clones hidden copies of the template until there is a line for index i, so a
                    // skipped earlier id still keeps its slot.
                    while(skillItems.Count < i + 1)
                    {
                        var go = UnityEngine.Object.Instantiate(component.skill_txt, component.skill_groupSkill_group.transform);
                        skillItems.Add(go);
                        GameObjectUtil.SetActive(go, false);
                    }
                    GameObjectUtil.SetActive(skillItems[i], true);
                    // When there are fewer parameter groups than descriptions, the later
                    // descriptions are shown without format arguments.
                    if(describeParam.Length < i + 1)
                    {
                        skillItems[i].text = Lang.Ins.DBGet(skillDB.describe);
                    }
                    else skillItems[i].text = Lang.Ins.DBGet(skillDB.describe, describeParam[i].Split('='));
                }
            }
            // Rebuilds the skill group layout at once, so its size matches the new text in this
            // frame rather than after the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate((component.skill_groupSkill_group.transform as RectTransform));
        }
        /// <summary>
        /// Opens the skill info popup with the spirit info loaded most recently by SetData or
        /// SetGetData.
        /// </summary>
        private void OnOpenSkillTip()
        {
            AOT.Singleton<WindowManager>.Ins.Open<WeaponSpiritSkillInfoWindow>(UIRootType.PopUI, info);
        }
    } 
}
