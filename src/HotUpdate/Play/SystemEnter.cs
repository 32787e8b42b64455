/*
 * Ties one system's configuration entry to a UI entry object, driving its visibility, gray or
 * normal button look, lock image and "HD" child from whether SystemOpener reports the system open.
 * RegisterGo attaches an object, registers its HD child with HDManager, hooks the click and
 * refreshes; ReleaseGo undoes this so a new object can be attached. Child lookups are lazy and
 * cached until ReleaseGo clears them. OnInitializ sets the flag that lets clicks on an open system
 * go through.
 */
using UnityEngine;
using HotUpdate.Socket;
using LitJson;
using UnityEngine.UI;
using System;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class SystemEnter
    {
        public int systemId;
        /// <summary>
        /// Asked fresh on every read, so it can change between calls within one refresh.
        /// </summary>
        public bool isOpen => Singleton<SystemOpener>.Ins.IsOpened(systemId);
        public SystemDB SystemDB { get; set; }
        public bool Initialized;
        public GameObject go;
        public Action<bool> ac;
        /// <summary>
        /// Looks up the child named "LockIma" once and caches it; if absent it stays null and the
        /// search repeats on each read while go is set.
        /// </summary>
        public GameObject LockIma
        {
            get
            {
                if (go != null && lockIma == null)
                {
                    Transform ima = go.transform.Find("LockIma");
                    if (ima != null)
                        lockIma = ima.gameObject;
                }
                return lockIma;
            }
        }
        public GameObject HD
        {
            get
            {
                if (go != null && hd == null)
                {
                    Transform ima = go.transform.Find("HD");
                    if (ima != null)
                        hd = ima.gameObject;
                }
                return hd;
            }
        }
        public Text Text
        {
            get
            {
                if (go != null && text == null)
                {
                    Transform ima = go.transform.Find("Txt");
                    if (ima != null)
                        text = ima.GetComponent<Text>();
                }
                return text;
            }
        }
        public S3Button Button
        {
            get
            {
                if (go != null && button == null)
                {
                    button = go.GetComponent<S3Button>();
                }
                return button;
            }
        }



        private GameObject hd;
        private GameObject lockIma;
        private Text text;
        private S3Button button;
        public SystemEnter(SystemDB db)
        {
            systemId = db.id;
            SystemDB = db;
        }
        /// <summary>
        /// go must be set before the lazy getters below run, since they all search under it; the
        /// optional callback is stored so RefreshCom can report the open state.
        /// </summary>
        public void RegisterGo(GameObject go, Action<bool> ac = null)
        {
            this.go = go;
            this.ac = ac;
            if (HD != null)
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(systemId), HD);
            Button.OnClickEvent = OnClick;
            RefreshCom();
        }
        /// <summary>
        /// HD is released before go is cleared, and the cached children are reset so the next
        /// RegisterGo searches the new object.
        /// </summary>
        public void ReleaseGo()
        {
            if (HD != null)
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(systemId));
            go = null;
            ac = null;
            lockIma = null;
            button = null;
            hd = null;
        }
        /// <summary>
        /// Registers HD again, so calling it while an object is attached re-registers under the
        /// same id.
        /// </summary>
        public void OnInitializ()
        {
            Initialized = true;
            if (HD != null)
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(systemId), HD);

        }

        public void SetSystemState()
        {
            RefreshCom();
        }

        public void Clear()
        {
            if (HD != null)
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(systemId));
        }

        /// <summary>
        /// The callback sees the state even when the object is then hidden; a closed system is
        /// hidden unless its entry sets isShowUnOpenIcon, otherwise it shows with a gray button and
        /// visible lock.
        /// </summary>
        private void RefreshCom()
        {
            if (go == null)
                return;
            ac?.Invoke(isOpen);

            if (!isOpen && !SystemDB.isShowUnOpenIcon)
            {
                GameObjectUtil.SetActive(go, false);
                return;
            }
            GameObjectUtil.SetActive(go, true);
            if (Button != null)
            {
                if (isOpen)
                    Button.SetDefault();
                else
                    Button.SetGray();
            }

            if (LockIma != null)
                GameObjectUtil.SetActive(LockIma, !isOpen);
        }

        private void OnClick()
        {
            // Closed systems still go to SystemId.Open; only an open but not yet initialized
            // system shows the tip instead.
            if (isOpen == false || (isOpen && Initialized))
                SystemId.Open(systemId);
            else
                TipsUtils.OpenLangTips("功能暂未初始化完成");
        }
    }
}
