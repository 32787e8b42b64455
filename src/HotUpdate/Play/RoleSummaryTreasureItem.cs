/*
 * Binds one treasure slot of the role summary screen to a RoleTreasureInfo. The constructor finds
 * the child images and the level text by fixed paths under the slot, so the prefab must contain
 * those nodes. Refresh fills them from the TreasureDB row for the info's Id and loads the textures
 * through the owning view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using HotUpdate.UI;

/// <summary>
///role 符灵
/// </summary>
namespace HotUpdate.Play {
    public class RoleSummaryTreasureItem {
        private Transform transform;

        //符灵
        private Image quality_bg_img;
        private Image icon_img;
        private Text level_txt;
        private Image attr_img;
        private Image treasureItembg;
        private RectTransform treasureItemInfo;

        private BaseView view;

        public RoleSummaryTreasureItem(Transform trans, BaseView view) {
            transform = trans;
            this.view = view;

            quality_bg_img = trans.Find("treasureItemInfo/quality_bg_img").GetComponent<Image>();
            icon_img = trans.Find("treasureItemInfo/icon_img").GetComponent<Image>();
            level_txt = trans.Find("treasureItemInfo/level_bg_img/level_txt").GetComponent<Text>();
            attr_img = trans.Find("treasureItemInfo/attr_img").GetComponent<Image>();
            treasureItembg = trans.Find("treasureItembg").GetComponent<Image>();
            treasureItemInfo = trans.Find("treasureItemInfo").GetComponent<RectTransform>();
        }

        /// <summary>
        /// With info, the level text and three textures are set: the item icon, the quality hexagon
        /// from db.quality and the attribute icon from db.group. With null nothing is loaded and
        /// only the background shows. Each call leaves exactly one of treasureItemInfo and
        /// treasureItembg active.
        /// </summary>
        public void Refresh(RoleTreasureInfo info) {
            if (info != null) {
                //符灵
                var db = DB.Get<TreasureDB>(info.Id);
                level_txt.text = info.Level.ToString();
                view.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, icon_img, null);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg(db.quality), quality_bg_img, null);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetTreasureAttrIcon(db.group), attr_img, null);
            }
            GameObjectUtil.SetActive(treasureItemInfo, info != null);
            GameObjectUtil.SetActive(treasureItembg, info == null);
        }
    }
}
