/*
 * General head bar showing the unit's head icon. OnInit finds icon_img and calls ValidateIcon,
 * which frees any earlier icon load, then either hides the renderer when headIcon is empty or
 * loads AtLoad/head/ plus headIcon and shows the sprite once it arrives. Release also frees the
 * icon handle and clears the stored name.
 */
using AOT;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GeneralHead : BaseHead
    {
        private string name = string.Empty;

        private SpriteRenderer icon_img;
        private int iconAssetId;

        public override void Release()
        {
            base.Release();
            ReleaseAsset();
            name = string.Empty;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public void SetDescribe(string value)
        {
            if (Released || !HeadRoot)
                return;
        }

        public override void ValidateIcon()
        {
            if (Released || !HeadRoot)
                return;
            ReleaseAsset();
            if (string.IsNullOrEmpty(unit.headIcon))
            {
                icon_img.sprite = null;
                GameObjectUtil.SetActive(icon_img, false);
            }
            else
            {
                // The handle is kept in iconAssetId so the next ValidateIcon or Release can free
                // it. A null sprite clears the image but leaves the renderer's active state as it
                // was.
                iconAssetId = Singleton<AssetModule>.Ins.LoadAsync<Sprite>($"AtLoad/head/{unit.headIcon}", (int id, Sprite asset) =>
                  {
                      icon_img.sprite = asset;
                      if (asset != null)
                      {
                          GameObjectUtil.SetActive(icon_img, true);
                          ValiateIconPosition();
                      }
                  });
            }
        }

        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/GeneralHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            icon_img = HeadRoot.transform.Find("icon_img").GetComponent<SpriteRenderer>();
            ValidateIcon();
        }

        private void ValiateIconPosition()
        {
        }

        private void ReleaseAsset()
        {
            // Zero means no handle is held.
            if (iconAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(iconAssetId);
                iconAssetId = 0;
            }
        }
    }
}
