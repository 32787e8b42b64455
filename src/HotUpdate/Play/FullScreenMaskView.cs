/*
 * Singleton full-screen fog transition. Initialize loads the mask prefab asynchronously onto the
 * Top canvas and keeps it hidden. OnFullScreenMaskOpen shows it, starts an effect on each of two
 * fog points, sets them far out on opposite diagonals, tweens them inward over 0.3 s and then runs
 * the caller's callback. OnFullScreenMaskClose tweens them further out and, once that ends,
 * releases the effects and hides the mask. The moving flag and the two sequences link the calls:
 * close does nothing unless an open came first, each call kills the other's unfinished sequence,
 * and open needs the prefab to have finished loading because it uses gameObject and component.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Asset;
using HotUpdate.UI;
using System;
using System.IO;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FullScreenMaskView : Singleton<FullScreenMaskView>
    {
        FullScreenMaskComponent component;
        Effect effect1;
        Effect effect2;
        GameObject gameObject;
        bool moving;
        Sequence moveSequence;
        Sequence closeSequence;

        public override void Initialize()
        {
            base.Initialize();
            LoadPerfab();
        }

        void LoadPerfab()
        {
            string perfabName = "Common/FullScreenMask.prefab";
            string perfabKey = Path.GetFileNameWithoutExtension(perfabName);
            Singleton<AssetModule>.Ins.LoadAsync<GameObject>("UI/" + perfabName, (ser, asset) =>
            {
                if (asset != null)
                {
                    gameObject = UnityEngine.Object.Instantiate(asset, Container.GetCanvas(UIRootType.Top), false);
                }
                FindComponent();
            });
        }
        void FindComponent()
        {
            component = new FullScreenMaskComponent(gameObject.transform);
            // As first sibling the mask draws beneath the canvas's other children.
            component.mTransform.SetAsFirstSibling();
            GameObjectUtil.SetActive(gameObject.transform, false);
        }

        void OnTweenerComplete()
        {
            effect1?.Release();
            effect2?.Release();
            GameObjectUtil.SetActive(gameObject.transform, false);
        }

        public void OnFullScreenMaskOpen(Action callBack = null)
        {
            moving = true;
            GameObjectUtil.SetActive(gameObject.transform, true);
            // The mask is parented under MainUI while a MeditationWindow is showing, and under Top
            // otherwise.
            gameObject.transform.SetParent(Singleton<WindowManager>.Ins.GetShowed<MeditationWindow>() != null ? Container.GetCanvas(UIRootType.MainUI) : Container.GetCanvas(UIRootType.Top));
            effect1 = EffectUtils.PlayEffecting(2100116,  component.fog_point1.transform, Vector3.zero);
            effect2 = EffectUtils.PlayEffecting(2100116, component.fog_point2.transform, Vector3.zero);
            (component.fog_point1.transform as RectTransform).anchoredPosition = new Vector2(-1175, -1467);
            (component.fog_point2.transform as RectTransform).anchoredPosition = new Vector2(1175, 1467);
            // Opening during a close stops the close tween without completing it, so its callback
            // does not run and the mask stays shown.
            if (closeSequence != null)
            {
                closeSequence.Kill(false);
                closeSequence = null;
            }
            // SetUpdate(true) runs the tween on unscaled time, so it still plays when
            // Time.timeScale is 0. Auto-kill is off because the final callback kills the sequence
            // itself.
            moveSequence = DOTween.Sequence().SetUpdate(true).SetAutoKill(false);
            // Both fog points move inward together, to (-675, -967) and its mirror (675, 967).
            moveSequence.Append(component.fog_point1.transform.DOLocalMove(new Vector2(-675, -967), 0.3f));
            moveSequence.Join(component.fog_point2.transform.DOLocalMove(new Vector2(675, 967), 0.3f));
            moveSequence.AppendCallback(() =>
            {
                moveSequence.Kill(false);
                moveSequence = null;
                // callBack runs only after the inward move has finished.
                callBack?.Invoke();
            });
        }
        public void OnFullScreenMaskClose()
        {
            // A close with no open before it, or a second close, returns here because moving is
            // false. component stays null until the prefab has loaded.
            if (component == null || !moving)
                return;
            moving = false;
            // Closing mid-open stops the open tween where it is, so the caller's callBack from
            // that open never runs.
            if (moveSequence != null)
            {
                moveSequence.Kill(false);
                moveSequence = null;
            }
            closeSequence = DOTween.Sequence().SetUpdate(true).SetAutoKill(false);
            // The fog points move 1000 units further out on each axis, for example from -675 to
            // -1675, past where they started.
            closeSequence.Append(component.fog_point1.transform.DOLocalMove(new Vector2(-1675, -1967), 0.3f));
            closeSequence.Join(component.fog_point2.transform.DOLocalMove(new Vector2(1675, 1967), 0.3f));
            closeSequence.AppendCallback(() =>
            {
                closeSequence.Kill(false);
                closeSequence = null;
                // Only after the outward move are the effects released and the mask hidden.
                OnTweenerComplete();
            });
        }
    }
}
