using UnityEngine;

namespace game
{
    /// <summary>
    /// 屏幕喷涂的目标: the transform of the texture that screen hits paint on, shared by every brush.
    /// </summary>
    public class BHitScreenBase : MonoBehaviour
    {
        public static Transform TargetTransform { get; private set; }

        public static void SetTargetTransform(Transform target)
        {
            TargetTransform = target;
        }
    }

    /// <summary>
    /// 屏幕喷涂: the brush paints only while drawing is authorized (the game withdraws it when energy runs out).
    /// </summary>
    public class BHitScreen : BHitScreenBase
    {
        public bool IsAuthorized { get; private set; } = true;

        public void AuthorizedDrawing()
        {
            IsAuthorized = true;
        }

        public void NotAuthorizedDrawing()
        {
            IsAuthorized = false;
        }
    }
}
