/*
 * Extends the standard system icon with a label showing the player's current climb-dungeon layer.
 * Show refreshes the label and subscribes to a general dungeon-refresh event and a climb-specific
 * dynamic event. Close removes the same two handlers, and a language change re-renders the label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ClimbSystemItem : SystemItem
    {
        private Text layerTxt;
        public ClimbSystemItem(SystemDB db, GameObject icon) : base(db, icon)
        {
            // The child path Tran/Layer_Txt must exist in the icon prefab; otherwise Find returns
            // null and GetComponent throws.
            layerTxt = icon.transform.Find("Tran/Layer_Txt").GetComponent<Text>();
        }
        public override void Show()
        {
            base.Show();
            RefreshLayerTxt();
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Dungenon_Freshed, OnDungenonFreshed);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, (int)DungeonMode.Cilmb), RefreshLayerTxt);
        }

        public override void Close()
        {
            base.Close();
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Dungenon_Freshed, OnDungenonFreshed);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, (int)DungeonMode.Cilmb), RefreshLayerTxt);
        }
        public override void OnChangeLanguage()
        {
            base.OnChangeLanguage();
            RefreshLayerTxt();
        }
        private void RefreshLayerTxt()
        {
            ClimbDungeonInfo a = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>((int)DungeonMode.Cilmb);
            // When no climb info exists yet, the label keeps its previous text.
            if (a != null)
            {
                layerTxt.text = string.Format(AOT.Singleton<Lang>.Ins.Get("第{0}层"), a.Layer);
            }
        }

        private void OnDungenonFreshed(object data)
        {
            // The event payload is unboxed as an int mode, and only the climb mode triggers a
            // refresh; a non-int payload throws.
            if ((int)data == (int)DungeonMode.Cilmb)
            {
                RefreshLayerTxt();
            }
        }
    }
}
