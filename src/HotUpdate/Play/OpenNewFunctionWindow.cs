/*
 * Shows a popup announcing a newly opened system and, when it is dismissed, either flies the icon
 * onto that system's main-screen entry or just closes. A caller passes a Data holding the SystemDB
 * and the target BaseSystemItem through SwitchView. SetData fills the texts and icon and starts a
 * 3-second auto-dismiss. OnBtnfalse runs either on that timer or on a mask click. OnRegister
 * resets the icon position each time the window opens, and OnUnRegister drops the SystemDB and the
 * pending timer.
 */
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using DG.Tweening;


namespace HotUpdate.Play
{
    public class OpenNewFunctionWindow : UIView
    {
        private OpenNewFunctionComponent Component;
        private Vector3 transPos;

        private SystemDB systemDB;
        BaseSystemItem systemItem;

        private Image icon;

        public OpenNewFunctionWindow() => LoadViewPrefab("SystemOpener/OpenNewFunction.prefab");

        protected override void OnInited()
        {
            base.OnInited();
            Component = new OpenNewFunctionComponent(Transform);
            Component.maskBg_Img.OnClickEvent = OnBtnfalse;
            // The icon's starting world position is cached once so that OnRegister can put it back
            // after a flight has moved it.
            transPos = Component.icon_Img.transform.position;
            icon = Component.icon_Img.GetComponent<Image>();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            GameObjectUtil.SetActive(Component.maskBg_Img.gameObject, true);
            Component.icon_Img.transform.position = transPos;
            EffectUtils.PlayEffect(2000116, Transform, Vector3.zero);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            systemDB = null;
            // Clearing the timer here stops a pending auto-dismiss from firing after the window
            // has closed.
            Timer.Clear(OnBtnfalse);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            Component.title_Txt.text = Singleton<Lang>.Ins.Get("新功能开启");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Payloads of any other type are ignored, so no texts are set and no auto-dismiss
            // timer is started.
            if (data != null && data is Data)
            {
                var info = data as Data;
                SetData(info.db, info.systemItem);
            }
        }

        private void OnBtnfalse()
        {
            // Each trigger cancels the other. A click cancels the timer, and the mask is hidden so
            // that a second click cannot rerun this during the flight.
            Timer.Clear(OnBtnfalse);
            GameObjectUtil.SetActive(Component.maskBg_Img.gameObject, false);
            Component.icon_Txt.text = string.Empty;

            if (systemDB == null)
            {
                LogUtil.LogError("systemDB  null");
                Close();
                return;
            }
            Singleton<GuideMgr>.Ins.Check(GuideType.SysOpen, new object[] { systemDB.systemId });

            if (systemDB.flight)
            {
                var rect = Component.icon_Img.GetComponent<RectTransform>();
                // Size and position tween together over 0.5 s toward the target item's icon size
                // and position. The completion callback does the rest, so Close runs only after
                // the flight lands.
                DOTween.To(() => rect.sizeDelta, v => rect.sizeDelta = v, systemItem.sizeDelta, .5f);
                Component.icon_Img.transform.DOMove(systemItem.position, .5f).onComplete = () =>
                {
                    // Restores a fixed icon size so the next open starts from it rather than from
                    // the target's size.
                    rect.sizeDelta = new Vector2(180f, 180f);
                    EffectUtils.PlayEffect(1146, systemItem.transform, systemItem.pivot);
                    if (systemDB.isAutoOpen) SystemId.Open(systemDB.systemId);
                    systemItem.Show();
                    Close();
                };
            }
            else
            {

                if (systemDB.isAutoOpen) SystemId.Open(systemDB.systemId);
                Close();
            }
        }

        private void SetData(SystemDB db, BaseSystemItem item)
        {
            this.systemDB = db;
            systemItem = item;
            // With no showIcon, the image keeps whatever texture it already had.
            if (!string.IsNullOrEmpty(db.showIcon))
            {
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadMainIcon + db.showIcon + ".png", icon);
            }
            Component.icon_Txt.text = Singleton<Lang>.Ins.DBGet(db.name);
            Component.funcdes_Txt.text = Singleton<Lang>.Ins.DBGet(db.desc);
            Timer.Once(3f, OnBtnfalse);
        }

        public class Data
        {
            public SystemDB db;

            public BaseSystemItem systemItem;
        }
    }

}
