/*
 * Lets DOTween animate BigInt values. ConvertToStartValue turns a relative value into an absolute
 * start. SetChangeValue stores the end value minus the start value. EvaluateAndApply then moves
 * from the start by that change in proportion to elapsed time and writes each result through the
 * setter.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using HotUpdate;

public class BigIntPlug
   : ABSTweenPlugin<BigInt, BigInt, NoOptions>
{
    public override void Reset(TweenerCore<BigInt, BigInt, NoOptions> t)
    {
    }
 
    public override void SetFrom(TweenerCore<BigInt, BigInt, NoOptions> t, bool isRelative)
    {
        BigInt prevEndVal = t.startValue;

    }
 
    public override void SetFrom(TweenerCore<BigInt, BigInt, NoOptions> t, BigInt fromValue, bool setImmediately, bool isRelative)
    {

    }

 

    public override BigInt ConvertToStartValue(TweenerCore<BigInt, BigInt, NoOptions> t, BigInt value)
    {
        if (t.isRelative)
        {
            // For a relative tween the given value is an offset that is added to the tween's
            // current start value.
            return t.startValue + value;
        }

        return value;
    }


    public override float GetSpeedBasedDuration(NoOptions options, float unitsXSecond, BigInt changeValue)
    {
        // The change is reduced to a long before dividing, so a change of 500 at 100 units per
        // second lasts 5 seconds.
        return changeValue.ToLong() / unitsXSecond;
    }

 
    public override void SetRelativeEndValue(TweenerCore<BigInt, BigInt, NoOptions> t)
    {
        BigInt diffXZ = t.endValue;
    }
 
    public override void SetChangeValue(TweenerCore<BigInt, BigInt, NoOptions> t)
    {
        t.changeValue = t.endValue - t.startValue;
    }
    

    public override void EvaluateAndApply(NoOptions options, Tween t, bool isRelative, DOGetter<BigInt> getter, DOSetter<BigInt> setter, float elapsed, BigInt startValue, BigInt changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotic)
    {
         BigInt v = getter();
        float per = elapsed / duration;
        // Linear interpolation: with start 100, change 400, elapsed 0.5 and duration 2, per is
        // 0.25 and the value set is 200.
        BigInt newValue = startValue + changeValue * per;
        setter(newValue);
    }
 
}
