/*
 * Renders one reward inside a gift-bag row. SetData takes a CommonItemData, stops any effect from
 * the previous item, and loads the icon and quality frame through the EntrancePackageWindow. It
 * then shows the count and optional tier text and starts a quality effect for quality 3 and up.
 * The parent row calls SetColor and Setdefault to toggle the Mash overlay for a sold-out bag. The
 * look button opens the item's info popup.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    public class GiftCellItem : LoopScrollCellItemDelegate
    {
        private Transform transform;

        private Image bgImage;
        private Image iconImage;
        /// <summary>
        /// Overlay toggled only by the parent row's sold-out state.
        /// </summary>
        private Image Mash;
        private Text numTxt;
        private Text quaTxt;
        
        private S3Button lookBtn;

        /// <summary>
        /// Held so the next SetData can stop it; without that, reused cells would stack effects.
        /// </summary>
        private Effect effect;
        private CommonItemData itemData;
        private EntrancePackageWindow win;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            win = Singleton<WindowManager>.Ins.Get<EntrancePackageWindow>();

            bgImage = transform.GetComponent<Image>();
            iconImage = transform.Find("IconBg").GetComponent<Image>();
            Mash= transform.Find("Mash").GetComponent<Image>();
            numTxt = transform.Find("NumTxt").GetComponent<Text>();

            quaTxt = transform.Find("QuaTxt").GetComponent<Text>();

            lookBtn = transform.Find("lookBtn").GetComponent<S3Button>();

            lookBtn.OnClickEvent = OnLookCurrency;
        }

        public void SetColor()
        {
            GameObjectUtil.SetActive(Mash, true);
        }
        public void Setdefault()
        {
            GameObjectUtil.SetActive(Mash, false);
        }
        private void OnLookCurrency()
        {
            // Reads itemData, so a click before SetData throws.
            TipsUtils.OpenCommonItemPop(itemData.Id);
        }

        public override void SetData(object data)
        {
            itemData = data as CommonItemData;
            // Stops the previous item's effect before the new one is drawn.
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }

            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, iconImage);
            numTxt.text = itemData.GetNumStr();
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), bgImage);
            // Tier text appears only when JieLevel is non-empty; otherwise the label is hidden so
            // stale text is not shown.
            if(!string.IsNullOrEmpty(itemData.JieLevel))
            {
                GameObjectUtil.SetActive(quaTxt, true);
                quaTxt.text = UIConfigure.NumToSprite(itemData.JieLevel, itemData.ItemBaseDB.quality);
            }
            else
            {
                GameObjectUtil.SetActive(quaTxt, false);
            }
            DrawEffect();
        }
        /// <summary>
        /// 特效
        /// </summary>
        public void DrawEffect()
        {
            // Below quality 3 no effect starts, and effect stays null after SetData cleared it.
            if (itemData.ItemBaseDB.quality >= 3)
            {
                int sfxId = UIConfigure.GetItemBgEffectByQuality(itemData.ItemBaseDB.quality);
                effect= EffectUtils.PlayEffecting(sfxId, bgImage.transform, Vector3.zero, (Effect loadedEffect) =>
                {
                    // Moved to first sibling under the background so that later siblings draw over
                    // the effect.
                    loadedEffect.EffTrans.SetAsFirstSibling();
                }, null, false, false);
            }
        }
    }
}
