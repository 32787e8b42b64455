/*
 * Post-process effect ids; 0 is the skill-cast effect.
 */
using UnityEngine;

namespace HotUpdate.Render
{
public static class PostProcessDefine
{
    public const int SKILL_SHOW = 0;  //人物技能释放时的后效
}
}
