/*
 * Drives one cell of a looped scroll list that shows an item: icon, quality background, count, a
 * quality or tier label, and a background effect for quality 3 and above. SetData repaints the
 * reused cell and replaces any effect left over from its previous item. Clicking the look button
 * opens the item popup for the stored id.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using AOT;
using Proto;

namespace HotUpdate.Play
{
    public class HighArenaCellItem :LoopScrollCellItemDelegate
    {
        private BaseView view;
        private int id;
        private Effect effect;
        private S3Button btn;
        private Image icon;
        private Text count;
        private Text Qua;
        private Text actor;
        private Image mesh;
        private CommonItemData itemData;
        public HighArenaCellItem(BaseView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            btn = transform.Find("lookBtn").GetComponent<S3Button>();
            icon = transform.Find("IconBg").GetComponent<Image>();
            count = transform.Find("NumTxt").GetComponent<Text>();
            Qua = transform.Find("QuaTxt").GetComponent<Text>();
            actor = transform.Find("actor_Qua").GetComponent<Text>();
            mesh = transform.Find("Mash").GetComponent<Image>();
            btn.OnClickEvent = OnClick;
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            // Scale is reset on every SetData because the cell object is reused, and any running
            // effect is stopped first, so a cell that moves to an item below quality 3 keeps no
            // effect.
            this.Transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
            if (data != null)
            {
                itemData = (data as CommonItemData);
                id = itemData.Id;
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), this.Transform.GetComponent<Image>());
                // For Card items this first hides actor and the branch below shows it again; any
                // other type that is not AddActorItem leaves it hidden.
                GameObjectUtil.SetActive(actor.gameObject, itemData.ItemBaseDB.itemType == ItemType.AddActorItem);
                if (itemData.ItemBaseDB.itemType == ItemType.AddActorItem||itemData.ItemBaseDB.itemType == ItemType.Card)
                {
                    Qua.SetActive(false);
                    actor.SetActive(true);
                    actor.text = UIConfigure.GetSpriteByQua(itemData.ItemBaseDB.quality);
                }
                else if (!string.IsNullOrEmpty(itemData.JieLevel))
                {
                    Qua.SetActive(true);
                    actor.SetActive(false);
                    Qua.text = UIConfigure.NumToSprite(itemData.JieLevel, itemData.ItemBaseDB.quality);
                }
                else
                {
                    Qua.SetActive(false);
                }
                count.text = itemData.GetNumStr();
                DrawEffect();
            }
        }
        private void OnClick()
        {
            TipsUtils.OpenCommonItemPop(id);
        }
     
        public void DrawEffect()
        {
            if (itemData.ItemBaseDB.quality >= 3)
            {
                int effectId = UIConfigure.GetItemBgEffectByQuality(itemData.ItemBaseDB.quality);
                // The effect's transform is moved to first sibling, ahead of the cell's other
                // children, and the returned effect is kept so the next SetData can stop it.
                this.effect = EffectUtils.PlayEffecting(effectId, Transform, Vector3.zero, effect =>
                 {
                     effect.EffTrans.SetAsFirstSibling();
                     effect.SetScale(1f);
                 });
            }
        }
    }
}
