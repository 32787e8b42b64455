/*
 * Stage context whose setup only waits one frame, then finishes.
 */
using System.Threading.Tasks;

namespace game {
	public class FishingStageCtx : asap.core.GContext {
		protected override async Task SetupAsync() {
			await Awaiters.NextFrame;
		}
	}
}
