/*
 * Shows one day's prize slot in a reward window. It either displays a fixed reward or lets the
 * player pick one reward from a list of candidates. ChargeFirstRewardItemComponent looks up the
 * slot's child widgets once. ChargeFirstRewardItem keeps the day's prize record and the reward
 * data, and RefreshData rebuilds the frame, texts, quality effect and status overlays from them.
 * SetData(ChargeFirstInfo, int) must run before SetData(RewardItemData, ...) because RefreshData
 * reads info.GetPrizeInfo(day). Picking from the selection popup writes ChooseItemId on the prize
 * record and turns the pick into the displayed reward.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// Each widget is found by a fixed path relative to the item root. If a path is missing, Find
    /// returns null and the GetComponent call on it throws.
    /// </summary>
    public class ChargeFirstRewardItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button refreshIcon;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image questionIcon;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image hasGetMask;
        [HideInInspector]
        public Image hasGetIcon;
        [HideInInspector]
        public Text numTxt;
        [HideInInspector]
        public Text quaTxt;
        [HideInInspector]
        public Text qua1Txt;
        [HideInInspector]
        public GameObject effectParent;
        [HideInInspector]
        public GameObject infoGroup;
        public ChargeFirstRewardItemComponent(Transform transform): base(transform)
        {
            this.refreshIcon = mTransform.Find("RefreshIcon").GetComponent<S3Button>();
            // Icon and NumTxt sit under InfoGroup, so hiding infoGroup in RefreshData hides them
            // as well.
            this.icon = mTransform.Find("InfoGroup/Icon").GetComponent<Image>();
            this.questionIcon = mTransform.Find("QuestionIcon").GetComponent<Image>();
            this.hD = mTransform.Find("HD").GetComponent<Image>();
            this.hasGetMask = mTransform.Find("HasGetMask").GetComponent<Image>();
            this.hasGetIcon = mTransform.Find("HasGetIcon").GetComponent<Image>();
            this.numTxt = mTransform.Find("InfoGroup/NumTxt").GetComponent<Text>();
            this.quaTxt = mTransform.Find("QuaTxt").GetComponent<Text>();
            this.qua1Txt = mTransform.Find("Qua1Txt").GetComponent<Text>();
            this.effectParent = mTransform.Find("effectParent").gameObject;
            this.infoGroup = mTransform.Find("InfoGroup").gameObject;
        }
    }
    
    public class ChargeFirstRewardItem
    {
        public Transform Transform { get; private set; }

        /// <summary>
        /// The owning window loads textures and shows or hides the input-blocking mask for popups.
        /// </summary>
        private ChargeFirstWindow win;
        private ChargeFirstRewardItemComponent component;
        private S3Button btn;
        
        /// <summary>
        /// day and info together select the prize record used for the claim state and for storing a
        /// pick.
        /// </summary>
        private int day;
        private ChargeFirstInfo info;
        //成功获取的奖励
        private RewardItemData itemData;
        //未获取的奖励
        private List<CommonItemData> chooseData;

        /// <summary>
        /// The quality effect currently playing is kept so it can be released before the slot is
        /// redrawn.
        /// </summary>
        private Effect effect;

        /// <summary>
        /// Clicking the slot root runs OnClick, and clicking the refresh icon reopens the selection
        /// popup through OnChoosePrize.
        /// </summary>
        public ChargeFirstRewardItem(Transform trans, ChargeFirstWindow window)
        {
            Transform = trans;
            win = window;
            component = new ChargeFirstRewardItemComponent(Transform);
            btn = Transform.GetComponent<S3Button>();
            btn.OnClickEvent = OnClick;
            component.refreshIcon.GetComponent<S3Button>().OnClickEvent = OnChoosePrize;
        }

        public void ReleaseEffect()
        {
            // The field is nulled after release, so later calls from RefreshData do nothing until
            // a new effect plays.
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
        }

        public void SetData(ChargeFirstInfo data, int d)
        {
            info = data;
            day = d;
        }

        /// <summary>
        /// choose defaults to null, which means there is nothing to pick. A call with both
        /// arguments null shows the empty quality-0 frame.
        /// </summary>
        public void SetData(RewardItemData data, List<CommonItemData> choose = null)
        {
            GameObjectUtil.SetActive(Transform, true);
            itemData = data;
            chooseData = choose;
            RefreshData();
        }

        private void RefreshData()
        {
            // The texts are cleared and the effect released first, so a reused slot does not keep
            // the previous item's quality marks or stack a second effect.
            component.quaTxt.text = "";
            component.qua1Txt.text = "";
            ReleaseEffect();
            if (itemData != null)
            {
                var itemDB = itemData.ItemBaseDB;
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), btn.image, null);
                //icon
                win.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.icon);
                component.numTxt.text = itemData.GetNumStr();
            
                // Only actor items get the quality sprite in quaTxt. Equip and pet items get a
                // grade sprite built from the linked record's jieLevel and quality in qua1Txt.
                if (itemDB.itemType == ItemType.AddActorItem)
                {
                    component.quaTxt.text = UIConfigure.GetSpriteByQua(itemDB.quality);
                }
                if (itemDB.itemType == ItemType.AddEquipItem)
                {
                    var equipDb = DB.Get<EquipDB>((itemDB as AddEquipItemDB).equipId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(equipDb.jieLevel, equipDb.quality);
                }
                else if (itemDB.itemType == ItemType.PetItem)
                {
                    var petDb = DB.Get<PetDB>((itemDB as PetUpgradeItemDB).petId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(petDb.jieLevel, petDb.quality);
                }
                
                //特效
                if (itemData.ItemBaseDB.quality >= 3)
                {
                    var effectId = GetEffectByQuality(itemData.ItemBaseDB.quality);
                    effect = EffectUtils.PlayEffecting(effectId, component.effectParent.transform, Vector3.zero);
                }
            }
            else if (chooseData != null && chooseData.Count > 0)
            {
                // While no reward is fixed, only the first candidate sets the preview grade mark
                // and the effect. The frame and icon are not loaded in this branch.
                var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(chooseData[0].Id);
                if (itemDB.itemType == ItemType.AddEquipItem)
                {
                    var equipDb = DB.Get<EquipDB>((itemDB as AddEquipItemDB).equipId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(equipDb.jieLevel, equipDb.quality);
                }
                else if (itemDB.itemType == ItemType.PetItem)
                {
                    var petDb = DB.Get<PetDB>((itemDB as PetUpgradeItemDB).petId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(petDb.jieLevel, petDb.quality);
                }
                
                //特效
                if (itemDB.quality >= 3)
                {
                    var effectId = GetEffectByQuality(itemDB.quality);
                    effect = EffectUtils.PlayEffecting(effectId, component.effectParent.transform, Vector3.zero);
                }
            }
            else
            {
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(0), btn.image, null);
            }
            
            // With a fixed reward that has been claimed, the info group, claimed icon and mask
            // show and the question icon hides. hD shows only when the day's condition is met and
            // the prize is unclaimed, whether or not a reward is fixed.
            GameObjectUtil.SetActive(component.infoGroup, itemData != null);
            GameObjectUtil.SetActive(component.refreshIcon, chooseData != null);
            GameObjectUtil.SetActive(component.questionIcon, itemData == null);
            GameObjectUtil.SetActive(component.hD, info.CheckGetPrizeCondition(day) && !info.GetPrizeInfo(day).HasGetPrize);
            GameObjectUtil.SetActive(component.hasGetIcon, itemData != null && info.GetPrizeInfo(day).HasGetPrize);
            GameObjectUtil.SetActive(component.hasGetMask, itemData != null && info.GetPrizeInfo(day).HasGetPrize);
        }

        /// <summary>
        /// While candidates exist and none has been picked, a click opens the selection popup.
        /// Otherwise it opens the item info for the fixed reward, and it does nothing when there is
        /// neither.
        /// </summary>
        private void OnClick()
        {
            var prize = info.GetPrizeInfo(day);
            if (chooseData != null && !prize.HasChoose)
            {
                win.ShowMask(true);
                TipsUtils.OpenGiftSelectPopView(win, Transform, chooseData, OnSelectChooseItem, OnCancelChooseItem);
            }
            else
            {
                if (itemData != null)
                {
                    TipsUtils.OpenCommonItemPop(itemData.Id);
                }
            }
        }

        /// <summary>
        /// Unlike OnClick, this does not check HasChoose, so the player can change an earlier pick.
        /// </summary>
        private void OnChoosePrize()
        {
            var prize = info.GetPrizeInfo(day);
            if (chooseData !=null)
            {
                win.ShowMask(true);
                TipsUtils.OpenGiftSelectPopView(win, Transform, chooseData, OnSelectChooseItem, OnCancelChooseItem);
            }
        }
        
        
        /// <summary>
        /// The pick is stored on the shared prize record and wrapped as the fixed reward.
        /// chooseData stays set, so the refresh icon stays visible after the redraw.
        /// </summary>
        private void OnSelectChooseItem(CommonItemData data)
        {
            win.ShowMask(false);
            var prize = info.GetPrizeInfo(day);
            prize.ChooseItemId = data.Id;
            itemData = new RewardItemData(data);
            
            RefreshData();
        }
        
        /// <summary>
        /// Cancelling only lifts the mask and leaves any earlier pick and the display unchanged.
        /// </summary>
        private void OnCancelChooseItem()
        {
            win.ShowMask(false);
        }

        /// <summary>
        /// Qualities 3 to 9 each map to their own effect id. Any other value falls back to the id
        /// used for quality 3.
        /// </summary>
        private int GetEffectByQuality(int quality)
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
                default:
                    return 2000232;
            }
        }
    }
}
