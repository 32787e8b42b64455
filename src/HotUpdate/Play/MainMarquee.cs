/*
 * Scrolls a single broadcast message across a masked strip and closes itself when the message has
 * passed. SwitchView forwards string data to OnGMBroadcast, which hands it to ScrollMsg. ScrollMsg
 * sizes the text, places it right of the mask and starts a linear tween to the left whose
 * OnComplete clears the tween and closes the view.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainMarquee : UIView
    {
        private MainMarqueeComponent component;
        /// <summary>
        /// Half the mask width, read once in OnInited.
        /// </summary>
        private float sizeDeltaParentX;
        private ContentSizeFitter contentSizeFilter;
        private Vector3 oriTxtVector3;
        private Tweener tweener;

        public MainMarquee()
        {
            LoadViewPrefab("Main/MainMarquee.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                string str = data as string;
                OnGMBroadcast(str);
            }
        }
        public override bool Destroy()
        {
            return base.Destroy();
        }
        public void OnGMBroadcast(string content)
        {
            ScrollMsg(content);
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new MainMarqueeComponent(Transform);
            sizeDeltaParentX = component.marqueeMask.transform.GetComponent<RectTransform>().sizeDelta.x / 2;
            contentSizeFilter = component.marqueeTxt.GetComponent<ContentSizeFitter>();
        }
        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Hiding kills any running scroll, so its completion callback cannot close the view
            // later.
            if (tweener != null)
            {
                tweener?.Kill();
                tweener = null;
            }
        }

        private void ScrollMsg(string content)
        {
            component.marqueeTxt.text = content;
            contentSizeFilter.SetLayoutHorizontal();//刷新布局，不然取不到最新的尺寸
            float txtSizeDeltaX = component.marqueeTxt.transform.GetComponent<RectTransform>().sizeDelta.x / 2;
            oriTxtVector3 = new Vector3(sizeDeltaParentX + txtSizeDeltaX, 0, 0);
            component.marqueeTxt.transform.localPosition = oriTxtVector3;
            // A 600-wide mask and 400-wide text start the text at x = 300 + 200 = 500 and move it
            // to -(200 + 300 + 100) = -600 over 600 / 100 = 6 seconds.
            float targetX = txtSizeDeltaX + sizeDeltaParentX + 100f;
            float duration = targetX / 100f;//100为速度//整体时间等于距离除以速率
            // A new message kills the running scroll so only one tween moves the text.
            if(tweener != null)
            {
                tweener?.Kill();
                tweener = null;
            }
            tweener = component.marqueeTxt.transform.DOLocalMoveX(-targetX, duration).SetAutoKill(false).SetEase(Ease.Linear).OnComplete(()=> {
                tweener?.Kill();
                tweener = null;
                Close();
            });
        }
    }
}
