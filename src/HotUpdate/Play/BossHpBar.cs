/*
 * Shows a boss health total as several stacked bars. InitValue splits the maximum into equal parts
 * and puts the remainder in the bottom bar. The public ChangeValue(BigInt) moves a clamped target,
 * and the private ChangeValue walks the shown value toward it. Damage is shown one bar at a time:
 * nowBar drops at once, transBar tweens down behind it, and the tween's completion updates the
 * numbers, moves down through SubBar when a bar empties, and calls ChangeValue again until the
 * target is reached. Healing is applied in one step without a tween. Init must run before
 * InitValue, because InitValue writes to the components that Init finds.
 */
using System;
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class BossHpBar
    {
        private BaseView view;
        private Image nowBar;
        private Image nextBar;
        private Image transBar;
        private Text countText;
        private Text hpText;

        /// <summary>
        /// Images cycled through for every bar above the bottom one; the bottom bar always uses
        /// framebg_bossxuetiao_1.png.
        /// </summary>
        private string[] configImgs;
        /// <summary>
        /// Index of the image that the next UpdateBarImgAndCountTxt call gives nowBar; that method
        /// advances it by one after each use and wraps it at configImgs.Length.
        /// </summary>
        private int ImgIndex;

        private BigInt maxValue; //最大血量
        private int maxBarCount; //最大血量块数

        private BigInt valueMore; //血量多出来的量
        private BigInt oneBarValue; //血量一条的量
        /// <summary>
        /// Capacity of the bottom bar: oneBarValue plus the remainder of the split.
        /// </summary>
        private BigInt lastBarValue;

        private BigInt currentValueInOneBar; //当前一格剩余的量
        /// <summary>
        /// Number of bars below the current one: 0 means the current bar is the bottom bar, and -1
        /// means the boss is dead.
        /// </summary>
        private int remainBarCount; //剩余的条数

        private BigInt currentValue; //当前的总量
        private BigInt targetValue; //目标值

        public Action DeadAC { get; set; }

        /// <summary>
        /// Auto-kill is turned off on each tween, so a finished tween stays here until KillTween
        /// disposes of it; isPlayingAnim blocks a new step while one is running.
        /// </summary>
        private Tween tween;
        private const float tweenSpeed = 0.25f;
        private bool isPlayingAnim;


        public void Init(BaseView _view, Transform transform)
        {
            view = _view;
            nowBar = transform.Find("Now_Bar").GetComponent<Image>();
            transBar = transform.Find("Trans_Bar").GetComponent<Image>();
            nextBar = transform.Find("Next_Bar").GetComponent<Image>();
            countText = transform.Find("Hp_Bar_Txt").GetComponent<Text>();
            hpText = transform.Find("Hp_Txt").GetComponent<Text>();
            configImgs = new[]
            {
                "framebg_bossxuetiao_2.png",
                "framebg_bossxuetiao_3.png",
                "framebg_bossxuetiao_4.png",
                "framebg_bossxuetiao_5.png"
            };
            transBar.color = new Color(1f, 1f, 1f, 0.5f);
        }

        public void InitValue(BigInt maxHp, int hpCount)
        {
            maxValue = maxHp.Clone();
            maxBarCount = hpCount;

            // Example: maxHp 1000 and hpCount 3 give valueMore 1 and oneBarValue 333, so the top
            // two bars hold 333 each and the bottom bar holds 334.
            valueMore = maxValue % maxBarCount;
            oneBarValue = maxValue / maxBarCount;

            currentValue = maxHp.Clone();
            targetValue = currentValue.Clone();
            currentValueInOneBar = oneBarValue.Clone();
            // The current bar does not count itself; with hpCount 1 this is 0, so the first bar is
            // already the bottom bar.
            remainBarCount = maxBarCount - 1;
            ImgIndex = 0;

            lastBarValue = oneBarValue + valueMore;

            hpText.text = currentValue.ToString(2, false) + "/" + maxValue.ToString(2, false);
            nowBar.fillAmount = 1;
            transBar.fillAmount = 1;
            nextBar.fillAmount = 1;
            GameObjectUtil.SetActive(nowBar, true);
            GameObjectUtil.SetActive(nextBar, true);
            GameObjectUtil.SetActive(transBar, true);

            UpdateBarImgAndCountTxt();
        }
        
        private void ChangeValue()
        {
            
            if (currentValue == targetValue) return;

            // A target that changes during an animation is not lost: the tween's OnComplete calls
            // ChangeValue again and picks up the newest targetValue.
            if (isPlayingAnim) return;
            // Reached only when no step is playing, so this disposes of a tween that has already
            // completed.
            KillTween();
            //扣血
            if (!(currentValue < targetValue))
            {
                BigInt offset = currentValue - targetValue;


                // On the bottom bar, fill ratios are taken against its larger capacity; the heal
                // branch sets oneBarValue back to the regular size.
                if (remainBarCount == 0)
                {
                    oneBarValue = lastBarValue.Clone();
                }


                // The comparison is strict, so damage that exactly empties the bar takes the else
                // branch with fill 0 and reaches SubBar there.
                if (currentValueInOneBar < offset)
                {
                    nowBar.fillAmount = 0;
                    isPlayingAnim = true;
                    // SetUpdate(true) makes the tween run on DOTween's independent update, which
                    // is not affected by Time.timeScale. The remaining damage is applied by the
                    // recursive ChangeValue after SubBar.
                    tween = transBar.DOFillAmount(0, tweenSpeed).SetAutoKill(false).SetUpdate(true).OnComplete(() =>
                    {
                        // Example: current 1000 with target 600 and 333 left in the bar: the total
                        // becomes 667, SubBar refills, and the next call handles the remaining 67.
                        currentValue.Subtract(currentValueInOneBar);
                        hpText.text = currentValue.ToString(2, false) + "/" + maxValue.ToString(2, false);

                        SubBar();

                        isPlayingAnim = false;
                        ChangeValue();
                    });
                }
                else
                {
                    // Example: 333 left in a 333 bar and an offset of 100 give 1 - 0.3003 ≈ 0.70;
                    // nowBar jumps there while transBar slides from its old fill.
                    float fill =
                        (float)BigInt.DividerToDouble(currentValueInOneBar, oneBarValue)
                        - (float)BigInt.DividerToDouble(offset, oneBarValue);
                    nowBar.fillAmount = fill;
                    isPlayingAnim = true;
                    tween = transBar.DOFillAmount(fill, tweenSpeed).SetAutoKill(false).SetUpdate(true).OnComplete(() =>
                    {
                        currentValue.Subtract(offset);
                        hpText.text = currentValue.ToString(2, false) + "/" + maxValue.ToString(2, false);

                        currentValueInOneBar.Subtract(offset);
                        // An exact hit leaves 0 here, and the next bar is loaded.
                        if (currentValueInOneBar <= 0)
                        {
                            SubBar();
                        }

                        isPlayingAnim = false;

                        ChangeValue();
                    });
                }
            }
            else
            {
                //回血
                BigInt offset = targetValue - currentValue;
                // Healing skips the tween and isPlayingAnim, so the text and bars update in this
                // call.
                currentValue.Add(offset);
                hpText.text = currentValue.ToString(2, false) + "/" + maxValue.ToString(2, false);

                currentValueInOneBar.Add(offset);
                // Reaching the last bar set oneBarValue to the last bar's size; the bars above it
                // take the split's size again.
                oneBarValue = maxValue / maxBarCount;
                // Healing past the top of this bar fills the bars above it again, each with its
                // own image in the cycle.
                while (currentValueInOneBar > (remainBarCount == 0 ? lastBarValue : oneBarValue))
                {
                    // Example: bottom bar (capacity 334) at 300 is healed by 100, reaching 400;
                    // 334 is removed, leaving 66, remainBarCount becomes 1, and the fill is 66/333
                    // ≈ 0.2.
                    currentValueInOneBar.Subtract(remainBarCount == 0 ? lastBarValue : oneBarValue);
                    remainBarCount++;
                    // Rebuilds the image index from the number of bars above, so a refilled bar
                    // gets the image it had on the way down: with 3 bars, reaching remainBarCount
                    // 2 gives index 0, as in InitValue.
                    ImgIndex = (maxBarCount - 1 - remainBarCount) % configImgs.Length;
                    GameObjectUtil.SetActive(nextBar, true);
                    UpdateBarImgAndCountTxt();
                }

                float fill = (float)BigInt.DividerToDouble(currentValueInOneBar, remainBarCount == 0 ? lastBarValue : oneBarValue);
                nowBar.fillAmount = fill;
                transBar.fillAmount = fill;
            }
        }

        private void SubBar()
        {
            // A result of -1 makes UpdateBarImgAndCountTxt hide the bars and raise DeadAC.
            remainBarCount--;
            // The next bar starts full; the last bar holds the split's remainder as well.
            currentValueInOneBar = remainBarCount == 0 ? lastBarValue.Clone() : oneBarValue.Clone();
            UpdateBarImgAndCountTxt();
            nowBar.fillAmount = 1;
            transBar.fillAmount = 1;
        }

        private void UpdateBarImgAndCountTxt()
        {
            //没血了
            if (remainBarCount < 0)
            {
                // All three bars are hidden and the count text is cleared before DeadAC runs; this
                // branch returns before ImgIndex advances.
                GameObjectUtil.SetActive(nowBar, false);
                GameObjectUtil.SetActive(nextBar, false);
                GameObjectUtil.SetActive(transBar, false);
                countText.text = string.Empty;
                DeadAC?.Invoke();
                return;
            }
            else if (remainBarCount == 0)
            {
                // The bottom bar has nothing beneath it, so nextBar is hidden and no count is
                // shown.
                GameObjectUtil.SetActive(nextBar, false);
                view.LoadTex2d($"{UIAssetDefine.AtLoadBoss}framebg_bossxuetiao_1.png", nowBar, null, false);
                countText.text = string.Empty;
            }
            else
            {
                string curImg = configImgs[ImgIndex];
                string nextImg = ImgIndex + 1 >= configImgs.Length ? configImgs[0] : configImgs[ImgIndex + 1];
                view.LoadTex2d($"{UIAssetDefine.AtLoadBoss}{curImg}", nowBar, null, false);
                // With one bar left below, the bar underneath is the bottom bar and shows its
                // fixed image instead of the next one in the cycle.
                if (remainBarCount == 1)
                {
                    view.LoadTex2d($"{UIAssetDefine.AtLoadBoss}framebg_bossxuetiao_1.png", nextBar, null, false);
                }
                else
                {
                    view.LoadTex2d($"{UIAssetDefine.AtLoadBoss}{nextImg}", nextBar, null, false);
                }

                countText.text = $"x{remainBarCount}";
            }

            ImgIndex = ImgIndex + 1 >= configImgs.Length ? 0 : ImgIndex + 1;
        }

        private void KillTween()
        {
            if (tween != null)
            {
                tween.Kill(false);
                tween = null;
                isPlayingAnim = false;
            }
        }

        public void ChangeValue(BigInt value)
        {
            // value is a signed change: negative for damage, positive for healing. The result is
            // clamped to the range 0 to maxValue.
            targetValue.Add(value);

            if (targetValue > maxValue)
            {
                targetValue = maxValue.Clone();
            }

            else if (targetValue < 0)
            {
                targetValue = new BigInt(0);
            }

            ChangeValue();
        }

        public void Clear()
        {
            // Stops any running tween, so its OnComplete does not run and isPlayingAnim is reset.
            KillTween();
        }
    }
}
