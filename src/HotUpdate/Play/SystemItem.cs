/*
 * Binds one main-screen system icon to its SystemDB row. It sets the sprite, name, click-to-open
 * action and region layout once, then switches between shown, greyed-locked and closed states. The
 * position, pivot and sizeDelta overrides give other code, such as the new-function popup, three
 * targets for flights and effects: the icon's world position, the lock image's position and the
 * icon's size. Show registers the item's hD_Ima object with HDManager, and Close releases it.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class SystemItem : BaseSystemItem
    {
        protected SystemItemComponent component;

        private Effect effect;

        public override Vector3 position {
            get {
                return component.icon_Ima.transform.position;
            }
        }

        public override Vector3 pivot {
            get {
                return component.lock_Ima.transform.position;
            }
        }

        public override Vector2 sizeDelta {
            get {
                return component.icon_Ima.GetComponent<RectTransform>().sizeDelta;
            }
        }

        public override Transform transform {
            get {
                return this.component.tran.transform;
            }
        }

        public override Transform root => component.mTransform;

        public SystemItem(SystemDB db, GameObject go)
        {
            priority = 1;
            this.db = db;
            iconRegion = db.iconRegion;
            iconRow = db.iconRow;
            component = new SystemItemComponent(go.transform);
            InitCom();
            RegisterRewardFlyEffectPos(db.systemId);
            // This is watched for the item's whole lifetime, so the name follows language changes
            // even while the item is hidden.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
        }

        private void InitCom()
        {
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
            component.icon_Ima.sprite = Singleton<UIAtlas>.Ins.GetMainIconSprite(db.icon);
            component.icon_Ima.SetNativeSize();
            component.mTransform.name = db.objName;
            component.name_Txt.text = Singleton<Lang>.Ins.DBGet(db.name);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = () => { SystemId.Open(db.systemId); };
            // Regions 2 and 4 drop the icon background and use 28-point names. Region 4 also moves
            // the icon and name down and puts the icon on layer 5, Unity's UI layer. Other regions
            // keep the prefab layout.
            switch (db.iconRegion)
            {
                case 2:
                    GameObjectUtil.SetActive(component.icon_Bg, false);
                    component.name_Txt.fontSize = 28;
                    break;
                case 4:
                    component.name_Txt.fontSize = 28;
                    component.icon_Ima.gameObject.layer = 5;
                    component.icon_Ima.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
                    component.name_Txt.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -36);
                    GameObjectUtil.SetActive(component.icon_Bg, false);
                    break;
            }
        }

        private void RegisterRewardFlyEffectPos(int id)
        {
            // Only systems 10, 11, 12, 13 and 19 register this icon as a reward-fly target.
            switch(id)
            {
                case 10:
                    Singleton<RewardFlyEffectMgr>.Ins.SetTransform(FlyTargetType.GuShen, component.mTransform);
                    break;
                case 11:
                    Singleton<RewardFlyEffectMgr>.Ins.SetTransform(FlyTargetType.GrowUp, component.mTransform);
                    break;
                case 12:
                    Singleton<RewardFlyEffectMgr>.Ins.SetTransform(FlyTargetType.DungeonTask, component.mTransform);
                    break;
                case 13:
                    Singleton<RewardFlyEffectMgr>.Ins.SetTransform(FlyTargetType.Summon, component.mTransform);
                    break;
                case 19:
                    Singleton<RewardFlyEffectMgr>.Ins.SetTransform(FlyTargetType.Awaken, component.mTransform);
                    break;
            }
        }

        public override void Show()
        {
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(db.systemId), component.hD_Ima.gameObject);
            component.icon_Ima.Gray(false);

            // The effect is created at most once and held until Close releases it, so repeated
            // Show calls do not stack copies.
            if (db.isPlayEffect && effect == null)
            {
                effect = EffectUtils.PlayEffecting(2100129, component.icon_Bg.transform);
            }
        }

        /// <summary>
        /// Unlike Close, this keeps the icon visible, shows the lock and hides hD_Ima.
        /// </summary>
        public override void SetGray()
        {
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, true);
            GameObjectUtil.SetActive(component.hD_Ima, false);
            component.icon_Ima.Gray(true);
        }

        public override void Close()
        {
            // Systems flagged isShowUnOpenIcon stay on screen greyed with no lock; all others are
            // hidden.
            if (db.isShowUnOpenIcon)
            {
                GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
                component.icon_Ima.Gray(true);
            }
            else
            {
                GameObjectUtil.SetActive(component.mTransform, false);
            }

            effect?.Release();
            effect = null;
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(db.systemId), false);
        }

        public override void OnChangeLanguage()
        {
            component.name_Txt.text = Singleton<Lang>.Ins.DBGet(db.name);
        }
    }
}
