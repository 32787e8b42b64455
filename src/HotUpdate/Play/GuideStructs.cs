/*
 * Value types for pending guide work: one holds a chosen guide entry, the other holds a trigger
 * type with the argument array that GetCfg(GuideType, object[]) takes.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public struct WaitingGuideInfo
    {
        public GuideDB guideDB;
        public WaitingGuideInfo(GuideDB guideDB)
        {
            this.guideDB = guideDB;
        }
    }

    public struct WaitingCheckGuide
    {
        public GuideType guideType;
        public object[] param;

        public WaitingCheckGuide(GuideType guideType, object[] param)
        {
            this.guideType = guideType;
            this.param = param;
        }
    }
}
