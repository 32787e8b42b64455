/*
 * Stage context whose setup only waits one frame before completing.
 */
using System;
using System.Threading.Tasks;
using asap.core;

namespace game
{
    public class LoginStageCtx : GContext
    {
        protected override async Task SetupAsync()
        {
            await Awaiters.NextFrame;
        }
    }
}
