using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// A cell of the rune summon results: the same item cell as the other summons, drawn by the
    /// rune result window.
    /// </summary>
    public class CallRuneResultItem : CallBagItem
    {
        public CallRuneResultItem() : base(Singleton<WindowManager>.Ins.Get<CallRuneResultShowWindow>(), new List<int>())
        {
        }
    }
}
