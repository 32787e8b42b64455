/*
 * A responsive spray tool that reports itself as the water sprayer after base initialization.
 */
using cfg;

namespace game
{
    /// <summary>
    /// 水枪
    /// </summary>
    public class ToolWaterGun : ToolForResponsiveCleaner
    {
        public override void InitTool()
        {
            base.InitTool();
            m_Type = EventWashingTool.WaterSprayer;
        }
    }
}
