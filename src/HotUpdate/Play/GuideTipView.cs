/*
 * Guide bubble that shows a marker sliding back and forth from the on-screen rocker. SwitchView
 * places the background at the rocker's position, chooses a sort order and starts a looping yoyo
 * tween of moveCenter_Ima towards a point 100 units away. That direction comes from a GuideDB
 * angle, or points right when no data is given. A drag start on the scene input closes the view
 * while it is registered. Closing pauses the tween and releases the effect, and Destroy kills the
 * tween.
 */
using DG.Tweening;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 引导气泡
    /// </summary>
    public class GuideTipView : UIView {
        GuideTipComponent component;
        Sequence sequence;
        Effect effect;

        Vector3 position;

        Canvas canvas;

        public GuideTipView() : base() { LoadViewPrefab("Common/GuideTip.prefab"); }

        protected override void OnInited()
        {
            component = new GuideTipComponent(Transform);
            // This Canvas is the one SwitchView re-sorts for forced and normal guides.
            canvas = component.moveBg_Ima.GetComponent<Canvas>();
        }

        /// <summary>
        /// Pauses the tween rather than killing it. PlayEffect rewinds and rebuilds it, and Destroy
        /// kills it.
        /// </summary>
        protected override void Close()
        {
            base.Close();
            sequence.Pause();
            effect?.Release();
            effect = null;
        }

        public override bool Destroy()
        {
            sequence?.Kill(false);
            sequence = null;
            return base.Destroy();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            InputDetection input = Singleton<SceneController>.Ins.InputDetection;
            // Any drag start closes the bubble. OnUnRegister removes the same handler so the input
            // no longer calls into this view.
            input.DragStartDelegate += Close;
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            InputDetection input = Singleton<SceneController>.Ins.InputDetection;
            input.DragStartDelegate -= Close;
        }

        protected override void OnShow() {
            base.OnShow();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            position = Singleton<SceneController>.Ins.InputDetection.rocker.Position;
            // The view keeps its own z, so only x and y follow the rocker.
            position.z = component.mTransform.position.z;
            component.moveBg_Ima.transform.position = position;
            if (data != null)
            {
                GuideDB db = data as GuideDB;
                // rockerAngle turns +x about the z axis in degrees. For example, 90 gives (0, 1,
                // 0), so the marker slides upward.
                Vector3 dragDir = Quaternion.Euler(0, 0, db.rockerAngle) * Vector2.right;
                if (db.force)
                {
                    // Forced guides sort 10 above the Top canvas so they draw over it, while
                    // others share MainUI's order.
                    canvas.sortingOrder = Container.GetCanvas(UIRootType.Top).GetComponent<Canvas>().sortingOrder + 10;
                }
                else
                {
                    canvas.sortingOrder = Container.GetCanvas(UIRootType.MainUI).GetComponent<Canvas>().sortingOrder;
                }
                // The tween target is 100 units along dragDir.
                PlayEffect(dragDir * 100);
            }
            else
            {
                canvas.sortingOrder = Container.GetCanvas(UIRootType.MainUI).GetComponent<Canvas>().sortingOrder;

                PlayEffect(new Vector3(100, 0, 0));
                EffectUtils.PlayEffect(2100126, component.effectPoint.transform, Vector2.zero);
            }
        }

        protected override void OnHide() {
            base.OnHide();
        }

        /// <summary>
        /// Each call rewinds any earlier sequence to its start point and builds a new one towards
        /// pos.
        /// </summary>
        void PlayEffect(Vector3 pos)
        {
            if(sequence != null)
            {
                // Rewind puts moveCenter_Ima back where the old tween began, so the new tween
                // starts from that spot and not from wherever the old one stopped.
                sequence.Rewind();
                sequence.Kill(false);
            }
            sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            // SetLoops(-1, Yoyo) applies to the whole sequence, so the marker goes out and back
            // forever, taking 0.5 s each way.
            sequence.Append(component.moveCenter_Ima.transform.DOLocalMove(pos, 0.5f).SetEase(Ease.OutQuad)).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
