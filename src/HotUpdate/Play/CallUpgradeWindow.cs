/*
 * Shows the summon upgrade result: the current and next level, and a staggered list of old and new
 * odds. It runs as a timed intro during which the window cannot be closed. SwitchView drives each
 * display: it blocks closing, resets every animated element to hidden, loads the level text and
 * odds rows, and starts a DOTween sequence that fades and scales the parts in and allows closing
 * at 2.5 seconds. OnShow starts a looping effect once and OnHide releases it. The odds row prefab
 * is loaded by callback in the constructor, and rows are created from it in LoadData and reused
 * across displays.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class CallUpgradeWindow : Window
    {
        /// <summary>
        /// The data passed to SwitchView. curPool and nextPool hold the same pool entries at this
        /// level and the next. A null nextPool marks the maximum level.
        /// </summary>
        public class Data
        {
            public int      level;
            public float[]  curPool;
            public float[]  nextPool;
        }

        private CallUpgradeComponent        component;
        private GameObject                  callOddsItemObj;
        private Effect                      effect;
        private List<CallUpgradeItem>       upgradeItems = new List<CallUpgradeItem>();

        /// <summary>
        /// Stays false from SwitchView until 2.5 seconds into the open animation. Close ignores
        /// requests while it is false.
        /// </summary>
        private bool                        canClose;

        private Color                       initColor = new Color(1, 1, 1, 0);
        /// <summary>
        /// X scale 0 collapses elements horizontally, so the DOScaleX tweens make them grow
        /// sideways to full width.
        /// </summary>
        private Vector3                     initScale = new Vector3(0, 1, 1);

        public CallUpgradeWindow()
        {
            LoadViewPrefab("Call/CallUpgrade.prefab");
            LoadItemPrefab<GameObject>("UI/Call/Item/CallOddsItem.prefab", asset =>
            {
                callOddsItemObj = asset;
            });
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new CallUpgradeComponent(Transform);
            // A click on the mask goes through the overridden Close, so clicks during the intro
            // are ignored.
            component.mask.OnClickEvent = Close;
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("升级成功");
            component.close_txt.text = Singleton<Lang>.Ins.Get("点击关闭界面");
        }
        protected override void Close()
        {
            if (canClose)
            {
                base.Close();
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            PlayEffect();
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Clearing the reference lets PlayEffect create a new effect the next time the window
            // is shown.
            effect.Release();
            effect = null;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            var dt = data as Data;
            // Closing is blocked and elements are reset before the animation starts, so a reopened
            // window replays the full intro from a hidden state.
            canClose = false;
            InitCom();
            LoadData(dt.level, dt.curPool, dt.nextPool);
            PlayOpenAnim();
        }

        private void InitCom()
        {
            Color alpha1 = component.title_txt.color;
            alpha1.a = 0;
            component.title_txt.color = alpha1;
            component.title_txt.transform.localScale = Vector3.one * 2;

            Color alpha2 = component.close_txt.color;
            alpha2.a = 0;
            component.close_txt.color = alpha2;

            Color alpha3 = component.cur_level_txt.color;
            alpha3.a = 0;
            Color alpha4 = component.next_level_txt.color;
            alpha4.a = 0;
            component.cur_level_txt.color  = alpha3;
            component.next_level_txt.color = alpha4;

            component.light.color = initColor;
            component.image.color = initColor;

            component.frame_bg.transform.localScale = initScale;
            component.level_bg_ima.transform.localScale = initScale;
            component.cur_level_ima.transform.localScale = initScale;
        }

        private void LoadData(int level, float[] curPool, float[] nextPool)
        {
            // At maximum level (nextPool null) "MAX" replaces the level number. The cast to object
            // lets both branches share one type.
            component.cur_level_txt.text = string.Format(Singleton<Lang>.Ins.Get("当前等级：{0}"), nextPool != null ? (object)level : "MAX");
            GameObjectUtil.SetActive(component.next_level_txt, nextPool != null);
            if (nextPool != null)
            {
                component.next_level_txt.text  = string.Format(Singleton<Lang>.Ins.Get("下一等级：{0}"), level + 1);
            }

            // Rows left over from an earlier, longer pool stay hidden. Rows are only added, never
            // destroyed, so instances are reused between displays.
            foreach (var item in upgradeItems) { item.Hide(); }

            for (int i = 0; i < curPool.Length; i++)
            {
                var index = i;
                // Rows appear one after another, 0.1 seconds apart, starting at 1 second. For
                // example, row 0 appears at 1.0 seconds and row 3 at 1.3 seconds.
                var time = 1f + 0.1f * index;
                if (upgradeItems.Count < i + 1)
                {
                    var go = Object.Instantiate(callOddsItemObj, component.content.transform);
                    upgradeItems.Add(new CallUpgradeItem(this, go.transform));
                }
                upgradeItems[index].Hide();
                Timer.Once(time, () =>
                {
                    // Pool values are divided by 10000 and written with four decimals, so 12345
                    // becomes "1.2345%". At maximum level the next odds are left empty.
                    upgradeItems[index].SetData(index, (curPool[index]/10000).ToString("0.0000") + "%", nextPool != null ? (nextPool[index]/10000).ToString("0.0000") + "%" : "");
                });    
                
            }
        }

        private void PlayEffect()
        {
            // The effect is created only when none exists, so repeated calls do not stack copies.
            if (effect == null)
            {
                effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero);
            }
        }

        private void PlayOpenAnim()
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(component.title_txt.DOFade(1, 0.5f));
            sequence.Join(component.title_txt.transform.DOScale(1,0.3f));
            sequence.Join(component.light.DOFade(1, 0.5f));
            sequence.Join(component.image.DOFade(1, 0.5f));
            // The light effect starts 0.3 seconds in, together with the frame starting to widen.
            sequence.InsertCallback(0.3f, () =>
            {
                EffectUtils.PlayEffect(2100123, component.light_effect.transform, Vector3.zero);
            });
            // The frame, level background and level bar widen one after another, starting at 0.3,
            // 0.5 and 0.8 seconds. The level texts then fade in at 1 second.
            sequence.Insert(0.3f, component.frame_bg.transform.DOScaleX(1, 0.5f));
            sequence.Insert(0.5f, component.level_bg_ima.transform.DOScaleX(1, 0.3f));
            sequence.Insert(0.8f, component.cur_level_ima.transform.DOScaleX(1, 0.3f));
            sequence.Insert(1f, component.cur_level_txt.DOFade(1, 0.5f));
            sequence.Insert(1f, component.next_level_txt.DOFade(1, 0.5f));
            // The close hint fades in and closing is allowed at the same moment, 2.5 seconds in,
            // after the later odds rows have appeared.
            sequence.Insert(2.5f, component.close_txt.DOFade(1, 0.5f));
            sequence.InsertCallback(2.5f, () => 
            { 
                canClose = true;   
            });
        }
    }
}
