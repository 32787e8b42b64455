/*
 * Wraps DOTween's Complete for a tween or sequence that may be null or already finished, and lets
 * the caller choose whether the onComplete callback fires.
 */
using DG.Tweening;

namespace HotUpdate
{
    public static class DoTweenUtil
    {
        /// <summary>
        /// 安全关闭残留的Tweener
        /// </summary>
        public static bool Complete(Tweener tweener, bool withCompleteAction = false)
        {
            // Returns true when there was nothing to stop (null or already complete), and false
            // when a running tween was forced to its end here.
            if (null != tweener && false == tweener.IsComplete())
            {
                if (withCompleteAction)
                {
                    // Completing before clearing lets the callback run once. Clearing first, as
                    // the else branch does, makes Complete finish without invoking it.
                    tweener.Complete();
                    tweener.onComplete = null;
                }
                else
                {
                    tweener.onComplete = null;
                    tweener.Complete();
                }

                return false;
            }

            return true;
        }
        
        /// <summary>
        /// 安全关闭残留的Tweener
        /// </summary>
        public static bool Complete(Sequence sequence, bool withCompleteAction = false)
        {
            // Same rules and return values as the Tweener overload.
            if (null != sequence && false == sequence.IsComplete())
            {
                if (withCompleteAction)
                {
                    sequence.Complete();
                    sequence.onComplete = null;
                }
                else
                {
                    sequence.onComplete = null;
                    sequence.Complete();
                }

                return false;
            }

            return true;
        }
    }
}
