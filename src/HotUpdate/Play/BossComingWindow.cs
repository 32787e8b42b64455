/*
 * Shows a full-screen boss warning: a scrolling strip of warning items at the top and bottom, the
 * boss's level and name, and a 3D model that plays an appear animation before it switches to idle.
 * SwitchView passes a Data object to Refresh, which loads the model and then polls until the model
 * can play. Opening runs the window's own tween and then hands off to the base open hook with
 * DoOpen, which starts the strip scroll. A two-second timer closes the window, and the close tween
 * hands off in the same way with DoClose. The tweens are built once with auto-kill off and
 * restarted on later opens, so Destroy must kill them.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class BossComingWindow : Window
    {
        /// <summary>
        /// Multiplier for the background's starting vertical scale; OpenAnim multiplies it by the
        /// screen fit ratio, so the background shrinks from a tall stretch down to its normal size.
        /// </summary>
        const int INIT_BG_IMG_SCALE = 6;
        /// <summary>
        /// Width of one strip item; the interval below is the gap between items. OnInited uses both
        /// to space the copies it creates.
        /// </summary>
        const int ITEM_LENGTH = 126;
        const int ITEM_INTERVAL = 50;

        private BossComingComponent component;

        private DG.Tweening.Sequence openSequence;
        private DG.Tweening.Sequence closeSequence;
        private Tweener topTweener;
        private Tweener bottomTweener;

        private UIUnit unit;
        /// <summary>
        /// Speed of the appear animation; it also scales the delay before idle starts.
        /// </summary>
        private float playAnimationSpeed;
        
        /// <summary>
        /// Holds the strip copies made in OnInited; OnHide destroys them and sets the list to null.
        /// </summary>
        private List<GameObject> items = new List<GameObject>();

        public BossComingWindow()
        {
            Disposable = true;
            LoadViewPrefab("Boss/BossComing.prefab");
        }

        /// <summary>
        /// Refresh gets the data only when it is a Data instance; any other object becomes null,
        /// and Refresh then does nothing.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            Refresh(data as Data);
        }

        /// <summary>
        /// Kills all four tweens, because they are created with SetAutoKill(false) and would
        /// otherwise stay alive after the window is gone; the fields are set to null so that a
        /// killed tween is never restarted.
        /// </summary>
        public override bool Destroy()
        {
            if (openSequence != null)
            {
                openSequence.Kill(false);
                openSequence = null;
            }

            if (closeSequence != null)
            {
                closeSequence.Kill(false);
                closeSequence = null;
            }

            if (topTweener != null)
            {
                topTweener.Kill(false);
                topTweener = null;
            }

            if (bottomTweener != null)
            {
                bottomTweener.Kill(false);
                bottomTweener = null;
            }

            return base.Destroy();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new BossComingComponent(Transform);

            var item = null as GameObject;
            // Lays out twenty copies of the top template to the right. X = (i + 1) * 126 + 50 * i,
            // so i = 1 gives 302 and i = 2 gives 478, and each copy after that sits 176 further
            // along.
            for (int i = 1; i <= 20; i++)
            {
                item = GameObject.Instantiate(component.top_item.gameObject);
                item.transform.SetParent(component.top_group.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2((i + 1) * ITEM_LENGTH + ITEM_INTERVAL * i, 0);
                items.Add(item);
            }

            for (int i = 1; i <= 20; i++)
            {
                item = GameObject.Instantiate(component.bottom_item.gameObject);
                item.transform.SetParent(component.bottom_group.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                // Bottom copies use the same spacing but mirrored, because the vector is
                // multiplied by -1; for example, i = 1 sits at (-302, 0).
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2((i + 1) * ITEM_LENGTH + ITEM_INTERVAL * i, 0) * -1;
                items.Add(item);
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Cancels the pending idle, appear-polling and auto-close timers before the unit is
            // returned, so no callback runs against a recovered unit or a hidden window.
            Timer.Clear(OnTimerPlayIdle);
            Timer.Clear(OnTimerPlayAppear);
            Timer.Clear(Close);
            UnloadModel();

            foreach (GameObject item in items)
            {
                UnityEngine.Object.DestroyImmediate(item);
            }

            items.Clear();
            items = null;
        }

        protected override void OnOpenAnim(Action onAnimEnd)
        {
            // The base open hook is not called here. OpenAnim plays the window's own tween, and
            // OnOpenAnimComplete calls base.OnOpenAnim afterwards; OnCloseAnim follows the same
            // pattern.
            OpenAnim();
        }

        protected override void OnCloseAnim(Action onAnimEnd)
        {
            CloseAnim();
        }

        protected override void DoOpen()
        {
            base.DoOpen();
            GameObjectUtil.SetActive(component.warning_group, true);

            // Each strip scrolls for 50 seconds: the top one from x = -500 to -3000 and the bottom
            // one from 500 to 3000, each at a fixed y. SetUpdate(true) lets them run regardless of
            // Time.timeScale. On later opens, the stored tweener is passed to DoTweenUtil.Complete
            // and restarted instead of being built again.
            if (topTweener == null)
            {
                RectTransform rect = component.top_group.GetComponent<RectTransform>();
                topTweener = DOTween.To(() =>
                {
                    return new Vector2(-500, 104);
                }, (Vector2 v) =>
                {
                    rect.anchoredPosition = v;
                }, new Vector2(-3000, 104), 50f).SetAutoKill(false).SetUpdate(true);
            }
            else
            {
                DoTweenUtil.Complete(topTweener, false);
                topTweener.Restart();
            }

            if (bottomTweener == null)
            {
                RectTransform rect = component.bottom_group.GetComponent<RectTransform>();
                bottomTweener = DOTween.To(() =>
                {
                    return new Vector2(500, -104);
                }, (Vector2 v) =>
                {
                    rect.anchoredPosition = v;
                }, new Vector2(3000, -104), 50f).SetAutoKill(false).SetUpdate(true);
            }
            else
            {
                DoTweenUtil.Complete(bottomTweener, false);
                bottomTweener.Restart();
            }
        }

        protected override void DoClose()
        {
            base.DoClose();
            
            Singleton<Escrower>.Ins.Start();
        }

        /// <summary>
        /// Returns the factor between screen pixels and the UI design size along the axis that
        /// limits the fit. Width is compared when the screen is at least as wide, relative to its
        /// height, as the design; otherwise height is compared. OpenAnim uses this factor to
        /// stretch the background's starting scale.
        /// </summary>
        private float OpenSequenceBeforeInit()
        {
            var uiRatio = Singleton<UIController>.Ins.UIDefaultSize.x / Singleton<UIController>.Ins.UIDefaultSize.y;
            var realRatio = (float) Screen.width / Screen.height;
            var result = 0f;
            if (realRatio >= uiRatio)
            {
                result = Screen.width / Singleton<UIController>.Ins.UIDefaultSize.x;
            }
            else if (realRatio < uiRatio)
            {
                result = Screen.height / Singleton<UIController>.Ins.UIDefaultSize.y;
            }

            return result;
        }

        private void OpenAnim()
        {
            // The warning group stays hidden while the open tween runs; DoOpen, which is passed to
            // the base hook on completion, turns it back on.
            GameObjectUtil.SetActive(component.warning_group, false);
            // model_group is reset here because the close tween shrinks it to zero and the open
            // tween does not animate it.
            component.model_group.transform.localScale = Vector3.one;

            if (openSequence == null)
            {
                var ratio = OpenSequenceBeforeInit();
                var canvas = component.main_group.GetComponent<CanvasGroup>();
                var animTime = 0.3f;
                // All six tweens run together over 0.3 s. The background fades from black to white
                // and shrinks vertically from INIT_BG_IMG_SCALE * ratio down to 1. Canvas alpha
                // goes from 0 to 1, the flag shrinks from double size, and the info group and
                // model parent grow from zero, with the model stopping at half size.
                openSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                openSequence.Append(DOTween.To(() => { return Color.black; }, (Color v) => { component.bg_img.color = v; },
                    Color.white, animTime));
                openSequence.Join(DOTween.To(() => { return new Vector3(1, INIT_BG_IMG_SCALE * ratio, 1); },
                    (Vector3 v) => { component.bg_img.transform.localScale = v; }, Vector3.one,
                    animTime));
                openSequence.Join(DOTween.To(() => { return 0; }, (int v) => { canvas.alpha = v; }, 1, animTime));
                openSequence.Join(DOTween.To(() => { return Vector3.one * 2f; },
                    (Vector3 v) => { component.flag_img.transform.localScale = v; }, Vector3.one, animTime));
                openSequence.Join(DOTween.To(() => { return Vector3.zero; },
                    (Vector3 v) => { component.info_group.transform.localScale = v; }, Vector3.one, animTime));
                openSequence.Join(DOTween.To(() => { return Vector3.zero; },
                    (Vector3 v) => { component.model_parent.transform.localScale = v; }, Vector3.one * 0.5f,
                    animTime));
                openSequence.OnComplete(OnOpenAnimComplete);
            }
            else
            {
                // On reuse, the sequence keeps its tweens. It is passed to DoTweenUtil.Complete,
                // its OnComplete is attached again, and then it is restarted.
                DoTweenUtil.Complete(openSequence, false);
                openSequence.OnComplete(OnOpenAnimComplete);
                openSequence.Restart();
            }

            // Schedules the automatic close two seconds after the open tween starts; OnHide clears
            // this timer if the window is hidden first.
            Timer.Once(2f, Close);
        }

        private void OnOpenAnimComplete()
        {
            base.OnOpenAnim(DoOpen);
        }

        private void CloseAnim()
        {
            GameObjectUtil.SetActive(component.warning_group, false);
            DoTweenUtil.Complete(openSequence, false);
            DoTweenUtil.Complete(topTweener, false);
            DoTweenUtil.Complete(bottomTweener, false);

            if (closeSequence == null)
            {
                var animTime = 0.3f;
                // Over 0.3 s, the background turns black and flattens to zero height, and the
                // flag, info group and model group all shrink to zero.
                closeSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                closeSequence.Append(DOTween.To(() => { return Color.white; }, (Color v) => { component.bg_img.color = v; }, Color.black,
                    animTime));
                closeSequence.Join(DOTween.To(() => { return Vector3.one; }, (Vector3 v) => { component.bg_img.transform.localScale = v; },
                    new Vector3(1, 0, 1), animTime));
                closeSequence.Join(DOTween.To(() => { return Vector3.one; },
                    (Vector3 v) => { component.flag_img.transform.localScale = v; }, Vector3.zero, animTime));
                closeSequence.Join(DOTween.To(() => { return Vector3.one; },
                    (Vector3 v) => { component.info_group.transform.localScale = v; }, Vector3.zero, animTime));
                closeSequence.Join(DOTween.To(() => { return Vector3.one; },
                    (Vector3 v) => { component.model_group.transform.localScale = v; }, Vector3.zero, animTime));

                closeSequence.OnComplete(OnCloseAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(closeSequence, false);
                closeSequence.OnComplete(OnCloseAnimComplete);
                closeSequence.Restart();
            }
        }

        private void OnCloseAnimComplete()
        {
            base.OnCloseAnim(DoClose);
        }
        

        private void Refresh(Data data)
        {
            if (data != null)
            {
                // The model parent stays hidden until OnTimerPlayAppear finds the model loaded and
                // ready.
                GameObjectUtil.SetActive(component.model_parent, false);
                // Example: layer 3 and wave 5 give the translated level label followed by "3-5
                // BOSS".
                component.level_txt.text = string.Format("{0}{1}-{2} BOSS", Singleton<Lang>.Ins.Get("关卡"), data.layer, data.wave);
                component.boss_name_txt.text = Singleton<Lang>.Ins.DBGet(data.monsterDb.name);

                // A unit kept from an earlier Refresh only loads the new model asset. The first
                // call instead takes a unit from UnitFactory, parents it under model_parent and
                // places its body at z = -600.
                if (unit != null)
                {
                    unit.LoadUnitMode(data.monsterDb.asset);
                }
                else
                {
                    unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(3);
                    unit.SetParent(component.model_parent.transform);
                    unit.LoadUnitMode(data.monsterDb.asset);
                    unit.doShow = true;
                    unit.Body.SetPostion(new Vector3(0, 0, -600));
                    unit.Body.SetActive(true);
                }

                // A configured appear speed of 0 is treated as 1.
                playAnimationSpeed = data.monsterDb.appearAnimationSpeed == 0 ? 1f : data.monsterDb.appearAnimationSpeed;
                // Polls OnTimerPlayAppear on a frame loop until the model is ready; that method
                // clears the loop itself.
                Timer.FrameLoop(2, OnTimerPlayAppear);
            }
        }

        private void UnloadModel()
        {
            if (unit != null)
            {
                // Returns the unit to the factory, so the next Refresh takes a fresh unit.
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }

        private void OnTimerPlayAppear()
        {
            // Waits until the body is loaded and the animator exists and is initialised; until all
            // three hold, the frame loop keeps calling this method.
            if (unit.Body.IsLoaded && unit.Animator != null && unit.Animator.Inited)
            {
                GameObjectUtil.SetActive(component.model_parent, true);
                unit.Animator.Play("attack", true, playAnimationSpeed, 0.05f, 0, 0F, false, true,
                    null);
                Timer.Clear(OnTimerPlayAppear);
                // The idle delay is the attack clip length times playAnimationSpeed; for example,
                // a 1.2 s clip at speed 1.5 gives a delay of 1.8 s.
                Timer.Once(unit.Animator.GetClipLength("attack") * playAnimationSpeed, OnTimerPlayIdle);
            }
        }

        private void OnTimerPlayIdle()
        {
            // Idle plays at speed 1, whatever the appear speed was.
            unit.Animator.Play("idle", true, 1f, 0.05f, 0, 0f, false, true, null);
        }

        /// <summary>
        /// Payload passed through SwitchView: the stage layer and wave for the label, and the
        /// monster template, which supplies the name key, the model asset and the appear speed.
        /// </summary>
        public class Data
        {
            public int layer;
            public int wave;
            public MonsterTemplateDB monsterDb;
        }
    }
}
