/*
 * Renders one ancient-god cell in a looping scroll list. Initialize caches the child widgets once
 * for each pooled cell, SetData stores the ActorInfo and redraws, and OnSelectedChanged toggles
 * the highlight. Owned actors, which have a non-null proto, show their level and star in colour;
 * unowned ones are grayed and their level and star groups are hidden.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class WeaponSpiritActorItem : LoopScrollCellItemDelegate
    {
        private Image quaImg;
        private Image iconImg;
        private Image selectImg;
        private Image wuxingImg;
        private Text starTxt;
        private Text levelTxt;
        private Text quaTxt;
        private GameObject starGrp;
        private GameObject levelGrp;
        private GameObject upImg;
        
        /// <summary>
        /// Every texture load for this cell goes through this view.
        /// </summary>
        private BaseView view;
        private ActorInfo info;

        public WeaponSpiritActorItem(BaseView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Runs once for each pooled cell, before any SetData; every child path must exist under
        /// the cell's transform, because each Find result is used directly.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);

            quaImg = transform.GetComponent<Image>();
            iconImg = transform.Find("icon_img").GetComponent<Image>();
            selectImg = transform.Find("select_img").GetComponent<Image>();
            wuxingImg = transform.Find("AttrIma").GetComponent<Image>();

            starTxt = transform.Find("star_bg_img/star_txt").GetComponent<Text>();
            levelTxt = transform.Find("level_bg_img/level_txt").GetComponent<Text>();
            quaTxt = transform.Find("qua_txt").GetComponent<Text>();

            starGrp = transform.Find("star_bg_img").gameObject;
            levelGrp = transform.Find("level_bg_img").gameObject;
            upImg = transform.Find("up_img").gameObject;
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // Cells are reused, so Refresh redraws every widget from the new info instead of
            // relying on earlier state.
            info = data as ActorInfo;
            
            Refresh();
        }

        private void Refresh()
        {
            // Both groups are turned back on first because a reused cell may have hidden them for
            // an unowned actor.
            GameObjectUtil.SetActive(starGrp, true);
            GameObjectUtil.SetActive(levelGrp, true);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.db.quality), quaImg);
            view.LoadTex2d(UIAssetDefine.AtLoadHead + info.db.head, iconImg);
            UIConfigure.SetWuXingIcon(info.db.wuxing, view, wuxingImg);
            quaTxt.text = UIConfigure.GetSpriteByQua(info.db.quality);
            if (info.proto != null)
            {
                levelTxt.text = info.proto.Level.ToString();
                starTxt.text = info.proto.Star.ToString();
                quaImg.Gray(false);
                iconImg.Gray(false);
            }
            else
            {
                quaImg.Gray(true);
                iconImg.Gray(true);
                GameObjectUtil.SetActive(starGrp, false);
                GameObjectUtil.SetActive(levelGrp, false);
            }

            // The up marker shows when WeaponSpiritData has an entry for this actor id.
            GameObjectUtil.SetActive(upImg, ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(info.db.id) != null);
        }

        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            GameObjectUtil.SetActive(selectImg, IsSelected);
        }
    }
}
