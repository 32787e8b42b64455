/*
 * Shows another player's summary: actors with power and race, assist team, equipment, guardian
 * god, pets, treasures, cards and a table of attributes. OnInited builds one wrapper per child of
 * each prefab group, so the prefab fixes how many slots each section has. SwitchView stores the
 * requested HeroId, blanks every section with Refresh(null) and then asks the server for the data.
 * The reply arrives as a RoleSummary_Update event, and OnRoleSummaryUpdate passes it to Refresh
 * when it is for the stored hero. Each Refresh* method gives every slot either its entry or null,
 * and null puts the slot in its empty state.
 */
using System;
using System.Collections.Generic;
using AOT;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace HotUpdate.Play {
    /// <summary>
    /// 其他玩家信息查看
    /// </summary>
    public class RoleSummaryWindow : DoWindow {
        /// <summary>
        /// Holds the prefab's named nodes. It is created in OnInited from Transform, so the Init*,
        /// Refresh* and tab methods all depend on OnInited having run first.
        /// </summary>
        private RoleSummaryComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// Pool of attribute rows under component.content. Rows are only ever added; RefreshAttr
        /// hides the unused tail instead of destroying it.
        /// </summary>
        private readonly List<ActorAttrInfoItem> attrInfoItem = new List<ActorAttrInfoItem>();

        /// <summary>
        /// One wrapper per child of the matching prefab group, built by the Init* methods. Each
        /// array's length fixes how many entries its section can show.
        /// </summary>
        private RoleSummaryActorItem[] actorItems;
        private RoleSummaryAssistItem[] assistItems;
        private RoleSummaryEquipItem[] equipItems;
        private RoleSummaryPetItem[] petItems;
        private RoleSummaryTreasureItem[] treasureItems;
        private RoleSummaryCardItem[] cardItems;
        private Image[] raceImgs;
        private Transform[] attrValueTrans;
        private Text[] attrNames;
        private Text[,] attrValues;

        /// <summary>
        /// Player whose summary was last requested; updates for any other hero are dropped.
        /// </summary>
        private HeroId heroId;
        /// <summary>
        /// Template for attribute rows, set when the item prefab's load callback runs. RefreshAttr
        /// instantiates from it whenever the pool needs another row.
        /// </summary>
        private GameObject attrItemObj;

        public RoleSummaryWindow() {
            LoadViewPrefab("RoleSummary/RoleSummary.prefab");

            //属性列表Cell
            LoadItemPrefab<GameObject>("UI/Actor/Item/ActorAttrItem.prefab", delegate(GameObject asset) {
                attrItemObj = asset;
            });
        }

        /// <summary>
        /// Null data closes the window at once. Otherwise the hero is stored before the request is
        /// sent, so the reply can be matched. Refresh() first blanks every section, so the previous
        /// player's data is not shown while the reply is pending.
        /// </summary>
        public override void SwitchView(int systemId, object data = null) {
            base.SwitchView(systemId, data);
            if (data == null) {
                Close();
                return;
            }

            heroId = data as HeroId;
            Refresh();
            BaseRequester<MiscRequester>.Ins.GetOtherRoleData(heroId);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// The component must exist before the section wrappers are built from its groups.
        /// BindToggle sets labelToggleGroup, which OnShow and OnHide use.
        /// </summary>
        protected override void OnInited() {
            base.OnInited();
            IsFullScreen = true;
            component = new RoleSummaryComponent(Transform);

            InitActor();
            InitAssist();
            InitEquip();
            InitPet();
            InitTreasure();
            InitCard();

            BindToggle();
            BindBtn();
        }

        /// <summary>
        /// Relabels the first two tabs in the current language. The tab index passed to
        /// OnChildSwitch decides which of the two groups becomes visible.
        /// </summary>
        protected override void OnFixedLanguage() {
            base.OnFixedLanguage();
            Transform trans0 = component.slider_toggle_group.childs[0].transform;
            trans0.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("基本信息");

            Transform trans1 = component.slider_toggle_group.childs[1].transform;
            trans1.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("属性信息");
        }

        protected override void OnShow() {
            base.OnShow();
            // OnHide has already switched every tab off, so each show turns the first tab on
            // afresh and the window opens on that tab.
            labelToggleGroup.childs[0].isOn = true;
        }

        protected override void OnHide() {
            base.OnHide();
            // Tabs are reset so that OnShow's selection of the first tab starts from all off.
            // Every actor slot is released when the window hides.
            labelToggleGroup.SetAllTogglesOff();
            for (int i = 0; i < actorItems.Length; i++) {
                actorItems[i].Release();
            }
        }

        /// <summary>
        /// The update event is watched only while the window is registered. OnUnRegister removes
        /// the same handler.
        /// </summary>
        protected override void OnRegister() {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.RoleSummary_Update, OnRoleSummaryUpdate);
        }

        protected override void OnUnRegister() {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.RoleSummary_Update, OnRoleSummaryUpdate);
        }

        /// <summary>
        /// Null info is the empty state for every section. It is what SwitchView passes, and what
        /// an update with no summary payload passes.
        /// </summary>
        private void Refresh(RoleSummaryInfo info = null) {
            RefreshAttr(info);
            RefreshActor(info);
            RefreshAssist(info);
            RefreshEquip(info);
            RefreshGodProtect(info);
            RefreshPet(info);
            RefreshTreasure(info);
            RefreshCard(info);
        }

        private void InitToggle() {
            labelToggleGroup = component.slider_toggle_group.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            labelToggleGroup.childs[0].data = 20;
            Transform trans0 = labelToggleGroup.childs[0].transform;
            trans0.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("装备");

            labelToggleGroup.childs[1].data = 21;
            Transform trans1 = labelToggleGroup.childs[1].transform;
            trans1.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("古神");

            labelToggleGroup.childs[2].data = 22;
            Transform trans2 = labelToggleGroup.childs[2].transform;
            trans2.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("宠物");

            labelToggleGroup.childs[3].data = 23;
            Transform trans3 = labelToggleGroup.childs[3].transform;
            trans3.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("项链");

            labelToggleGroup.childs[4].data = 24;
            Transform trans4 = labelToggleGroup.childs[4].transform;
            trans4.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("戒指");
        }

        private void RefreshAttr(RoleSummaryInfo info) {
            // Without info, a three-element array of nulls is used, so the three cell checks and
            // the value lookups all take their empty branch. Entries 0 to 2 are read directly, so
            // the actor array needs at least three entries.
            RoleActorInfo[] roleActorInfos = info != null ? info.GetAllActorInfo() : new RoleActorInfo[3];

            if (roleActorInfos[0] != null) {
                GameObjectUtil.SetActive(component.attrInfoCell1, true);
                component.powerValue1.text = roleActorInfos[0].Power.ToString(2);
                UIConfigure.SetRaceIcon(DB.Get<ActorDB>(roleActorInfos[0].Id).race, this, component.raceIma1);
            } else {
                GameObjectUtil.SetActive(component.attrInfoCell1, false);
            }

            if (roleActorInfos[1] != null) {
                GameObjectUtil.SetActive(component.attrInfoCell2, true);
                component.powerValue2.text = roleActorInfos[1].Power.ToString(2);
                UIConfigure.SetRaceIcon(DB.Get<ActorDB>(roleActorInfos[1].Id).race, this, component.raceIma2);
            } else {
                GameObjectUtil.SetActive(component.attrInfoCell2, false);
            }

            if (roleActorInfos[2] != null) {
                GameObjectUtil.SetActive(component.attrInfoCell3, true);
                component.powerValue3.text = roleActorInfos[2].Power.ToString(2);
                UIConfigure.SetRaceIcon(DB.Get<ActorDB>(roleActorInfos[2].Id).race, this, component.raceIma3);
            } else {
                GameObjectUtil.SetActive(component.attrInfoCell3, false);
            }

            //属性
            foreach (ActorAttrInfoItem item in attrInfoItem) item.SetActive(false);
            // Every pooled row was hidden just before this, so rows past the current list stay
            // hidden. For example, ten pooled rows and eight ids leave rows 8 and 9 inactive.
            List<int> ids = RoleUtils.GetRoleShowAttrs();
            for (int i = 0; i < ids.Count; i++) {
                // A row is instantiated only when the pool is too short for index i. The pool
                // therefore grows to the longest list shown and is reused afterwards.
                if (attrInfoItem.Count < i + 1) {
                    GameObject obj = UnityEngine.Object.Instantiate(attrItemObj, component.content.transform);
                    attrInfoItem.Add(new ActorAttrInfoItem(obj.transform));
                }

                string name1 = AttrUtils.GetAttrName(ids[i]);
                // Each row shows one attribute's name with its value for each of the three actors,
                // or an empty string for a missing actor.
                string value1 = roleActorInfos[0] != null ? roleActorInfos[0].Attr.GetAttrValueStr(ids[i], true) : "";
                string value2 = roleActorInfos[1] != null ? roleActorInfos[1].Attr.GetAttrValueStr(ids[i], true) : "";
                string value3 = roleActorInfos[2] != null ? roleActorInfos[2].Attr.GetAttrValueStr(ids[i], true) : "";
                attrInfoItem[i].SetActive(true);
                attrInfoItem[i].SetData(name1, value1, value2, value3);
            }

            // The content's anchored position is reset to zero one frame later rather than at
            // once, after this frame's rows have been added and activated.
            Timer.FrameOnce(1, delegate {
                RectTransform rt = component.content.transform as RectTransform;
                rt.anchoredPosition = Vector2.zero;
            });
        }

        private void InitActor() {
            // The slot count is the actor group's child count. InitAssist, InitEquip, InitPet,
            // InitTreasure and InitCard follow the same pattern for their groups.
            actorItems = new RoleSummaryActorItem[component.actor_group.transform.childCount];
            for (int i = 0; i < component.actor_group.transform.childCount; i++) {
                actorItems[i] = new RoleSummaryActorItem(component.actor_group.transform.GetChild(i), this);
            }
        }

        private void RefreshActor(RoleSummaryInfo info) {
            RoleActorInfo[] roleActorInfos = info?.GetAllActorInfo();

            for (int i = 0; i < actorItems.Length; i++) {
                // A slot gets null when there is no info, when the array is shorter than the slot
                // list, or when its entry is null. For example, three slots and two entries leave
                // the third slot empty.
                if (roleActorInfos == null || i >= roleActorInfos.Length || roleActorInfos[i] == null) {
                    actorItems[i].Refresh(null);
                } else {
                    actorItems[i].Refresh(roleActorInfos[i]);
                }
            }
        }

        private void InitAssist() {
            assistItems = new RoleSummaryAssistItem[component.assist_team.transform.childCount];
            for (int i = 0; i < component.assist_team.transform.childCount; i++) {
                assistItems[i] = new RoleSummaryAssistItem(component.assist_team.transform.GetChild(i), this);
            }
        }

        private void RefreshAssist(RoleSummaryInfo info) {
            RoleAssistInfo[] assistItemInfos = info?.GetAllAssistInfo();
            for (int i = 0; i < assistItems.Length; i++) {
                if (assistItemInfos == null || i >= assistItemInfos.Length || assistItemInfos[i] == null) {
                    assistItems[i].Refresh(null);
                } else {
                    assistItems[i].Refresh(assistItemInfos[i]);
                }
            }
        }

        private void InitEquip() {
            equipItems = new RoleSummaryEquipItem[component.equip_group.transform.childCount];
            for (int i = 0; i < component.equip_group.transform.childCount; i++) {
                equipItems[i] = new RoleSummaryEquipItem(component.equip_group.transform.GetChild(i), this);
            }
        }

        private void RefreshEquip(RoleSummaryInfo info) {
            // Only a null info is checked here. With info, each slot i reads entry i, so the
            // equipment array must have at least as many entries as there are slots.
            RoleEquipInfo[] equipItemInfos = info?.GetAllEquipInfo();

            for (int i = 0; i < equipItems.Length; i++) {
                if (info == null) {
                    equipItems[i].Refresh(null);
                } else {
                    equipItems[i].Refresh(equipItemInfos[i]);
                }
            }
        }

        private void RefreshGodProtect(RoleSummaryInfo info) {
            if (info != null) {
                RoleGodProtectInfo protectInfo = info.GetGodProtectInfo();
                // An Id of 0 hides the whole widget and skips the GodProtectDB lookup.
                if (protectInfo.Id == 0) {
                    GameObjectUtil.SetActive(component.god_protect_bg_img, false);
                    return;
                }

                GodProtectDB db = DB.Get<GodProtectDB>(protectInfo.Id);
                component.god_protect_level_txt.text = protectInfo.Level.ToString();
                // The background and the element mark both follow db.wuxing, and the icon comes
                // from db.itemicon. The widget is shown only after all three are set.
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingBg(db.wuxing),
                    component.god_protect_bg_img);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + db.itemicon, component.god_protect_icon_img);
                UIConfigure.SetWuXingIcon(db.wuxing, this, component.god_protect_wuxing_img);
                GameObjectUtil.SetActive(component.god_protect_bg_img, true);
            } else {
                GameObjectUtil.SetActive(component.god_protect_bg_img, false);
            }
        }

        private void InitPet() {
            petItems = new RoleSummaryPetItem[component.pet_group.transform.childCount];
            for (int i = 0; i < component.pet_group.transform.childCount; i++) {
                petItems[i] = new RoleSummaryPetItem(component.pet_group.transform.GetChild(i), this);
            }
        }

        private void RefreshPet(RoleSummaryInfo info) {
            List<RolePetInfo> petItemInfos = info?.GetAllPetInfo();

            for (int i = 0; i < petItems.Length; i++) {
                // Pets, treasures and cards come as lists without a null-entry check, and slots
                // past Count get null. For example, five slots and three pets leave slots 3 and 4
                // empty.
                if (petItemInfos == null || i >= petItemInfos.Count) {
                    petItems[i].Refresh(null);
                } else {
                    petItems[i].Refresh(petItemInfos[i]);
                }
            }
        }

        private void InitTreasure() {
            treasureItems = new RoleSummaryTreasureItem[component.treasure_group.transform.childCount];
            for (int i = 0; i < component.treasure_group.transform.childCount; i++) {
                treasureItems[i] = new RoleSummaryTreasureItem(component.treasure_group.transform.GetChild(i), this);
            }
        }

        private void RefreshTreasure(RoleSummaryInfo info) {
            List<RoleTreasureInfo> treasureItemInfos = info != null ? info.GetAllTreasureInfo() : null;

            for (int i = 0; i < treasureItems.Length; i++) {
                if (treasureItemInfos == null || i >= treasureItemInfos.Count) {
                    treasureItems[i].Refresh(null);
                } else {
                    treasureItems[i].Refresh(treasureItemInfos[i]);
                }
            }
        }

        private void InitCard() {
            cardItems = new RoleSummaryCardItem[component.card_group.transform.childCount];
            for (int i = 0; i < component.card_group.transform.childCount; i++) {
                cardItems[i] = new RoleSummaryCardItem(component.card_group.transform.GetChild(i), this);
            }
        }

        private void RefreshCard(RoleSummaryInfo info) {
            List<RoleCardInfo> cardItemInfos = info != null ? info.GetAllCardInfo() : null;

            for (int i = 0; i < cardItems.Length; i++) {
                if (cardItemInfos == null || i >= cardItemInfos.Count) {
                    cardItems[i].Refresh(null);
                } else {
                    cardItems[i].Refresh(cardItemInfos[i]);
                }
            }
        }

        private void BindToggle() {
            labelToggleGroup = component.slider_toggle_group.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
        }

        /// <summary>
        /// Each call shows at most one of the two groups: the one whose RoleSummaryType value
        /// equals index, and only while isOn. An off event for either tab hides both groups.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn, object d) {
            GameObjectUtil.SetActive(component.attr_group, index == (int)RoleSummaryType.ROLESUMMARY_TYPE_ATTR & isOn);
            GameObjectUtil.SetActive(component.middle_group, index == (int)RoleSummaryType.ROLESUMMARY_TYPE_ROLE & isOn);
        }

        private void BindBtn() {
            component.back_btn.OnClickEvent = Close;
        }

        /// <summary>
        /// A null payload is not filtered, and it clears the window. A summary for any hero other
        /// than the one last requested is ignored, so a late reply for an earlier player cannot
        /// overwrite the current one.
        /// </summary>
        private void OnRoleSummaryUpdate(object data) {
            RoleSummaryInfo info = data as RoleSummaryInfo;
            if (info != null) {
                if (!info.HeroId.IsSame(heroId)) {
                    return;
                }
            }

            Refresh(info);
        }
    }
}
