/*
 * A responsive spray tool that reports itself as the foam sprayer after base initialization.
 */
using cfg;

namespace game
{
    /// <summary>
    /// 泡沫枪
    /// </summary>
    public class ToolBubbleGun : ToolForResponsiveCleaner
    {
        public override void InitTool()
        {
            base.InitTool();
            m_Type = EventWashingTool.FoamSprayer;
        }
    }
}
