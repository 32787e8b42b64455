// Stand-in for DOTween: the enums and delegates of the tween settings.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// Internal here; DOTween makes UpdateType public so game code can pass it to SetUpdate.
    /// </summary>
    internal enum UpdateType { Normal, Late, Fixed, Manual }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public enum PathType { Linear, CatmullRom, CubicBezier }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public enum ShakeRandomnessMode { Full, Harmonic }

    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    /// <summary>Returns the eased 0..1 value for time of duration.</summary>
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Core.Enums
{
    public enum UpdateNotice { None, RewindStep }
}
