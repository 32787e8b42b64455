/*
 * Shows one prize in a floor row of the big-prize chooser and lets the player pick it. SetData
 * turns a prize id into a LuckPrizeInfo. Refresh draws its frame, icon, count and type-specific
 * quality text, then marks the prize with seled or gou depending on the floor and the recorded
 * choice. OnClick writes the choice into both the owning row's ChooseID and the window's
 * BigPrizeID, then refreshes the whole row.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
namespace HotUpdate.Play
{
    public class LuckPrizeItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private LuckPrizeInfo itemData;
        private LuckDrawChooseView win;
        private LuckDrawChooseItem view;
        private PrizeChooseItemComponent component;
        public int PrizeId;
        private Effect effect;
        public LuckPrizeItem(LuckDrawChooseItem view)
        {
            this.view = view;
            // The window is taken from the row, so textures load on, and choices are stored in,
            // the same view.
            this.win = view.win;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            component = new PrizeChooseItemComponent(Transform);
            component.lookBtn.OnClickEvent =OnClick;
        }
        public override void SetData(object data)
        {
            // Any effect from the previous binding is stopped before the cell shows another prize.
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
                itemData = ManagedSingleton<LuckDrawData>.Ins.GetLuckPrizeInfo((int)data);
                Refresh();
        }
        public void Refresh()
        {
            component.seled.SetActive(false);
            component.gou.SetActive(false);

            // suo shows on floors after the current one; mesh shows on every floor except the
            // current one, earlier floors included.
            component.suo.SetActive(view.info.groupIdx > ManagedSingleton<LuckDrawData>.Ins.groupIdx);
            component.mesh.SetActive(!(view.info.groupIdx == ManagedSingleton<LuckDrawData>.Ins.groupIdx));
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.Prize[0].ItemBaseDB.quality), component.bg, null);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.Prize[0].ItemBaseDB.icon, component.iconBg, null);
            component.numTxt.text = itemData.Prize[0].GetNumStr();
            component.quaTxt.text = "";
            component.quaNum .text= "";
            // Actor items show a quality sprite; equipment and pets show jieLevel and quality from
            // their own DB rows; any other type leaves both texts empty.
            if (itemData.Prize[0].ItemBaseDB.itemType == ItemType.AddActorItem)
            {
                component.quaTxt.text = UIConfigure.GetSpriteByQua(itemData.Prize[0].ItemBaseDB.quality);
            }
            else if (itemData.Prize[0].ItemBaseDB.itemType == ItemType.AddEquipItem)
            {
                EquipDB db = DB.Get<EquipDB>((itemData.Prize[0].ItemBaseDB as AddEquipItemDB).equipId);
                component.quaNum.text = UIConfigure.NumToSprite(db.jieLevel,db.quality);
            }
            else if (itemData.Prize[0].ItemBaseDB.itemType == ItemType.PetItem)
            {
                PetDB db = DB.Get<PetDB>((itemData.Prize[0].ItemBaseDB as PetUpgradeItemDB).petId);
                component.quaNum.text = UIConfigure.NumToSprite(db.jieLevel, db.quality);
            }
            else
            {
                component.quaTxt.text = "";
                component.quaNum.text = "";
            }

            // ChooseID stays 0 until Draw finds a choice or OnClick sets one. With a choice, the
            // current floor marks the chosen prize seled only while superPrizeIdx is -1;
            // otherwise, and on other floors, it gets gou.
            if (view.ChooseID!=0)
            {
                if (view.info.groupIdx == ManagedSingleton<LuckDrawData>.Ins.groupIdx && itemData.id== view.ChooseID && ManagedSingleton<LuckDrawData>.Ins.superPrizeIdx==-1)
                {
                    component.seled.SetActive(true);
                }
                else if (itemData.id== view.ChooseID)
                {
                    component.gou.SetActive(true);
                }
            }
            else
            {
                // Without a ChooseID the record in selectPrizeIdx decides; a negative entry means
                // that floor has no recorded choice.
                if (view.info.groupIdx < ManagedSingleton<LuckDrawData>.Ins.selectPrizeIdx.Length)
                {
                    if (ManagedSingleton<LuckDrawData>.Ins.selectPrizeIdx[view.info.groupIdx] >= 0 && view.info.prizeList[ManagedSingleton<LuckDrawData>.Ins.selectPrizeIdx[view.info.groupIdx]]== itemData.id)
                    {
                        if (view.info.groupIdx == ManagedSingleton<LuckDrawData>.Ins.groupIdx)
                        {
                            component.seled.SetActive(true);
                        }
                        else
                        {
                            component.gou.SetActive(true);
                        }
                    }else if (view.info.groupIdx == ManagedSingleton<LuckDrawData>.Ins.groupIdx)
                    {
                        if (itemData.id == view.ChooseID)
                        {
                            component.seled.SetActive(true);
                        }
                    }
                }
            }
            DrawEffect();
        }
        void OnClick()
        {

            // Prizes on other floors, and the prize already chosen, only open the item popup.
            if (view.info.groupIdx!= ManagedSingleton<LuckDrawData>.Ins.groupIdx)
            {
                TipsUtils.OpenCommonItemPop(itemData.Prize[0].Id);
                return;
            }
            if (itemData.id == view.ChooseID)
            {
                TipsUtils.OpenCommonItemPop(itemData.Prize[0].Id);
                return;
            }
            // Once superPrizeIdx is set for this floor, the choice can no longer change.
            if (ManagedSingleton<LuckDrawData>.Ins.superPrizeIdx != -1)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已经抽取本层大奖"));
                return;
            }
            view.ChooseID = itemData.id;
            win.BigPrizeID = itemData.id;
            // Refreshing every cell in the row clears the marker on the previously chosen prize.
            view.RefreshAll(); ;
        }
        public void DrawEffect()
        {
            if (itemData.Prize[0].ItemBaseDB.quality >= 3)
            {
                int effectID = UIConfigure.GetItemBgEffectByQuality(itemData.Prize[0].ItemBaseDB.quality);
                this.effect = EffectUtils.PlayEffecting(effectID, component.bg.transform, Vector3.zero,
                    (effect) =>
                    {
                        effect.EffTrans.SetAsFirstSibling();
                        // The same effect rule as the card, but scaled to 0.9.
                        effect.SetScale(0.9f);
                    });
            }
        }

    }
}
