/*
 * Each class below drives one kind of slot on the role summary screen. It caches its child widgets
 * in the constructor, and Refresh either fills the slot from a RoleSummaryInfo entry or shows the
 * empty state when the entry is null. Static data comes from DB tables, or from ActorData and
 * CardData. Textures load through the owning BaseView's LoadTex2d. RoleSummaryActorItem also owns
 * a 3D model unit taken from UnitFactory and shared with a UnitRocker. Release must be called to
 * give that unit back to the factory.
 */
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RoleSummaryActorItem
    {
        private S3Button point_btn;
        private Text quality_txt;
        private Transform model_parent;
        private Transform add_ima;
        private Transform star_bg_img;
        private Text star_txt;
        private Image wuxing_img;
        private Transform left;
        private Transform right;
        private Transform left_on;
        private Transform right_on;
        private BaseView view;
        /// <summary>
        /// The model unit is null until the first LoadModel call and again after Release. The
        /// rocker holds the same unit.
        /// </summary>
        private UIUnit unit;
        private UnitRocker rocker;

        public RoleSummaryActorItem(Transform trans, BaseView view)
        {
            this.view = view;
            point_btn = trans.GetComponent<S3Button>();
            // The rocker is wired to the PointEvent and button on this slot's own transform; the
            // unit is attached later in LoadModel.
            rocker = new UnitRocker(trans.GetComponent<PointEvent>(), point_btn);
            quality_txt = trans.Find("ele_ima/QualityTxt").GetComponent<Text>();
            model_parent = trans.Find("model_parent").transform;
            add_ima = trans.Find("add_ima");
            left = trans.Find("top_left");
            right = trans.Find("top_right");
            left_on = trans.Find("top_left/equip_bg_on");
            right_on = trans.Find("top_right/equip_bg_on");
            wuxing_img = trans.Find("ele_ima").GetComponent<Image>();
        }
        
        /// <summary>
        /// A null info means an empty cell. The model body is hidden but the unit is kept, so a
        /// later Refresh can reuse it.
        /// </summary>
        public void Refresh(RoleActorInfo info)
        {
            if (info != null)
            {
                var db = DB.Get<ActorDB>(info.Id);
                // LoadModel either reuses the existing unit or takes a new one from UnitFactory.
                LoadModel(db.asset);
                GameObjectUtil.SetActive(add_ima, false);
                GameObjectUtil.SetActive(quality_txt, true);
                quality_txt.text = UIConfigure.GetSpriteByQua(db.quality);
                UIConfigure.SetWuXingIcon(db.wuxing, view, wuxing_img, false);
                
                // The parity of race picks the enlarged side. Even race scales the right node to
                // 1.1 with its highlight on, and the left to 0.9. Example: race 3 gives 3 % 2 = 1,
                // so the left side is enlarged. A negative odd race gives -1 and also lands in the
                // else branch.
                if (db.race % 2 == 0)
                {
                    left.transform.localScale = Vector3.one * 0.9f;
                    GameObjectUtil.SetActive(left_on, false);
                    right.transform.localScale = Vector3.one * 1.1f;
                    GameObjectUtil.SetActive(right_on, true);
                }
                else
                {
                    left.transform.localScale = Vector3.one * 1.1f;
                    GameObjectUtil.SetActive(left_on, true);
                    right.transform.localScale = Vector3.one * 0.9f;
                    GameObjectUtil.SetActive(right_on, false);
                }
            }
            else
            {
                // The null-conditional check covers a cell that never loaded a model, where there
                // is nothing to hide.
                unit?.Body.SetActive(false);
                GameObjectUtil.SetActive(add_ima, true);
                GameObjectUtil.SetActive(quality_txt, false);
                // The element icon is cleared to the shared empty sprite, and both sides go back
                // to scale 1 with no highlight.
                wuxing_img.sprite = UIStaticTemplate.EmptySprite;
                left.transform.localScale = Vector3.one;
                right.transform.localScale = Vector3.one;
                GameObjectUtil.SetActive(left_on, false);
                GameObjectUtil.SetActive(right_on, false);
            }
        }

        /// <summary>
        /// Releases the unit, returns it to UnitFactory and detaches it from the rocker. When unit
        /// is already null it does nothing, and the next LoadModel takes a fresh unit.
        /// </summary>
        public void Release()
        {
            if (unit != null)
            {
                unit.Release();
                UnitFactory.Ins.Recover(unit);
                unit = null;
                rocker.SetUnit(null);
            }
        }

        private void LoadModel(int asset)
        {
            // Reuse path: swap the model, re-show a body that a null Refresh may have hidden, then
            // let the rocker re-check its angle.
            if (unit != null)
            {
                unit.LoadHeroModel(asset);
                unit.Body.SetActive(true);
                rocker.ValidateAngle();
                return;
            }
            // First load: take a hero unit, parent it under model_parent and place its body at the
            // fixed offset (0, -300, -600). Only then is it handed to the rocker.
            unit = UnitFactory.Ins.Take<UIUnit>(UnitType.HeroUnit);
            unit.SetParent(model_parent);
            unit.LoadHeroModel(asset);
            unit.doShow = true;
            unit.Body.SetPostion(new Vector3(0, -300, -600));
            unit.Body.SetActive(true);
            rocker.SetUnit(unit);
        }
    }

    public class RoleSummaryAssistItem
    {
        private Transform ui;
        private Transform actor;
        private Text starTxt;
        private Image bg;
        private Image icon;
        private Text txt;
        private BaseView view;

        public RoleSummaryAssistItem(Transform trans, BaseView view)
        {
            this.view = view;
            ui = trans.Find("ui");
            actor = trans.Find("actor");
            starTxt = trans.Find("actor/star_grp/StarTxt").GetComponent<Text>();
            bg = trans.Find("actor/bg").GetComponent<Image>();
            icon = trans.Find("actor/icon").GetComponent<Image>();
            txt = trans.Find("ui/txt").GetComponent<Text>();
        }

        /// <summary>
        /// A null info shows the ui placeholder and hides actor; otherwise the reverse.
        /// </summary>
        public void Refresh(RoleAssistInfo info)
        {
            if (info != null)
            {
                GameObjectUtil.SetActive(ui, false);
                GameObjectUtil.SetActive(actor, true);
                starTxt.text = string.Format("{0}", info.star);
                // Head icon and quality frame come from the actor found by actorId in ActorData,
                // while the star count comes from info itself.
                var actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(info.actorId);
                view.LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon, icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.db.quality),
                    bg);
            }
            else
            {
                GameObjectUtil.SetActive(ui, true);
                GameObjectUtil.SetActive(actor, false);
                // The placeholder label is taken from Lang using this key.
                txt.text = Lang.Ins.Get("辅助古神");
            }
        }
    }

    public class RoleSummaryCardItem
    {
        private Image quality_bg_img;
        private Image icon_img;
        private Text level_txt;
        private Image attr_img;
        private Text quality_txt;
        private BaseView view;

        public RoleSummaryCardItem(Transform trans, BaseView view)
        {
            this.view = view;
            quality_bg_img = trans.Find("quality_bg_img").GetComponent<Image>();
            icon_img = quality_bg_img.transform.Find("icon_img").GetComponent<Image>();
            level_txt = quality_bg_img.transform.Find("level_bg_img/level_txt").GetComponent<Text>();
            attr_img = quality_bg_img.transform.Find("attr_img").GetComponent<Image>();
            quality_txt = quality_bg_img.transform.Find("quality_txt").GetComponent<Text>();
        }

        /// <summary>
        /// A null info hides quality_bg_img. Because the icon, level, element and quality widgets
        /// are its children, the whole card disappears.
        /// </summary>
        public void Refresh(RoleCardInfo info)
        {
            if (info != null)
            {
                GameObjectUtil.SetActive(quality_bg_img, true);
                var data = DB.Get<CardDB>(info.Id);
                // The element badge (attr_img) shows the suit icon that CardData.GetOtherSuit
                // returns for the card's suitType.
                var suitData = ManagedSingleton<CardData>.Ins.GetOtherSuit(data.suitType);
                quality_txt.text = UIConfigure.GetSpriteByQua(data.quality);
                level_txt.text = info.Level.ToString();
                view.LoadTex2d(UIAssetDefine.AtLoadCard + UIConfigure.GetCardQuaBg(data.quality), quality_bg_img);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + data.icon, icon_img);
                view.LoadTex2d(UIAssetDefine.AtLoadCard + suitData.suitIcon, attr_img);
            }
            else
            {
                GameObjectUtil.SetActive(quality_bg_img, false);
            }
        }
    }
    
    public class RoleSummaryEquipItem
    {
        private Image bg;
        private Image icon;
        private Text level;
        private Text qua;
        private BaseView view;

        public RoleSummaryEquipItem(Transform trans, BaseView view)
        {
            this.view = view;
            bg = trans.Find("bg").GetComponent<Image>();
            icon = trans.Find("icon").GetComponent<Image>();
            level = trans.Find("level").GetComponent<Text>();
            qua = trans.Find("qua").GetComponent<Text>();
        }

        /// <summary>
        /// A null info hides bg and icon and blanks both texts. qua and level are sibling nodes,
        /// not children of bg, so they are cleared rather than hidden.
        /// </summary>
        public void Refresh(RoleEquipInfo info)
        {
            if (info != null)
            {
                GameObjectUtil.SetActive(bg, true);
                GameObjectUtil.SetActive(icon, true);
                var item = DB.Get<ItemBaseDB>(info.Id);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), bg);
                // The localized format receives the jieLevel of the item cast to AwakenEquipDB.
                // The enhancement line prefixes qhLevel with a plus sign, so qhLevel 12 shows
                // "+12".
                qua.text = string.Format(Lang.Ins.Get("{0}阶"), (item as AwakenEquipDB).jieLevel);
                level.text = string.Format("+{0}", info.qhLevel);
            }
            else
            {
                GameObjectUtil.SetActive(bg, false);
                GameObjectUtil.SetActive(icon, false);
                qua.text = "";
                level.text = "";
            }
        }
    }

    public class RoleSummaryPetItem
    {
        private Image quality_bg_img;
        private Image icon_img;
        private Text level_txt;
        private Text quality_txt;
        private Image wuxing_img;
        private BaseView view;
        
        public RoleSummaryPetItem(Transform trans, BaseView view)
        {
            this.view = view;
            quality_bg_img = trans.Find("quality_bg_img").GetComponent<Image>();
            icon_img = quality_bg_img.transform.Find("icon_img").GetComponent<Image>();
            level_txt = quality_bg_img.transform.Find("level_bg_img/level_txt").GetComponent<Text>();
            quality_txt = quality_bg_img.transform.Find("quality_txt").GetComponent<Text>();
            wuxing_img = quality_bg_img.transform.Find("wuxing_img").GetComponent<Image>();
        }

        /// <summary>
        /// A null info hides quality_bg_img and, with it, all of its child widgets.
        /// </summary>
        public void Refresh(RolePetInfo info)
        {
            if (info != null)
            {
                GameObjectUtil.SetActive(quality_bg_img, true);
                var dbPet = DB.Get<PetDB>(info.Id);
                // The pet's type row from PetTypeDB supplies petIcon, which is loaded into
                // wuxing_img.
                var dbPetType = DB.Get<PetTypeDB>(dbPet.type);
                level_txt.text = info.Level.ToString();
                view.LoadTex2d(UIAssetDefine.AtLoadItem + dbPet.icon, icon_img);
                quality_txt.text = UIConfigure.GetSpriteByQua(dbPet.quality);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(dbPet.quality), quality_bg_img);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + dbPetType.petIcon, wuxing_img);
            }
            else
            {
                GameObjectUtil.SetActive(quality_bg_img, false);
            }
        }
    }
}
