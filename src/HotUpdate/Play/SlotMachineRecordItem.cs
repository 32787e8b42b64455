/*
 * Drives the cells that show slot machine items: item slots and count prizes in the main slot
 * window, rows of the record popup, and the prize cells inside those rows. SlotMachineItem and
 * SlotPrizeItem draw an icon, quality frame and quality badge into a BagPropItemComponent, while
 * SlotRecordPrizeItem draws into a slotprizeItemComponent. SlotMachineRecordItem turns one record
 * into ItemEntity values and feeds them to its own nested scroll list. The cells of that list are
 * SlotRecordPrizeItem instances, and they reach the popup window through the row. SlotPrizeItem
 * reads the shared SlotMachineData count to show progress toward a count prize and sends the claim
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Not a scroll cell. The owner calls Initialize with a transform that has a SlotPropItem
    /// child, then SetData, and finally OnClear to stop any effect that was started.
    /// </summary>
    public class SlotMachineItem
    {
        public ItemEntity Item;
        
        public Transform mTransform;
        private SlotMachineWindow win;
        public BagPropItemComponent component;
        private Effect effect;
        public SlotMachineItem(SlotMachineWindow window)
        {
            win = window;
        }
        public void Initialize(Transform transform)
        {
            mTransform = transform;
            component = new BagPropItemComponent(mTransform.Find("SlotPropItem"));
            component.prizeIcon.OnClickEvent = OnClickBtn;
        }
        
        /// <summary>
        /// Stops and drops the quality effect started by DrawEffect, so a later DrawEffect starts
        /// from an empty slot.
        /// </summary>
        public void OnClear()
        {
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
        }

        /// <summary>
        /// Null data leaves the previous drawing untouched. The root is switched on before the
        /// check so that a slot hidden for an itemId of -1 shows again once it is given a real
        /// item. An itemId of -1 keeps the slot hidden and skips Draw.
        /// </summary>
        public void SetData(object data)
        {
            if (data != null)
            {
                SlotMachineInfo info = data as SlotMachineInfo;
                Item = new ItemEntity(info.itemId, info.count);
                GameObjectUtil.SetActive(component.all, true);
                if (Item.itemId == -1)
                {
                    GameObjectUtil.SetActive(component.all, false);
                    return;
                }
                Draw();
            }
        }
        private void OnClickBtn()
        {
            TipsUtils.OpenCommonItemPop(Item.itemId);
        }
        /// <summary>
        /// Icon and quality frame are loaded through the window. Actor and card items show a
        /// quality sprite in actor_Qua. Pet and equip items show a tier sprite in quaTxt, built
        /// from the linked PetDB or EquipDB jieLevel and the item's quality. Other item types hide
        /// quaTxt. A missing pet or equip record returns early, which leaves the count, hD and the
        /// effect as they were.
        /// </summary>
        void Draw()
        {
            win.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon, component.prizeIcon.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.itemBaseDB.quality), component.quaBg.GetComponent<Image>());
            GameObjectUtil.SetActive(component.actor_Qua.gameObject, Item.itemBaseDB.itemType == ItemType.AddActorItem);
            if (Item == null)
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.actor_Qua, false);
                return;
            }
            else
            {
                if (Item.itemBaseDB.itemType == ItemType.AddActorItem || Item.itemBaseDB.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive(component.quaTxt, false);
                    GameObjectUtil.SetActive(component.actor_Qua, true);
                    component.actor_Qua.text = UIConfigure.GetSpriteByQua(Item.itemBaseDB.quality);
                }
                else if (Item.itemBaseDB.itemType == ItemType.PetItem)
                {
                    PetDB petDB = DB.Get<PetDB>((Item.itemBaseDB as PetUpgradeItemDB).petId);
                    if (petDB == null)
                    {
                        return;
                    }
                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(petDB.jieLevel, Item.itemBaseDB.quality);
                }
                else if (Item.itemBaseDB.itemType == ItemType.AddEquipItem)
                {
                    EquipDB equipDB = DB.Get<EquipDB>((Item.itemBaseDB as AddEquipItemDB).equipId);
                    if (equipDB == null)
                    {
                        return;
                    }
                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(equipDB.jieLevel, Item.itemBaseDB.quality);
                }
                else
                    GameObjectUtil.SetActive(component.quaTxt, false);
            }
            component.prizeNum.text = Item.count.ToString();
            GameObjectUtil.SetActive(component.hD, false);
            DrawEffect();
        }
        /// <summary>
        /// Items of quality 3 and above get a background effect chosen by quality and parented to
        /// quaBg; below 3 nothing plays. The callback moves the effect to first sibling so it draws
        /// behind quaBg's other children, and scales it to 0.9. The reference is kept in the effect
        /// field for OnClear.
        /// </summary>
        public void DrawEffect()
        {
            if (Item.itemBaseDB.quality >= 3)
            {
                int effId = UIConfigure.GetItemBgEffectByQuality(Item.itemBaseDB.quality);
                effect = EffectUtils.PlayEffecting(effId, component.quaBg.transform, Vector3.zero, (effect) =>
                {
                    effect.EffTrans.SetAsFirstSibling();
                    effect.SetScale(0.9f);
                });
            }
        }
    }


    /// <summary>
    /// One row of the record popup. Rows are created by the popup's list and receive a
    /// SlotMachineRecordInfo through SetData. Each row owns a nested LoopScrollCellList of prize
    /// cells.
    /// </summary>
    public class SlotMachineRecordItem : UIExtern.LoopScrollCellItemDelegate
    {
        public SlotMachineRecordInfo info;
        public SlotMachineRecordPopWindow win;
        private SlotMachineRecordItemComponent component;
        private UIExtern.LoopScrollCellList rankGroup;
        public int ChooseID;
        public int BigPrizeID;
        public SlotMachineRecordItem(SlotMachineRecordPopWindow window)
        {
            win = window;
        }
        /// <summary>
        /// The nested list's factory passes this row to each SlotRecordPrizeItem, which takes the
        /// popup window from it. The constructor must therefore have set win before any nested cell
        /// is built.
        /// </summary>
        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new SlotMachineRecordItemComponent(transform);

            this.rankGroup = component.cellGroup.GetComponent<UIExtern.LoopScrollCellList>();
            rankGroup.SetItemLogicDelegate(() =>
            {

                return new SlotRecordPrizeItem(this);
            });
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
           
            info = data as SlotMachineRecordInfo;
            Draw();
            Refresh();
        }
        public void Draw()
        {
            // info.time is divided by 1000 and truncated to int before formatting with '-' as the
            // separator, so 1,700,000 becomes 1700.
            string time = TimeUtil.FormatTime((int)(info.time / 1000), '-');
            component.time_txt.text = time;
        }
        /// <summary>
        /// Pairs ItemIds[i] with Counts[i] to build fresh ItemEntity values. Counts must hold at
        /// least as many entries as ItemIds, or the indexing throws. An empty ItemIds gives an
        /// empty nested list.
        /// </summary>
        public void Refresh()
        {
            List<ItemEntity> itemLists = new List<ItemEntity>();
            for (int i = 0; i < info.ItemIds.Count; i++)
            {
                itemLists.Add(new ItemEntity(info.ItemIds[i], info.Counts[i]));
            }
            rankGroup.SetDataList<ItemEntity>(itemLists);
        }
        /// <summary>
        /// Asks the nested list to refresh all its cells, without building new ItemEntity values
        /// the way Refresh does.
        /// </summary>
        public void RefreshAll()
        {
            rankGroup.RefreshAllItem();
        }
    }


    /// <summary>
    /// Count prize cell in the main slot window. It shows the prize item and the shared
    /// SlotMachineData count measured against PrizeInfo.count, and it claims the prize when clicked
    /// once the count is reached.
    /// </summary>
    public class SlotPrizeItem : UIExtern.LoopScrollCellItemDelegate
    {
        private Transform transform;

        public BagPropItemComponent component;
        public ItemEntity Item;
        public CountPrizeInfo PrizeInfo;
        private SlotMachineWindow win;
        private Transform mesh, gou;
        private Text count;
        private int PrizeId;

        public SlotPrizeItem(SlotMachineWindow win)
        {
            this.win = win;
        }
        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            mesh = transform.Find("mesh");
            gou = transform.Find("gou");
            count = transform.Find("count").GetComponent<Text>();
            component = new BagPropItemComponent(transform.Find("SlotPropItem"));
            component.prizeIcon.OnClickEvent = OnClickBtn;
        }

        /// <summary>
        /// Only the first item of PrizeInfo.Prize is shown. SetCount runs before the itemId -1
        /// check, so the progress text updates even when the item is hidden. As in SlotMachineItem,
        /// the root is re-enabled first so a reused cell can reappear.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                PrizeInfo = data as CountPrizeInfo;
                CommonItemData itemData = CommonUtil.GetPrizeItemData(PrizeInfo.Prize)[0];
                SetCount();
                Item = new ItemEntity(itemData.Id, (int)itemData.GetNum());
                GameObjectUtil.SetActive(component.all, true);
                if (Item.itemId == -1)
                {
                    GameObjectUtil.SetActive(component.all, false);
                    return;
                }
                Draw();
            }
        }
        /// <summary>
        /// Both draw events rerun SetCount, so progress and claim state follow the shared count.
        /// The handlers must be removed in OnUnRegister using the same method, or a released cell
        /// keeps reacting.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            Event.EventModule.Ins.WatchEvent(EventId.SlotMachine_LottoryPrize, SetCount);
            Event.EventModule.Ins.WatchEvent(EventId.SlotMachine_LottoryCountPrize, SetCount);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Event.EventModule.Ins.RemoveEvent(EventId.SlotMachine_LottoryPrize, SetCount);
            Event.EventModule.Ins.RemoveEvent(EventId.SlotMachine_LottoryCountPrize, SetCount);
        }
        /// <summary>
        /// Reads PrizeInfo, so SetData must have run first. Shows current/required, for example
        /// 7/10, in one colour below the threshold and another at or above it. mesh and gou show
        /// when GetStatusByCountprize returns true for the prize id. hD shows only when that status
        /// is false and the count has reached PrizeInfo.count, for example a count of 10 against a
        /// requirement of 10 with status false.
        /// </summary>
        public void SetCount()
        {
            count.text = $"{ManagedSingleton<SlotMachineData>.Ins.count}/{PrizeInfo.count}";
            if (ManagedSingleton<SlotMachineData>.Ins.count >= PrizeInfo.count)
            {
                count.color = ColorUtil.HexToColor("43c32f");
            }
            else
            {
                count.color = ColorUtil.HexToColor("755041");
            }
            GameObjectUtil.SetActive(mesh, ManagedSingleton<SlotMachineData>.Ins.GetStatusByCountprize(PrizeInfo.id));
            GameObjectUtil.SetActive(gou, ManagedSingleton<SlotMachineData>.Ins.GetStatusByCountprize(PrizeInfo.id));
            GameObjectUtil.SetActive(component.hD, !(ManagedSingleton<SlotMachineData>.Ins.GetStatusByCountprize(PrizeInfo.id)||ManagedSingleton<SlotMachineData>.Ins.count<PrizeInfo.count));
        }
        /// <summary>
        /// The claim request is sent under the same condition that shows hD. It passes the machine
        /// id and the required count, not the prize id. In every other case the click opens the
        /// item's info popup.
        /// </summary>
        private void OnClickBtn()
        {
            if (!ManagedSingleton<SlotMachineData>.Ins.GetStatusByCountprize(PrizeInfo.id) && ManagedSingleton<SlotMachineData>.Ins.count >= PrizeInfo.count)
            {
                BaseRequester<SlotMachineRequester>.Ins.GetPrize(ManagedSingleton<SlotMachineData>.Ins.id, PrizeInfo.count);
                return;
            }
            TipsUtils.OpenCommonItemPop(Item.itemId);

        }
        /// <summary>
        /// Matches SlotMachineItem.Draw with three differences: equip items fall into the plain
        /// branch and hide quaTxt, hD is left to SetCount, and no effect is started.
        /// </summary>
        void Draw()
        {
            win.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon, component.prizeIcon.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.itemBaseDB.quality), component.quaBg.GetComponent<Image>());
            GameObjectUtil.SetActive(component.actor_Qua.gameObject, Item.itemBaseDB.itemType == ItemType.AddActorItem);
            if (Item == null)
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.actor_Qua, false);
                return;
            }
            else
            {
                if (Item.itemBaseDB.itemType == ItemType.AddActorItem || Item.itemBaseDB.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive(component.quaTxt, false);
                    GameObjectUtil.SetActive(component.actor_Qua, true);
                    component.actor_Qua.text = UIConfigure.GetSpriteByQua(Item.itemBaseDB.quality);
                }
                else if (Item.itemBaseDB.itemType == ItemType.PetItem)
                {
                    PetDB petDB = DB.Get<PetDB>((Item.itemBaseDB as PetUpgradeItemDB).petId);
                    if (petDB == null)
                    {
                        return;
                    }
                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(petDB.jieLevel, Item.itemBaseDB.quality);
                }
                else
                    GameObjectUtil.SetActive(component.quaTxt, false);
            }
            component.prizeNum.text = Item.count.ToString();
        }
    }

    /// <summary>
    /// Prize cell inside a record row, created by SlotMachineRecordItem's nested list. It draws
    /// into a slotprizeItemComponent and plays its own quality effect.
    /// </summary>
    public class SlotRecordPrizeItem : UIExtern.LoopScrollCellItemDelegate
    {
        private Transform transform;
        private ItemEntity itemData;
        private SlotMachineRecordPopWindow win;
        private SlotMachineRecordItem view;
        private slotprizeItemComponent component;
        public int PrizeId;
        private Effect effect;
        public SlotRecordPrizeItem(SlotMachineRecordItem view)
        {
            this.view = view;
            this.win = view.win;
        }

        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            component = new slotprizeItemComponent(this.Transform);
            component.lookBtn.OnClickEvent = OnClick;
        }

        /// <summary>
        /// Cells are reused, so the previous item's effect is stopped before the new item is drawn;
        /// otherwise effects would pile up on component.bg.
        /// </summary>
        public override void SetData(object data)
        {
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
            itemData = data as ItemEntity;
            Refresh();
        }
        /// <summary>
        /// Both texts are cleared first so a reused cell keeps no badge from its last item. Actor
        /// items get a quality sprite in quaTxt. Equip and pet items get a tier sprite in quaNum,
        /// built from the linked record's own jieLevel and quality. Other item types leave both
        /// texts empty.
        /// </summary>
        public void Refresh()
        {
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.itemBaseDB.quality), component.bg);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.itemBaseDB.icon, component.iconBg);
            component.numTxt.text = itemData.count.ToString();
            component.quaTxt.text = "";
            component.quaNum.text = "";
            if (itemData.itemBaseDB.itemType == ItemType.AddActorItem)
            {
                component.quaTxt.text = UIConfigure.GetSpriteByQua(itemData.itemBaseDB.quality);
            }
            else if (itemData.itemBaseDB.itemType == ItemType.AddEquipItem)
            {
                EquipDB equipDB = DB.Get<EquipDB>((itemData.itemBaseDB as AddEquipItemDB).equipId);
                component.quaNum.text = UIConfigure.NumToSprite(equipDB.jieLevel, equipDB.quality);
            }
            else if (itemData.itemBaseDB.itemType == ItemType.PetItem)
            {
                PetDB petDB = DB.Get<PetDB>((itemData.itemBaseDB as PetUpgradeItemDB).petId);
                component.quaNum.text = UIConfigure.NumToSprite(petDB.jieLevel, petDB.quality);
            }
            else
            {
                component.quaTxt.text = "";
                component.quaNum.text = "";
            }
            DrawEffect();
        }

        private void OnClick()
        {
            TipsUtils.OpenCommonItemPop(itemData.itemId);
        }

        /// <summary>
        /// Applies the same quality rule as SlotMachineItem.DrawEffect, but parents the effect to
        /// component.bg. The reference is kept so the next SetData can stop it.
        /// </summary>
        public void DrawEffect()
        {
            if (itemData.itemBaseDB.quality >= 3)
            {
                int effId = UIConfigure.GetItemBgEffectByQuality(itemData.itemBaseDB.quality);
                effect = EffectUtils.PlayEffecting(effId, component.bg.transform, Vector3.zero, (effect) =>
                {
                    effect.EffTrans.SetAsFirstSibling();
                    effect.SetScale(0.9f);
                });
            }
        }
    }
}
