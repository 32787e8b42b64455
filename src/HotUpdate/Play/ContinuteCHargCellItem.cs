/*
 * Displays one reward item inside a gift-bag row. SetData loads the item's icon, amount, quality
 * frame and optional level and quality marks, then starts a background effect for quality 3 and
 * up. The owning row calls SetColor and Setdefault to show or hide the claimed overlay, and the
 * look button opens the item's tip popup.
 */
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class ContinuteCHargCellItem : LoopScrollCellItemDelegate
    {
        private UnityEngine.Transform transform;
        private UnityEngine.UI.Image bgImage;
        private UnityEngine.UI.Image iconImage;
        private UnityEngine.UI.Image Mash;
        private UnityEngine.UI.Text numTxt;
        private UnityEngine.UI.Text quaTxt;
        private UnityEngine.UI.Text qua;

        /// <summary>
        /// Effect now playing on the frame; SetData stops and drops it, because cells are reused
        /// for other items.
        /// </summary>
        private Effect effect;
        private S3Button lookBtn;
        private CommonItemData itemData;
        private ContinuteChargeWindow win;
        public override void Initialize(LoopScrollCellItem item, UnityEngine.Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            win = WindowManager.Ins.Get<ContinuteChargeWindow>();
            bgImage = transform.GetComponent<UnityEngine.UI.Image>();
            iconImage = transform.Find("IconBg").GetComponent<UnityEngine.UI.Image>();
            Mash = transform.Find("Mash").GetComponent<UnityEngine.UI.Image>();
            numTxt = transform.Find("NumTxt").GetComponent<UnityEngine.UI.Text>();
            quaTxt = transform.Find("QuaTxt").GetComponent<UnityEngine.UI.Text>();
            qua = transform.Find("Qua").GetComponent<UnityEngine.UI.Text>();
            lookBtn = transform.Find("lookBtn").GetComponent<S3Button>();
            lookBtn.OnClickEvent = OnLookCurrency;
        }
        /// <summary>
        /// 已领取
        /// </summary>
        public void SetColor()
        {
            // Shows the Mash overlay; the row calls this for every cell once its entry is sold.
            GameObjectUtil.SetActive(Mash, true);
        }
        /// <summary>
        /// 默认
        /// </summary>
        public void Setdefault()
        {
            GameObjectUtil.SetActive(Mash, false);
        }

        private void OnLookCurrency()
        {
            // Uses the item bound by the last SetData call.
            TipsUtils.OpenCommonItemPop(itemData.Id, null);
        }

        /// <summary>
        /// 刷新Item数据
        /// </summary>
        /// <param name="data"></param>
        public override void SetData(object data)
        {
            itemData = data as CommonItemData;
            // Stop the previous item's effect before rebinding, so a reused cell neither keeps nor
            // stacks it.
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, iconImage);
            numTxt.text = itemData.GetNumStr();
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), bgImage);
            // The level mark shows only for a non-empty JieLevel, drawn as sprite text for the
            // item's quality.
            if (!string.IsNullOrEmpty(itemData.JieLevel))
            {
                GameObjectUtil.SetActive(quaTxt, true);
                quaTxt.text = UIConfigure.NumToSprite(itemData.JieLevel, itemData.ItemBaseDB.quality);
            }
            else
            {
                GameObjectUtil.SetActive(quaTxt, false);
            }
            // The quality mark shows only for AddActorItem and Card types.
            if (itemData.ItemBaseDB.itemType == ItemType.AddActorItem || itemData.ItemBaseDB.itemType == ItemType.Card)
            {
                GameObjectUtil.SetActive(qua, true);
                qua.text = UIConfigure.GetSpriteByQua(itemData.ItemBaseDB.quality);
            }
            else
            {
                GameObjectUtil.SetActive(qua, false);
            }
            DrawEffect();
        }

        public void DrawEffect()
        {
            // Only quality 3 and above gets an effect: quality 2 plays none, and quality 4 plays
            // the effect that GetItemBgEffectByQuality(4) returns.
            if (itemData.ItemBaseDB.quality >= 3)
            {
                var effId = UIConfigure.GetItemBgEffectByQuality(itemData.ItemBaseDB.quality);
                effect = EffectUtils.PlayEffecting(effId, bgImage.transform, UnityEngine.Vector3.zero, effect =>
                {
                    // Moved to first sibling under the frame so it draws behind the frame's other
                    // children, at scale 1.
                    effect.EffTrans.SetAsFirstSibling();
                    effect.SetScale(1f);
                });
            }
        }
    }
}
