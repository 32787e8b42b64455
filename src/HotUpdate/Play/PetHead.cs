/*
 * Drives a pet's overhead bar using the hero head bar prefab. OnInit finds the hp masks, colours
 * them by whether the owner is friendly to the local player, and shows the hp bar only inside
 * instance zones while the pet is alive. The hp fill is Hp over MaxHp, written to both masks.
 * Release frees the held asset handles.
 */
using AOT;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    public class PetHead : BaseHead<PetData>
    {

        //总血条
        private GameObject hp_bg_img;
        private SpriteRendererMask hp_mask;
        private SpriteRendererMask hp_enemy_mask;
        private int attrAssetId;
        private int iconAssetId;
        /// <summary>
        /// True for a pet that is not IsOurSelf on a map whose MapBaseDB sets BaseShieldHeroInfo.
        /// </summary>
        private bool shieldHeroInfo;

        public override void Release()
        {
            base.Release();

            // Each handle is freed only when above zero and then zeroed, so a repeated Release
            // skips it.
            if (attrAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(attrAssetId);
                attrAssetId = 0;
            }
            //释放图片资源
            ReleaseHeadIconAsset();

        }

      

        public override void ValidateHp()
        {
            if (Released || !HeadRoot || !Active || !hp_bg_img.activeSelf)
            {
                return;
            }
            // Same ratio on both masks, e.g. Hp 40 of MaxHp 200 fills 0.2.
            hp_enemy_mask.FillAmount = hp_mask.FillAmount = (float)BigInt.DividerToDouble(unitData.Hp, unitData.MaxHp);
        }

        public override void ValidateHpActive()
        {
            if (Released || !HeadRoot)
            {
                return;
            }

            // The bar shows only inside instance zones and only while the pet is alive. Anywhere
            // else it is hidden, which also makes ValidateHp skip.
            if (Singleton<SceneController>.Ins.IsInstanceZones && !unitData.IsDead)
            {
                if (!hp_bg_img.activeSelf)
                {
                    hp_bg_img.SetActive(true);
                }

                ValidateHp();
            }
            else
            {
                hp_bg_img.SetActive(false);
            }
        }

        public override bool SetActive(bool value)
        {
            // On becoming active the fill is refreshed, because ValidateHp ignored changes while
            // inactive.
            if (base.SetActive(value))
            {
                if (Active)
                {
                    ValidateHp();
                }
                return true;
            }
            return false;
        }

        public override void ValidateText()
        {
            if (Released || !HeadRoot)
            {
                return;
            }

            var owner = unitData.Owner;
            // With no owner, the masks keep whatever state they already had.
            if (owner != null)
            {
                // A pet whose owner is not friendly to the local player uses the enemy mask.
                if (!GlobalModule.SelfData.IsFriendly(owner))
                {
                    GameObjectUtil.SetActive(hp_mask, false);
                    GameObjectUtil.SetActive(hp_enemy_mask, true);
                }
                else
                {
                    GameObjectUtil.SetActive(hp_mask, true);
                    GameObjectUtil.SetActive(hp_enemy_mask , false);
                }
            }
        }

        public override void ValidateIcon()
        {
            if (!Released && HeadRoot)
            {
            }
        }

        protected override string GetPrefabPath()
        {
            // Shares the hero prefab, so the children looked up in OnInit must exist in it.
            return "UI/Fight/HeadBar/HeroHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            hp_bg_img = HeadRoot.transform.Find("hp_bg_img").gameObject;
            hp_mask = hp_bg_img.transform.Find("hp_img").GetComponent<SpriteRendererMask>();
            hp_enemy_mask = hp_bg_img.transform.Find("hp_enemy_img").GetComponent<SpriteRendererMask>();
            MapBaseDB mapdb = Singleton<SceneController>.Ins.MapDB;
            shieldHeroInfo = (!unitData.IsOurSelf && (mapdb != null && mapdb.BaseShieldHeroInfo));
            // ValidateText picks the mask before ValidateHpActive writes the fill.
            ValidateText();
            ValidateIcon();
            ValidateHpActive();
        }

        private void ValiateIconPosition()
        {
        }
        /// <summary>
        /// Frees the icon handle when above zero and zeroes it, so a repeated call does nothing.
        /// </summary>
        private void ReleaseHeadIconAsset()
        {
            if (iconAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(iconAssetId);
                iconAssetId = 0;
            }
        }
    }
}
