/*
 * Thin front end over UIController for views. The generic methods turn a UIView subclass into a
 * name and forward get, show and close calls. Open reuses a view instance the controller already
 * holds or builds one with new T(), giving it its name and root type. It then passes the close
 * callback and shows the view. GetViewName maps subclasses of PlatformView to names that depend on
 * the platform.
 */
using System;
using AOT;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ViewManager:Singleton<ViewManager>
    {
        private readonly UIController controller;
        /// <summary>
        /// Cached so GetViewName can test subclassing without repeating typeof.
        /// </summary>
        private readonly Type pvType;   //PlatformView
        public ViewManager()
        {
            controller = Singleton<UIController>.Ins;
            pvType = typeof(PlatformView);
        }

        /// <summary>The window manager under the name MainCardDungeonView uses.</summary>
        public WindowManager Window => Singleton<WindowManager>.Ins;

        public bool IsShowed<T>()where T:UIView,new()
        {
            return controller.IsShowedView(TypeUtil.GetTypeName(typeof(T)));
        }

        public T GetShowed<T>() where T : UIView, new()
        {
            return controller.GetView(GetViewName<T>(), true) as T;
        }

        public UIView GetShowed(string name)
        {
            return controller.GetView(name, true) as UIView;
        }

        public T Get<T>() where T : UIView, new()
        {
            return controller.GetView(GetViewName<T>(), false) as T;
        }
        
        public T Open<T>(UIRootType root, Transform parent, object data = null, 
            bool playOpenAnim = true, Action<BaseView> callback = null,Action closeAC = null)where T: UIView,new()
        {
            var name = TypeUtil.GetTypeName(typeof(T));
            UIView target = controller.GetView(name, false) as UIView;
            if (target == null)
            {
                // A new view is built only when the controller holds none. An existing view is
                // reused with only CloseAC replaced, so passing a null closeAC clears any earlier
                // callback.
                var t = new T();
                t.Name = name;
                t.RootType = root;
                target = t;
            }
            target.CloseAC = closeAC;
            controller.ShowView(target, parent, data, playOpenAnim, callback);
            return (T) target;
        }
        
        public T Open<T>(UIRootType root = UIRootType.UI, object data = null, 
            bool playOpenAnim = true, Action<BaseView> callback = null,Action closeAC = null)where T: UIView,new()
        {
            var name = TypeUtil.GetTypeName(typeof(T));
            UIView target = controller.GetView(name, false) as UIView;
            if (target == null)
            {
                // This overload parents the view under Container.GetCanvas(root) instead of an
                // explicit transform.
                var t = new T();
                t.Name = name;
                t.RootType = root;
                target = t;
            }
            target.CloseAC = closeAC;
            controller.ShowView(target, Container.GetCanvas(root), data, playOpenAnim, callback);
            return (T) target;
        }
        
        public void Close<T>() where T : UIView, new()
        {
            controller.CloseView(GetViewName<T>());
        }

        public void Close(UIView view)
        {
            controller.CloseView(view);
        }

        public void CloseAll()
        {
            controller.CloseAllView();
        }

        private string GetViewName<T>() where T : UIView, new()
        {
            var type = typeof(T);
            // This uses the plain type Name, not TypeUtil.GetTypeName.
            var name = type.Name;
            
            // Replace removes every "Base" in the name. A subclass named "LoginViewBase" becomes
            // "LoginViewPC" on PC and "LoginView" elsewhere.
            if (type.IsSubclassOf(pvType))   //是平台界面
            {
                if (Device.IsPC)//是电脑端
                {
                    name = name.Replace("Base", "")+"PC";
                }
                else
                {
                    name = name.Replace("Base", "");
                }
            }
            return name;
        }
    }
}
