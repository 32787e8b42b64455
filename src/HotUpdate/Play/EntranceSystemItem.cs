/*
 * Entrance icon for a new-suit event, whose look and visibility come from the first entry in
 * EntranceData's icons proto. Show activates the icon, subscribes OnEntranceSuitMain to the
 * entrance and language-selected events, binds the hint marker and then renders at once. Close
 * hides the icon and undoes those registrations. OnEntranceSuitMain hides the icon when there is
 * no entry; otherwise it loads the background texture and writes the localised label.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using UnityEngine;
using static HotUpdate.GameEnum;

namespace HotUpdate.Play
{
    public class EntranceSystemItem : BaseSystemItem
    {
        private EntranceSystemItemComponent component;
        private BaseView view;
        public override Transform transform => component.mTransform;
        public override Transform root => component.mTransform;
        public EntranceSystemItem(SystemDB db, BaseView view, GameObject icon)
        {
            priority = 0;
            this.db = db;
            this.view = view;
            this.iconRegion = db.iconRegion;
            this.iconRow = db.iconRow;
            component = new EntranceSystemItemComponent(icon.transform);
            component.mTransform.name = db.objName;
            component.mTransform.GetComponent<S3Button>().OnClickEvent = () => { SystemId.Open(db.systemId); };
            // This effect starts once at construction, not in Show, and no shown code releases it.
            EffectUtils.PlayEffecting(2100144, component.effect.transform, Vector2.zero);
        }


        public void Register()
        {
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.ENTRANCE_SUITMAIN, OnEntranceSuitMain);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnEntranceSuitMain);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(HdType.Entrance), component.hD.gameObject);
        }

        public void UnRegister()
        {
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.ENTRANCE_SUITMAIN, OnEntranceSuitMain);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Setting_LanguageSelected, OnEntranceSuitMain);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(HdType.Entrance));
        }

        public override void Show()
        {
            base.Show();
            GameObjectUtil.SetActive(component.mTransform, true);
            Register();
            OnEntranceSuitMain();
        }

        public override void Close()
        {
            base.Close();
            GameObjectUtil.SetActive(component.mTransform, false);
            UnRegister();
        }

        private void OnEntranceSuitMain()
        {
            EntranceIconsProto data = ManagedSingleton<EntranceData>.Ins.iconsProto;
            // The icon shows only when the proto exists and holds at least one entry, and only the
            // entry at index 0 is used.
            bool isShow = data != null && data.EntranceProto.Count > 0;
            GameObjectUtil.SetActive(component.mTransform, isShow);
            if (isShow)
            {
                EntranceIconProto entranceData = data.EntranceProto[0];
                view.LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + entranceData.IconRes, component.bg);
                // Long labels start with this newline-and-space prefix before the first chunk.
                string iconName = "\n ";
                // The length test uses the raw IconTxt, not the localised text. For a 10-character
                // localised text, the loop appends chars 0-3 and 4-7, each followed by a newline
                // and nine spaces, then chars 8-9 followed by a newline and two spaces.
                if (entranceData.IconTxt.Length > 4)
                {
                    // The loop counts over the localised string and cuts that same string.
                    string txt = AOT.Singleton<Lang>.Ins.DBGet(entranceData.IconTxt);
                    for (int i = 0; i < txt.Length; i += 4)
                    {
                        // A chunk that reaches the end takes the tail branch even when exactly 4
                        // characters remain. For 8 characters, i = 4 gives 8 >= 8.
                        if (i + 4 >= txt.Length)
                        {
                            iconName += txt.Substring(i) + "\n  ";
                        }
                        else
                        {
                            iconName += txt.Substring(i, 4) + "\n         ";
                        }
                    }
                }
                else
                {
                    iconName = AOT.Singleton<Lang>.Ins.DBGet(entranceData.IconTxt);
                }
                component.entranceTxt.text = iconName;
            }
        }
    }
}
