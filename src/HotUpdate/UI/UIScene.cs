using AOT;
using UnityEngine;

namespace HotUpdate.UI
{
    /// <summary>
    /// 界面里显示的 3D 场景（抽卡、展示等窗口用）。它跟随所属窗口（Win）显示和隐藏，UIController
    /// 在隐藏全部界面、特殊界面时用 SetActive 开关它。
    /// </summary>
    public class UIScene : Singleton<UIScene>
    {
        /// <summary>
        /// 场景所属的窗口
        /// </summary>
        public BaseWindow Win { get; private set; }

        /// <summary>
        /// 场景根节点
        /// </summary>
        private GameObject root;

        /// <summary>
        /// 是否有窗口在显示场景
        /// </summary>
        public bool Showed
        {
            get { return Win != null; }
        }

        public void SetActive(bool active)
        {
            if (root != null)
            {
                root.SetActive(active && Showed);
            }
        }

        /// <summary>
        /// 窗口关闭时收起它的场景
        /// </summary>
        public void Hide(BaseWindow window)
        {
            if (Win != window) return;
            SetActive(false);
            Win = null;
        }
    }
}
