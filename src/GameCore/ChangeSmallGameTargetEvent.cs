/*
 * Message carrying an opponent, a bool completion source and a random flag.
 */
using System.Threading.Tasks;

namespace GameCore
{
    //切换联机对手事件
    public class ChangeSmallGameTargetEvent
    {
        public OpponentItemData opponentItemData;
        public TaskCompletionSource<bool> ts;
        public bool random;

    }
}
