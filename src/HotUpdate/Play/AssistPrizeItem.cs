/*
 * Shows one reward slot inside a gift entry. SetData stops any previous glow effect and stores a
 * CommonItemData, and Draw loads the icon and quality background, then picks which quality badge
 * to show by item type. Items of quality 3 or higher get a background effect placed behind the
 * slot's other children. A click opens the common item popup for the item's id, and SetMash is
 * called by the owning gift entry to grey out claimed prizes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using SuperScrollView;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class AssistPrizeItem : LoopListViewItem2Delegate
    {
        public CommonItemData Item;
        BaseView win;
        public AssistPrizeItemComponent component;
        GameObject prizeItem;

        /// <summary>
        /// Handle to the playing background effect; SetData clears it each time, so a reused slot
        /// doesn't keep the glow of its previous item.
        /// </summary>
        Effect effect;
        public AssistPrizeItem(BaseView window) {
            win = window;
        }

        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new AssistPrizeItemComponent(transform);
            component.prizeIcon.OnClickEvent = OnClickBtn;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(System.Object data)
        {
            base.SetData(data);
            // The effect is stopped even when data is null, so a null SetData clears the glow but
            // leaves the old icon and texts.
            if(effect != null)
            {
                effect.Stop();
                effect = null;
            }
            if (data != null)
            {
                Item = (data as CommonItemData);
                Draw();
            }
        }

        void Draw()
        {
            var itemId = Item.Id;
            win.LoadTex2d(UIAssetDefine.AtLoadItem + Item.ItemBaseDB.icon, component.prizeIcon.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.ItemBaseDB.quality), component.quaBg.GetComponent<Image>());
            GameObjectUtil.SetActive(component.actor_Qua.gameObject, Item.ItemBaseDB.itemType == ItemType.AddActorItem);
            GameObjectUtil.SetActive(component.jie, false);
            if(Item == null)
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.actor_Qua, false);
            }else{
                // Actor and card items show a quality sprite in actor_Qua. Equip-adding and pet
                // items show a grade sprite in quaTxt built from the referenced DB row's jieLevel.
                // Other types hide quaTxt.
                if(Item.ItemBaseDB.itemType == ItemType.AddActorItem || Item.ItemBaseDB.itemType == ItemType.Card){
                    GameObjectUtil.SetActive(component.quaTxt, false);
                    GameObjectUtil.SetActive(component.actor_Qua, true);
                    component.actor_Qua.text = UIConfigure.GetSpriteByQua(Item.ItemBaseDB.quality);
                }else if(Item.ItemBaseDB.itemType == ItemType.AddEquipItem){
                    var equipDB = DB.Get<EquipDB>((Item.ItemBaseDB as AddEquipItemDB).equipId);
                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(equipDB.jieLevel, equipDB.quality);
                }else if(Item.ItemBaseDB.itemType == ItemType.PetItem){
                    var petDB = DB.Get<PetDB>((Item.ItemBaseDB as PetUpgradeItemDB).petId);
                    // When no pet row is found, drawing ends here, so the count text and effect
                    // keep whatever the slot showed before.
                    if(petDB == null) { return; }
                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    // The pet grade uses the pet row's jieLevel but the item's own quality,
                    // whereas the equip branch takes both values from the equip row.
                    component.quaTxt.text = UIConfigure.NumToSprite(petDB.jieLevel, Item.ItemBaseDB.quality);
                }else{
                    GameObjectUtil.SetActive(component.quaTxt, false);
                }
                component.prizeNum.text = Item.GetNumStr();
                // Equip items also show their level in the jie text, formatted through the
                // localized pattern.
                if(Item.ItemBaseDB.itemType == ItemType.Equip){
                    var equipDB = Item.ItemBaseDB as AwakenEquipDB;
                    GameObjectUtil.SetActive(component.jie, true);
                    component.jie.text=string.Format(Lang.Ins.Get("{0}阶"), equipDB.jieLevel);
                }
                // The slot's own red-dot image is hidden here on every draw.
                GameObjectUtil.SetActive(component.hD, false);
                DrawEffect();
            }
        }

        public void SetMash(bool IsShow)
        {
            GameObjectUtil.SetActive(component.mash, IsShow);
        }

        void OnClickBtn()
        {
            TipsUtils.OpenCommonItemPop(Item.Id);
        }

        public void DrawEffect()
        {
            // Example: quality 3 plays the effect chosen for quality 3, while quality 2 plays
            // none.
            if(Item.ItemBaseDB.quality >= 3)
            {
                var _id = UIConfigure.GetItemBgEffectByQuality(Item.ItemBaseDB.quality);
                this.effect = EffectUtils.PlayEffecting(_id, component.quaBg.transform, Vector3.zero, eff =>
                {
                    // Moving the effect to first sibling under quaBg draws it behind the rest of
                    // that background's children, and it is shown at 0.8 scale.
                    eff.EffTrans.SetAsFirstSibling();
                    eff.SetScale(0.8f);
                });
            }                    
        }
    }
}
