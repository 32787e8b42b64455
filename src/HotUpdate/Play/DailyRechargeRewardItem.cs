/*
 * Shows one day's reward slot in the daily recharge window. It draws the item's quality frame,
 * icon, count, grade text and a quality effect, or a blank frame with a question mark when no item
 * is set. The window calls SetData(info, day) to fix which day's prize record the slot uses, and
 * SetData(info, item) to show an item. Every prize lookup, in the click handlers and in the choice
 * callback, goes through that day. When a choice list is present, a click opens the gift picker
 * behind the window's mask, and a pick stores the chosen id in the prize record and redraws the
 * slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DailyRechargeRewardItem
    {
        public Transform Transform { get; private set; }
        DailyRechargeWindow win;
        ChargeFirstRewardItemComponent component;
        HotUpdate.UIExtern.S3Button btn;
        int day;
        DailyRechargeInfo info;
        CommonItemData itemData;
        List<CommonItemData> chooseData;

        /// <summary>
        /// Quality effect now playing under effectParent, kept so it can be released before a
        /// redraw or by ReleaseEffect.
        /// </summary>
        Effect effect;

        public DailyRechargeRewardItem(Transform trans, DailyRechargeWindow window)
        {
            Transform = trans;
            win = window;
            component = new ChargeFirstRewardItemComponent(Transform);

            btn = Transform.GetComponent<HotUpdate.UIExtern.S3Button>();
            btn.OnClickEvent = OnClick;

            component.refreshIcon.GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent = OnChoosePrize;
        }

        /// <summary>
        /// Clearing the field after Release makes a second call do nothing.
        /// </summary>
        public void ReleaseEffect()
        {
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
        }

        /// <summary>
        /// Only stores the record and day and draws nothing; day must be set here before any click,
        /// since every prize lookup uses it.
        /// </summary>
        public void SetData(DailyRechargeInfo data, int d)
        {
            info = data;
            day = d;
        }

        /// <summary>
        /// Activates the slot and redraws it; a null item leaves it as the question-mark
        /// placeholder, or the choice-list preview if one is present.
        /// </summary>
        public void SetData(DailyRechargeInfo info, CommonItemData temp)
        {
            GameObjectUtil.SetActive(Transform, true);
            this.info = info;
            this.itemData = temp;
            RefreshData();

        }

        private void RefreshData()
        {

            // Both grade texts are cleared first because only some item types fill them, so a
            // redraw with another type would otherwise keep stale text.
            component.quaTxt.text = "";
            component.qua1Txt.text = "";
            // Drop the effect from the last draw first, otherwise a redraw would put a second
            // effect on the slot.
            ReleaseEffect();
            if (itemData != null)
            {
                ItemBaseDB itemDB = itemData.ItemBaseDB;

                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), btn.image);
                win.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.icon);

                component.numTxt.text = itemData.GetNumStr();

                // Actor and card items show quality in quaTxt; equipment and pet items show grade
                // and quality in qua1Txt through NumToSprite.
                if (itemDB.itemType == ItemType.AddActorItem)
                {
                    component.quaTxt.text = UIConfigure.GetSpriteByQua(itemDB.quality);
                }
                else if (itemDB.itemType == ItemType.Card)
                {
                    PetDB petDB = DB.Get<PetDB>((itemDB as PetUpgradeItemDB).petId);

                    component.quaTxt.text = UIConfigure.GetSpriteByQua(itemDB.quality);
                }

                if (itemDB.itemType == ItemType.AddEquipItem)
                {
                    EquipDB equipDB = DB.Get<EquipDB>((itemDB as AddEquipItemDB).equipId);

                    component.qua1Txt.text = UIConfigure.NumToSprite(equipDB.jieLevel, equipDB.quality);
                }
                else if (itemDB.itemType == ItemType.PetItem)
                {
                    PetDB petDB = DB.Get<PetDB>((itemDB as PetUpgradeItemDB).petId);

                    component.qua1Txt.text = UIConfigure.NumToSprite(petDB.jieLevel, petDB.quality);
                }


                // Only quality 3 and above gets an effect, e.g. quality 5 plays 2000234.
                if (itemData.ItemBaseDB.quality >= 3)
                {
                    var effectId = GetEffectByQuality(itemData.ItemBaseDB.quality);
                    effect = EffectUtils.PlayEffecting(effectId, component.effectParent.transform, Vector3.zero);
                }
            }
            else if (chooseData != null && chooseData.Count > 0)
            {
                // With no item but a choice list, the first candidate decides the grade text and
                // effect, while the frame and icon are not loaded here.
                var temp = ManagedSingleton<BagData>.Ins.GetItemBaseDB(chooseData[0].Id);

                if (temp.itemType == ItemType.AddEquipItem)
                {
                    EquipDB equipDB = DB.Get<EquipDB>((temp as AddEquipItemDB).equipId);

                    component.qua1Txt.text = UIConfigure.NumToSprite(equipDB.jieLevel, equipDB.quality);
                }
                else if (temp.itemType == ItemType.PetItem)
                {
                    PetDB petDB = DB.Get<PetDB>((temp as PetUpgradeItemDB).petId);

                    component.qua1Txt.text = UIConfigure.NumToSprite(petDB.jieLevel, petDB.quality);
                }

                if (temp.quality >= 3)
                {
                    var effectId = GetEffectByQuality(temp.quality);
                    effect = EffectUtils.PlayEffecting(effectId, component.effectParent.transform, Vector3.zero);
                }
            }
            else
            {
                // Neither an item nor choices: show the quality-0 frame as an empty slot.
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(0), btn.image);
            }
            
            // Visibility rules: the info group and claimed marks need an item, the question icon
            // shows only without one, the refresh icon only with a choice list, and hD follows
            // Status == 1; info must be non-null by now.
            GameObjectUtil.SetActive(component.infoGroup, itemData != null);
            GameObjectUtil.SetActive(component.refreshIcon, chooseData != null);
            GameObjectUtil.SetActive(component.questionIcon, itemData == null);
            GameObjectUtil.SetActive(component.hD, info.Status == 1);
            GameObjectUtil.SetActive(component.hasGetIcon, itemData != null && info.HasGetAllPrize);
            GameObjectUtil.SetActive(component.hasGetMask, itemData != null && info.HasGetAllPrize);

        }

        private void OnClick()
        {
            // A prize not yet chosen with a choice list opens the picker and returns, so the item
            // popup is not opened as well; otherwise an item shows its detail popup.
            ChargeFirstPrizeInfo prizeInfo = info.GetPrizeInfo(day);

            if (chooseData != null && !prizeInfo.HasChoose)
            {
                win.ShowMask(true);

                TipsUtils.OpenGiftSelectPopView(win, Transform, chooseData,
                    OnSelectChooseItem, OnCancelChooseItem);

                return;
            }

            if (itemData != null)
            {
                TipsUtils.OpenCommonItemPop(itemData.Id);
            }
        }

        /// <summary>
        /// Unlike OnClick, this does not check HasChoose, so the picker opens again after a choice
        /// has been made.
        /// </summary>
        private void OnChoosePrize()
        {
            ChargeFirstPrizeInfo prizeInfo = info.GetPrizeInfo(day);

            if (chooseData != null)
            {
                win.ShowMask(true);

                TipsUtils.OpenGiftSelectPopView(win, Transform, chooseData,
                    OnSelectChooseItem, OnCancelChooseItem);
            }
        }

        /// <summary>
        /// Stores the pick in the day's prize record and wraps it as the slot's item, so the redraw
        /// shows the info group instead of the question mark.
        /// </summary>
        private void OnSelectChooseItem(CommonItemData data)
        {
            win.ShowMask(false);
            info.GetPrizeInfo(day).ChooseItemId = data.Id;

            itemData = new RewardItemData(data);

            RefreshData();
        }

        private void OnCancelChooseItem()
        {
            win.ShowMask(false);
        }

        /// <summary>
        /// Maps qualities 3 to 9 to effect ids; any other value returns the same id as quality 3,
        /// e.g. quality 10 gives 2000232.
        /// </summary>
        int GetEffectByQuality(int quality)
        {
            switch (quality)
            {
                case 3:
                    return 2000232;
                case 4:
                    return 2000233;
                case 5:
                    return 2000234;
                case 6:
                    return 2000236;
                case 7:
                    return 2000237;
                case 8:
                    return 2000238;
                case 9:
                    return 2000235;
            }
            return 2000232;
        }
    }
}
