/*
 * Animates a prop buried under the sand and hands its reward on once it is dug out. Init stores
 * the GridPropData, which sets EffectType from its config. For Normal props it also caches the
 * sand and shadow children and plays the show clip after a delay. Later, PlayEffect waits and then
 * branches on type. A Normal prop flies to the manager's show position, shakes, curves to the
 * target PropItem and publishes GridPropEffectOver. A Resource prop scales, hides, and publishes
 * GridPropEffectOver and EventSandDigAddItem. Init must run before PlayEffect, because the effect
 * methods use fields it fills.
 */
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using Game;
using Script.RuntimeScript.Interface;
using Script.RuntimeScript.model.Data;
using UnityEngine;

namespace Script.RuntimeScript.GameLogic
{
    public class GridPropItem : MonoBehaviour, BroadEffectInterface
    {
        private MoveWithCurve _effectScript;
        private Animation _showEffect;

        private GameObject DgSand;
        private GameObject DgSandShadow;

        private GridPropData _data;

        private Vector3 PositionRootLocalPos;

        public int PlayEffectPriority { get; set; } = 1;

        private Transform fx_diggingitem_drop;

        public DiggingItemProp EffectType { get; set; }

        public GridPropData Data
        {
            get { return _data; }
            // Setting Data also sets EffectType from the config's DiggingType, so Config must
            // already be loaded.
            set
            {
                _data = value;
                EffectType = _data.Config.DiggingType;
            }
        }

        //是否是普通道具
        private bool isNormal = true;

        public async void Init(GridPropData data, float time)
        {
            Data = data;
            // Only Normal props get the sand, shadow and drop FX setup below; for other types
            // SetShowShadow does nothing.
            isNormal = EffectType is Normal;
            _effectScript = gameObject.GetComponent<MoveWithCurve>();
            // PositionRoot's local offset is kept for centring the prop during the move to the
            // show position.
            PositionRootLocalPos = transform.Find("PositionRoot").localPosition;
            var animationRoot = transform.Find("PositionRoot/AnimationRoot");
            _showEffect = animationRoot.GetComponent<Animation>();
            if (isNormal)
            {
                // Relies on child order: child 0 is the sand object, child 1 its shadow.
                DgSand = animationRoot.GetChild(0).gameObject;
                DgSandShadow = animationRoot.GetChild(1).gameObject;
                fx_diggingitem_drop = animationRoot.Find("fx_diggingitem_drop");
                if (fx_diggingitem_drop != null)
                {
                    fx_diggingitem_drop.localScale = Vector3.one * Data.Config.ItemFxScale;
                }

                // Starts with the shadow shown and the sand hidden.
                SetShowShadow(true);
                if (_showEffect != null)
                {
                    // The prop stays at zero scale until the propshow clip plays after time
                    // seconds.
                    _showEffect.transform.localScale = Vector3.zero;
                    await Awaiters.Seconds(time);
                    _showEffect?.Play("propshow");
                }
            }
        }

        /// <summary>
        /// True shows the shadow and hides the sand, false the reverse; ignored for non-Normal
        /// props.
        /// </summary>
        public void SetShowShadow(bool value)
        {
            if (isNormal)
            {
                DgSand.SetActive(!value);
                DgSandShadow.SetActive(value);
            }
        }

        /// <summary>
        /// Waits 250 ms when overCheck is true, else 1500 ms, then starts the chain for the prop's
        /// type; types other than Normal and Resource do nothing.
        /// </summary>
        public async void PlayEffect(bool overCheck)
        {
            int tick = 1500;
            if (overCheck)
            {
                tick = 250;
            }
            await Task.Delay(tick);
            if (EffectType is Normal)
            {
                SetShowShadow(false);
                PlayNormalEffect(PlayNormalPropFly);
            }
            else if (EffectType is Resource)
            {
                PlayResourceEffect(PlayResourcePropFly);
            }
        }

