/*
 * Goddess-blessing icon with child markers under icon_group, one per blessing slot, each visible
 * while its slot is open. InitCom caches the children as slots 0..n-1, sets each from
 * GoddessBlessData, names the object and binds the click. Show repeats that sync, registers the
 * open and close handlers and the hint marker, and may play an effect. Close hides the icon and
 * undoes each of these steps.
 */
using static HotUpdate.GameEnum;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GodblessSystemItem : BaseSystemItem
    {
        private GodblessSystemItemComponent component;
        private Transform[] icons;
        private Effect effect;
        public override Transform transform => component.mTransform;
        public override Transform root => component.mTransform;
        public GodblessSystemItem(SystemDB db, GameObject icon)
        {
            // Priority 1 is above the priority 0 that EntranceSystemItem sets.
            priority = 1;
            this.db = db;
            this.iconRegion = db.iconRegion;
            this.iconRow = db.iconRow;
            component = new GodblessSystemItemComponent(icon.transform);
            this.InitCom();
        }
        public void Register()
        {
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.GoddessBless_Open, OnGoddessBlessOpen);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.GoddessBless_Close, OnGoddessBlessClose);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(HdType.Godbless), component.hD.gameObject);
        }
        public void UnRegister()
        {
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.GoddessBless_Open, OnGoddessBlessOpen);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.GoddessBless_Close, OnGoddessBlessClose);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(HdType.Godbless));
        }
        public override void Show()
        {
            base.Show();
            GameObjectUtil.SetActive(component.mTransform, true);
            Register();
            for (int i = 0; i < icons.Length; i++)
            {
                // Re-reading here picks up slots that opened or closed while the handlers were
                // unsubscribed.
                GameObjectUtil.SetActive(icons[i], ManagedSingleton<GoddessBlessData>.Ins.GetInfo(i).Opened);
            }
            // The effect is created at most once per Show and released in Close.
            if (db.isPlayEffect && effect == null)
            {
                effect = EffectUtils.PlayEffecting(2100129, component.icon_img.transform, Vector2.zero);
            }

        }
        public override void Close()
        {
            base.Close();
            GameObjectUtil.SetActive(component.mTransform, false);
            UnRegister();
            effect?.Release();
            effect = null;
        }

        public void InitCom()
        {
            // Array size follows the child count, so slot i is child i. GetInfo must return an
            // entry for every index, because Opened is read without a null check.
            icons = new Transform[component.icon_group.transform.childCount];
            for (int i = 0; i < component.icon_group.transform.childCount; i++)
            {
                Transform transform = component.icon_group.transform.GetChild(i).transform;
                icons[i] = transform;
                GoddessBlessInfo info = ManagedSingleton<GoddessBlessData>.Ins.GetInfo(i);
                // Visibility comes from data at construction and on Show; while shown, events
                // update it.
                GameObjectUtil.SetActive(transform, info.Opened);
            }
            component.mTransform.name = db.objName;
            component.mTransform.GetComponent<S3Button>().OnClickEvent = () => { SystemId.Open(db.systemId); };
        }

        public void OnGoddessBlessOpen(object data)
        {
            // The payload is unboxed as a slot index; an index outside the child count throws, and
            // a non-int payload throws as well.
            GameObjectUtil.SetActive(icons[(int)data], true);
        }
        public void OnGoddessBlessClose(object data)
        {
            GameObjectUtil.SetActive(icons[(int)data], false);
        }
    }
}
