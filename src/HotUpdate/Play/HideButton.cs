/*
 * Gives a single button that toggles six UI canvases between visible and hidden: Tip, AfficheUI,
 * Top, UI, MainTopUI and MainUI. OnInited binds the prefab's "Button" child to OnClick, which
 * hides or shows all six together depending on the show flag and then flips the flag.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HideButton : UIView
    {
        /// <summary>
        /// True while the six canvases are visible, so the first click hides them; OnClick inverts
        /// it after every click so clicks alternate between hide and show.
        /// </summary>
        private bool show = true;
        public HideButton()
        {
            LoadViewPrefab("Common/HideButton.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            // The S3Button's click callback is assigned rather than added, so this replaces any
            // handler already set on that button.
            Transform.Find("Button").GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent = OnClick;
        }

        private void OnClick()
        {
            if (show)
            {
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.Tip), false);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.AfficheUI), false);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.Top), false);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.UI), false);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.MainTopUI), false);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.MainUI), false);
            }
            else
            {
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.Tip), true);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.AfficheUI), true);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.Top), true);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.UI), true);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.MainTopUI), true);
                GameObjectUtil.SetActive(Container.GetCanvas(UIRootType.MainUI), true);
            }
            // The flip comes after the SetActive calls, so each branch acts on the state from
            // before the click.
            show = !show;

        }
    }
}