        /// <summary>
        /// Runs when the move to the show position ends: shakes for 1.3 s, then flies along
        /// MoveWithCurve to the target PropItem while shrinking to 0.6. Without a target the prop
        /// just vanishes and no GridPropEffectOver is published.
        /// </summary>
        private async void PlayNormalPropFly()
        {
            _showEffect?.Play("propshake");
            await Task.Delay(1300);
            if (Data.TargetPropItem == null)
            {
                DiggingGameManager.LogWarning("没找到目标 ，原地消失");
                gameObject.SetActive(false);
                return;
            }

            _effectScript.SetStartPosition(_effectScript.transform.position);
            _effectScript.EndPoint = Data.TargetPropItem.transform.position;
            // On arrival the target PropItem is hidden, the drop FX shown, a PropSparkItem added
            // to keep sparkling, and GridPropEffectOver published.
            _effectScript.Begin(() =>
            {
                GContext.Publish(new EventUISound("audio_ui_sanddig_itemdrop", 0f));
                Data.TargetPropItem.gameObject.SetActive(false);
                if (fx_diggingitem_drop != null)
                {
                    fx_diggingitem_drop.gameObject.SetActive(true);
                }
                gameObject.AddComponent<PropSparkItem>().Init(Data.Config.ItemFxScale);
                GContext.Publish(new GridPropEffectOver(Data.PropId, true));
            });
            transform.DOScale(0.6f, 0.5f);
        }

        /// <summary>
        /// After the 1.6 s scale clip the prop hides, and the reward is sent as EventSandDigAddItem
        /// with the config's ItemID and Param at the prop's screen position, z set to 0.
        /// </summary>
        private async void PlayResourcePropFly()
        {
            _showEffect?.Play("scale");
            await Task.Delay(1600);
            gameObject.SetActive(false);
            GContext.Publish(new GridPropEffectOver(Data.PropId, true));
            Vector3 screenPos = ConvertTools.WorldToScreenPoint( gameObject.transform.position, true);
            screenPos.z = 0;
            // PlayEffect reaches this path only for a Resource effect type, so the cast matches.
            cfg.Resource resource = EffectType as cfg.Resource;
            DiggingGameManager.LogError("添加道具：" + resource.ItemID.ToString() + "     count:" + resource.Param.ToString()
                + "  pos::" + screenPos.ToString());
            GContext.Publish(
                new EventSandDigAddItem(resource.ItemID, resource.Param, screenPos));
        }

        /// <summary>
        /// Spins and moves the prop to the manager's show position at z -5 while scaling it to 2
        /// over 0.5 s. On completion it kills the transform's tweens, including the endless
        /// rotation, resets rotation and calls effectOver.
        /// </summary>
        private void PlayNormalEffect(System.Action effectOver)
        {
            transform.DORotate(new Vector3(0, 0, 0), 0.5f).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
            var showPos = GContext.container.Resolve<DiggingGameManager>().ShowPropPositon.transform.position;
            Vector3 pos = new Vector3(showPos.x, showPos.y, -5f);
            // The target is shifted by twice PositionRoot's local offset to match the scale of 2,
            // so the PositionRoot child rather than the pivot ends on the show point; an offset of
            // (0.1, 0.3) shifts it by (-0.2, -0.6).
            Vector3 offset = PositionRootLocalPos;
            offset.x *= 2;
            offset.y *= 2;
            offset.z = 0;
            pos -= offset;
            GContext.Publish(new EventUISound("audio_ui_sanddig_itemfly", 0f));
            transform.DOMove(pos, 0.5f, false).OnComplete(() =>
            {
                GContext.Publish(new EventUISound("audio_ui_sanddig_itemshake", 0f));
                transform.DOKill();
                transform.rotation = Quaternion.identity;
                effectOver();
            }).SetId(this);
            transform.DOScale(new Vector3(2, 2, 2), 0.5f);
        }

        /// <summary>
        /// Resource props have no travel stage, so the callback runs at once.
        /// </summary>
        private void PlayResourceEffect(System.Action effectOver)
        {
            effectOver();
        }
    }
}
