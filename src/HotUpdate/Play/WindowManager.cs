/*
 * Thin front end over UIController for windows, looked up by name. Generic methods take the name
 * from TypeUtil.GetTypeName, while the Type overloads use type.Name. Every Open overload ends in
 * the full Open. That method reuses the controller's instance or builds one with new T(), then
 * calls ShowWindow. A missing systemId becomes -1, and a missing parent becomes
 * Container.GetCanvas(root).
 */
using System;
using AOT;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class WindowManager: Singleton<WindowManager>
    {
        private readonly UIController controller;

        public WindowManager()
        {
            controller = Singleton<UIController>.Ins;
        }

        public T Get<T>() where T : Window, new()
        {
            return controller.GetWindow(TypeUtil.GetTypeName(typeof(T)), false) as T;
        }

        public Window Get(Type type)
        {
            return controller.GetWindow(type.Name, false) as Window;
        }

        public T GetShowed<T>() where T : Window, new()
        {
            return controller.GetWindow(TypeUtil.GetTypeName(typeof(T)), true) as T;
        }

        public Window GetShowed(string name)
        {
            return controller.GetWindow(name, true) as Window;
        }
        
        public Window GetShowed(Type type)
        {
            return controller.GetWindow(type.Name, true) as Window;
        }

        /// <summary>
        /// 窗口是否已经单例打开
        /// </summary>
        public bool IsShowActiveSelf<T>() where T : Window, new()
        {
            var win = GetShowed<T>();
            // True only when the window is shown and its View exists and is itself active. Unity's
            // implicit bool treats a destroyed View as false.
            return win != null && win.View && win.View.activeSelf;
        }

        public bool IsShowed<T>() where T : Window, new()
        {
            return controller.IsShowedWindow(TypeUtil.GetTypeName(typeof(T)));
        }

        public void Open<T>(int systemId, UIRootType root = UIRootType.UI, object data = null,
            Action<BaseView> callback = null, Action closeAC = null) where T : Window, new()
        {
            // Same as the overload below, except the given systemId is forwarded instead of -1.
            Open<T>(root, systemId, Container.GetCanvas(root), data, callback, closeAC);
        }
        public void Open<T>(UIRootType root = UIRootType.UI, object data = null,
            Action<BaseView> callback = null,Action closeAC = null) where T : Window, new()
        {
            Open<T>(root, -1, Container.GetCanvas(root), data, callback, closeAC);
        }

        /// <summary>
        /// No closeAC is passed here, so the full Open sets CloseAC to null on a reused window.
        /// </summary>
        public void Open<T>(UIRootType root, Transform parent, object data = null, Action<BaseView> callback = null)where T:Window,new()
        {
            Open<T>(root,-1,parent,data,callback);
        }

        public void Open<T>(UIRootType root, int systemId, Transform parent,object data, Action<BaseView> callback,Action closeAC = null) where T : Window, new()
        {
            var name = TypeUtil.GetTypeName(typeof(T));
            Window target = controller.GetWindow(name, false) as Window;
            if (target == null)
            {
                // A new window is built only when the controller holds none. Its name and root
                // type are set once at creation.
                var t = new T();
                t.Name = name;
                t.RootType = root;
                target = t;
            }
            // Always assigned, even when null, so an earlier close callback does not survive a
            // reopen.
            target.CloseAC = closeAC;
            controller.ShowWindow(target, systemId, parent, data, callback);
        }

        public void Close<T>(bool playCloseAnim = true) where T : Window, new()
        {
            controller.CloseWindow(TypeUtil.GetTypeName(typeof(T)),playCloseAnim);
        }

        public void Close(Window window)
        {
            controller.CloseWindow(window);
        }
        /// <summary>
        /// Only the animation flag is passed on; UIController decides which window closes.
        /// </summary>
        public void Close(bool playCloseAnim)
        {
            controller.CloseWindow(playCloseAnim);
        }
        
        /// <summary>
        /// isForce is passed straight to CloseAllWindow.
        /// </summary>
        public void CloseAll(bool isForce = false)
        {
            controller.CloseAllWindow(isForce);
        }
        
        /// <summary>
        /// Returns UIController's result for the destroy request, found by the generic name.
        /// </summary>
        public bool Destroy<T>() where T : Window, new()
        {
            return controller.DestroyWindow(TypeUtil.GetTypeName(typeof(T)));
        }

        public bool Destroy(Window window)
        {
            return controller.DestroyWindow(window);
        }
    }
}
