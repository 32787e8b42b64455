/*
 * Drives a monster's overhead bar from the monster head bar prefab. OnInit finds the name text and
 * the two hp masks. It then picks the mask and name colour by whether the local player is friendly
 * to the monster, and fills hp from Hp over MaxHp. The name object is shown only on RiverClash
 * maps, and its text is written only when MapType is 22.
 */
using AOT;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MonsterHead : BaseHead<MonsterData>
    {
        //角色名字
        private SuperTextMesh nameTxt;

        //血条
        private SpriteRendererMask hp_mask;
        /// <summary>
        /// Shown instead of hp_mask for monsters friendly to the local player. ValidateHp writes
        /// the same fill to both.
        /// </summary>
        private SpriteRendererMask hp_friend_mask;
        private GameObject hp_bg_img;
        private int attrAssetId;
        private int iconAssetId;

        public MonsterHead()
        {
            // Sets the inherited assetRestoreMax to 20 for monster heads.
            assetRestoreMax = 20;
        }

        public override void ValidateText()
        {
            if (Released || !HeadRoot)
            {
                return;
            }
            DoValidateText();
            ValiateIconPosition();
        }

        public override void ValidateHp()
        {
            // Skips while hidden or while the hp bar is off for a dead monster. SetActive and
            // ValidateHpActive refresh it later.
            if (Released || !HeadRoot || !Active || !hp_bg_img.activeSelf)
            {
                return;
            }
            hp_friend_mask.FillAmount = hp_mask.FillAmount = (float)BigInt.DividerToDouble(unitData.Hp, unitData.MaxHp);
        }

        public override void ValidateHpActive()
        {
            if (Released || !HeadRoot)
            {
                return;
            }

            if (!unitData.IsDead)
            {
                // Enabled before ValidateHp because ValidateHp skips while hp_bg_img is inactive.
                GameObjectUtil.SetActive(hp_bg_img, true);
                ValidateHp();
            }
            else
            {
                GameObjectUtil.SetActive(hp_bg_img, false);
            }
        }

        public override bool SetActive(bool value)
        {
            // On becoming active the fill is refreshed, since Hp changes were ignored while the
            // head was inactive.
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

        public override void ValidateIcon()
        {
        }

        public override void Release()
        {
            base.Release();
            // Each handle above zero is freed once and reset to zero, so a repeated Release skips
            // it.
            if (attrAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(attrAssetId);
                attrAssetId = 0;
            }
            if (iconAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(iconAssetId);
                iconAssetId = 0;
            }
        }

        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/MonsterHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            nameTxt = HeadRoot.transform.Find("Name_Txt").GetComponent<SuperTextMesh>();
            hp_bg_img = HeadRoot.transform.Find("hp_bg_img").gameObject;
            hp_mask = hp_bg_img.transform.Find("hp_img").GetComponent<SpriteRendererMask>();
            hp_friend_mask = hp_bg_img.transform.Find("hp_friend_img").GetComponent<SpriteRendererMask>();
            // Only visibility is decided here; DoValidateText sets the text.
            GameObjectUtil.SetActive(nameTxt, Singleton<SceneModule>.Ins.MapType == (int)E_MapType.RiverClash);
      
            // Text and mask choice come before ValidateHpActive writes the fill.
            DoValidateText();
            ValidateHpActive();
            ValidateIcon();
        }

        void DoValidateText()
        {
            // Friendly monsters get the friend mask and a green name; others get the normal mask
            // and a red name. On maps other than type 22 the name text is left as the prefab has
            // it.
            if (GlobalModule.SelfData.IsFriendly(unitData))
            {
                GameObjectUtil.SetActive(hp_mask, false);
                GameObjectUtil.SetActive(hp_friend_mask, true);
                if(Singleton<SceneModule>.Ins.MapType == 22)
                {
                    nameTxt.text = TextMeshColorUtils.GetGreenColor(Singleton<Lang>.Ins.DBGet(unitData.Db.name));
                }
               
            }
            else
            {
                GameObjectUtil.SetActive(hp_mask, true);
                GameObjectUtil.SetActive(hp_friend_mask, false);
                if (Singleton<SceneModule>.Ins.MapType == 22)
                {
                    nameTxt.text = TextMeshColorUtils.GetRedColor(Singleton<Lang>.Ins.DBGet(unitData.Db.name));
                }
            }
        }
        private void ValiateIconPosition()
        {


        }
    }
}
