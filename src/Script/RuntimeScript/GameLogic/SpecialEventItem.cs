/*
 * Drives a special grid item's appearance. After a delay it reveals its animation child, plays a
 * sound and an animation chosen by DiggingType, and publishes ExplosionClick so the explosion
 * effects start. It hides itself once the animation time has passed. Start and PlayEffect both use
 * the two child objects that Awake looks up.
 */
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using Game;
using Script.RuntimeScript.Interface;
using Script.RuntimeScript.model.Data;
using UnityEngine;

namespace Script.RuntimeScript.GameLogic
{
    public class SpecialEventItem : MonoBehaviour, BroadEffectInterface
    {
        public int PlayEffectPriority { get; set; }
        public GridPropData Data { get; set; }
        private Animation _ani;
        private GameObject animationRoot;
        private GameObject dgSand_sandpit;

        private void Awake()
        {
            animationRoot = transform.Find("AnimationRoot").gameObject;
            dgSand_sandpit = transform.Find("SandpitRoot").gameObject;
        }

        public void Start()
        {
            dgSand_sandpit.SetActive(false);
            animationRoot.SetActive(false);
            gameObject.SetActive(true);
        }

        public void ShowSandpit()
        {
            dgSand_sandpit.SetActive(true);
        }

        public async void PlayEffect(bool overCheck)
        {
            // Task.Delay takes milliseconds: 250 when overCheck is set, 1166 otherwise.
            var delayTime = 1166;
            if (overCheck)
            {
                delayTime = 250;
            }
            
            await Task.Delay(delayTime);
            animationRoot.SetActive(true);
            if (_ani == null)
            {
                _ani = animationRoot.GetComponent<Animation>();
            }

            var animName = string.Empty;
            var cfg = GContext.container.Resolve<DiggingGameManager>().DataModel.digActivityConfig;
            var waitTime = cfg.SpecRowColAniTime;
            if (Data.Config.DiggingType is BombClear)
            {
                GContext.Publish(new EventUISound("audio_ui_sanddig_starfish"));
                animName = (Data.Config.DiggingType as BombClear).AppearAnim;
                // Bomb items wait SpecBombAniTime, while Column and Row items keep the
                // SpecRowColAniTime default.
                waitTime = cfg.SpecBombAniTime;
            }
            else if (Data.Config.DiggingType is ColumnClear)
            {
                GContext.Publish(new EventUISound("audio_ui_sanddig_crab"));
                animName = (Data.Config.DiggingType as ColumnClear).AppearAnim;
            }
            else if (Data.Config.DiggingType is RowClear)
            {
                GContext.Publish(new EventUISound("audio_ui_sanddig_crab"));
                animName = (Data.Config.DiggingType as RowClear).AppearAnim;
            }
            else
            {
                // An unconfigured type hides the item but still publishes ExplosionClick below,
                // and ExplosionManager ignores such types.
                DiggingGameManager.LogWarning("特殊事件没有配置动画，请检查！");
                gameObject.SetActive(false);
            }
            
            // This is published before the animation plays, so the explosion coroutine runs
            // alongside the appearance animation rather than after it.
            GContext.Publish(new ExplosionClick(this));

            // With no animation name, the item is not hidden here.
            if (!string.IsNullOrEmpty(animName))
            {
                _ani.Play(animName);
                await Awaiters.Seconds(waitTime);
                gameObject.SetActive(false);
            }
        }
    }
}
