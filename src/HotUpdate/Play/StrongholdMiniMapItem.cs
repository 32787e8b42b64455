/*
 * Draws one stronghold as a small dot on the minimap. SetData picks one of three sprites by owner
 * (none, the player's guild, or another guild) and moves the dot into place. While registered
 * through OnRegister, a guild-transfer event whose payload matches this stronghold's db id makes
 * it pick the sprite again, and OnUnRegister removes that handler. The handler reads the bound
 * info, so SetData must run before any transfer event arrives.
 */
using UnityEngine;
using AOT;
using HotUpdate.UI;
using HotUpdate.Event;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class StrongholdMiniMapItem
    {
        private GameObject go;
        private RectTransform rect;
        private Image image;
        private BaseView view;
        private StrongholdInfo info;
        public StrongholdMiniMapItem(BaseView view, GameObject go)
        {
            this.go = go;
            this.view = view;
            this.image = go.transform.GetComponent<Image>();
            rect = go.GetComponent<RectTransform>();
            // The dot size is fixed once here; SetData only moves it.
            rect.sizeDelta = new Vector2(7, 7);
        }

        public void OnRegister()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdGuildTransfer, OnGuildTransfer);
        }
        public void OnUnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdGuildTransfer, OnGuildTransfer);
        }

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(go, active);
        }

        public void SetData(StrongholdInfo info, Vector3 pos)
        {
            this.info = info;
            var icon = info.occupyGuildId.ToLong() == 0 ? "icon_jdz_55.png" : info.IsSelf ? "icon_jdz_29.png" : "icon_jdz_54.png";
            view.LoadTex2d(UIAssetDefine.AtLoadStronghold + icon, image);
            rect.anchoredPosition = pos;
        }

        private void OnGuildTransfer(object data)
        {
            if ((int)data == info.db.id)
            {
                var icon = info.occupyGuildId.ToLong() == 0 ? "icon_jdz_55.png" : info.IsSelf ? "icon_jdz_29.png" : "icon_jdz_54.png";
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + icon, image);
            }
        }
    }
}
