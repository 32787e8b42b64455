/*
 * Shows a comparison tip for one item. SwitchView takes a Data object with an item id and an
 * optional cancel callback, looks up the item's base record in BagData, and switches on one of
 * seven content panels based on its ItemType. For the actor, pet, card, equip and weapon-spirit
 * types it first fills the public now/old fields from the matching data singletons. Initconten
 * then builds a TipsContentItem on the chosen panel and hands it this window. The cancel button is
 * moved into that panel and shown only when a callback was supplied. SwitchView relies on the
 * component and panel transforms created in OnInited.
 */
using System;
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 物品对比tips
    /// </summary>
    public class ContrastTipsWindows : UIView
    {
        /// <summary>
        /// The panel transforms are cached from the component in OnInited. NowView is the panel
        /// chosen by the latest Initconten call.
        /// </summary>
        private ContrastTipsComponent component;
        private Action cancleCallback;
        private Transform actorView;
        private Transform petView;
        private Transform cardView;
        private Transform weaponView;
        private Transform headView;
        private Transform weaponSpiritView;
        private Transform magicWeaponView;
        private Transform NowView;
        public int itemId;
        /// <summary>
        /// Rebuilt on every Initconten call and cleared in OnHide.
        /// </summary>
        private TipsContentItem tips;
        /// <summary>
        /// These now/old pairs are public and are assigned before Initconten passes this window to
        /// the content item. Each SwitchView sets only the pair for the current item's type, so
        /// fields set for an earlier item keep their values.
        /// </summary>
        public ActorInfo nowInfo;
        public ActorInfo oldInfo;
        public PetInfo nowPetinfo;
        public PetInfo oldPetinfo;
        public ItemEntity nowcardinfo;
        public ItemEntity oldcardinfo;
        public EquipInfo equip;
        public EquipInfo oldequip;
        public ItemEntity nowWeaponSpiritInfo;
        /// <summary>
        /// Only InitView writes ShowType, and it resets it to 0 on every show.
        /// </summary>
        public int ShowType { private set; get; }

        public ContrastTipsWindows()
        {
            LoadViewPrefab("ContrastTips/ContrastTips.prefab");
        }

        public override bool Destroy()
        {
            if (base.Destroy())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ignores the heights it is given and adapts with zero top and bottom insets.
        /// </summary>
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(0, 0);
        }

        /// <summary>
        /// Builds the widget lookup from the loaded prefab's transform. SwitchView and the two
        /// close paths depend on the panel fields and button handlers set here.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component = new ContrastTipsComponent(Transform);
            actorView = component.contentGod.transform;
            petView = component.contentPet.transform;
            cardView = component.contentCard.transform;
            weaponView = component.contentWeapon.transform;
            headView = component.ContentHead.transform;
            weaponSpiritView = component.ContentWeaponSpirit.transform;
            magicWeaponView = component.ContentMagicWeapon.transform;
            // Mark closes the window through ViewManager without running the callback. CancleBtn
            // runs the callback first and then closes.
            component.mark.OnClickEvent = OnCloseBtn;
            component.cancleBtn.OnClickEvent = OnCancleSelect;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // The cancel label is taken from the language table each time fixed-language text is
            // applied.
            component.cancleBtnTxt.text = Singleton<Lang>.Ins.Get("取消选择");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            // All seven panels are hidden first, so a window reused for a new item does not keep
            // the previous item's panel visible. The matching panel is switched on again below.
            GameObjectUtil.SetActive(actorView, false);
            GameObjectUtil.SetActive(petView, false);
            GameObjectUtil.SetActive(cardView, false);
            GameObjectUtil.SetActive(weaponView, false);
            GameObjectUtil.SetActive(headView, false);
            GameObjectUtil.SetActive(weaponSpiritView, false);
            GameObjectUtil.SetActive(magicWeaponView, false);
            base.SwitchView(systemId, data);
            // If data is null or is not a Data, the method stops here with every panel hidden. The
            // earlier item id and callback stay in place.
            Data Tempdata = data as Data;
            if (Tempdata == null)
            {
                return;
            }
            itemId = Tempdata.itemId;
            cancleCallback = Tempdata.cancleCallback;
            // The cancel button is visible only when the caller passed a non-null callback.
            GameObjectUtil.SetActive(component.cancleBtn, cancleCallback != null);
            ItemBaseDB itemBaseDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            if (data != null)
            {
                if (itemBaseDb.itemType == ItemType.AddActorItem)
                {
                    GameObjectUtil.SetActive(actorView, true);
                    AddActorItemDB temp = itemBaseDb as AddActorItemDB;
                    nowInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(temp.actorId);
                    // The old actor is looked up for the main team using the new actor's db id.
                    oldInfo = ManagedSingleton<ActorData>.Ins.GetTipsActor(ManagedSingleton<ActorData>.Ins.MainTeamId, nowInfo.db.id);
                    Initconten(actorView);
                }
                else if (itemBaseDb.itemType == ItemType.PetItem)
                {
                    GameObjectUtil.SetActive(petView, true);
                    PetUpgradeItemDB temp = itemBaseDb as PetUpgradeItemDB;
                    nowPetinfo = ManagedSingleton<PetAbsData>.Ins.GetPetInfo(temp.petId);
                    // For pets, the comparison side depends only on the main team id, not on the
                    // new pet.
                    oldPetinfo = ManagedSingleton<PetAbsData>.Ins.GetWeakInfo(ManagedSingleton<ActorData>.Ins.MainTeamId);
                    Initconten(petView);
                }
                else if (itemBaseDb.itemType == ItemType.HoroscopeStone)
                {
                }
                else if (itemBaseDb.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive(cardView, true);
                    CardDB temp = itemBaseDb as CardDB;
                    nowcardinfo = ManagedSingleton<BagData>.Ins.GetCardByDB(temp.id);
                    // A card not found in the bag is replaced by a new ItemEntity for the same id,
                    // with 0 as its second argument. This way the panel always receives a card
                    // entity.
                    if (nowcardinfo == null)
                    {
                        nowcardinfo = new ItemEntity(temp.id, 0, false);
                    }
                    // The comparison card comes from CardData, with no argument.
                    oldcardinfo = ManagedSingleton<CardData>.Ins.GetweakCell();
                    Initconten(cardView);
                }
                else if (itemBaseDb.itemType == ItemType.ExpBottle)
                {
                }
                else if (itemBaseDb.itemType == ItemType.Call)
                {
                }
                else if (itemBaseDb.itemType == ItemType.AddEquipItem)
                {
                    GameObjectUtil.SetActive(weaponView, true);
                    AddEquipItemDB temp = itemBaseDb as AddEquipItemDB;
                    equip = ManagedSingleton<EquipData>.Ins.GetEquipById(temp.equipId);
                    // The comparison equip is looked up from the main team and the new equip
                    // record.
                    oldequip = ManagedSingleton<EquipData>.Ins.GetEquip(ManagedSingleton<ActorData>.Ins.MainTeamId, equip);
                    Initconten(weaponView);
                }
                else if (itemBaseDb.itemType == ItemType.Idle)
                {
                }
                else if (itemBaseDb.itemType == ItemType.MagicWeaponFragment)
                {
                }
                else if (itemBaseDb.itemType == ItemType.AddFrameItem)
                {
                    // Frame and title items share headView, and no now/old fields are set for them
                    // here.
                    GameObjectUtil.SetActive(headView, true);
                    Initconten(headView);
                }
                else if (itemBaseDb.itemType == ItemType.AddTitleItem)
                {
                    GameObjectUtil.SetActive(headView, true);
                    Initconten(headView);
                }
                else if (itemBaseDb.itemType == ItemType.WeaponSpirit)
                {
                    GameObjectUtil.SetActive(weaponSpiritView, true);
                    // Weapon spirits are looked up by the item id itself rather than by a field of
                    // a typed record, and no old value is set.
                    nowWeaponSpiritInfo = ManagedSingleton<BagData>.Ins.GetWeaponSpiritDBById(itemId);
                    Initconten(weaponSpiritView);
                }
                else if(itemBaseDb.itemType==ItemType.MagicWeapon)
                {
                    GameObjectUtil.SetActive(magicWeaponView, true);
                    // Magic weapons get their panel without any now/old fields being set here.
                    Initconten(magicWeaponView);
                }
                else if (itemBaseDb.itemType == ItemType.ImmortalStone)
                {
                }
            }
        }

        /// <summary>
        /// Maps an item type to a category key and localizes it with Lang. The result is then
        /// passed as the argument of the localized type template. For example, ItemType.Card picks
        /// 卡牌, and any unlisted type, such as ExpBottle, falls through to 其他.
        /// </summary>
        public string GetTypeString(ItemType itemType)
        {
            string typestring = string.Empty;
            switch (itemType)
            {
                case ItemType.PetItem:
                    typestring = "宠物";
                    break;
                case ItemType.AddActorItem:
                    typestring = "古神";
                    break;
                case ItemType.AddEquipItem:
                    typestring = "古神装备";
                    break;
                case ItemType.Card:
                    typestring = "卡牌";
                    break;
                case ItemType.MagicWeapon:
                    typestring = "法宝";
                    break;
                case ItemType.WeaponSpirit:
                    typestring = "武魂";
                    break;
                default:
                    typestring = "其他";
                    break;
            }

            return Singleton<Lang>.Ins.Get("类型：{0}", Singleton<Lang>.Ins.Get(typestring));
        }

        protected override void OnHide()
        {
            base.OnHide();
            // tips is null until the first Initconten, which is why the call is null-conditional.
            // Dropping the callback means the hidden window no longer holds the caller's delegate.
            tips?.clear();
            cancleCallback = null;
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets put the rect's edges exactly on its anchors, so with stretched anchors
            // it fills its parent.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            InitView();
        }

        private void InitView()
        {
            ShowType = 0;
        }

        /// <summary>
        /// Each call creates a fresh TipsContentItem on the given panel and hands it this window.
        /// The now/old fields must therefore be assigned before this runs.
        /// </summary>
        private void Initconten(Transform transform)
        {
            NowView = transform;
            tips = new TipsContentItem(NowView);
            tips.SetData(this);
            // Moving the cancel button into the active panel and making it the last sibling makes
            // UGUI draw it above that panel's other children.
            component.cancleBtn.transform.SetParent(NowView);
            component.cancleBtn.transform.SetAsLastSibling();
        }

        private void OnCloseBtn()
        {
            Singleton<ViewManager>.Ins.Close<ContrastTipsWindows>();
        }

        /// <summary>
        /// The callback is invoked before Close, so it runs while the window is still open.
        /// </summary>
        private void OnCancleSelect()
        {
            cancleCallback?.Invoke();
            Close();
        }

        /// <summary>
        /// The argument for SwitchView. itemId selects the item to compare, and a non-null
        /// cancleCallback turns on the cancel button.
        /// </summary>
        public class Data
        {
            public Action cancleCallback;
            public int itemId;
        }
    }
}
